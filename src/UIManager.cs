/*
 * Routes button clicks, by the clicked GameObject's name, to in-app purchases, offerwalls, video
 * ads, social-share rewards, screenshots and the privacy page, and handles the callbacks those
 * services raise. OnEnable subscribes each handler and OnDisable removes the same set, so no
 * callback fires on a disabled component. Reward handlers add currency to PDataBase assets and
 * then refresh UI_Ingame if present, otherwise UI_Intro. Scene changes go through LoadLevel, which
 * ignores a repeat of the current target and sets the ads for each scene. Startup moves from scene
 * 0 to logo, and then to intro once the ad plugin reports initialization.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;

using FenbeNia;
using com.adjust.sdk;
using SA.Common.Pattern;

public class UIManager : UIManagerBase<UIManager> {
	public enum Scene {
		main , logo , intro , ingame
	}
	/// <summary>
	/// Static, so it keeps its value across scene loads; because it starts as main, a request for
	/// main is ignored until another scene has been loaded.
	/// </summary>
	static public Scene loadingScene = Scene.main;
	public enum Panel {main, assetChgPu}
	int curPanel = 0;

	protected override void Awake () {
		base.Awake();
	}
	void OnEnable () {
		PelraRaPlugin.InitAdComplete += initAdComplete;

		Singleton<AndroidTwitterManager>.Instance.OnTwitterInitedAction += OnTwitterInit;
		Singleton<AndroidTwitterManager>.Instance.OnAuthCompleteAction += OnTwitterAuth;
		Singleton<AndroidTwitterManager>.Instance.OnPostingCompleteAction += OnTwitterPost;

		BecomeInappManager.PurchaseSucceedEvent += OnPurchaseSucceed;

		BecomeOfferwallAds.Event_OfferwallSuccess += OfferwallSuccess;

		BecomeVideoAds.BecomeVideoAdsFinished += BecomeVideoAdsFinished;
	}

	void OnDisable () {
		PelraRaPlugin.InitAdComplete -= initAdComplete;

		Singleton<AndroidTwitterManager>.Instance.OnTwitterInitedAction -= OnTwitterInit;
		Singleton<AndroidTwitterManager>.Instance.OnAuthCompleteAction -= OnTwitterAuth;
		Singleton<AndroidTwitterManager>.Instance.OnPostingCompleteAction -= OnTwitterPost;

		BecomeInappManager.PurchaseSucceedEvent -= OnPurchaseSucceed;

		BecomeOfferwallAds.Event_OfferwallSuccess -= OfferwallSuccess;

		BecomeVideoAds.BecomeVideoAdsFinished -= BecomeVideoAdsFinished;
	}

	/// <summary>
	/// Cleared whenever the app resumes from pause.
	/// </summary>
	public static bool isSendingFB;

	protected override void Start () {
		base.Start();
		print("[ PrinoTo F/W Log ] UIManager Start");

		InitAD();

		ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;

		// Only when the first scene in the build is loaded does this start the logo scene, with
		// add set to true.
		if (Application.loadedLevel == 0)
			LoadLevel (Scene.logo, true);
	}
	protected override void Update () {
		base.Update();
	}

	void OnApplicationPause(bool pause) {
		print("OnApplicationPause : " + pause);

		// View
		if (pause) {
		}
		// viewing
		else {
			isSendingFB = false;
		}
	}

	#region Event
	/// <summary>
	/// The first matching branch wins, so order matters: names are compared exactly, except the
	/// "IAB" and "evt" families, which carry an index after the prefix, and "puIAB" is excluded
	/// explicitly. An empty name does nothing.
	/// </summary>
	public void OnClick( GameObject gui) {
		print("[ PrinoTo F/W Log ] " + MethodBase.GetCurrentMethod().DeclaringType + " " + MethodBase.GetCurrentMethod().Name + " : " + gui.name);
		if(gui.name == string.Empty) {}
		// ASSET CHANGER
		else if (gui.name == "close"){
			if(FindObjectOfType<UI_Ingame>()){
				UI_Ingame ui = FindObjectOfType<UI_Ingame>();
				ui.ClosePanel();
		}
	}
		// IAP
		else if (gui.name.Contains("IAB") && gui.name != "puIAB"){
			print("google IAB");
			string[] strIndex = new string[3]{"beauty_gold_2200", "beauty_gold_5500", "beauty_gold_11000"};
			// The index StringRemoveStartToInt returns for the name selects one of three product
			// ids, so only 0 to 2 are valid.
			BecomeInappManager.Instance.InappPurchase(strIndex[Prisalin.StringRemoveStartToInt(gui.name, "IAB")].ToString());
		}
		// Offerwall
		else if (gui.name == "free0") {//TJ
			print("free0 연결");
			BecomeOfferwallAds.Instance.ShowOfferwall4();
		}
		else if (gui.name == "free1") {//어플러스
			print("free1 연결");
			BecomeOfferwallAds.Instance.ShowOfferwall2();
		}
		else if (gui.name == "free2") {//동영상
			print("free2 연결");
			BecomeVideoAds.Instance.ShowVideo();
		}
		else if (gui.name.Contains("evt")) {//asset 변환창 본다
			// Remembered so OnTwitterAuth can run this click again after authentication succeeds.
			lastGUIName = gui.name;
			AssetChgEvent( Prisalin.StringRemoveStartToInt(gui.name, "evt") );
		}
		else if (gui.name == "savePic") {//스크린샷
			StartCoroutine( ScreenshotManager.Save("MyScreenshot", "bornbeauty", true));
		}
		// PRIVACY POLICY
		else if (gui.name == "privacy"){
			Application.OpenURL("http://privacy.example/provision/provision.php?lang="+PelraRaPlugin.Instance.GetLanguageCode());
		}
	}

	/// <summary>
	/// The subscribe cases open their page and record the clear only the first time. The Twitter
	/// case is cleared only in OnTwitterPost, after a post succeeds.
	/// </summary>
	void AssetChgEvent(int idx) {
		switch (idx) {
			case (int)Constants.AssetEvent.rec_twitter://Twitter
				print("rec twitter");
				TwitterTextSend(Constants.kasMent[1]);
				break;
			case (int)Constants.AssetEvent.sub_kkoStory://kakaostory
				print("subscribe kko story");
				if (!PDataBase.isClearAssetEvent[(int)Constants.AssetEvent.sub_kkoStory]) {
					Application.OpenURL("https://story.kakao.com/ch/example_game/app");
					PDataBase.ClearAssetEvent((int)Constants.AssetEvent.sub_kkoStory, 0);
				}
				break;
			case (int)Constants.AssetEvent.sub_facebook://facebook
				print("subscribe facebook");
				if (!PDataBase.isClearAssetEvent[(int)Constants.AssetEvent.sub_facebook]) {
					Application.OpenURL("https://www.facebook.com/examplegame?fref=ts/app");
					PDataBase.ClearAssetEvent((int)Constants.AssetEvent.sub_facebook, 0);
				}
				break;
		}
	}

	// Twitter
	void TwitterTextSend(string message) {
		// The first attempt only authenticates; the post happens when OnTwitterAuth replays the
		// click named by lastGUIName.
		if(!IsTwitterAuthenticated)
			Singleton<AndroidTwitterManager>.Instance.AuthenticateUser();
		else
			Singleton<AndroidTwitterManager>.Instance.Post(message);
	}
	void TwitterImageSend(string message, Texture2D tex) {
		if(!IsTwitterAuthenticated)
			Singleton<AndroidTwitterManager>.Instance.AuthenticateUser();
		else 
			Singleton<AndroidTwitterManager>.Instance.Post(message, tex);
	}

	void OnTwitterInit(TWResult res) {
		Debug.Log("OnTwitterInit : " + res.IsSucceeded);
	}

	/// <summary>
	/// Set true on the first successful authentication and never reset in this class.
	/// </summary>
	private static bool IsTwitterAuthenticated = false;
	public string lastGUIName;
	void OnTwitterAuth(TWResult res) {
		Debug.Log("OnTwitterAuth : " + res.IsSucceeded);
		if(res.IsSucceeded) {
			IsTwitterAuthenticated = true;
			// A temporary GameObject carrying the stored name is passed to OnClick so the original
			// branch runs again, and is then destroyed.
			GameObject gui = new GameObject(lastGUIName);
			OnClick(gui);
			Destroy(gui);
		}
		else {
		}
	}

	void OnTwitterPost(TWResult res) {
		Debug.Log("OnTwitterPost : " + res.IsSucceeded);
		if(res.IsSucceeded) {
			// The event is recorded before the panels refresh, so they show it as cleared.
			PDataBase.ClearAssetEvent((int)Constants.AssetEvent.rec_twitter, 0);
			if(FindObjectOfType<UI_Ingame>()){
				FindObjectOfType<UI_Ingame>().UpdateHUD();
				FindObjectOfType<UI_Ingame>().AssetChgPu_UpdateUI();
				FindObjectOfType<UI_Ingame>().UpgradePu_UpdateInfo();
			}else if(FindObjectOfType<UI_Intro>()){
				FindObjectOfType<UI_Intro>().AssetChgPu_UpdateUI();
			}
			BecomeOfferwallAds.Instance.SendRetention("Twitter");
			UIFramework.Instance.OpenPopup(Localization.Get("text74"), UIFramework.ButtonType.one, null, null);
		}else{
			UIFramework.Instance.OpenPopup(Localization.Get("text75"), UIFramework.ButtonType.one, null, null);
		}
	}

	/// <summary>
	/// The offerwall point total is added to the coin asset; UI_Ingame takes precedence over
	/// UI_Intro when refreshing.
	/// </summary>
	void OfferwallSuccess(int point) {
		Debug.Log("give point : " + point);
		PDataBase.asset[(int)AssetInfo.Type.COIN].Value4Save += point;
		if(FindObjectOfType<UI_Ingame>()){
			FindObjectOfType<UI_Ingame>().UpdateHUD();
			FindObjectOfType<UI_Ingame>().AssetChgPu_UpdateUI();
			FindObjectOfType<UI_Ingame>().UpgradePu_UpdateInfo();
		}else if(FindObjectOfType<UI_Intro>()){
			FindObjectOfType<UI_Intro>().AssetChgPu_UpdateUI();
		}
	}

	void BecomeVideoAdsFinished() {
		StartCoroutine( _BecomeVideoAdsFinished() );
	}

	/// <summary>
	/// Waits 0.1 seconds and then only logs.
	/// </summary>
	IEnumerator _BecomeVideoAdsFinished () {
		yield return new WaitForSeconds(0.1f);
		print("BecomeVideoAdsFinished");
	}

	// 인앱 결제
	void OnPurchaseSucceed( BecomeInappManager.Product product) {
		// Only this product also turns off ads; every product adds product_give_cash to asset 0.
		if (product.product_id == "beauty_gold_11000") {
			SA.Common.Pattern.Singleton<PelraRaPlugin>.Instance.setAdFree();
			PDataBase.isADFree= true;
		}

		PDataBase.asset[0].Value4Save += product.product_give_cash;
		UIFramework.Instance.OpenPopup( string.Format(Localization.Get("text63"), product.product_give_cash), UIFramework.ButtonType.one, null, null);

		if(FindObjectOfType<UI_Ingame>()){
			FindObjectOfType<UI_Ingame>().UpdateHUD();
			FindObjectOfType<UI_Ingame>().AssetChgPu_UpdateUI();
			FindObjectOfType<UI_Ingame>().UpgradePu_UpdateInfo();
		}else if(FindObjectOfType<UI_Intro>()){
			FindObjectOfType<UI_Intro>().AssetChgPu_UpdateUI();
		}

		BecomeOfferwallAds.Instance.SendBuy(product.product_id);

		// ADJUST
		AdjustEvent adjustEvent = new AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Constants.AdjustCodeTableType.inapp, product.product_idx-1));
		adjustEvent.setRevenue(product.product_cost , "KRW");
		Adjust.trackEvent(adjustEvent);
	}
	#endregion

	/// <summary>
	/// Called from Start; initAdComplete, subscribed in OnEnable, later moves on to intro.
	/// </summary>
	public static void InitAD () {
		BC21ADLib.Init(BC21ADLib.Domain._21G, BC21ADLib.Orientation.portrait, new Vector2(720,1280), true, true);
		SA.Common.Pattern.Singleton<BecomeInappManager>.Instance.Init();
		SA.Common.Pattern.Singleton<AndroidTwitterManager>.Instance.Init();
	}

	/// <summary>
	/// Moves to intro whether initialization succeeded or not.
	/// </summary>
	void initAdComplete (bool isInitSuccess) {
		print("initAdComplete:"+isInitSuccess);
		LoadLevel (Scene.intro,false);
	}

	public static void InitAdMainScene () {
		// The front and icon ads are requested only after the plugin reports a successful
		// initialization.
		if ( SA.Common.Pattern.Singleton<PelraRaPlugin>.Instance.isInitSuccess ) {
			BC21ADLib.ReqADFront(ClosedAdFrontDel, true);
			BC21ADLib.ReqADIcon(true);
		}
	}

	static void ClosedAdFrontDel () {
	}
	
	/// <summary>
	/// loadingScene is updated before the base load, so a second request for the same scene made
	/// during loading is ignored.
	/// </summary>
	public void LoadLevel (Scene scene, bool add = false) {
		if(scene == loadingScene)
			return;
		loadingScene = scene;

		base.LoadLevel(scene.ToString(), add);

		switch (scene) {
			case Scene.main:
				break;
			case Scene.logo:
				break;
			case Scene.intro:
				InitAdMainScene();
				PelraRaPlugin.Instance.showBannerInGame(BC21ADLib.IsClosedADFront,BC21ADLib.IsActiveADMid);
				break;
			case Scene.ingame:
				BC21ADLib.HideADIcon();
				PelraRaPlugin.Instance.showBannerMain(BC21ADLib.IsClosedADFront,BC21ADLib.IsActiveADMid);
				break;
		}
	}

	public void StartGame() {
		LoadLevel (Scene.ingame, false);
	}

	/// <summary>
	/// screenshot
	/// </summary>
	/// <returns>The screenshot.</returns>
	public IEnumerator CaptureScreenshot() {
		// Waits for end of frame so the frame is fully rendered before capture.
		yield return new WaitForEndOfFrame();
		//Get Current Date
		DateTime now = DateTime.Now;
		// The name is "screenshot_" followed by the year, the two-digit month and day, and the
		// long time string with colons removed.
		string fileName = "screenshot_" + DateTime.Now.Year + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00") + DateTime.Now.ToLongTimeString().Replace(":" , "") + ".png";

		//Folder where to keep the image
		string myFolderLocation = "../../../../DCIM/Camera/";

		string myScreenshotLocation = myFolderLocation + fileName;

		Application.CaptureScreenshot(myScreenshotLocation);

		AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject objActivity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass classUri = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject objFile = new AndroidJavaObject("java.io.File", "/storage/emulated/0/DCIM/Camera/" + fileName);
		// The media-scanner broadcast makes the gallery list the new file.
		AndroidJavaObject objIntent = new AndroidJavaObject("android.content.Intent", new object[2]{"android.intent.ACTION_MEDIA_SCANNER_SCAN_FILE", classUri.CallStatic<AndroidJavaObject>("fromFile", objFile)});
		objActivity.Call ("sendBroadcast", objIntent);

		print("/storage/emulated/0/DCIM/Camera/" + fileName);
		// open alert popup
		yield return new WaitForSeconds(1.5f);
		UIFramework.Instance.OpenPopup(Localization.Get("text64"), UIFramework.ButtonType.one, null, null);
	}
	/// <summary>
	/// Handles ScreenshotManager.ScreenshotFinishedSaving, which Start subscribes to.
	/// </summary>
	void ScreenshotSaved(string path) {
		Debug.Log("screenshot finished saving to " + path);
		UIFramework.Instance.OpenPopup(Localization.Get("text65"), UIFramework.ButtonType.one, null, null);
	}


	#region 앱 평가
	public void OpenPuAppReview () {
		// ReviewDel is passed as the callback of this two-button popup.
		UIFramework.Instance.OpenPopup(Localization.Get("text67"), UIFramework.ButtonType.two, ReviewDel, null);
	}

	public void ReviewDel(object o) {
		// Opens the store listing for this app's Application.bundleIdentifier.
		Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.bundleIdentifier);
	}
	#endregion


	public static void UpdatePDAsset() {

	}
}
