/*
 * Layered paper-doll character drawn with UISprite layers for body, face, hair and style. It is
 * filled either from the player's live look in PData.charSetData or from a given look for history,
 * gallery and ending views. Once one of those views is applied, isHistoryChar stops InitCharUI
 * from overwriting it. On a depth-5 panel, a coroutine state machine runs the coroutine named by
 * the current State. AutoMove wanders inside a box, and Move walks to each queued item, collects
 * it and plays pickup effects, then goes back to AutoMove.
 */
using UnityEngine;
using System.Collections;
using FenbeNia;
using GameData;
using System.Collections.Generic;
using System.Linq;

public class UI_Char : MonoBehaviour {
	public enum State {
		AutoMove,
		Move,
		Idle,
	}
	/// <summary>
	/// FSMMain starts the coroutine whose name matches this value, so every State member needs a
	/// coroutine method of the same name.
	/// </summary>
	public State state;
	/// <summary>
	/// charType[Slot] is the layered body, charType[Ending] the full-art texture.
	/// </summary>
	public enum CharGroup {
		Slot,
		Ending,
	}
	/// <summary>
	/// GalleryData.charSetData slots: Base is the level-5 look, Final the look with its finalType.
	/// </summary>
	public enum Type {
		Base = 3,
		Final = 4,
	}
	public CharSetData cData;
	bool isNewState = false;
	/// <summary>
	/// Set by every history, gallery and ending setter. Once it is set, InitCharUI returns early,
	/// so the live look cannot replace the shown one.
	/// </summary>
	bool isHistoryChar = false;

	public GameObject character;
	public GameObject[] charType;
	public UISprite[] body;
	public UISprite[] body_after;
	public GameObject[] getItemBodyAni;
	public GameObject getItemHairAni;
	
	public UISprite[] face;
	public UISprite[] hair;
	public UISprite[] style;
	public UISprite style_after;
	
	public GameObject[] particleGetItem;
	
	public float idleTime = 0.15f;
	/// <summary>
	/// Current wander direction on each axis, +1 or -1. The values are passed by ref so _AutoMove
	/// can flip them at the bounds.
	/// </summary>
	int autoMoveDirX = -1;
	int autoMoveDirY = -1;
	
	/// <summary>
	/// Items waiting for Move, in the order they arrived. SetState enqueues only when it switches
	/// to Move.
	/// </summary>
	Queue<GameObject> itemGO = new Queue<GameObject>();
	/// <summary>
	/// Holds the face[1] and face[2] sprite names while the pickup expression is shown, so that
	/// SetFaceGetItem(false) can put them back.
	/// </summary>
	public string[] facePre = new string[2];
	
	// <↓↓↓↓↓↓↓↓↓↓↓ Function ↓↓↓↓↓↓↓↓↓↓↓> //
	// Use this for initialization
	void Awake() {
	}	
	
	void Start() {  
		Init();
		
		InitUI();
	}
	
	void Update()
	{
	}
	
	public void Init() {
	}
	
	void InitUI() {
			InitCharUI();
		
		// Only a UIPanel at depth 5 runs the state machine. At any other depth the character is
		// drawn but never moves.
		if(GetComponent<UIPanel>().depth == 5)	{
			StartCoroutine(FSMMain()); 
		}
	}
	
	void OnClick(GameObject gui) {
		Debug.Log("gui.name : " + gui.name);
		
		if(gui.name == string.Empty) {
		} else if(gui.name == string.Empty) {
		}
	}
	
	void OnDragOver (GameObject gui) {
		Debug.Log("gui.name : " + gui.name);
		
		if(gui.name == string.Empty) {
		}
	}
	
	public void InitCharUI() {
		if(isHistoryChar)
			return;
		
		Debug.Log("Init Char UI");
		
		// Above 씨앗, the face layers and every style layer except the last are turned on. The last
		// style layer is left to SetChapter5CharUI.
		if(PData.Lv != (int) Constants.Chapter.씨앗) {
			for(int i = 0; i < face.Length; ++i) {
				face[i].gameObject.SetActive(true);
			}

            for(int i = 0; i < style.Length - 1; ++i) {
                style[i].gameObject.SetActive(true);
            }
		}
		
		UpdateCharUI();
	}
	
