/*
 * Runs the tutorial screen. Awake plays the scene-entry animation, and Start runs the empty Init
 * and InitUI. Clicks are routed by object name. Only gameStart acts: it loads the intro scene and
 * marks the main tutorial cleared in PDataBase, while other names are just logged.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Linq;
using System;
using FenbeNia;
using SA.Common.Pattern;
using ExtensionMethods;

public partial class UI_Tutorial : MonoBehaviour
{
	State state;
	int idx;
	public Del del;
	
	public GameObject go;
	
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
	}
	
	void Init()
	{
	}
	
	void InitUI()
	{
	}
	
	void OnClick(GameObject gui)
	{
		Debug.Log("gui.name : " + gui.name);
		
		if (gui.name == string.Empty)
		{
			
		}else if (gui.name == "gameStart")
		{
			// The scene load is requested first, then the main tutorial is marked cleared, so it is not
			// shown again.
			PrinoToSingletonNewGameObject<UIManager>.Instance.LoadLevel(UIManager.Scene.intro, false);
			
			PDataBase.ClearTutorial((int)Constants.Tutorial.main);
		}
		else if (gui.name.Contains("asdf"))
		{
			
		}
	}
	
	void OnDragOver(GameObject gui)
	{
		Debug.Log("gui.name : " + gui.name);
		
		if (gui.name == string.Empty)
		{
			
		}
	}
}
