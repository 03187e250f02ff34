/*
 * Central store of game tuning values, table data, enums and name strings. Most numeric values are
 * kept as private strings and turned into ints by a property that parses them again on every read.
 * Strings from Localization.Get are fetched once, when the class's static fields are first
 * initialized. ItemMaxCnt and GetLvTitleInfo read live PData state, so their results change with
 * the player's level and the cta item's experience.
 */
using UnityEngine;
using FenbeNia;

public class Constants
{
	public const string fwLog = "[ PrinoTo F/W Log ] ";


	/// <summary>
	/// Static initializers run only once, so these localized texts keep the language that was
	/// active the first time Constants was touched.
	/// </summary>
	public static string productName = Localization.Get("text17");
	public static string[]	AssetKorString = { Localization.Get("text18"), Localization.Get("text19") };
	public static string[]	IABAsset = { "12000", "32500", "75000" };
	
	private static string[] eventReward = { "50", "80" };
	/// <summary>
	/// Builds a fresh int array on each read, so callers cannot change eventReward through it;
	/// EventReward[1] is 80, the amount PDataBase.ClearAssetEvent adds for rewardIdx 1.
	/// </summary>
	public static int[] EventReward {
		get {
			int[] temp = new int[eventReward.Length];
			for(int i=0; i<eventReward.Length; i++) {
				temp[i] = int.Parse(eventReward[i]);
			}
			return temp;
		}
	}

	public static string playStoreURL = "http://play.google.com/store/apps/details?id=com.example.realgirlfriend2";

	private const string reviewReward = "100";
	/// <summary>
	/// Like the other private-string properties, this parses on each read: "100" gives 100.
	/// </summary>
	public static int ReviewReward {
		get {
			return int.Parse(Constants.reviewReward);
		}
	}
	private const string kkoShareReward_Char = "30";
	public static int KkoShareReward_Char {
		get {
			return int.Parse(Constants.kkoShareReward_Char);
		}
	}

	private const string kkoShareReward_Ending = "50";
	public static int KkoShareReward_Ending {
		get {
			return int.Parse(Constants.kkoShareReward_Ending);
		}
	}
	
	public static string kasURL = "http://new.pelrara.com/pelrara/Story.php?BoardKey=YOUR_BOARD_KEY";
	public static string[]	kasMent = { Localization.Get("text20"), Localization.Get("text21") };
	
	public static string mainBGM = "playbgm_main_endingalbum";
	
	private  const string itemRewardGold = "1";
	public static int ItemRewardGold {
		get {
			return int.Parse(Constants.itemRewardGold);			
		}
	}

	private  const string applePrice = "150";
	public static int ApplePrice {
		get {
			return int.Parse(Constants.applePrice);			
		}
	}

	private  const string appleRegenTimeSec = "360";
	public static int AppleRegenTimeSec {
		get {
			return int.Parse(Constants.appleRegenTimeSec);			
		}
	}
	
	private  const string openLv6Price = "1000";
	public static int OpenLv6Price {
		get {
			return int.Parse(Constants.openLv6Price);			
		}
	}

	private const string endingPrice = "600";
	public static int EndingPrice {
		get {
			return int.Parse(Constants.endingPrice);
		}
	}

	private const string endingCount = "27";
	public static int EndingCount {
		get {
			return int.Parse(Constants.endingCount);
		}
	}
	
	private static string[] itemMaxCnt = { "15", "10" };
	/// <summary>
	/// Level 0 or below allows 15 items; any higher level allows 10.
	/// </summary>
	public static int ItemMaxCnt {
		get {
			if(PData.Lv <= 0)	return int.Parse(itemMaxCnt[0]);
			else				return int.Parse(itemMaxCnt[1]);
		}
	}

	private const string dailyReward = "30";
	public static int DailyReward {
		get {
			return int.Parse(Constants.dailyReward);				
		}
	}
	
	public enum AdjustCodeTableType {
		lv, 
		inapp,
		hair,
		face,
		fashion,
		itemRegen,
		apple,
		buyApple,
		openLv6,
		buyEnding
	}
	
	public enum StartType {
		시작하기,
		미녀갤러리,
		엔딩도감
	}
	
	public enum DialogType
	{
		prolog,
		mid,
		ending
	}


	public enum DialogAniType
	{
		none,
		FI,
		FO,
		bang,
		aura
	}
	
	public enum DialogDirType
	{
		none,
		left,
		right
	}


