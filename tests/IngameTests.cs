/*
 * Drives the ingame scene that IngameTest builds, using taps and simulated time, then checks the
 * player data, the saved data and the visible panel that each screen leaves behind. Most tests
 * call Play, click named buttons on ui, UIManager.Instance or the framework, advance time with
 * Host.Run, and assert on PData, PDataBase and ui.curPanel. LevelUpThroughRoom is shared by the
 * level-up test and the dialogue test. CollectionTests reaches the gallery, history and ending
 * screens by passing a start type to Play.
 */
using System;
using System.Linq;
using FenbeNia;
using UnityEngine;
using Xunit;

/// <summary>The ingame screens: main play, cards, room, level-up, dialogue, apple, upgrades, final stage.</summary>
public class IngameTests : IngameTest
{
	static XMLTableManager Tables { get { return XMLTableManager.Instance; } }

	/// <summary>
	/// Deserializes the stored copy of the item data, not the live PData.itemData, so assertions
	/// see what was last saved.
	/// </summary>
	static GameData.ItemData[] SavedItems() { return (GameData.ItemData[])StorageManager.GetSerializePData(PData.itemData); }

	[Fact]
	public void TappedItemIsCollectedAndAFullBarOpensTheCardPopup()
	{
		Play();
		// A second of play fills tab 0 up to Constants.ItemMaxCnt.
		Host.Run(1f);
		// Every fifth item made saves the items.
		Assert.Equal(Constants.ItemMaxCnt, SavedItems()[0].Count);
		UI_Item item = ui.main_tabs[0].GetComponentsInChildren<UI_Item>().First();
		int pickup = Tables.itemTable[0].Exp;
		// Leaves Exp exactly one pickup short of level 0's ReqBP, so this single tap fills the
		// bar. For instance, with ReqBP 100 and a pickup of 10, Exp starts at 90 and ends at 100.
		PData.itemData[0].Exp = Tables.lvTable[0].ReqBP - pickup;

		Click(ui, item.transform.GetChild(0).gameObject);
		Host.Run(0.6f);
		Assert.Equal(Tables.lvTable[0].ReqBP, PData.itemData[0].Exp);
		// At 0.6 s the bar is full, the card popup is up and the saved count has dropped by one,
		// but gold is still 0. The reward arrives only after the next 0.6 s.
		Assert.Equal(0, PDataBase.asset[0].Value);
		Assert.Equal(UI_Ingame.Panel.cardPu, ui.curPanel);
		Assert.Equal(Constants.ItemMaxCnt - 1, SavedItems()[0].Count);
		Assert.Equal(Quaternion.identity, item.transform.localRotation);

		Host.Run(0.6f);
		Assert.Equal(Constants.ItemRewardGold, PDataBase.asset[0].Value);
	}

	[Fact]
	public void HUDWaitsForTheWalkToAnItemThenAnswers()
	{
		Play();
		Host.Run(1f);
		UI_Item item = ui.main_tabs[0].GetComponentsInChildren<UI_Item>().First();

		Click(ui, item.transform.GetChild(0).gameObject);
		// Upgrade is clicked while the character is still walking to the item, and it gets no
		// answer: the panel stays main.
		Click(ui, Constants.upgrade);
		Assert.Equal(UI_Ingame.Panel.main, ui.curPanel);

		// The walk and the wandering turn the body between mirrored and not, never to a zero rotation.
		for (float end = Time.time + 1.2f; Time.time < end; )
		{
			Host.Run(0);
			Quaternion body = ui.main_char.body[1].transform.localRotation;
			// This is the squared norm of the quaternion. It is zero only for an all-zero,
			// uninitialised rotation.
			Assert.NotEqual(0f, body.x * body.x + body.y * body.y + body.z * body.z + body.w * body.w);
		}
		// After the walk, the same click opens upgradePu.
		Click(ui, Constants.upgrade);
		Assert.Equal(UI_Ingame.Panel.upgradePu, ui.curPanel);
		Click(UIManager.Instance, Constants.close);
		Click(ui, ui.main_tabBtnGrid.GetChild(1).gameObject);
		Assert.Equal(1, ui.curTab);
	}

