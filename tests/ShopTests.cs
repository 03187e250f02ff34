/*
 * Exercises purchases, event rewards, cloud save, the ad-free state and the popup framework
 * through UIManager clicks, plugin events and log output. Boot creates the framework, a
 * StorageManager and the UIManager, then runs one frame. Tests that listen to static plugin events
 * subscribe inside try and unsubscribe in finally, so their handlers never outlive the test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenbeNia;
using UnityEngine;
using Xunit;

/// <summary>Purchases, rewards, cloud save and the ad plug-in, through UIManager and the managers.</summary>
public class ShopTests : GameTest
{
	/// <summary>
	/// Set by Boot; the tests read its popup, label and buttons.
	/// </summary>
	UIFramework framework;

	UIManager Boot()
	{
		framework = MakeFramework();
		new GameObject("StorageManager").AddComponent<StorageManager>();
		UIManager manager = new GameObject("UIManager").AddComponent<UIManager>();
		Host.Run(0);
		return manager;
	}

	[Fact]
	public void PurchaseAnswersUnpaidAndGrantsNothing()
	{
		UIManager manager = Boot();
		List<bool> purchases = new List<bool>();
		Action<BillingResult> onPurchase = r => purchases.Add(r.IsSuccess);
		AndroidInAppPurchaseManager.ActionProductPurchased += onPurchase;
		try
		{
			Click(manager, "IAB0");
			Host.Run(1f);
		}
		finally
		{
			AndroidInAppPurchaseManager.ActionProductPurchased -= onPurchase;
		}

		// Buying IAB0 raises exactly one unsuccessful purchase event, and no gold or popup
		// follows.
		Assert.Equal(new[] { false }, purchases);
		Assert.Equal(0, PDataBase.asset[0].Value);
		Assert.False(framework.popup.activeSelf);
	}

	[Fact]
	public void KakaoAndFacebookEventsPayOnceAndTwitterPaysAfterSignInAndPost()
	{
		UIManager manager = Boot();
		int reward = Constants.EventReward[0];

		Click(manager, "evt4");
		Click(manager, "evt4");
		Click(manager, "evt5");
		// A repeated evt4 pays nothing more; evt4 and evt5 pay EventReward[0] each.
		Assert.Equal(2 * reward, PDataBase.asset[0].Value);

		// evt3 logs a post of kasMent[1], marks event 3 cleared, pays a third reward and shows
		// text74.
		string log = Log(() => Click(manager, "evt3"));
		Assert.Contains("[Twitter] post : " + Constants.kasMent[1], log);
		Assert.True(PDataBase.isClearAssetEvent[3]);
		Assert.Equal(3 * reward, PDataBase.asset[0].Value);
		Assert.Equal(Localization.Get("text74"), framework.label.GetComponent<UILabel>().text);
	}

	/// <summary>Taps a button of the plug-in sample's screen.</summary>
	static void Tap(string label)
	{
		Host.ClickGUI(label);
		Host.Run(0);
	}

	[Fact]
	public void CloudSaveLogsInSavesAndLoadsTheDataWithItsDate()
	{
		List<string> events = new List<string>();
		Action<bool> onLogin = ok => events.Add("login " + ok);
		Action onEmpty = () => events.Add("empty");
		Action<string, string, long> onLoad = (data, date, time) => events.Add(data + " " + date.Substring(0, 10));
		CloudSaveManager.ActionLogin += onLogin;
		CloudSaveManager.ActionGameLoadEmpty += onEmpty;
		CloudSaveManager.ActionGameLoadSuccess += onLoad;
		try
		{
			new GameObject("sample").AddComponent<PelraRaSample>();
			Host.Run(0);
			Tap("Login");
			// A load before any save reports empty. After the save, the load returns the
			// three-string array with today's date in its first ten characters.
			Tap("LoadGame");
			Tap("SaveGame");
			Tap("LoadGame");
		}
		finally
		{
			CloudSaveManager.ActionLogin -= onLogin;
			CloudSaveManager.ActionGameLoadEmpty -= onEmpty;
			CloudSaveManager.ActionGameLoadSuccess -= onLoad;
		}

		Assert.Equal(new[] { "login True", "empty", "[\"data1\",\"data2\",\"data3\"] " + DateTime.Now.ToString("MM/dd/yyyy") }, events);
	}

	[Fact]
	public void AdFreeSurvivesARestartAndKeepsBannersOff()
	{
		PelraRaPlugin plugin = PelraRaPlugin.Instance;
		plugin.isInitSuccess = true;
		Assert.Contains("showBannerMain", Log(() => plugin.showBannerMain(true, false)));

		plugin.setAdFree();
		PlayerPrefs.Save();
		string path = Application.persistentDataPath;
		// After Host.Reset the plugin is fetched again. PlayerPrefs is read once under another
		// persistentDataPath before the original path is restored, and the ad-free flag must then
		// come back from what was saved.
		Host.Reset();
		Application.persistentDataPath = path + "-other";
		PlayerPrefs.GetInt("any");
		Application.persistentDataPath = path;

		plugin = PelraRaPlugin.Instance;
		plugin.isInitSuccess = true;
		Assert.True(plugin.getAdFree());
		Assert.DoesNotContain("showBanner", Log(() =>
		{
			plugin.showBannerMain(true, false);
			plugin.showBannerInGame(true, false);
		}));
	}

	[Fact]
	public void TwoButtonPopupRunsItsCallbackOnOkOnlyAndAnEmptyBackStackAnswersMinusOne()
	{
		UIManager manager = Boot();
		List<object> got = new List<object>();
		framework.OpenPopup("?", UIFramework.ButtonType.two, o => got.Add(o), 7);
		Assert.True(framework.btn[1].activeSelf);
		// Cancel closes the popup without calling back; only OK on the second popup calls, passing
		// 8.
		Click(framework, "PRINOTO_PopupCancel");
		Assert.False(framework.popup.activeSelf);
		framework.OpenPopup("?", UIFramework.ButtonType.two, o => got.Add(o), 8);
		Click(framework, "PRINOTO_PopupOk");
		Assert.Equal(new object[] { 8 }, got);

		// StartUI pushes 3, EndUI pops and returns it, and an empty stack answers −1 to both EndUI
		// and GetCurUI.
		manager.StartUI(3);
		Assert.Equal(3, manager.GetCurUI());
		Assert.Equal(3, manager.EndUI());
		Assert.Equal(-1, manager.EndUI());
		Assert.Equal(-1, manager.GetCurUI());
	}
}