	/// <summary>
	/// Order matters: PData.GetEndingIdx returns 25 plus the member's value, so 화떡녀, 존예보스 and 성괴녀
	/// give endings 25, 26 and 27, while none (3) sends the lookup to endingTable instead.
	/// </summary>
	public enum FinalType
	{
		화떡녀,
		존예보스,
		성괴녀,
		none
	}

	
	public enum CharType
	{
		parts,
		one
	}
	
	public enum Tab {
		헤어,  
		얼굴,
		패션,
		비책
	}
	
	/// <summary>
	/// Three title rows of two localized strings each, picked by GetLvTitleInfo against the two
	/// lvTitleExp thresholds.
	/// </summary>
	public static string[][] lvTitleInfo = {
		new string[]	{ Localization.Get("text22"), Localization.Get("text25") },
		new string[]	{ Localization.Get("text23"), Localization.Get("text26") },
		new string[]	{ Localization.Get("text24"), Localization.Get("text27") }
	};
	/// <summary>
	/// Exp below 700 selects row 0, 700 to 1999 selects row 1, and 2000 or more selects row 2;
	/// PData.SetCharSetData uses the same limits to choose the final type.
	/// </summary>
	public static int[] lvTitleExp = { 700, 2000 };
	
	/// <summary>
	/// Rows are regen levels, and the columns are Msec and price per ItemRegenTable.
	/// PData.Upgrade(3) charges the next row's price, so going from level 0 to 1 costs 500; row 0's
	/// price is never charged on that path.
	/// </summary>
	public static string[][] itemRegenTable = { 
		new string[] {"15000", "0"},
		new string[] {"13000", "500"},
		new string[] {"11000", "900"},
		new string[] {"9000", "1400"},
		new string[] {"7000", "2000"},
		new string[] {"5000", "2700"},
		new string[] {"3000", "3500"}
	};
	
	/// <summary>
	/// Rows are apple levels, and the columns are percent and price per AppleTableInfo;
	/// PData.Upgrade(4) charges the next row, so going from level 2 to 3 costs 1400.
	/// </summary>
	public static string[][] appleTable = { 
		new string[] {"40", "0"},
		new string[] {"50", "500"},
		new string[] {"60", "900"},
		new string[] {"70", "1400"},
		new string[] {"80", "2000"},
		new string[] {"90", "2700"}
	};
	
	public enum Language
	{
		Korean,
		Japanese,
		ChineseTraditional
	}

	/// <summary>
	/// S_OK is pinned to 0, so E_NoGold and E_NoCash take 1 and 2.
	/// </summary>
	public enum ErrorCode {
    	S_OK = 0,
    	E_NoGold,
    	E_NoCash,
	}

	/// <summary>
	/// Five members, the same count as tutorialTable rows.
	/// </summary>
	public enum Tutorial {
		main,
		upgrade,
		apple,
		room,
		history
	}
	
	/// <summary>
	/// Each row holds a name, a number kept as a string, and the text to show; only the first row's
	/// text is inline rather than localized.
	/// </summary>
	public static string[][] tutorialTable = { 
		new string[] {"intro", "-1", "[E9E9E9]처음 만나는 여자친구[-] 에게\n데이트 신청을 하기 위해\n특훈에 나섰군!"},
		new string[] {"upgrade", "0", Localization.Get("text28")},
		new string[] {"apple", "1", Localization.Get("text29")},
		new string[] {"room", "1", Localization.Get("text30")},
		new string[] {"history", "0", Localization.Get("text31")}
	};

	/// <summary>
	/// Five names, and an idx outside 0 to 4 throws IndexOutOfRangeException; the array is rebuilt
	/// on every call.
	/// </summary>
	public static string GetItemTypeName(int idx) {
		string[] name = {
			"hair",
			"face",
			"fashion",
			"time",
			"apple"
		};
		
		return name[idx];
	}

	/// <summary>
	/// Four rows, one for each of the item tabs 0 to 3.
	/// </summary>
	public static string[][] itemName = {
		new string[] {Localization.Get("text7"), "hair"},
		new string[] {Localization.Get("text8"), "face"},
		new string[] {Localization.Get("text9"), "fasion"},
		new string[] {Localization.Get("text10"), ""}
	};

	/// <summary>
	/// The higher threshold is tested first, so 2500 Exp on the cta item returns row 2 rather than
	/// stopping at row 1.
	/// </summary>
	public static string[] GetLvTitleInfo() {
		string[] temp = lvTitleInfo[0];
		if(PData.itemData[(int)CurTab.cta].Exp >= lvTitleExp[1])		temp = lvTitleInfo[2];
		else if(PData.itemData[(int)CurTab.cta].Exp >= lvTitleExp[0])	temp = lvTitleInfo[1];
		return temp;
	}