	public void UpdateCharUI() {
        if( PData.Lv == (int)Constants.Chapter.씨앗 ) {
            body[0].spriteName = "c_b0";
            body[1].spriteName = "c_b0_0";
        } else {
            body[0].spriteName = "c_b1";
            body[1].spriteName = "c_b1_0";
            body_after[1].spriteName = "c_b1_0";
        }

        // 씨앗 and 수선화 get fixed default sprites. Otherwise, from Lv 2 upward, every layer comes
        // from PData.charSetData, and at 마무리 the extra hair and style layers are shown as well.
        if(PData.Lv <= (int) Constants.Chapter.씨앗) {
            SetBasicCharUI( (int) Constants.Chapter.씨앗 );
        } else if( PData.Lv == (int) Constants.Chapter.수선화 ) {
            SetBasicCharUI( (int) Constants.Chapter.수선화 );
        } else if(PData.Lv >= 2) {
			hair[0].spriteName = PData.charSetData.hair[0];
			hair[1].spriteName = PData.charSetData.hair[1];
			hair[2].spriteName = PData.charSetData.hair[2];

			face[0].spriteName = PData.charSetData.face[0];
			face[1].spriteName = PData.charSetData.face[1];
			face[2].spriteName = PData.charSetData.face[2];
			style[0].spriteName = PData.charSetData.style[0];
			style[1].spriteName = PData.charSetData.style[1];
			style[2].spriteName = PData.charSetData.style[2];
			style[3].spriteName = PData.charSetData.style[3];
			// style_after copies style[2]'s name, so it has to come after that assignment.
			style_after.spriteName = style[2].spriteName;
			style_after.gameObject.SetActive(true);
			
			if(PData.Lv == (int)Constants.Chapter.마무리) {
				SetChapter5CharUI(true);
			}
		}
	}
	
