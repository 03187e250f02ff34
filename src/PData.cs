/*
 * Static player state for the level-based makeover progression: level, Exp, items, cards, gallery
 * snapshots and endings. The static constructor forces PDataBase to initialize, then Init
 * allocates the arrays. NewGame starts a new beauty line, and LvUp raises Lv before SetCharSetData
 * copies the chosen cards' sprite names from the XML tables into charSetData and the gallery. At
 * the end, GetEndingIdx turns that look into an ending number, which SetEndingData stores. Upgrade
 * and LvUp save through StorageManager.
 */
using UnityEngine;
using System.Linq;
using FenbeNia;
using System.Reflection;

using GameData;


public partial class PData : PDataBase
{
	static PData()
	{
		// Creating an instance makes PDataBase's static constructor and Init run before
		// PData.Init.
		new PDataBase();
		
		Debug.LogWarning(Constants.fwLog + MethodInfo.GetCurrentMethod().Name + " " + MethodInfo.GetCurrentMethod().DeclaringType);
		
		Init();
	}

	private PelraRaSample sample;

	/// <summary>
	/// Hides PDataBase's lv string behind an int; the setter writes back ToString, so "3" reads as
	/// 3 and assigning 4 stores "4".
	/// </summary>
	public new static int Lv {
		get {
			return int.Parse(PDataBase.lv);
		}

		set {
			PDataBase.lv = value.ToString();
		}
	}
	
	public new static int Exp {
		get {
			return int.Parse(PDataBase.exp);
		}

		set {
			PDataBase.exp = value.ToString();
		}
	}
		
	public static int beautyLine { get; set; }
	public new static GameData.CharSetData charSetData { get; set; }
	public static bool isOpenLv5 { get; set; }
		
    
	/// <summary>
	/// String-backed row indices into Constants.appleTable and itemRegenTable.
	/// </summary>
	private static string appleLv						= "0",
	itemRegenLv					= "0";

	


	public static int AppleLv {
		get { return int.Parse(PData.appleLv); }
		set { PData.appleLv = value.ToString(); }
	}
	
	public static int ItemRegenLv {
		get { return int.Parse(PData.itemRegenLv); }
		set { PData.itemRegenLv = value.ToString(); }
	}

	
	public static ItemData[] itemData { get; set; }
	public static CardData[] cardData { get; set; }
	public static int[] preCardDataIdx { get; set; }
		
	public static int appleTimer { get; set; }
	
	public static GalleryData[] galleryData { get; set; }
	public static EndingData[] endingData { get; set; }

	public static System.DateTime dailyReward { get; set; }

	public static void Init()
	{
		Debug.LogWarning(Constants.fwLog + MethodInfo.GetCurrentMethod().Name + " " + MethodInfo.GetCurrentMethod().DeclaringType);

		beautyLine = 0;
		
		// All 100 gallery slots are filled now, but the 50 ending slots stay null until
		// SetEndingData fills one.
		galleryData = new GalleryData[100];
		endingData = new EndingData[50];
		for(int i=0; i<galleryData.Length; i++) {
			galleryData[i] = new GalleryData(i);
		}
		
		charSetData = new CharSetData();
		
		// Four items, indexed 0 to 3 like CurTab up to cta; three cards, which SetCharSetData
		// reads as hair (0), face (1) and style (2).
		itemData = new ItemData[] { new ItemData(0), new ItemData(1), new ItemData(2), new ItemData(3) };
		cardData = new CardData[] { new CardData(0), new CardData(1), new CardData(2) };
		
		preCardDataIdx = new int[3];
	}
	
	/// <summary>
	/// Resets level, look, items and cards, then moves beautyLine to the next gallery slot so the
	/// previous line's snapshots stay. AppleLv, ItemRegenLv and assets are left as they are.
	/// </summary>
	public static void NewGame() {		
		Lv = 0;
		charSetData = new CharSetData();
		foreach(ItemData temp in itemData) {
			temp.Exp = 0;
			temp.Count = 0;
		}

		cardData = new CardData[] { new CardData(0), new CardData(1), new CardData(2) };

		preCardDataIdx = new int[3];

		ResetAppleTimer();
		beautyLine++;

		PDataBase.isClearProlog = false;
	}
	
