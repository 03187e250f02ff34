/*
 * Base static save state: coin and cash assets, level and Exp strings, prolog, tutorial and
 * asset-event clear flags, the ad-free flag and the file version. The static constructor runs Init
 * once to set the defaults. Each Clear method sets its flag and saves only the PDataBase section.
 */
using UnityEngine;
using System.Reflection;
using FenbeNia;

public class PDataBase
{
	static PDataBase()
	{
		Debug.LogWarning(Constants.fwLog + MethodInfo.GetCurrentMethod().Name + " " + MethodInfo.GetCurrentMethod().DeclaringType);

		Init();
	}
	
	public static AssetInfo[] asset { get; set; }

	protected static string lv							= "0",
							exp							= "0";

	public static bool isClearProlog { get; set; }
	public static bool[] isClearTutorial { get; set; }
	
	public static bool[] isClearAssetEvent { get; set; }

	public static bool isADFree { get; set; }
	
	public static string fileVersion { get; set; }

	public static void Init()
	{
		Debug.LogWarning(Constants.fwLog + MethodInfo.GetCurrentMethod().Name + " " + MethodInfo.GetCurrentMethod().DeclaringType);

		PDataBase.asset = new AssetInfo[] { new AssetInfo(0, 0), new AssetInfo(1, 0) };
		PDataBase.isClearProlog = false;

		// Ten slots each; an idx outside 0 to 9 throws in the Clear methods.
		PDataBase.isClearTutorial = new bool[10];

		PDataBase.isClearAssetEvent = new bool[10];

		PDataBase.fileVersion = "1.0.0";
	}
	
	// Clear Data
	public static void ClearTutorial(int idx) {
        isClearTutorial[idx] = true;

		StorageManager.Instance.Save(StorageManager.SaveData.PDataBase);
	}

	public static void ClearProlog() {
        isClearProlog = true;
        
        StorageManager.Instance.Save(StorageManager.SaveData.PDataBase);
	}

    public static void ClearAssetEvent(int idx, int rewardIdx) {
		// An already cleared idx returns here, so each event pays out once; rewardIdx 1 adds 80
		// coins.
		if(isClearAssetEvent[idx]) return;

		asset[(int)AssetInfo.Type.COIN].Value += Constants.EventReward[rewardIdx];
		
		isClearAssetEvent[idx] = true;
        
        StorageManager.Instance.Save(StorageManager.SaveData.PDataBase);
	}
}
