/*
 * Checks the game rules without any scene. Card choices and level-ups set the character's hair,
 * face and style names and the ending index. Item counts and experience follow the player level,
 * item prices follow the item table, and gold is checked and spent through AssetInfo. LevelUp
 * writes the chosen card indices into PData.cardData the way the card popups do and then calls
 * PData.LvUp, so each test is a sequence of card picks. Most tests load the tables first, because
 * levels, items and endings are read from them.
 */
using System;
using System.Linq;
using FenbeNia;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: the looks of each level and the ending, items, the wallet.</summary>
public class RulesTests : GameTest
{
	/// <summary>Picks cards {hair, face, style} as the card popups do, then levels up.</summary>
	static void LevelUp(int hair, int face, int style, bool isFinal = false)
	{
		// The cardData slots are 0 for hair, 1 for face and 2 for style.
		PData.cardData[0].idx = hair;
		PData.cardData[1].idx = face;
		PData.cardData[2].idx = style;
		PData.LvUp(isFinal);
	}

	[Fact]
	public void OneCardPathFromLevelZeroToSixSetsEachLookAndItsEndings()
	{
		LoadTables();
		LevelUp(0, 0, 0);
		// From level 0: all card 0 first, then hair 1, face 2 and style 2.
		LevelUp(1, 2, 2);
		Assert.Equal(new[] { "f_h0_01", "a_h0_01", null }, PData.charSetData.hair);
		Assert.Equal(new[] { "d_f0_02", "d_f_basic_1", "d_f_basic_2" }, PData.charSetData.face);
		Assert.Equal(new[] { "e_t_basic0", "e_b_basic0", "e_s0_02", null }, PData.charSetData.style);
		Assert.Equal(new[] { 1, 0, 2 }, PData.preCardDataIdx);

		LevelUp(2, 1, 0);
		Assert.Equal(new[] { "f_h1_12", "a_h1_12", null }, PData.charSetData.hair);
		Assert.Equal("d_f1_01", PData.charSetData.face[1]);
		Assert.Equal("e_s1_20", PData.charSetData.style[0]);

		LevelUp(0, 0, 1);
		Assert.Equal(new[] { "f_h1_12_0", "a_h1_12_0", null }, PData.charSetData.hair);
		Assert.Equal("d_f2_00", PData.charSetData.face[2]);
		Assert.Equal("e_s2_21", PData.charSetData.style[1]);

		LevelUp(1, 1, 1);
		Assert.Equal("f_h3_11", PData.charSetData.hair[2]);
		Assert.Equal("d_f3_01", PData.charSetData.face[2]);
		Assert.Equal("e_s3_21", PData.charSetData.style[3]);
		// Gallery entry 0 keeps a snapshot per level. Its charSetData[2] still holds the level-3
		// face, d_f2_00, after this level-up replaced face[2] with d_f3_01.
		Assert.Equal("d_f2_00", PData.galleryData[0].charSetData[2].face[2]);
		// Level-1 hair 1 and style 2, level-3 face 0.
		Assert.Equal(16, PData.GetEndingIdx());

		PData.itemData[3].Exp = 2000;
		// 2000 BP on the final item plus isFinal reach level 6 as 성괴녀, which moves the ending to
		// 27, the highest index.
		LevelUp(0, 0, 0, true);
		Assert.Equal(6, PData.Lv);
		Assert.Equal((int)Constants.FinalType.성괴녀, PData.galleryData[0].charSetData[4].finalType);
		Assert.Equal(27, PData.GetEndingIdx());
	}

	[Fact]
	public void EveryCardPathOfLevelsOneAndThreeMatchesExactlyOneEndingRow()
	{
		XMLTableManager tables = LoadTables();
		int[] endings = new int[27];
		for (int path = 0; path < 27; path++)
		{
			// Only the picks at levels 1 and 3 vary, and path is read in base 3. For example, 14 =
			// 1·9 + 1·3 + 2 gives hair 1, style 1 and face 2.
			int hair = path / 9, style = path / 3 % 3, face = path % 3;
			// Resets before each path so picks do not carry over, and starts again from level 0.
			PData.Init();
			PData.Lv = 0;
			LevelUp(0, 0, 0);
			LevelUp(hair, 0, style);
			LevelUp(0, 0, 0);
			LevelUp(0, face, 0);
			// Gallery slot 0 holds the level-1 look and slot 2 holds the level-3 face that the
			// ending rows test.
			CharSetData lv2 = PData.galleryData[0].charSetData[0];
			string lv4Face = PData.galleryData[0].charSetData[2].face[2];
			Assert.Single(tables.endingTable, e => e.condFace == lv4Face && e.condHair0 == lv2.hair[0]
				&& e.condHair1 == lv2.hair[1] && e.condStyle == lv2.style[2]);
			endings[path] = PData.GetEndingIdx();
		}
		// Together the 27 paths reach every ending from 1 to 24 and nothing else, so 25 to 27 are
		// not reached by these picks.
		Assert.Equal(Enumerable.Range(1, 24), endings.Distinct().OrderBy(e => e));
	}

