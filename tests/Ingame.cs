/*
 * Builds a small ingame scene in code for each test: the UI manager, the loaded tables, the popup
 * framework, audio, a camera, and a UI_Ingame root that carries the child objects, prefabs and
 * components its screens look up by field or by name. The root stays inactive while it is
 * assembled and is switched on only at the end, so UI_Ingame wakes once, against a complete
 * hierarchy. Play marks the prolog and every tutorial cleared before it calls StartIngame.
 * StartIngame sets the ui, framework and audio fields, and PanelOpen and the derived tests read
 * them afterwards.
 */
using System;
using System.Linq;
using FenbeNia;
using UnityEngine;

/// <summary>
/// The ingame scene: UI_Ingame with the panels, widgets, characters and prefabs its screens look up,
/// the framework, the sound and a camera, on top of scene 0's singletons.
/// </summary>
public abstract class IngameTest : GameTest
{
	/// <summary>
	/// Set by StartIngame; PanelOpen and the derived tests read it once the scene has started.
	/// </summary>
	protected UI_Ingame ui;
	protected UIFramework framework;
	protected AudioController audio;

	/// <summary>Builds the scene and runs its first frame (UI_Ingame.Start).</summary>
	protected UI_Ingame StartIngame(Constants.StartType startType = Constants.StartType.시작하기)
	{
		// Scene 0 has booted: its singletons and the UI manager are there.
		new GameObject("UIManager").AddComponent<UIManager>();
		// Loaded up front, because the steps below and the tests' assertions read
		// XMLTableManager.Instance.
		LoadTables();
		// startType is static on UI_Ingame, so it is set before any instance exists.
		// CollectionTests uses it to start on 엔딩도감 or 미녀갤러리 instead of the default.
		UI_Ingame.startType = (int)startType;
		framework = MakeFramework();
		audio = new GameObject("AudioController").AddComponent<AudioController>();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();

		GameObject root = new GameObject("UI Root(ingame)");
		// Inactive while it is built, so UI_Ingame's Awake and Start cannot run against a
		// half-made hierarchy; the SetActive(true) near the end starts it.
		root.SetActive(false);
		ui = root.AddComponent<UI_Ingame>();
		ui.main_char = MakeChar(Child(root, "main_char"), 5);

		GameObject prefabs = new GameObject("prefabs");
		// Prefab templates sit under an inactive holder, so their own components stay dormant.
		prefabs.SetActive(false);
		ui.itemPrefab = Child(prefabs, "itemPrefab");
		ui.itemPrefab.AddComponent<UI_Item>();
		ui.itemPrefab.AddComponent<TweenPosition>().enabled = false;
		// The item's tap target is its first child. The tests click item.transform.GetChild(0),
		// which reaches this button.
		GameObject button = Child(ui.itemPrefab, Constants.item);
		button.AddComponent<UIButton>();
		button.AddComponent<Collider>();
		button.AddComponent<TweenScale>().enabled = false;
		// The coin tween gets a real 0.5 s duration. The tap test waits a further 0.6 s past the
		// first check before the gold reward is expected.
		Child(Child(ui.itemPrefab, "gold"), "coin").AddComponent<TweenPosition>().duration = 0.5f;
		ui.main_GoParticleGetItem = Child(prefabs, "particle");
		ui.room_GoCardPrefab = Child(prefabs, "card");
		Wire(ui.room_GoCardPrefab.AddComponent<UI_Card>());
		ui.ending_GoGridItem = Child(prefabs, "endingGridItem");
		ui.ending_GoGridItem.AddComponent<UISprite>();
		UI_EndingGridItem gridItem = ui.ending_GoGridItem.AddComponent<UI_EndingGridItem>();
		Wire(gridItem);
		MakeChar(gridItem.chars, 0);

		// Four item tabs, tab0 to tab3. Tab 3 holds the final item counted in the final-stage
		// test.
		ui.main_tabs = Enumerable.Range(0, 4).Select(i => Child(root, "tab" + i)).ToArray();
		ui.main_tabBtnGrid = Child(root, "tabBtnGrid").AddComponent<UIGrid>();
		// All four toggles share group 1, so NGUI keeps only one tab button on at a time.
		for (int i = 0; i < 4; i++) Child(ui.main_tabBtnGrid.gameObject, Constants.tab + i).AddComponent<UIToggle>().group = 1;
		ui.cardPu_Grid = Child(root, "cardGrid").AddComponent<UIGrid>();
		// Three card slots named Constants.card + 0 to 2. LevelUpThroughRoom picks card + 1.
		for (int i = 0; i < 3; i++) Wire(Child(ui.cardPu_Grid.gameObject, Constants.card + i).AddComponent<UI_Card>());
		ui.history_grid = Child(root, "historyGrid").AddComponent<UIGrid>();
		for (int i = 0; i < 6; i++) Child(ui.history_grid.gameObject, "slide" + i).AddComponent<UISprite>();
		// Must run before the steps below, which read goPanel, dialog_TrHUDType, dialog_char and
		// other fields that nothing above assigns.
		Wire(ui);

		// One inactive child per Panel value, named "Panel_" plus the value; PanelOpen and the
		// tests find panels by that name.
		foreach (UI_Ingame.Panel panel in Enum.GetValues(typeof(UI_Ingame.Panel)))
			Child(ui.goPanel, "Panel_" + panel).SetActive(false);
		Child(Child(root, "kkoShareSet"), "share");
		Child(ui.dialog_TrHUDType.gameObject, "mid");
		Child(ui.dialog_TrHUDType.gameObject, "ending");
		ui.dialog_GoFade[0].AddComponent<TweenAlpha>().duration = 0.2f;
		ui.dialog_LblLine.gameObject.AddComponent<TweenAlpha>().enabled = false;
		MakeChar(ui.dialog_char[0], 0);
		// Every dialog_char slot after the first is a texture side character with rotation and
		// position tweens. The dialogue test reads slot 2's texture name.
		foreach (GameObject side in ui.dialog_char.Skip(1))
		{
			side.AddComponent<UITexture>();
			side.AddComponent<TweenRotation>().enabled = false;
			side.AddComponent<TweenPosition>().enabled = false;
		}
		MakeChar(ui.applePu_GoTypeChar[0], 0);
		Child(ui.applePu_GoTypeResult[1], "frames").AddComponent<UI2DSpriteAnimation>().frames = new Sprite[3];
		Child(ui.history_GoType[1], "lock").AddComponent<UISprite>();
		ui.final_LblLv6Price.transform.parent.gameObject.AddComponent<UITexture>();
		ui.main_LblReady.gameObject.AddComponent<TweenAlpha>().enabled = false;
		ui.main_TxReady.gameObject.AddComponent<TweenAlpha>().enabled = false;
		ui.main_GoReady.AddComponent<Collider>();
		foreach (GameObject b in ui.upgradePu_GoBtn)
		{
			b.AddComponent<Collider>();
			b.AddComponent<UIButton>();
		}
		// Starts hidden, so a test can see that the scene itself opened it.
		ui.main_GoPuDaily.SetActive(false);
		ui.room_GoGrid.AddComponent<Animation>();
		ui.applePu_GoType[(int)Constants.ApplePuType.resultPu].AddComponent<Animation>();
		ui.ending_GoGrid.AddComponent<UIGrid>();

		root.SetActive(true);
		// A zero-length run after activation lets UI_Ingame start with everything in place.
		Host.Run(0);
		return ui;
	}

	/// <summary>A returning player: prolog and tutorials done.</summary>
	protected UI_Ingame Play(Constants.StartType startType = Constants.StartType.시작하기)
	{
		PDataBase.isClearProlog = true;
		// Covers every slot the tutorial array has, whatever its length.
		for (int i = 0; i < PDataBase.isClearTutorial.Length; i++) PDataBase.isClearTutorial[i] = true;
		return StartIngame(startType);
	}

	/// <summary>
	/// Creates an empty, active GameObject under parent. The scene's top-level objects are made
	/// with new GameObject and stay unparented.
	/// </summary>
	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>The OK button of the framework's popup.</summary>
	protected void PopupOk() { Click(framework, "PRINOTO_PopupOk"); }

	/// <summary>
	/// FindChild returns null for a panel that was never created, so the .gameObject access then
	/// throws instead of answering false.
	/// </summary>
	protected bool PanelOpen(UI_Ingame.Panel panel) { return ui.goPanel.transform.FindChild("Panel_" + panel).gameObject.activeSelf; }
}