	public enum AssetEvent {
		rec_kkoTalk,
		rec_kkoStory,
		rec_facebook,
		rec_twitter,
		sub_kkoStory,
		sub_facebook
	}
	
	public enum ShareFB {		
		변태과정,
		레벨업,
		엔딩
	}

	/// <summary>
	/// The debug FEVER MODE button in UIFramework sets UI_Ingame.main_feverCnt to this value before
	/// calling Main_AddItemFever.
	/// </summary>
	public static int feverCnt = 150;
	public static int ADCnt = 170;

	// Object and button names; each is the text of its own name.
	public const string none = "none";
	public const string None = "";
	public const string someString = "asdf";
	public const string upgrade = "upgrade";
	public const string room = "room";
	public const string history = "history";
	public const string pdAsset = "pdAsset";
	public const string cancel = "cancel";
	public const string call = "call";
	public const string buyApple = "buyApple";
	public const string card = "card";
	public const string ok = "ok";
	public const string checkRoom = "checkRoom";
	public const string next = "next";
	public const string skip = "skip";
	public const string restart = "restart";
	public const string goIntro = "goIntro";
	public const string goBack = "goBack";
	public const string endingDialog = "endingDialog";
	public const string openLv6 = "openLv6";
	public const string closeLv6Pu = "closeLv6Pu";
	public const string left = "left";
	public const string right = "right";
	public const string goHistory = "goHistory";
	public const string close = "close";
	public const string apple = "apple";
	public const string tab = "tab";
	public const string item = "item";
	public const string stop = "stop";
	public const string goLvupPu = "goLvupPu";
	public const string dailyClose = "dailyClose";
	public const string feverClose = "feverClose";
	public const string feverCancel = "feverCancel";
	public const string closePuFG = "closePuFG";
	public const string styleUp = "styleUp";
	public const string gameStart = "gameStart";

	// PlayerPrefs keys.
	public const string appleTimer = "appleTimer";
	/// <summary>
	/// PData.ResetAppleTimer and LvUp write the literal "appleTimer" key, which matches the
	/// appleTimer constant above.
	/// </summary>
	public const string itemRegenTime = "itemRegenTime";
	public const string isClearReview = "isClearReview";

	// Resource names; intro is the prolog's dialogue table.
	public const string bg_4 = "bg_4";
	public const string f_5_0 = "f_5_0";
	public const string f_6_0 = "f_6_0";
	public const string playbgm_fittingroom_beautygallery = "playbgm_fittingroom_beautygallery";
	public const string playbgm_fevertime = "playbgm_fevertime";
	public const string intro = "IntroDialog";

	public enum HUDInfo { Lv, Affection, Title, Asset }

	/// <summary>
	/// startPu and timerPu must stay at 0 and 1: ApplePu_SetActive picks the other one with XOR.
	/// </summary>
	public enum ApplePuType { startPu, timerPu, resultPu }

	/// <summary>
	/// Columns of an appleTable row.
	/// </summary>
	public enum AppleTableInfo { percent, price }

	public enum ApplePuTypeChar { o, x }

	public enum ApplePuTypeResult { o, x }

	public enum ApplePuTypeResultX { frameAnimation }

	/// <summary>
	/// Item tabs 0 to 2, cta (the regen and final tab) 3 and apple 4, as PData.Upgrade and
	/// GetItemTypeName number them.
	/// </summary>
	public enum CurTab { BPItem, TVItem, SNSItem, cta, apple }

	public enum DialogGoFade { dialog }

	public enum DialogTrHUDType { mid, ending }

	public enum HistoryType { Unlock, Lock }

	public enum LvupPuTypeLv6 { const1To5, lv6 }

	/// <summary>
	/// Columns of an itemRegenTable row.
	/// </summary>
	public enum ItemRegenTable { Msec, price }

	public enum MainTxReady { active, disable }

	public enum FinalGuideType { h, v }

	public enum UpgradePuType { Idle, Lvup }

	/// <summary>
	/// Rows of the upgrade popup for the regen (cta) and apple upgrades.
	/// </summary>
	public enum UpgradePuLbl { item4 = 3, item5 = 4 }

	/// <summary>
	/// Columns of an itemName row: the shown text and the sprite name part.
	/// </summary>
	public enum ItemNameInfo { text, name }

	/// <summary>
	/// Unity user layer 8.
	/// </summary>
	public enum CustomLayer { Particle = 8 }

	/// <summary>
	/// Character stages by PData.Lv: seed at 0, daffodil at 1, 마무리 at 5.
	/// </summary>
	public enum Chapter { 씨앗, 수선화, 마무리 = 5 }
}