	/// <summary>Fills each item tab, picks card 1 in its popup, then styles up in the room.</summary>
	void LevelUpThroughRoom()
	{
		for (int tab = 0; tab < 3; tab++)
		{
			// Each of tabs 0 to 2 is filled to the current level's ReqBP, so clicking its tab
			// button opens the card popup. Card 1 is then picked and confirmed.
			PData.itemData[tab].Exp = Tables.lvTable[PData.Lv].ReqBP;
			Click(ui, ui.main_tabBtnGrid.GetChild(tab).gameObject);
			Assert.Equal(UI_Ingame.Panel.cardPu, ui.curPanel);
			Click(ui, Constants.card + 1);
			Click(ui, Constants.ok);
		}
		Click(ui, Constants.room);
		Assert.True(ui.room_GoBtn.activeSelf);
		Click(ui, Constants.styleUp);
		// Lets the style-up settle before the callers assert on the level.
		Host.Run(0.1f);
	}

	[Fact]
	public void CardsForEveryTabAndStyleUpLevelUpThenTheMidDialogueOpens()
	{
		// Starts at level 1, so the three cards and the style-up lift the player to 2.
		PData.Lv = 1;
		Play();
		LevelUpThroughRoom();

		Assert.Equal(2, PData.Lv);
		Assert.Equal(new[] { "f_h0_01", "a_h0_01", null }, PData.charSetData.hair);
		Assert.Equal(UI_Ingame.Panel.lvupPu, ui.curPanel);
		// The label reads the new level, the text0 suffix, and that level's title in brackets.
		Assert.Equal("2" + Localization.Get("text0") + " [" + Tables.lvTable[2].title + "]", ui.lvupPu_LblInfo[0].text);

		Click(UIManager.Instance, Constants.close);
		// Closing the level-up popup and waiting 0.5 s opens the mid dialogue named after the
		// level that was left: MidDialog1 for 1 to 2.
		Host.Run(0.5f);
		Assert.Equal(UI_Ingame.Panel.dialog, ui.curPanel);
		Assert.Equal(XMLTableManager.Load<XMLTable.DialogTable>("MidDialog1")[0].line, ui.dialog_LblLine.text);
	}

	[Fact]
	public void DialogueNextWalksTheLinesAndTheLastClosesIt()
	{
		Play();
		LevelUpThroughRoom();
		Click(UIManager.Instance, Constants.close);
		Host.Run(0.5f);
		// PData.Lv keeps its start value here, and the level left is 0, so the lines come from
		// MidDialog0.
		XMLTable.DialogTable[] lines = XMLTableManager.Load<XMLTable.DialogTable>("MidDialog0");

		Click(ui, Constants.next);
		Host.Run(0.1f);
		Assert.Equal(lines[1].line, ui.dialog_LblLine.text);
		Assert.True(ui.dialog_char[2].activeSelf);
		Assert.Equal(lines[1].char2, ui.dialog_char[2].GetComponent<UITexture>().mainTexture.name);

		Click(ui, Constants.next);
		// Next on the last line ends the dialogue and returns to main with the dialog panel
		// hidden.
		Host.Run(0.5f);
		Assert.Equal(UI_Ingame.Panel.main, ui.curPanel);
		Assert.False(ui.goPanel.transform.FindChild("Panel_dialog").gameObject.activeSelf);
		// Level 1 asks for a store review once the dialogue is over.
		Assert.Equal(Localization.Get("text67"), framework.label.GetComponent<UILabel>().text);
	}

	[Fact]
	public void AppleDrawAddsBPAndRestartsTheCooldownWhichBuyingSkips()
	{
		PData.Lv = 1;
		// 200 gold covers one apple purchase. Buying takes the balance to 50, so buyApple costs
		// 150 here, the same figure the timer popup shows.
		PDataBase.asset[0].Value = 200;
		Play();
		Click(ui, Constants.apple);
		Assert.True(ui.applePu_GoType[(int)Constants.ApplePuType.startPu].activeSelf);

		Click(ui, Constants.call);
		// Called directly to finish the draw.
		ui.ApplePu_Result();
		// The draw adds one of level 1's two apple BP values, which are stored as strings and
		// parsed.
		Assert.Contains(PData.itemData[0].Exp, new[] { int.Parse(Tables.lvTable[1].appleBPtrue), int.Parse(Tables.lvTable[1].appleBPfalse) });
		Assert.Equal(360, PData.appleTimer);
		// The 360 cooldown is also written to PlayerPrefs, not only to PData.
		Assert.Equal(360, PlayerPrefs.GetInt(Constants.appleTimer));

		Click(UIManager.Instance, Constants.close);
		Click(ui, Constants.apple);
		Assert.True(ui.applePu_GoType[(int)Constants.ApplePuType.timerPu].activeSelf);
		Assert.Equal("150", ui.applePu_LblTimerPu[1].text);

		Click(ui, Constants.buyApple);
		Assert.Equal(50, PDataBase.asset[0].Value);
		// Buying clears the timer to 0 and brings back the start popup.
		Assert.Equal(0, PData.appleTimer);
		Assert.True(ui.applePu_GoType[(int)Constants.ApplePuType.startPu].activeSelf);
	}