	void SetChapter5CharUI(bool set) {
		hair[2].gameObject.SetActive(set);
		style[3].gameObject.SetActive(set);
		// The fourth style layer's first child is shown only with the h_a1 sprite and hidden for
		// any other sprite.
		if(style[3].spriteName == "h_a1") {
			style[3].transform.GetChild(0).gameObject.SetActive(true);
			
		} else {
			style[3].transform.GetChild(0).gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Two final types hide the layered body and show a full-art texture taken from UI_Ingame at
	/// the same enum index, which requires a UI_Ingame in the scene. 성괴녀 and none rebuild the
	/// layered look from cData, and 성괴녀 then swaps the face through SetSurgiholic. Any other value
	/// changes nothing.
	/// </summary>
	public void UpdateChar(CharSetData cData) {
		isHistoryChar = true;
		
		switch((Constants.FinalType) cData.finalType) {
		case Constants.FinalType.화떡녀:
			charType[(int)CharGroup.Slot].SetActive(false);
			charType[(int)CharGroup.Ending].SetActive(true);
			charType[(int)CharGroup.Ending].GetComponent<UITexture>().mainTexture = FindObjectOfType<UI_Ingame>().finalCharTxSource[(int)Constants.FinalType.화떡녀];
			break;
		case Constants.FinalType.존예보스:
			charType[(int)CharGroup.Slot].SetActive(false);
			charType[(int)CharGroup.Ending].SetActive(true);
			charType[(int)CharGroup.Ending].GetComponent<UITexture>().mainTexture = FindObjectOfType<UI_Ingame>().finalCharTxSource[(int)Constants.FinalType.존예보스];
			break;
		case Constants.FinalType.성괴녀:
		case Constants.FinalType.none:
			charType[(int)CharGroup.Slot].SetActive(true);
			
			// The 수선화 defaults reset layer visibility first, then cData overwrites each sprite
			// name. SetChapter5CharUI afterwards shows again the hair and style layers that those
			// defaults hid.
			SetBasicCharUI((int) Constants.Chapter.수선화);
			
			hair[0].spriteName = cData.hair[0];
			hair[1].spriteName = cData.hair[1];
			hair[2].spriteName = cData.hair[2];
			
			face[0].spriteName = cData.face[0];
			face[1].spriteName = cData.face[1];
			face[2].spriteName = cData.face[2];
			
			style[0].spriteName = cData.style[0];
			style[1].spriteName = cData.style[1];
			style[2].spriteName = cData.style[2];
			style[3].spriteName = cData.style[3];
			style_after.spriteName = style[2].spriteName;
			style_after.gameObject.SetActive(true);
			
			SetChapter5CharUI(true);
			if(cData.finalType == (int)Constants.FinalType.성괴녀) {
				SetSurgiholic();
			}
			break;
		default :
			break;
		}
	}
	
	/// <summary>
	/// idx is a level. Levels up to 수선화 use the built-in defaults, and higher ones read
	/// galleryData[beautyLine].charSetData[idx - 2]. For example, idx 3 reads slot 1, and idx 5
	/// reads slot 3, which is Type.Base.
	/// </summary>
	public void SetHistoryCharUI(int beautyLine, int idx) {
		isHistoryChar = true;
		
		if(idx <= (int) Constants.Chapter.수선화) {
			SetBasicCharUI(idx);
		} else {
			hair[0].spriteName = PData.galleryData[beautyLine].charSetData[idx - 2].hair[0];
			hair[1].spriteName = PData.galleryData[beautyLine].charSetData[idx - 2].hair[1];
			hair[2].spriteName = PData.galleryData[beautyLine].charSetData[idx - 2].hair[2];
			
			face[0].spriteName = PData.galleryData[beautyLine].charSetData[idx - 2].face[0];
			face[1].spriteName = PData.galleryData[beautyLine].charSetData[idx - 2].face[1];
			face[2].spriteName = PData.galleryData[beautyLine].charSetData[idx - 2].face[2];
			
			style[0].spriteName = PData.galleryData[beautyLine].charSetData[idx - 2].style[0];
			style[1].spriteName = PData.galleryData[beautyLine].charSetData[idx - 2].style[1];
			style[2].spriteName = PData.galleryData[beautyLine].charSetData[idx - 2].style[2];
			style[3].spriteName = PData.galleryData[beautyLine].charSetData[idx - 2].style[3];
			style_after.spriteName = style[2].spriteName;
			style_after.gameObject.SetActive(true);
			
			if(idx >= (int) Constants.Chapter.마무리) {					// Lv5
				SetChapter5CharUI(true);
			} else {
				// Below 마무리 the extra layers are hidden explicitly, because an earlier call may
				// have shown them.
				SetChapter5CharUI(false);
			}
		}
	}
	
	public void SetGalleryCharUI(CharSetData cData) {
		isHistoryChar = true;
		
		SetBasicCharUI((int) Constants.Chapter.수선화);
		
		hair[0].spriteName = cData.hair[0];
		hair[1].spriteName = cData.hair[1];
		hair[2].spriteName = cData.hair[2];
		
		face[0].spriteName = cData.face[0];
		face[1].spriteName = cData.face[1];
		face[2].spriteName = cData.face[2];
		
		style[0].spriteName = cData.style[0];
		style[1].spriteName = cData.style[1];
		style[2].spriteName = cData.style[2];
		style[3].spriteName = cData.style[3];
		style_after.spriteName = style[2].spriteName;
		style_after.gameObject.SetActive(true);
		
		SetChapter5CharUI(true);
	}
	
	public void SetEndingCharUI(CharSetData cData) {
		isHistoryChar = true;
		
		UpdateChar(cData);
	}
	
	/// <summary>
	/// Only the 씨앗 and 수선화 values have any effect. 씨앗 hides all style layers but the last, two face
	/// layers and the third hair layer. 수선화 turns the face layers and the style layers other than
	/// the last back on, sets default sprites and hides the third hair layer and the fourth style
	/// layer.
	/// </summary>
	public void SetBasicCharUI(int lv) {
		
		if(lv == (int) Constants.Chapter.씨앗) {
			for(int i = 0; i < style.Length - 1; ++i) {
				style[i].gameObject.SetActive(false);
			}
			body[0].spriteName = "c_b0";
			body[1].spriteName = "c_b0_0";
			
			face[0].spriteName = "d_f_basic";
			face[1].gameObject.SetActive(false);
			face[2].gameObject.SetActive(false);
			
			hair[0].spriteName = "f_h_basic";
			hair[1].spriteName = "a_h_basic0";
			hair[2].gameObject.SetActive(false);
		} else if(lv == (int) Constants.Chapter.수선화) {
			for(int i = 0; i < face.Length; ++i) {
				face[i].gameObject.SetActive(true);
			}
			for(int i = 0; i < style.Length - 1; ++i) {
				style[i].gameObject.SetActive(true);
			}
			
			body[0].spriteName = "c_b1";
			body[1].spriteName = "c_b1_0";
			body_after[1].spriteName = "c_b1_0";
			
			face[0].spriteName = "d_f_basic_0";
            face[1].spriteName = "d_f_basic_1";
            face[2].spriteName = "d_f_basic_2";
            
            hair[0].spriteName = "f_h_basic";
            hair[1].spriteName = "a_h_basic1";
            hair[2].gameObject.SetActive(false);
			
            style[0].spriteName = "e_t_basic0";
            style[1].spriteName = "e_b_basic0";
            style[2].spriteName = "e_s_basic0";
			style[3].gameObject.SetActive(false);
			style_after.spriteName = style[2].spriteName;
		}
	}
	
	public void FailHair() {
		hair[0].spriteName = "fail";
		hair[1].gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Restores the live hair from PData rather than whatever was on screen before FailHair, so a
	/// history view ends up showing the player's current hair.
	/// </summary>
	public void ResetFailHair() {
		hair[1].gameObject.SetActive(true);
		hair[0].spriteName = PData.charSetData.hair[0];
	}
	
	/// <summary>
	/// Runs without end. Each pass starts the coroutine named by the current state and waits for it
	/// to finish, so a SetState call takes effect only after the running coroutine ends, for
	/// example after one AutoMove cycle of two idleTime waits.
	/// </summary>
	IEnumerator FSMMain() {
		while(true) {
			isNewState = false;
			
			yield return StartCoroutine(state.ToString());
		}
	}
	
	public void SetState(State _state, GameObject go = null) {
		isNewState = true;
		state = _state;
		
		if(state == State.Move) {
			itemGO.Enqueue(go);
		}
	}
	
	/// <summary>
	/// Until walkingTime has passed, flips the body between its mirrored and identity rotations
	/// every half step and restarts the after-image tween at each flip. It runs alongside Move's
	/// own wait.
	/// </summary>
	IEnumerator Walking(float walkingTime, float stepTime) {
		System.DateTime time = System.DateTime.Now.AddSeconds(walkingTime);
		while(System.DateTime.Now < time) {
            body[1].transform.localRotation = new Quaternion(0, 180, 0, 0);
            Prisalin.TweenResetStart(body_after[1].gameObject, false, idleTime / 2);
			
			// 오른발
			yield return new WaitForSeconds(stepTime / 2);

            body[1].transform.localRotation = Quaternion.identity;
            Prisalin.TweenResetStart(body_after[1].gameObject, false, idleTime / 2);
			
			// 왼발
			yield return new WaitForSeconds(stepTime / 2);
		}
	}
	
	/// <summary>
	/// One wander cycle of two idleTime steps, each of which flips the body and moves the character
	/// one step. FSMMain repeats the cycle for as long as the state stays AutoMove.
	/// </summary>
	IEnumerator AutoMove() {
        body[1].transform.localRotation = new Quaternion(0, 180, 0, 0);
        Prisalin.TweenResetStart(body_after[1].gameObject, false, idleTime / 2);
		
		_AutoMove(ref autoMoveDirX, ref autoMoveDirY);
		yield return new WaitForSeconds(idleTime);
		
        body[1].transform.localRotation = Quaternion.identity;
        Prisalin.TweenResetStart(body_after[1].gameObject, false, idleTime / 2);
		
		_AutoMove(ref autoMoveDirX, ref autoMoveDirY);
		yield return new WaitForSeconds(idleTime);
	}
	
	/// <summary>
	/// Keeps the character bouncing inside a box: x turns back past ±280, and y turns back below
	/// -140 or above 230 (140 + 90). Each call tweens from the previous target to the current
	/// position plus 10 units per axis. For example, at (275, 0) heading +x and -y the target is
	/// (285, -10), and the next call turns x back.
	/// </summary>
	void _AutoMove(ref int dirX, ref int dirY) {
		int speed = 10;
		int limitX = 280;
		int limitY = 140;
		
		float curPosX = character.transform.localPosition.x;
		float curPosY = character.transform.localPosition.y;
		if(curPosX < -limitX) {
			dirX = 1;
		} else if(curPosX > limitX) {
			dirX = -1;
		}
		
		if(curPosY < -limitY) {
			dirY = 1;
		} else if(curPosY > limitY + 90) {
			dirY = -1;
		}
		
		character.GetComponent<TweenPosition>().duration = idleTime;
		character.GetComponent<TweenPosition>().from = character.GetComponent<TweenPosition>().to;
		character.GetComponent<TweenPosition>().to = new Vector2(curPosX += dirX * speed, curPosY += dirY * speed);
		Prisalin.TweenResetStart(character);
	}
	
	IEnumerator Move() {
		while(itemGO.Count > 0) {
			GameObject go = itemGO.Dequeue();
			// A null or destroyed entry ends this pass without changing state, so FSMMain starts
			// Move again and the rest of the queue is still handled.
			if(!go) {
				yield break;
			}
			
			character.GetComponent<TweenPosition>().enabled = false;
			// The start point is this component's own transform position, not the character's. The
			// end point is 60 units right of the item and 30 above it, with y held at -200 for
			// items at or below -200.
			character.GetComponent<TweenPosition>().from = new Vector2(transform.localPosition.x, transform.localPosition.y);
			character.GetComponent<TweenPosition>().to = new Vector2(go.transform.localPosition.x + 60, 
				(go.transform.localPosition.y <= (-200) ? -200 : go.transform.localPosition.y + 30));
			character.GetComponent<TweenPosition>().method = UITweener.Method.EaseOut;
			
			float distance = Vector3.Distance(character.GetComponent<TweenPosition>().from, character.GetComponent<TweenPosition>().to);
		
			float walkingTime = idleTime * 2;
			// One step is taken per 100 units of distance. For example, 300 units with a
			// walkingTime of 0.3 gives steps of 0.1 s.
			StartCoroutine(Walking(walkingTime, walkingTime / (distance/100)));
			
			Prisalin.TweenResetStart(character, false, walkingTime);
			
			yield return new WaitForSeconds(walkingTime + 0.1f);
			
			character.GetComponent<TweenPosition>().method = UITweener.Method.Linear;
			
			// The item can be destroyed during any of the waits, so it is checked again before
			// each use.
			if(!go) {
				yield break;
			}
			go.GetComponent<UI_Item>().GetItem();
			
			yield return new WaitForSeconds(0.15f);
			
			if(!go) {
				yield break;
			}
			// The item's idx picks the particle prefab and is also read as a Constants.Tab. A tab
			// not listed below leaves the particle at its default position and plays only the face
			// effect.
			GameObject particle = UIManagerBase<UIManager>.AddChildParticle(gameObject, particleGetItem[go.GetComponent<UI_Item>().idx]);
			Constants.Tab curTab = (Constants.Tab) go.GetComponent<UI_Item>().idx;
			switch(curTab) {
			case Constants.Tab.헤어:
				particle.transform.localPosition = new Vector2(0, 200);
				getItemHairAni.SetActive(true);
				break;
			case Constants.Tab.얼굴:
				particle.transform.localPosition = new Vector2(0, 200);
				break;
			case Constants.Tab.패션:
				particle.transform.localPosition = new Vector2(0, -400);
				SetBodyGetItem(true);
				break;
			}
			SetFaceGetItem(true);
			
			yield return new WaitForSeconds(walkingTime + 0.2f);
			
			switch(curTab) {
			case Constants.Tab.헤어:
				getItemHairAni.SetActive(false);
				break;
			case Constants.Tab.얼굴:
				break;
			case Constants.Tab.패션:
				SetBodyGetItem(false);
				break;
			}
			SetFaceGetItem(false);
		}
		
		SetState(State.AutoMove);
	}
	
	/// <summary>
	/// At 씨앗 or below, only the first body animation is toggled. Above it, the second animation
	/// plays while style[0] and style[1] are hidden.
	/// </summary>
	void SetBodyGetItem(bool set) {
        if(PData.Lv <= (int) Constants.Chapter.씨앗) {
			getItemBodyAni[0].SetActive(set);
		} else {
			getItemBodyAni[1].SetActive(set);
			style[0].gameObject.SetActive(!set);
			style[1].gameObject.SetActive(!set);
		}
	}
	
	public void SetSurgiholic() {
		face[0].spriteName = "0_e0";
		face[1].gameObject.SetActive(false);
		face[2].gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Calls have to come in pairs of true then false. true saves the face[1] and face[2] names
	/// into facePre before swapping them, and false restores them from facePre, so a second true in
	/// a row would save the swapped names.
	/// </summary>
	void SetFaceGetItem(bool set) {
        if( PData.Lv <= (int)Constants.Chapter.씨앗) {
			if(set) {
				face[0].spriteName = "d_f_basic_3";
			} else {
				face[0].spriteName = "d_f_basic";
			}
		} else {
			if(set) {
				facePre[0] = face[1].spriteName;
				facePre[1] = face[2].spriteName;
				face[1].spriteName = "d_f_d_0";
				face[2].spriteName = "d_f_d_1";
			} else {
				face[1].spriteName = facePre[0];
				face[2].spriteName = facePre[1];
			}
		}
		
		// Enlarges all three face parents to 1.1 and moves face[2]'s parent down by 10. false
		// resets them to scale one and position zero, not to any earlier values.
		if(set) {
			float scale = 1.1f;
			float posY = -10f;
			face[0].transform.parent.localScale = new Vector2(scale, scale);
			face[1].transform.parent.localScale = new Vector2(scale, scale);
			face[2].transform.parent.localScale = new Vector2(scale, scale);
			face[2].transform.parent.localPosition = new Vector2(0, posY);
		} else {
			face[0].transform.parent.localScale = Vector2.one;
			face[1].transform.parent.localScale = Vector2.one;
			face[2].transform.parent.localScale = Vector2.one;
			face[2].transform.parent.localPosition = Vector3.zero;
		}
	}
}
