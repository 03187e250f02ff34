/*
 * Runs the logo screen. Awake plays the scene-entry animation, and a click on the object named
 * logo calls LoadIntro, which only initializes PelraRaPlugin ads with DOMAIN_21G; other names are
 * just logged.
 */
using UnityEngine;
using System.Xml.Serialization;
using FenbeNia;
using SA.Common.Pattern;
using ExtensionMethods;

public partial class UI_Logo : MonoBehaviour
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
	
	void OnClick(GameObject gui)
	{
		Debug.Log("gui.name : " + gui.name);
		
		if (gui.name == string.Empty)
		{
			
		}else if (gui.name == "logo")
		{
			LoadIntro();
		}
	}
	
	void OnDragOver(GameObject gui)
	{
		Debug.Log("gui.name : " + gui.name);
		
		if (gui.name == string.Empty)
		{
			
		}
	}
	
	void Init()
	{


	}
	
	void InitUI()
	{

	}
	
	public void LoadIntro()
	{
		PelraRaPlugin.Instance.initAd(PelraRaPlugin.DOMAIN_21G);
	}
}
