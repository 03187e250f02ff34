using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FenbeNia;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The game keeps its state in statics (PData, singletons, PlayerPrefs): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty stand-in engine with its own persistentDataPath and a new player, and
/// fails when a script threw on the way (Unity would only have logged it).
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.Reset();
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"))).FullName;
		Application.targetFrameRate = -1;
		Debug.isDebugBuild = false;
		PDataBase.Init();
		PData.Init();
		PData.Lv = 0;
		PData.AppleLv = 0;
		PData.ItemRegenLv = 0;
		PData.isOpenLv5 = false;
		PData.appleTimer = 0;
		PData.dailyReward = DateTime.Now;
		UIManager.loadingScene = UIManager.Scene.main;
		SceneManager.isLoading = false;
		UI_Ingame.startType = 0;
	}

	public virtual void Dispose()
	{
		List<Exception> thrown = Host.Exceptions.ToList();
		Host.Reset();
		Directory.Delete(Application.persistentDataPath, true);
		if (thrown.Count > 0) throw new AggregateException("the scripts threw", thrown);
	}

	/// <summary>The two scene singletons of scene 0, with every table loaded after one frame.</summary>
	protected static XMLTableManager LoadTables()
	{
		new GameObject("StorageManager").AddComponent<StorageManager>();
		XMLTableManager tables = new GameObject("XMLTableManager").AddComponent<XMLTableManager>();
		Host.Run(0);
		return tables;
	}

	/// <summary>The framework's popup, loading bar and scene fade, as every scene holds them.</summary>
	protected static UIFramework MakeFramework()
	{
		GameObject go = new GameObject("UIFramework");
		go.SetActive(false);
		UIFramework framework = go.AddComponent<UIFramework>();
		Wire(framework);
		framework.label.AddComponent<UILabel>();
		framework.popup.SetActive(false);
		go.SetActive(true);
		return framework;
	}

	/// <summary>What NGUI does for a tap: OnClick(button) sent to the target's object.</summary>
	protected static void Click(Component target, string button)
	{
		Click(target, new GameObject(button));
	}

	protected static void Click(Component target, GameObject button)
	{
		target.SendMessage("OnClick", button);
	}

	/// <summary>What the engine logged while the action ran.</summary>
	protected static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	#region Scene building
	/// <summary>Array sizes the screens index into; other arrays get two.</summary>
	static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
	{
		{ "lblHUD", 4 }, { "goHUD", 4 }, { "finalCharTxSource", 3 }, { "applePu_GoType", 3 }, { "applePu_LblStartPu", 3 },
		{ "assetChgPu_GoClear", 4 }, { "dialog_char", 3 }, { "main_tabs", 4 }, { "room_GoCardParent", 3 },
		{ "upgradePu_SpItem", 3 }, { "upgradePu_LblLv", 5 }, { "upgradePu_LblDesc", 3 }, { "upgradePu_LblPrice", 5 },
		{ "upgradePu_GoBtn", 5 }, { "upgradePu_LblLvup", 3 }, { "history_LblInfo", 6 }, { "face", 3 }, { "hair", 3 },
		{ "style", 4 }, { "particleGetItem", 3 }, { "lblInfo", 2 }, { "goType", 1 }, { "btn", 2 },
	};

	/// <summary>Does the scene's part for a component: each empty public field gets a child object
	/// named after it, holding the component the field's type asks for (UI_Char parts included).</summary>
	protected static void Wire(MonoBehaviour mb)
	{
		foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			object value = f.GetValue(mb);
			Type type = f.FieldType;
			if (type.IsArray && IsSceneType(type.GetElementType()) && (value == null || ((Array)value).Length == 0))
			{
				int count;
				Array array = Array.CreateInstance(type.GetElementType(), sizes.TryGetValue(f.Name, out count) ? count : 2);
				for (int i = 0; i < array.Length; i++) array.SetValue(Make(type.GetElementType(), f.Name + i, mb.transform), i);
				f.SetValue(mb, array);
			}
			else if (IsSceneType(type) && !(value as Object)) f.SetValue(mb, Make(type, f.Name, mb.transform));
		}
	}

	static bool IsSceneType(Type t)
	{
		return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || typeof(Texture).IsAssignableFrom(t);
	}

	static object Make(Type type, string name, Transform parent)
	{
		if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D { name = name };
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		if (type == typeof(GameObject)) return go;
		if (type == typeof(Transform)) return go.transform;
		if (type == typeof(UI_Char)) return MakeChar(go, 0);
		return go.AddComponent(type);
	}

	/// <summary>A character with its panel, body parts and walking tween.</summary>
	protected static UI_Char MakeChar(GameObject go, int depth)
	{
		go.AddComponent<UIPanel>().depth = depth;
		UI_Char c = go.AddComponent<UI_Char>();
		Wire(c);
		c.charType[1].AddComponent<UITexture>();
		c.character.AddComponent<TweenPosition>().enabled = false;
		c.body_after[1].gameObject.AddComponent<TweenAlpha>().enabled = false;
		new GameObject("style3 part").transform.parent = c.style[3].transform;
		return c;
	}
	#endregion
}
