/*
 * Controls one collectable item as a small state machine. OnEnable starts FSMMain, which runs the
 * coroutine named after the current State and starts it again whenever SetState raises isNewState.
 * AutoMove tweens the item once to a random spot, Idle stops it and plays a scale tween, and
 * Inactive hides the coin child. GetItem grants the item through PData. Outside the cta tab it
 * then runs GoldAni, which flies a coin, adds gold and switches to Inactive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FenbeNia;
using ExtensionMethods;

public class UI_Item : MonoBehaviour
{
	State state;
	bool isNewState;
	public int idx;
	int lv;
	bool isFeverItem;
	
	public GameObject go;
	
	void Awake()
	{
	
    }
	
	public void OnEnable()
	{
		StartCoroutine(FSMMain());
		// state starts at AutoMove (enum value 0), so on a fresh item Destroy returns at once; it
		// removes the object only when enabled in another state.
		Destroy();
	}
	
	void Start()
	{
		Init();
		InitUI();
	}
	
	void Update()
	{	
	}
	
	void Init()
	{
		print("Item added.");
		idx = transform.parent.name.StringRemoveStartToInt("tab");
		
		// On the cta tab the kind is random: integer Random.Range(0, 3) gives 0, 1 or 2, and lv is
		// read from that kind.
		if (idx == (int)Constants.CurTab.cta)
		{
			idx = Random.Range(0, 3);
			lv = PData.itemData[idx].Lv;
		}
		else
			lv = PData.itemData[idx].Lv;
	}
	
	void InitUI()
	{
		string name = string.Empty;
		switch (idx)
		{
		case 0:
			name = "iteam_hair";
			break;
		case 1:
			name = "iteam_face";
			break;
		case 2:
			name = "iteam_fasion";
			break;
		}
		
		// Once UI_Ingame's fever counter reaches Constants.feverCnt, this item becomes the fever
		// item and the counter resets to 0. Otherwise the sprite is the kind name plus Lv + 1, so
		// face at Lv 2 gives iteam_face3.
		if (FindObjectOfType<UI_Ingame>().main_feverCnt == Constants.feverCnt)
		{
			FindObjectOfType<UI_Ingame>().main_feverCnt = 0;
			isFeverItem = true;
			GetComponentInChildren<UIButton>().normalSprite = "iteam_fevertime";
		}
		else
		{
			GetComponentInChildren<UIButton>().normalSprite = name + (PData.itemData[idx].Lv + 1);
		}
	}
	
	IEnumerator FSMMain()
	{
		while (true)
		{
			isNewState = false;
			
			// Starts the coroutine whose method name equals the state's name, so the enum values
			// must keep matching AutoMove, Idle and Inactive.
			yield return StartCoroutine(state.ToString());
		}
	}
	
	public void SetState(State _state)
	{
		isNewState = true;
		state = _state;
	}
	
	IEnumerator AutoMove()
	{
		_AutoMove();
		
		do
		{
			yield return null;
			
			if (isNewState)	break;
		}
		while(!isNewState);
	}
	
	public void _AutoMove()
	{
		StartCoroutine(__AutoMove());
	}
	
	IEnumerator __AutoMove()
	{
		
		int boundsX = 295;
		int boundsY = 270;
		
		// Integer Random.Range excludes the max, so x lies in -295..294, y in -270..329 and the
		// delay is 5 to 9 seconds.
		int x = Random.Range(-boundsX, boundsX);
		int y = Random.Range(-boundsY, boundsY + 60);
		
		TweenPosition tp = GetComponent<TweenPosition>();
		tp.delay = Random.Range(5, 10);
		tp.from = transform.localPosition;
		tp.to = new Vector2(x, y);
		Prisalin.TweenResetStart<TweenPosition>(gameObject, false);
		
		yield return new WaitForSeconds(tp.delay);
		
		if (state != State.AutoMove)
		{
			yield break;
		}
		
		// After the delay the move starts. Facing follows its direction: identity when moving
		// right or straight up or down, the other rotation when moving left.
		if (tp.from.x <= tp.to.x)
		{
			transform.localRotation = Quaternion.identity;
		}
		else
		{
			transform.localRotation = new Quaternion(0, 180, 0, 0);
		}
	}
	
	IEnumerator Idle()
	{
		transform.GetChild(0).GetComponent<Collider>().enabled = false;
		GetComponent<TweenPosition>().enabled = false;
		
		Prisalin.TweenResetStart<TweenScale>(transform.GetChild(0).gameObject, false);
		
		do
		{
			yield return null;
			
			if (isNewState)	break;
		}
		while(!isNewState);
	}
	
	
	
	public void GetItem()
	{
		if (FindObjectOfType<UI_Ingame>().curTab == (int)Constants.CurTab.cta)
		{
			// On the cta tab the grant always goes to the cta slot of itemData, with the level
			// read in Init from the random kind.
			PData.itemData[(int)Constants.CurTab.cta].GetItem(lv);			
		}
		else
		{
			PData.itemData[idx].GetItem(lv);
		}
		FindObjectOfType<UI_Ingame>().Main_UpdateInfo();
		
		
		transform.localRotation = Quaternion.identity;
		
		transform.GetChild(0).gameObject.SetActive(false);
		
		UIManager.AddChildParticle(gameObject, FindObjectOfType<UI_Ingame>().main_GoParticleGetItem);
		
		if (isFeverItem)
		{
			FindObjectOfType<UI_Ingame>().Main_OpenPuFever();
		}
		
		// Items on the cta tab give no gold, because GoldAni is skipped.
		if (FindObjectOfType<UI_Ingame>().curTab == (int)Constants.CurTab.cta)
		{
			return;
		}
		
		
		StartCoroutine(GoldAni());
	}
	
	IEnumerator GoldAni()
	{
		UIManager.AudioPlay("effect_gold");
		transform.GetChild(1).gameObject.SetActive(true);
		
		TweenPosition tp = transform.GetChild(1).GetChild(0).GetComponentInChildren<TweenPosition>();
		// The target is the fixed point minus the item's local position. An item at (45, 75) gives
		// (100.5, 500).
		tp.to = new Vector2(145.5f - transform.localPosition.x, 575f - transform.localPosition.y);
		
		yield return new WaitForSeconds(tp.duration);
		
		
		
		PDataBase.asset[(int)AssetInfo.Type.COIN].Value4Save += Constants.ItemRewardGold;
		
		
		// This side coroutine sets Inactive, so FSMMain moves on to Inactive, which hides the coin
		// child.
		SetState(State.Inactive);

		if (FindObjectOfType<UI_Ingame>())
		{
			FindObjectOfType<UI_Ingame>().UpdateHUD();
		}
		UIManager.AudioPlay("effect_touchcoin");
	}
	
	IEnumerator Inactive()
	{
		transform.GetChild(1).gameObject.SetActive(false);
		
		do
		{
			yield return null;
			
			if (isNewState)	break;
		}
		while(!isNewState);
	}
	
	public void Destroy()
	{
		if (state == State.AutoMove)		return;
		NGUITools.DestroyImmediate(gameObject);
	}
	
	public enum State
	{
		AutoMove,
		Idle,
		Inactive,
	}
}