	[Fact]
	public void ItemUpgradeTakesTheNextRowsPriceAndShortGoldOpensTheOfferwall()
	{
		// 150 gold pays for the level-1 upgrade at itemTable[1].Price but not for the next one.
		// The second click only logs the offerwall, leaving Lv at 1 and the popup closed.
		PDataBase.asset[0].Value = 150;
		Play();
		Click(ui, Constants.upgrade);
		Click(ui, Constants.upgrade + 0);
		PopupOk();
		Assert.Equal(1, PData.itemData[0].Lv);
		Assert.Equal(150 - Tables.itemTable[1].Price, PDataBase.asset[0].Value);

		// Log captures the log output that the action writes.
		string log = Log(() => Click(ui, Constants.upgrade + 0));
		Assert.Contains("[Offerwall] offerwall 4", log);
		Assert.False(framework.popup.activeSelf);
		Assert.Equal(1, PData.itemData[0].Lv);
	}

	[Fact]
	public void DailyRewardPaysThirty()
	{
		// A claim two days old makes the daily popup show at start.
		PData.dailyReward = DateTime.Now.AddDays(-2);
		Play();
		Assert.True(ui.main_GoPuDaily.activeSelf);

		Click(ui, Constants.dailyClose);
		// Closing the popup pays 30 onto a balance of 0.
		Assert.Equal(30, PDataBase.asset[0].Value);
		Assert.False(ui.main_GoPuDaily.activeSelf);
	}

	[Theory]
	[InlineData(300, Constants.FinalType.화떡녀)]
	[InlineData(800, Constants.FinalType.존예보스)]
	[InlineData(2000, Constants.FinalType.성괴녀)]
	public void FinalStageUnlockThenStopReachesLevelSixWithTheTypeOfItsBP(int bp, Constants.FinalType type)
	{
		PData.Lv = 5;
		// Level 5 starts on the final panel. Unlocking takes 1200 down to 200, so it costs 1000.
		PDataBase.asset[0].Value = 1200;
		Play();
		Assert.Equal(UI_Ingame.Panel.final, ui.curPanel);

		Click(ui, Constants.openLv6);
		PopupOk();
		Assert.Equal(200, PDataBase.asset[0].Value);
		Assert.True(PData.isOpenLv5);

		Click(ui, Constants.closeLv6Pu);
		Host.Run(1f);
		Assert.Equal(PData.itemData[3].Count, ui.main_tabs[3].GetComponentsInChildren<UI_Item>().Length);
		// The final item's BP picks the final type. The rows pair 300, 800 and 2000 with 화떡녀, 존예보스
		// and 성괴녀, and the title bands in RulesTests split at 700 and 2000.
		PData.itemData[3].Exp = bp;
		Click(ui, Constants.stop);
		Click(ui, Constants.goLvupPu);

		Assert.Equal(6, PData.Lv);
		Assert.Equal((int)type, PData.charSetData.finalType);
		Assert.Equal(UI_Ingame.Panel.lvupPu, ui.curPanel);
		// The level-6 title comes from localization key "text" + (22 + type).
		Assert.Equal("6" + Localization.Get("text0") + " [" + Localization.Get("text" + (22 + (int)type)) + "]", ui.lvupPu_LblInfo[0].text);
		// The lv6 view and its final texture are checked only for the other two types.
		if (type != Constants.FinalType.성괴녀)
		{
			Assert.True(ui.lvupPu_GoTypeLv6[(int)Constants.LvupPuTypeLv6.lv6].activeSelf);
			Assert.Same(ui.finalCharTxSource[(int)type], ui.lvupPu_TxLv6.mainTexture);
		}
	}

	[Fact]
	public void TutorialShowsOnceAndItsCloseClearsIt()
	{
		Play();
		// Play cleared every tutorial, so only the room tutorial is reset here.
		PDataBase.isClearTutorial[(int)Constants.Tutorial.room] = false;
		Click(ui, Constants.room);
		Assert.Equal(UI_Ingame.Panel.tutorial, ui.curPanel);
		Assert.Equal(Localization.Get("text30"), ui.tutorial_LblMent[1].text);

		Click(ui, Constants.close);
		// The tutorial's own close, then the UIManager close, mark it cleared and leave the room
		// panel up.
		Click(UIManager.Instance, Constants.close);
		Assert.True(PDataBase.isClearTutorial[(int)Constants.Tutorial.room]);
		Assert.Equal(UI_Ingame.Panel.room, ui.curPanel);

		Click(ui, Constants.goBack);
		// Going back and re-entering goes straight to the room, so the tutorial shows only once.
		Click(ui, Constants.room);
		Assert.Equal(UI_Ingame.Panel.room, ui.curPanel);
	}
}

