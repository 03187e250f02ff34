/*
 * Checks the XML tables and the stored player. It covers table sizes and dialogue files, a save
 * and load with and without encryption, item regeneration for time away, the sample file written
 * for a missing table, adjust-code lookups, and LoadAsync replacing a table field. Each save is
 * followed by a second of Host.Run before anything is read back.
 */
using System;
using System.IO;
using System.Linq;
using FenbeNia;
using UnityEngine;
using Xunit;

/// <summary>The tables and the saved player.</summary>
public class SaveTests : GameTest
{
	[Fact]
	public void EveryTableLoads()
	{
		XMLTableManager tables = LoadTables();

		Assert.Equal(10, tables.itemTable.Length);
		Assert.Equal(6, tables.lvTable.Length);
		Assert.All(new Array[] { tables.hairTable, tables.faceTable, tables.styleTable }, t => Assert.Equal(4, t.Length));
		Assert.All(new Array[] { tables.hairCardTable, tables.faceCardTable, tables.styleCardTable }, t => Assert.Equal(5, t.Length));
		// The ending rows between them use every index from 1 to 27.
		Assert.Equal(Enumerable.Range(1, 27), tables.endingTable.Select(e => e.endingIdx).Distinct().OrderBy(i => i));
		Assert.NotEmpty(tables.adjustCodeTable);
		Assert.NotNull(XMLTableManager.Load<XMLTable.DialogTable>(Constants.intro));
		for (int i = 0; i < 5; i++) Assert.NotNull(XMLTableManager.Load<XMLTable.DialogTable>("MidDialog" + i));
		for (int i = 0; i < 27; i++) Assert.NotNull(XMLTableManager.Load<XMLTable.DialogTable>("EndingDialog" + i));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SavedPlayerComesBack(bool encrypted)
	{
		LoadTables();
		StorageManager.Instance.encrpytion = encrypted;
		PData.Lv = 3;
		PData.itemData[1].Exp = 77;
		PDataBase.asset[0].Value = 1234;
		PDataBase.isClearTutorial[2] = true;
		StorageManager.Instance.Save();
		Host.Run(1f);

		// Everything is reset and Lv zeroed, so the assertions can pass only through the load.
		// itemData is read back from storage explicitly.
		PDataBase.Init();
		PData.Init();
		PData.Lv = 0;
		StorageManager.Instance.Load(false);
		PData.itemData = (GameData.ItemData[])StorageManager.GetSerializePData(PData.itemData);

		Assert.Equal(3, PData.Lv);
		Assert.Equal(77, PData.itemData[1].Exp);
		Assert.Equal(1234, PDataBase.asset[0].Value);
		Assert.True(PDataBase.isClearTutorial[2]);
	}

	[Fact]
	public void ItemsRegenerateForTimeAwayUpToTheCapAtTheNextStart()
	{
		LoadTables();
		PData.itemData[0].Count = 1;
		PData.itemData[1].Count = 14;
		StorageManager.Instance.Save();
		Host.Run(1f);
		// 45 s away at regen level 0 (15 s an item) makes 3 items.
		PlayerPrefs.SetString(Constants.itemRegenTime, DateTime.Now.AddSeconds(-45).ToString());

		// Reset, Init and LoadTables stand for the next start, where regeneration is applied.
		Host.Reset();
		PData.Init();
		LoadTables();

		// Tab 0 goes from 1 to 4, tab 1 goes from 14 to the cap rather than 17, and tab 2 ends at
		// 3, so it started empty.
		Assert.Equal(4, PData.itemData[0].Count);
		Assert.Equal(Constants.ItemMaxCnt, PData.itemData[1].Count);
		Assert.Equal(3, PData.itemData[2].Count);
	}

	[Fact]
	public void MissingTableWritesItsSampleAndLoadsAsNull()
	{
		string sample = "./Assets/Resources/localization/Korean/xml/NoSuchDialog.xml";
		try
		{
			// Load answers null for an absent file and writes a two-entry sample at that path,
			// which the finally block deletes.
			Assert.Null(XMLTableManager.Load<XMLTable.DialogTable>("NoSuchDialog"));
			Assert.Equal(2, ((XMLTable.DialogTable[])new System.Xml.Serialization.XmlSerializer(typeof(XMLTable.DialogTable[]))
				.Deserialize(File.OpenRead(sample))).Length);
		}
		finally
		{
			File.Delete(sample);
		}
	}

	[Fact]
	public void AdjustCodePastItsGroupIsEmptyNotAThrow()
	{
		LoadTables();

		Assert.Equal("lv3", XMLTable.AdjustCodeTable.GetValue(Constants.AdjustCodeTableType.lv, 3));
		// Index 1 past the end of the buyApple group returns an empty string rather than throwing.
		Assert.Empty(XMLTable.AdjustCodeTable.GetValue(Constants.AdjustCodeTableType.buyApple, 1));
	}

	[Fact]
	public void LoadAsyncFillsTheManagersTableField()
	{
		XMLTableManager tables = LoadTables();
		XMLTable.LvTable[] lvTable = tables.lvTable;

		tables.LoadAsync(tables.dialogTable, Constants.intro);
		tables.LoadAsync(tables.lvTable);
		// One frame fills dialogTable from the intro file and replaces lvTable with a new six-row
		// array.
		Host.Run(0);
		Assert.Equal(XMLTableManager.Load<XMLTable.DialogTable>(Constants.intro).Length, tables.dialogTable.Length);
		Assert.NotSame(lvTable, tables.lvTable);
		Assert.Equal(6, tables.lvTable.Length);
	}
}
