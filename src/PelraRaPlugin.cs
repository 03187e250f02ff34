/*
 * Connects Unity to a native Android library through a lazily created AndroidJavaObject, covering
 * library start-up, banner display, data queries and an ad-free flag. initAd runs connectServer up
 * to three times, with each start polling the native side for up to five seconds. It then sets up
 * banners and raises InitAdComplete with the outcome. Once isInitSuccess is true, the query and
 * banner methods forward to the Java object; before that they return fixed defaults or do nothing.
 * The ad-free flag is stored in PlayerPrefs, so it persists between sessions and blocks the
 * banner-showing methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SA.Common.Pattern;
using BecomeSDK;

public class PelraRaPlugin : Singleton<PelraRaPlugin>
{
    /// <summary>
    /// Raised once per initAd run, after the final three-second wait, with the final value of
    /// isInitSuccess.
    /// </summary>
    public static event System.Action<bool> InitAdComplete;

    /// <summary>
    /// Domain codes passed to initAd and from there to the native startLibrary call.
    /// </summary>
    public static string DOMAIN_7DAY = "A00001";
    public static string DOMAIN_21G = "A00002";
    public static string DOMAIN_QUIZ = "A00003";
    public static string DOMAIN_1SEC = "A00004";
    
    public bool isInitSuccess = false;
    public bool ShowBanner = true;
    private int retry = 0;

    /// <summary>
    /// PlayerPrefs key under which setAdFree stores 1.
    /// </summary>
    private static string PelraRa_Free = "PelraRa_Free";

    static AndroidJavaObject _android = null;

    /// <summary>
    /// The Java object is created on first access and only on Android. On any other platform this
    /// stays null, which the guarded methods check.
    /// </summary>
    public static AndroidJavaObject Android
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android && _android == null)
            {
                _android = new AndroidJavaObject("com.become.library.PelraRaLibrary");
            }

            return _android;
        }
    }

    /// <summary>
    /// Resets the attempt count to three. Calling it again while a run is active starts a second
    /// coroutine that shares the same retry counter.
    /// </summary>
    public void initAd(string domain)
    {
        retry = 3;
        StartCoroutine(initAdForCorutine(BecomeSettings.Instance.BannerCaulyKey, BecomeSettings.Instance.BannerAdmobKey, domain));
    }

    public void showNotificationWithDownload(string title, int progress, int max)
    {
        if (Android != null)
        {
            Android.Call("showNotificationWithDownload", title, progress, max);
        }
    }

    public void hideNotificationWithDownload()
    {
        if (Android != null)
        {
            Android.Call("hideNotificationWithDownload");
        }
    }

    public void endLibrary()
    {
        if (Android != null)
        {
            Android.Call("endLibrary");
        }
    }
    
    /// <summary>
    /// Worst case is three attempts of five one-second polls each, plus three one-second pauses and
    /// the final three-second wait, about 21 seconds before InitAdComplete. Banners are still set
    /// up after a failed start, as long as ShowBanner is set and the Java object exists.
    /// </summary>
    IEnumerator initAdForCorutine(string keyCauly, string keyAdmob, string domain)
    {
        while (retry > 0)
        {
            yield return StartCoroutine(connectServer(domain));

            retry--;

            if (isInitSuccess)
                break;

            yield return new WaitForSeconds(1f);
        }

        if (ShowBanner == true && Android != null)
        {
            // A provider whose API flag is off is passed an empty key.
            if(BecomeSettings.Instance.BannerAdmobAPI == false)
                keyAdmob = string.Empty;

            if(BecomeSettings.Instance.BannerCaulyAPI == false)
                keyCauly = string.Empty;

            Android.Call("initBannerView", keyCauly, keyAdmob);
        }

        yield return new WaitForSeconds(3f);

        if (InitAdComplete != null)
            InitAdComplete(isInitSuccess);
    }

    /// <summary>
    /// Any system language other than the five listed falls back to KO.
    /// </summary>
    public string GetLanguageCode()
    {
        string _languageCode = "KO";
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                _languageCode = "KO";
                break;
            case SystemLanguage.Japanese:
                _languageCode = "JA";
                break;
            case SystemLanguage.English:
                _languageCode = "EN";
                break;
            case SystemLanguage.ChineseTraditional:
                _languageCode = "ZH-CHT";
                break;
            case SystemLanguage.ChineseSimplified:
                _languageCode = "ZH-CHS";
                break;
            default:
                break;
        }
        return _languageCode;
    }

    /// <summary>
    /// Polls getInitLibrary once a second after calling startLibrary. A result of 1 marks success
    /// and ends the loop, 2 marks failure and stops at once, and any other value keeps waiting
    /// until five polls have passed. Example: answers 0, 0, 1 finish after three seconds with
    /// isInitSuccess true.
    /// </summary>
    public IEnumerator connectServer(string domain)
    {
        string _languageCode = GetLanguageCode();
        if (Android == null)
        {
            isInitSuccess = false;
            yield break;
        }

        Android.Call("startLibrary", domain, _languageCode);
        float timeOut = 5f;

        do
        {
            yield return new WaitForSeconds(1f);
            timeOut--;

            int process = Android.Call<int>("getInitLibrary");
            switch (process)
            {
                case 1: isInitSuccess = true; break; //connect sucess
                case 2:
                    {
                        isInitSuccess = false;
                        yield break;
                    } //fail
                default: break;
            }
        } while (timeOut > 0 && !isInitSuccess);
    }

    /// <summary>
    /// All the query getters follow one rule: before a successful start they return a default
    /// without touching Android. isInitSuccess only becomes true when the Java object exists, so
    /// the later call has an object to use.
    /// </summary>
    public string getAlertData()
    {
        if (!isInitSuccess)
            return string.Empty;

        return Android.Call<string>("getAlertData");
    }

    public string getCPMData()
    {
        if (!isInitSuccess)
            return string.Empty;
        
        return Android.Call<string>("getCPMData");
    }

    public string getLiveCPMData()
    {
        if (!isInitSuccess)
            return string.Empty;
        
        return Android.Call<string>("getLiveCPMData");
    }

    /// <summary>
    /// Returns "1" before start-up, rather than an empty string.
    /// </summary>
    public string getAppVersion()
    {
        if (!isInitSuccess)
            return "1";

        return Android.Call<string>("getAppVersion");
    }

    public string getAppsData()
    {
        if (!isInitSuccess)
            return string.Empty;

        return Android.Call<string>("getAppsData");
    }

    public string getOfferwall()
    {
        if (!isInitSuccess)
            return string.Empty;

        return Android.Call<string>("getOfferwall");
    }

    public string getOfferwallVersion()
    {
        if (!isInitSuccess)
            return string.Empty;

        return Android.Call<string>("getOfferwallVersion");
    }

    public bool isUsePelraRa()
    {
        if (!isInitSuccess)
            return false;

        return true;
    }

    public string getAppCode()
    {
        if (!isInitSuccess)
            return string.Empty;

        return Android.Call<string>("getAppCode");
    }

    /// <summary>
    /// Returns 2 until the library has started.
    /// </summary>
    public long getCPMTimer()
    {
        if (!isInitSuccess)
            return 2;

        return Android.Call<long>("getCPMTimer");
    }

    public long getLiveCPMTimer()
    {
        if (!isInitSuccess)
            return 2;

        return Android.Call<long>("getLiveCPMTimer");
    }

    public int dpToPixel(int dp = 50)
    {
        return 100;
    }

    public void appInstallReady(string code, string packageName, string stType)
    {
        if (!isInitSuccess)
            return;

        Android.Call("appInstallReady", code, packageName, stType);
    }

    /// <summary>
    /// Shows the banner only when all of these hold: banners are enabled, the user is not ad-free,
    /// the library started, the front ad is closed and the middle ad is inactive. If any check
    /// fails, it returns silently.
    /// </summary>
    public void showBannerMain(bool isClosedFrontAd, bool IsActiveADMid)
    {
        if (ShowBanner == false) return;

        if (getAdFree() == true)
        { //광고 무료.
            return;
        }

        if (!isInitSuccess)
            return;

        if(isClosedFrontAd == true && IsActiveADMid == false)
            Android.Call("showBannerMain");
    }

    public void showBannerInGame(bool isClosedFrontAd, bool IsActiveADMid)
    {
        if (ShowBanner == false) return;

        if (getAdFree() == true)
        { //광고 무료.
            return;
        }

        if (!isInitSuccess)
            return;

        if (isClosedFrontAd == true && IsActiveADMid == false)
            Android.Call("showBannerInGame");
    }

    /// <summary>
    /// This method does not check the ad-free flag, so setAdFree can use it to remove a banner
    /// already on screen.
    /// </summary>
    public void hideBanner()
    {
        if (ShowBanner == false) return;
        if (!isInitSuccess)
            return;

        Android.Call("hideBanner");
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {

        }
        else
        {
        }
    }

    /// <summary>
    /// The flag is stored before hiding, so it persists even if hideBanner returns early.
    /// </summary>
    public void setAdFree()
    {
        PlayerPrefs.SetInt(PelraRa_Free, 1);
        hideBanner();
    }

    /// <summary>
    /// Only a stored value of exactly 1 counts as ad-free; a missing key reads as 0.
    /// </summary>
    public bool getAdFree()
    {
        int free = PlayerPrefs.GetInt(PelraRa_Free, 0);

        if (free == 1)
        { //프리
            return true;
        }
        else
        { //광고상태
            return false;
        }
    }

    /// <summary>
    /// These two have no platform guard, so they must be called only on Android, where Android is
    /// non-null.
    /// </summary>
    public bool checkPermission()
    {
        return Android.Call<bool>("checkPermission");
    }

    public void requestPermission()
    {
        Android.Call("requestPermission");
    }
}