/// <summary>The gallery, the history of a line and the ending collection.</summary>
public class CollectionTests : IngameTest
{
	[Fact]
	public void LockedEndingIsBoughtAndReplayed()
	{
		// Endings 0 to 2 are owned; index 5 stays locked.
		for (int i = 0; i < 3; i++) PData.endingData[i] = new GameData.EndingData(i, new GameData.CharSetData());
		// 700 gold buys one ending at EndingPrice and leaves 100, so the price is 600.
		PDataBase.asset[0].Value = 700;
		Play(Constants.StartType.엔딩도감);
		Host.Run(0.1f);
		// The sixth grid child is ending index 5, which is labelled "엔딩 6", one higher than its
		// index.
		GameObject item = ui.ending_GoGrid.transform.GetChild(5).gameObject;
		Assert.Equal(Constants.EndingPrice.ToString(), item.GetComponent<UI_EndingGridItem>().lblPrice.text);

		Click(ui, item);
		PopupOk();
		Host.Run(1f);
		Assert.Equal(100, PDataBase.asset[0].Value);
		Assert.NotNull(PData.endingData[5]);
		Assert.Equal(UI_Ingame.Panel.dialog, ui.curPanel);
		Assert.Equal("엔딩 6", ui.dialog_LblHUD[1].text);
		Assert.Equal(XMLTableManager.Load<XMLTable.DialogTable>("EndingDialog5")[0].line, ui.dialog_LblLine.text);

		// Skipping returns to the ending panel, and the bought item now shows a title where the
		// price was.
		Click(ui, Constants.skip);
		Host.Run(0.5f);
		Assert.Equal(UI_Ingame.Panel.ending, ui.curPanel);
		Assert.Equal("엔딩 6", item.GetComponent<UI_EndingGridItem>().lblTitle.text);

		Click(ui, item);
		Host.Run(1f);
		Assert.Equal(UI_Ingame.Panel.dialog, ui.curPanel);
		// Replaying an owned ending costs nothing: the balance stays at 100.
		Assert.Equal(100, PDataBase.asset[0].Value);
	}

	[Fact]
	public void GalleryStepsRoundTheFinishedLinesAndOpensTheirHistory()
	{
		PData.beautyLine = 2;
		// Gallery entry 0 gets the final type 존예보스, and the gallery shows finalCharTxSource[1] for
		// it.
		PData.galleryData[0].charSetData[(int)UI_Char.Type.Final].finalType = (int)Constants.FinalType.존예보스;
		Play(Constants.StartType.미녀갤러리);
		Assert.Equal(UI_Ingame.Panel.gallery, ui.curPanel);
		Assert.Same(ui.finalCharTxSource[1], ui.gallery_GoFinal.mainTexture);
		Assert.True(ui.gallery_GoFinal.gameObject.activeSelf);

		// Right steps from the first entry to the one labelled 2, then to 1, and left returns to
		// 2. The final image is hidden for these entries.
		Click(ui, Constants.right);
		Assert.Equal(string.Format(Localization.Get("text15"), 2), ui.gallery_LblInfo.text);
		Assert.False(ui.gallery_GoFinal.gameObject.activeSelf);
		Click(ui, Constants.right);
		Assert.Equal(string.Format(Localization.Get("text15"), 1), ui.gallery_LblInfo.text);
		Click(ui, Constants.left);
		Assert.Equal(string.Format(Localization.Get("text15"), 2), ui.gallery_LblInfo.text);

		Click(ui, Constants.goHistory);
		Assert.Equal(UI_Ingame.Panel.history, ui.curPanel);
		Assert.Equal(string.Format(Localization.Get("text15"), 2), ui.history_LblInfo[0].text);
		// The history's level label uses level 1's title from lvTable.
		Assert.Equal("1" + Localization.Get("text0") + " [" + XMLTableManager.Instance.lvTable[1].title + "]", ui.history_LblInfo[2].text);

		Click(ui, Constants.goBack);
		Assert.Equal(UI_Ingame.Panel.gallery, ui.curPanel);
	}
}
