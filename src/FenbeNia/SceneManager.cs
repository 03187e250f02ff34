/*
 * Loads scenes additively through a coroutine guarded by the static isLoading flag. When add is
 * false it destroys the previous curRoot, and one frame later it looks up "UI Root(levelName)" as
 * the new curRoot.
 */
using UnityEngine;
using System.Collections;
using FenbeNia;

namespace FenbeNia
{
	public class SceneManager : PrinoToSingletonNewGameObject<SceneManager>
	{
		public virtual GameObject curRoot { get; set; }

		public virtual void Start()
		{
		}
		
		public virtual void Update()
		{
		}

		public virtual void LoadLevel(string levelName, bool add)
		{
			StartCoroutine(_LoadLevel(levelName, add));
		}

		public static bool isLoading;
		private IEnumerator _LoadLevel(string levelName, bool add)
		{
			// A call made while a load is running is dropped, not queued.
			if(isLoading) {
				yield break;
			}

			isLoading = true;

			if(add) {
				Application.LoadLevelAdditive(levelName);
			}
			else {
				Application.LoadLevelAdditive(levelName);
				Destroy(curRoot);
			}

			yield return null;

			isLoading = false;
			curRoot = GameObject.Find("UI Root(" + levelName + ")");

			Debug.Log("curRoot : " + curRoot);
		}
	}
}