	/// <summary>
	/// Type 3 buys the regen upgrade and type 4 the apple upgrade, charging the next table row's
	/// price: ItemRegenLv 2 is charged row 3's 1400. Any other type only saves.
	/// </summary>
	public static void Upgrade(int type) {
		if(type == 3) {
			FenbeNia.AssetInfo upgrade = new FenbeNia.AssetInfo(0, int.Parse(Constants.itemRegenTable[PData.ItemRegenLv + 1][1]));
			FenbeNia.AssetInfo.CheckAsset(upgrade, true);
			PData.ItemRegenLv++;
		}
		else if(type == 4) {
			FenbeNia.AssetInfo upgrade = new FenbeNia.AssetInfo(0, int.Parse(Constants.appleTable[PData.AppleLv + 1][1]));
			FenbeNia.AssetInfo.CheckAsset(upgrade, true);
			PData.AppleLv++;
		}
		
		StorageManager.Instance.Save();
	}
	
	/// <summary>
	/// Sets the timer to AppleRegenTimeSec (360) and writes it to PlayerPrefs at once.
	/// </summary>
	public static void ResetAppleTimer() {
		PData.appleTimer = Constants.AppleRegenTimeSec;
		PlayerPrefs.SetInt("appleTimer", PData.appleTimer);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// With isFinal, items and cards keep their values for the final type check. At level 1 the
	/// apple timer is zeroed after the StorageManager save and written to PlayerPrefs.
	/// </summary>
	public static void LvUp(bool isFinal = false) {
		PData.Lv++;
		SetCharSetData();
		
		if(!isFinal) {
			foreach(ItemData temp in itemData) {
				temp.Exp = 0;
				temp.Count = 0;
			}
			
			foreach(CardData temp in cardData)
				temp.Init();
		}
		
		StorageManager.Instance.Save();
		
		if(PData.Lv == 1)	{			
			PData.appleTimer = 0;
			PlayerPrefs.SetInt("appleTimer", PData.appleTimer);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Levels 0 and 1 change nothing. The XML tables are indexed by Lv - 2, so level 2 reads row 0,
	/// and each cell is picked by the previous card index and then the current card index. Level 4
	/// appends the hair card to the existing names: a hair name plus card 2 becomes that name
	/// followed by "_2".
	/// </summary>
	private static void SetCharSetData() {
		if(PData.Lv <= 1)	return;
		
		if(PData.Lv >= 2 && PData.Lv <= 5) {				
			XMLTable.HairTable hairTable = XMLTableManager.Instance.hairTable[PData.Lv - 2];
			XMLTable.FaceTable faceTable = XMLTableManager.Instance.faceTable[PData.Lv - 2];
			XMLTable.StyleTable styleTable = XMLTableManager.Instance.styleTable[PData.Lv - 2];
			
			if(PData.Lv == 2) {
				PData.charSetData.hair[0] = hairTable.ImgFileNameF[PData.preCardDataIdx[0]][PData.cardData[0].idx];
				PData.charSetData.hair[1] = hairTable.ImgFileNameB[PData.preCardDataIdx[0]][PData.cardData[0].idx];
				
				PData.charSetData.face[0] = faceTable.ImgFileName[PData.preCardDataIdx[1]][PData.cardData[1].idx];
				PData.charSetData.face[1] = "d_f_basic_1";
				PData.charSetData.face[2] = "d_f_basic_2";
				
				PData.charSetData.style[0] = "e_t_basic0";
				PData.charSetData.style[1] = "e_b_basic0";
				PData.charSetData.style[2] = styleTable.ImgFileName[PData.preCardDataIdx[2]][PData.cardData[2].idx];
				
				// The level 2 hair and style picks become the first indices for later levels; the
				// face pick is recorded at level 4.
				PData.preCardDataIdx[0] = PData.cardData[0].idx;
				PData.preCardDataIdx[2] = PData.cardData[2].idx;
			}
			else if(PData.Lv == 3) {				
				PData.charSetData.hair[0] = hairTable.ImgFileNameF[PData.preCardDataIdx[0]][PData.cardData[0].idx];
				PData.charSetData.hair[1] = hairTable.ImgFileNameB[PData.preCardDataIdx[0]][PData.cardData[0].idx];
				
				PData.charSetData.face[1] = faceTable.ImgFileName[PData.preCardDataIdx[1]][PData.cardData[1].idx];
				
				PData.charSetData.style[0] = styleTable.ImgFileName[PData.preCardDataIdx[2]][PData.cardData[2].idx];
			}
			else if(PData.Lv == 4) {
				PData.charSetData.hair[0] += "_" + PData.cardData[0].idx;
				PData.charSetData.hair[1] += "_" + PData.cardData[0].idx;
				
				PData.charSetData.face[2] = faceTable.ImgFileName[PData.preCardDataIdx[1]][PData.cardData[1].idx];
				
				PData.charSetData.style[1] = styleTable.ImgFileName[PData.preCardDataIdx[2]][PData.cardData[2].idx];
				
				PData.preCardDataIdx[1] = PData.cardData[1].idx;
			}
			else if(PData.Lv == 5) {
				PData.charSetData.hair[2] = hairTable.ImgFileNameF[PData.preCardDataIdx[0]][PData.cardData[0].idx];
				
				PData.charSetData.face[2] = faceTable.ImgFileName[PData.preCardDataIdx[1]][PData.cardData[1].idx];
				
				PData.charSetData.style[3] = styleTable.ImgFileName[PData.preCardDataIdx[2]][PData.cardData[2].idx];
			}
		}
		// 레벨 6
		else if(PData.Lv >= 6) {
			// Final type follows the cta item's Exp: 2500 gives 성괴녀, 1000 gives 존예보스, and 500
			// stays 화떡녀.
			PData.charSetData.finalType = (int)Constants.FinalType.화떡녀;
			if(PData.itemData[(int)Constants.CurTab.cta].Exp >= Constants.lvTitleExp[1]) {
				PData.charSetData.finalType = (int)Constants.FinalType.성괴녀;
			}
			else if(PData.itemData[(int)Constants.CurTab.cta].Exp >= Constants.lvTitleExp[0]) {
				PData.charSetData.finalType = (int)Constants.FinalType.존예보스;
			}
		}
		// Snapshots the look into the current gallery line at index Lv - 2, so level 6 writes
		// index 4.
		PData.galleryData[PData.beautyLine].SetCurCharSetData(PData.Lv - 2);
	}
	
	/// <summary>
	/// Ending numbers start at 1 and are stored one lower: finalType 2 gives ending 27 and slot 26.
	/// </summary>
	public static void SetEndingData() {
		int endingIdx = GetEndingIdx() - 1;
		PData.endingData[endingIdx] = new EndingData(endingIdx, PData.charSetData);
	}

	public static int GetEndingIdx() {
		// For an enum, GetHashCode gives the underlying value, so none compares as 3.
		if(PData.charSetData.finalType != Constants.FinalType.none.GetHashCode()) {
			return 25 + PData.charSetData.finalType;
		}
		else {
			// Snapshot indices are Lv - 2 at save time, so face comes from the level 4 snapshot
			// and hair and style from the level 2 snapshot. SingleOrDefault throws if more than
			// one endingTable row matches.
			string face = PData.galleryData[PData.beautyLine].charSetData[2].face[2];
			string hair0 = PData.galleryData[PData.beautyLine].charSetData[0].hair[0];
			string hair1 = PData.galleryData[PData.beautyLine].charSetData[0].hair[1];
			string style = PData.galleryData[PData.beautyLine].charSetData[0].style[2];

			Debug.Log("face:" + face);
			Debug.Log("hair0:" + hair0);
			Debug.Log("hair1:" + hair1);
			Debug.Log("style:" + style);

			return XMLTableManager.Instance.endingTable.SingleOrDefault(et => 
			                                                                   et.condFace == face 
			                                                                   && et.condHair0 == hair0 
			                                                                   && et.condHair1 == hair1 
			                                                                   && et.condStyle == style
			                                                                   ).endingIdx;
		}
	}
}