	[Fact]
	public void ItemCountIsCappedByPlayerLevelAndDestroyStopsAtZero()
	{
		ItemData item = new ItemData(0);
		while (item.Create()) { }
		// At the starting level an item caps at 15, and Create answers false once the cap stops
		// it.
		Assert.Equal(15, item.Count);

		PData.Lv = 1;
		item.Count = 9;
		Assert.True(item.Create());
		// At level 1 the cap is 10: from 9, one Create succeeds and the next one fails.
		Assert.False(item.Create());
		Assert.Equal(10, item.Count);

		item.Count = 1;
		Assert.True(item.Destroy());
		// Destroy answers false at 0 and never goes below it.
		Assert.False(item.Destroy());
		Assert.Equal(0, item.Count);
	}

	[Fact]
	public void ItemIsFullAtTheLevelsBPUpToLevelFiveAndTheFinalItemNeverIs()
	{
		XMLTableManager tables = LoadTables();
		PData.Lv = 2;
		ItemData item = PData.itemData[1];
		item.Exp = tables.lvTable[2].ReqBP - 1;
		// One below level 2's ReqBP is not full, and reaching it exactly is.
		Assert.False(item.IsMaxExp());
		item.Exp++;
		Assert.True(item.IsMaxExp());
		PData.itemData[3].Exp = 100000;
		// The final item, index 3, is never full, even at 100000.
		Assert.False(PData.itemData[3].IsMaxExp());
		PData.Lv = 6;
		// At level 6 a regular item is not full either.
		Assert.False(item.IsMaxExp());
	}

	[Fact]
	public void ItemPriceIsTheNextRowsUpToLevelNine()
	{
		XMLTableManager tables = LoadTables();
		ItemData item = new ItemData(0);
		item.Lv = 8;
		// Price reads the next row: Lv 8 costs itemTable[9].Price. At Lv 9 there is no row 10
		// among the 10 rows, so it is 0.
		Assert.Equal(tables.itemTable[9].Price, item.Price);
		item.Lv = 9;
		Assert.Equal(0, item.Price);
	}

	[Fact]
	public void CheckAssetPaysByDefaultAndRefusesAShortBalance()
	{
		// Needed because a payment is saved through StorageManager.
		new GameObject("StorageManager").AddComponent<StorageManager>();
		PDataBase.asset[0].Value = 100;
		int refused = 0;

		// The default call spends: 100 − 60 leaves 40.
		Assert.Equal(Constants.ErrorCode.S_OK, AssetInfo.CheckAsset(new AssetInfo(AssetInfo.Type.COIN, 60)));
		Assert.Equal(40, PDataBase.asset[0].Value);
		// With false the call only checks. 60 against 40 is refused and the refusal callback runs
		// once, while 40 against 40 passes, and the balance stays at 40.
		Assert.Equal(Constants.ErrorCode.E_NoGold, AssetInfo.CheckAsset(new AssetInfo(0, 60), false, o => refused++));
		Assert.Equal(Constants.ErrorCode.S_OK, AssetInfo.CheckAsset(new AssetInfo(0, 40), false));
		Assert.Equal(Constants.ErrorCode.E_NoCash, AssetInfo.CheckAsset(new AssetInfo(AssetInfo.Type.CASH, 1)));
		Assert.Equal(40, PDataBase.asset[0].Value);
		Assert.Equal(1, refused);

		// The payment is saved with PDataBase.
		Host.Run(1f);
		Assert.NotEmpty(PlayerPrefs.GetString(StorageManager.keyNameBase + 0));
	}

	[Fact]
	public void CheckAssetPuConfirmsOnlyWhenTheBalanceIsEnough()
	{
		UIFramework framework = MakeFramework();
		PDataBase.asset[0].Value = 100;
		object bought = null;
		int refused = 0;

		// 200 against 100 is refused without a popup and calls the refusal callback.
		AssetInfo.CheckAssetPu(new AssetInfo(0, 200), "buy?", o => bought = o, o => refused++, 5);
		Assert.False(framework.popup.activeSelf);
		Assert.Equal(1, refused);

		AssetInfo.CheckAssetPu(new AssetInfo(0, 50), "buy?", o => bought = o, o => refused++, 5);
		// 50 is enough, so the two-button popup asks. OK hands the trailing 5 to the confirm
		// callback, and confirming spends nothing: the balance stays 100.
		Assert.True(framework.popup.activeSelf);
		Assert.True(framework.btn[(int)UIFramework.ButtonType.two].activeSelf);
		Assert.Equal("buy?", framework.label.GetComponent<UILabel>().text);
		Click(framework, "PRINOTO_PopupOk");
		Assert.Equal(5, bought);
		Assert.Equal(100, PDataBase.asset[0].Value);
	}

