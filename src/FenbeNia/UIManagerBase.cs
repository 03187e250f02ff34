/*
 * Generic singleton base for the UI manager. On wake it keeps the screen on, caps the frame rate,
 * takes the localization language from the system language and swaps the shared font for that
 * language's copy. A stack of integer UI ids records opened screens: StartUI pushes, EndUI pops,
 * and loading a level clears the stack. Static wrappers forward music, sound and pause calls to
 * AudioController, and further helpers fill grids, attach particles, switch on one object of a
 * group and toggle camera input.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace FenbeNia
{
	public class UIManagerBase<T> : PrinoToSingletonNewGameObject<T> where T : PrinoToSingletonNewGameObject<T>
	{
		#region UI stack
		// Only manages UI transition.
		private Stack<int> stackUI;
		public int[] StackUI;
		public SystemLanguage language;
		#endregion
		public static bool isCameraInput { get; private set; }

		protected override void Awake()
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			this.stackUI = new Stack<int>();
			isCameraInput = true;
			// vSyncCount must be 0 for targetFrameRate 50 to take effect.
			QualitySettings.vSyncCount = 0;
			Application.targetFrameRate = 50;

			Localization.language = Application.systemLanguage.ToString();
			// The font asset named "New Font" is redirected to the copy of the same name under the
			// language's folder.
			Resources.Load<UIFont>("New Font").replacement = Resources.Load<UIFont>("localization/" + Localization.language + "/font/New Font");
		}

		protected virtual void Start()
		{

		}

		protected virtual void Update()
		{
		}

		protected virtual void LoadLevel(string levelName, bool add)
		{
			SceneManager.Instance.LoadLevel(levelName, add);
			// A fresh stack replaces the old one, so ids pushed before the load are discarded.
			this.stackUI = new Stack<int>();
		}

		public static void SetMusic(bool isOn)
		{
			AudioController.EnableMusic(isOn);
		}

		public static void SetSFX(bool isOn)
		{
			AudioController.MuteSound(!isOn);
		}

		public static void AudioPlay(string audioID, bool overlap = true)
		{
			// Does nothing when no AudioController exists or the id is null. With overlap false,
			// the sound is skipped while the same id is still playing.
			if (SingletonMonoBehaviour<AudioController>.DoesInstanceExist() && audioID != null)
			{
				if (overlap == true || AudioController.IsPlaying(audioID) == false)
					AudioController.Play(audioID);
			}
		}

		public static void AudioPlayMusic(string audioID)
		{
			if (SingletonMonoBehaviour<AudioController>.DoesInstanceExist() && audioID != null)
			{
				AudioObject ao = AudioController.PlayMusic(audioID);

				if (ao != null)		// PlayMusic 기본 loop 값이 false라서 수정할 수 없음.
				{
					ao.primaryAudioSource.loop = true;
				}
			}
		}

		public static float GetPlayingAudioTime(string playingAudioID)
		{
			// Gives the clip length of the first sub-item only.
			return AudioController.GetAudioItem(playingAudioID).subItems[0].Clip.length;
		}

		/// <summary>
		/// 재생된 BGM을 일정시간 멈춥니다.
		/// </summary>
		/// <param name="time">멈출 시간</param>
		/// <param name="fadeInOut">페이드인에 걸리는 시간</param>
		public void AudioPauseMusic(float time, float fadeInOut = 0)
		{
			StartCoroutine(_AudioPauseMusic(time, fadeInOut));
		}

		IEnumerator _AudioPauseMusic(float time, float fadeInOut)
		{
			// Pauses, waits time seconds of scaled time, then unpauses; fadeInOut is passed to
			// both calls as the fade time.
			AudioController.PauseMusic(fadeInOut);
			yield return new WaitForSeconds(time);
			AudioController.UnpauseMusic(fadeInOut);
		}


		/// <summary>
		/// 백키 push.
		/// </summary>
		/// <param name="i"></param>
		public void StartUI(int i)
		{
			this.stackUI.Push(i);
			print("[ PrinoTo F/W Log ] Start UI : " + i);
		}

		/// <summary>
		/// 백키 pop.
		/// </summary>
		/// <returns></returns>
		public int EndUI()
		{
			// Popping an empty stack throws, so the exception is logged and -1 is returned,
			// meaning no UI is open.
			try
			{
				int tmp = this.stackUI.Pop();
				print("End UI : " + tmp);

				return tmp;
			}
			catch (Exception ex)
			{
				print(ex);

				return -1;
			}
		}

		/// <summary>
		///  현재 활성화된 UI 정보를 가져옵니다.
		/// </summary>
		/// <returns></returns>
		public int GetCurUI()
		{
			try
			{
				// Peek on an empty stack is handled the same way and returns -1.
				return this.stackUI.Peek();
			}
			catch (Exception ex)
			{
				print(ex);

				return -1;
			}
		}

		/// <summary>
		/// UIGrid에 cell을 한 프레임 당 하나씩 가산합니다.
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="prefab"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public static IEnumerator AddGridChild(UIGrid grid, GameObject prefab, int length)
		{
			// Must run through StartCoroutine. It adds one child per frame and repositions the
			// grid after each, so a long list builds over length frames.
			DateTime dt = DateTime.Now;
			float time = Time.time;

			GameObject[] go = new GameObject[length];

			for (int i = 0; i < length; i++)
			{
				go[i] = NGUITools.AddChild(grid.gameObject, prefab);
				grid.Reposition();
				yield return null;
			}

			print("AddGridChild() run time : " + (DateTime.Now - dt).TotalMilliseconds + "ms.");
			print("AddGridChild() run time : " + (Time.time - time) + "ms.");
		}

		/// <summary>
		/// 파티클을 부착 된 자식으로 만든다.
		/// </summary>
		/// <param name="prefab"></param>
		public static GameObject AddChildParticle(GameObject parent, GameObject prefab)
		{
			GameObject go = GameObject.Instantiate(prefab);

			// The instance is returned even when parent is null; it is then left unparented.
			if (go != null && parent != null)
			{
				Transform go_T = go.transform;

				go_T.parent = parent.transform;
				go_T.localPosition = Vector3.zero;
			}

			return go;
		}

		public static void SetActive(GameObject[] go, int type)
		{
			// Turns every object off, then turns only go[type] back on. A type of -1 leaves all of
			// them off.
			foreach (GameObject o in go)
			{
				o.SetActive(false);
			}

			if (type == -1)
			{
				return;
			}

			go[type].SetActive(true);
		}

		/// <summary>
		/// Camera Drag&&Press input active.
		/// </summary>
		/// <param name="on"></param>
		public static void CameraInput(bool on)
		{
			// Needs a camera tagged MainCamera that carries a UICamera. isCameraInput changes only
			// when a main camera was found.
			if (Camera.main)
			{
				Camera.main.GetComponent<UICamera>().useMouse = on;
				Camera.main.GetComponent<UICamera>().useTouch = on;
				isCameraInput = on;
			}
			else
			{
				Debug.LogError("No MainCamera(Tag).");
			}
		}
	}
}
