/*
 * Runs the intro screen. Awake plays the scene-entry animation, and Start sets the music, the
 * sound toggle and the free buttons. OnClick routes each click by the clicked object's name. Three
 * names store a start mode and call UIManager.StartGame. The others switch sound, or open and
 * close the asset popup, which AssetChgPu_UpdateUI fills from PDataBase and refreshes again when
 * the app resumes.
 */
using UnityEngine;
using System.Xml.Serialization;
using FenbeNia;
using SA.Common.Pattern;
using ExtensionMethods;

public partial class UI_Intro : MonoBehaviour
{
	State state;
	int idx;
	public Del del;
	
	public GameObject goAssetChgPu;
	public Transform toogleAssetChgPu;
	public UIToggle[] toggleSound;
	public UILabel[] assetChgPu_LblPDAsset;
	public GameObject[] assetChgPu_GoClear;
	public GameObject[] assetChgPu_GoBtnFree;
	
	void Awake()
	{
		PrinoToSingletonGameObject<UIFramework>.Instance.SceneStartAni();
	}
	
	void Start()
	{
		Init();
		InitUI();
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BC21ADLib.ReqADEnd();
		}
	}
	
	void OnClick(GameObject gui)
	{
		Debug.Log("gui.name : " + gui.name);
		
		if (gui.name == string.Empty)
		{
			
		}
		else if (gui.name == "start")
		{
			// startType is static, so the chosen mode is already stored on UI_Ingame when
			// StartGame is called.
			UI_Ingame.startType = (int)Constants.StartType.시작하기;
			PrinoToSingletonNewGameObject<UIManager>.Instance.StartGame();

		}
		else if (gui.name == "gallery")
		{
			// With beautyLine at zero or below, only a one-button popup with localized text62
			// appears and the gallery does not start.
			if (PData.beautyLine <= 0)
			{
				PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(Localization.Get("text62"), UIFramework.ButtonType.one, null, null);
				return;
			}
			
			
			UI_Ingame.startType = (int)Constants.StartType.미녀갤러리;		
			PrinoToSingletonNewGameObject<UIManager>.Instance.StartGame();
		}
		else if (gui.name == "ending")
		{
			UI_Ingame.startType = (int)Constants.StartType.엔딩도감;		
			PrinoToSingletonNewGameObject<UIManager>.Instance.StartGame();		
		}
		else if (gui.name == "toggleOn")
		{
			// toggleOn turns music and effects off and toggleOff turns both on, so the two
			// channels always change together.
			UIManager.SetMusic(false);
			UIManager.SetSFX(false);
		}
		else if (gui.name == "toggleOff")
		{
			UIManager.SetMusic(true);
			UIManager.SetSFX(true);
		}
		else if (gui.name == "eventPu")
		{
			goAssetChgPu.SetActive(true);
			// Child 1 selects the popup's second tab, while assetChg selects child 0; the ad icon
			// stays hidden until close requests it again.
			toogleAssetChgPu.GetChild(1).GetComponent<UIToggle>().value = true;
			
			AssetChgPu_UpdateUI();
			
			BC21ADLib.HideADIcon();
		}
		else if (gui.name == "assetChg")
		{
			goAssetChgPu.SetActive(true);
			toogleAssetChgPu.GetChild(0).GetComponent<UIToggle>().value = true;
			
			AssetChgPu_UpdateUI();
			
			BC21ADLib.HideADIcon();
		}
		else if (gui.name == "close")
		{
			goAssetChgPu.SetActive(false);
			
			BC21ADLib.ReqADIcon(true);
		}
	}
	
	void OnDragOver(GameObject gui)
	{
		Debug.Log("gui.name : " + gui.name);
		
		if (gui.name == string.Empty)
		{
			
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		// Refreshes only on resume, so coin or event changes made while in the background show on
		// return.
		if (pause == false)
		{
			print("OnApplicationPause : " + pause);
			
			AssetChgPu_UpdateUI();
		}
	}
	
	void Init()
	{
		

	}
	
	void InitUI()
	{
		UIManager.AudioPlayMusic(Constants.mainBGM);
		
		if (!AudioController.IsMusicEnabled())
		{
			// Keeps the toggle in line with a stored music-off setting.
			toggleSound[(int)ToggleSound.Off].Set(true);
		}
		
		toogleAssetChgPu.GetChild(0).GetComponent<UIToggle>().startsActive = false;
		
		foreach(GameObject go in assetChgPu_GoBtnFree)
		{
			go.SetActive(PelraRaPlugin.Instance.isUsePelraRa());
		}
	}
	
	public void AssetChgPu_PlaySFX()
	{
	}
	
	public void AssetChgPu_UpdateUI()
	{
		foreach(UILabel l in assetChgPu_LblPDAsset)
		{
			l.text = PDataBase.asset[(int)AssetInfo.Type.COIN].ValueToString;
		}
		
		// Events rec_facebook, rec_twitter, sub_kkoStory and sub_facebook light marks 0 to 3.
		// Marks are only switched on here, never off.
		if (PDataBase.isClearAssetEvent[(int)Constants.AssetEvent.rec_facebook])		assetChgPu_GoClear[0].SetActive(true);
		if (PDataBase.isClearAssetEvent[(int)Constants.AssetEvent.rec_twitter])		assetChgPu_GoClear[1].SetActive(true);
		if (PDataBase.isClearAssetEvent[(int)Constants.AssetEvent.sub_kkoStory])		assetChgPu_GoClear[2].SetActive(true);
		if (PDataBase.isClearAssetEvent[(int)Constants.AssetEvent.sub_facebook])		assetChgPu_GoClear[3].SetActive(true);
	}
}