	[Fact]
	public void AssetEventPaysOnce()
	{
		new GameObject("StorageManager").AddComponent<StorageManager>();
		PDataBase.ClearAssetEvent(2, 1);
		// The second call pays nothing more; the reward EventReward[1] is paid once for event 2.
		PDataBase.ClearAssetEvent(2, 1);
		Assert.Equal(Constants.EventReward[1], PDataBase.asset[0].Value);
		Assert.True(PDataBase.isClearAssetEvent[2]);
	}

	[Theory]
	[InlineData(699, 0)]
	[InlineData(700, 1)]
	[InlineData(1999, 1)]
	[InlineData(2000, 2)]
	public void LevelSixTitleFollowsTheFinalItemsBP(int bp, int title)
	{
		PData.itemData[3].Exp = bp;
		// Titles follow BP bands: below 700 is title 0, 700 to 1999 is 1, and 2000 or more is 2.
		Assert.Same(Constants.lvTitleInfo[title], Constants.GetLvTitleInfo());
	}
}

/// <summary>The framework's utilities and a component with behaviour.</summary>
public class UtilityTests : GameTest
{
	[Fact]
	public void TimerCountsDownToItsExpiry()
	{
		Timer timer = new Timer(1, 90);
		// A 90 s timer shows mm:ss, which is 01:29 or 01:30 depending on whether a second has
		// already ticked.
		Assert.Contains(timer.RemainingTimeMS, new[] { "01:29", "01:30" });
		Assert.False(timer.IsTimeOver());
		Assert.InRange(timer.ProgressValue(), 0.95, 1.0);
		// Progress is near 1 when fresh, and the true form is the inverse, near 0.
		Assert.InRange(timer.ProgressValue(true), 0.0, 0.05);

		// A timer that expired 2 s ago clamps to 00:00.
		Timer over = new Timer("over", DateTime.Now.AddSeconds(-2));
		Assert.True(over.IsTimeOver());
		Assert.Equal("00:00", over.RemainingTimeMS);
	}

	[Fact]
	public void PrisalinOrdersBitsAndIndices()
	{
		Assert.Equal(Enumerable.Range(0, 10), Prisalin.GetRndOrderIdx(10).OrderBy(i => i));
		// Setting bits 0 and 3 on 0 gives 9, which reads back as four flags.
		Assert.Equal(new[] { true, false, false, true }, Prisalin.GetBitArray(Prisalin.SetBitArray(Prisalin.SetBitArray(0, 0), 3), 4));
		// With weights {0, 10} and total 10, index 1 is always chosen. An all-zero weight set
		// gives −1.
		Assert.Equal(1, Prisalin.GetRndChcIdx(new[] { 0, 10 }, 10));
		Assert.Equal(-1, Prisalin.GetRndChcIdx(new[] { 0 }, 1));
		// With max 4, true steps down and false steps up, wrapping at both ends: 0 goes to 4, 4
		// goes to 0, and 2 goes to 3.
		Assert.Equal(4, Prisalin.GetCircularIdx(0, true, 4));
		Assert.Equal(0, Prisalin.GetCircularIdx(4, false, 4));
		Assert.Equal(3, Prisalin.GetCircularIdx(2, false, 4));
		Assert.Equal(12, Prisalin.StringRemoveStartToInt("stage12", "stage"));
	}

	[Fact]
	public void CameraShakeReturnsToItsRestPosition()
	{
		GameObject camera = new GameObject("camera");
		camera.transform.localPosition = new Vector3(1, 2, 3);
		CameraShake shake = camera.AddComponent<CameraShake>();
		// One frame lets the component start before the shake.
		Host.Run(0);

		shake.PlayCameraShake();
		for (int frame = 0; frame < 15; frame++)
		{
			Host.Run(0);
			Vector3 offset = camera.transform.localPosition - new Vector3(1, 2, 3);
			// For 15 frames the offset from the rest position stays within ±1 on each axis.
			Assert.All(new[] { offset.x, offset.y, offset.z }, o => Assert.InRange(o, -1f, 1f));
		}
		Assert.NotEqual(new Vector3(1, 2, 3), camera.transform.localPosition);
		Host.Run(2f);
		// After 2 more seconds the camera is exactly back at its rest position.
		Assert.Equal(new Vector3(1, 2, 3), camera.transform.localPosition);
	}
}
