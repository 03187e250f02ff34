/*
 * Demonstration component that starts the native ad library, checks the native permission, and
 * fills the screen with buttons. The buttons cover Google Play sign-in, cloud save and load,
 * native data queries and banner control. While enabled, it subscribes to static events of
 * PelraRaPlugin and CloudSaveManager and only logs what they report.
 */
using UnityEngine;

public class PelraRaSample : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // initAd only starts a coroutine, so the permission check below runs before the library
        // has finished starting.
        PelraRaPlugin.Instance.initAd(PelraRaPlugin.DOMAIN_7DAY);
        if (PelraRaPlugin.Instance.checkPermission() == false)
        {
            PelraRaPlugin.Instance.requestPermission();
        }
        else
        {
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// These subscriptions mirror OnDisable; because the events are static, leaving them attached
    /// would keep calling this component after it is disabled. ActionGameLoadEmpty is not
    /// subscribed, so a load with no saves logs nothing here.
    /// </summary>
    void OnEnable()
    {
        PelraRaPlugin.InitAdComplete += initAdComplete;

        CloudSaveManager.ActionLogin += OnCloudLogin;
        CloudSaveManager.ActionGameLoadSuccess += OnCloudDataLoadSuccess;
        CloudSaveManager.ActionGameLoadFail += OnCloudDataLoadFail;
    }

    void OnDisable()
    {
        PelraRaPlugin.InitAdComplete -= initAdComplete;

        CloudSaveManager.ActionLogin -= OnCloudLogin;
        CloudSaveManager.ActionGameLoadSuccess -= OnCloudDataLoadSuccess;
        CloudSaveManager.ActionGameLoadFail -= OnCloudDataLoadFail;
    }

    void OnCloudLogin(bool isSuccess)
    {
        Debug.Log("OnCloudLogin : " + isSuccess);
    }

    /// <summary>
    /// The timestamp argument is received but not logged.
    /// </summary>
    void OnCloudDataLoadSuccess(string data, string date, long time)
    {
        Debug.Log("OnCloudDataLoadSuccess");
        Debug.Log(data);
        Debug.Log(date);
    }

    void OnCloudDataLoadFail()
    {
        Debug.Log("OnCloudDataLoadFail");
    }

    void initAdComplete(bool isInitSuccess)
    {
        Debug.Log("initAdComplete : " + isInitSuccess);
    }

    void OnGUI()
    {
        // Leaves a 50-pixel strip at the bottom of the screen uncovered by the buttons.
        GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height - 50));

        if (GUILayout.Button("Login", GUILayout.Height(100)))
        {
            CloudSaveManager.Instance.Login();
        }

        if (GUILayout.Button("Logout", GUILayout.Height(100)))
        {
            CloudSaveManager.Instance.Logout();
        }

        if (GUILayout.Button("SaveGame", GUILayout.Height(100)))
        {
            // Builds a JSONObject with three string entries and saves its serialized text as the
            // snapshot data.
            BecomeSDK.JSONObject jsonData = new BecomeSDK.JSONObject();
            jsonData.Add("data1");
            jsonData.Add("data2");
            jsonData.Add("data3");

            CloudSaveManager.Instance.Save(jsonData.ToString());

        }

        if (GUILayout.Button("LoadGame", GUILayout.Height(100)))
        {
            CloudSaveManager.Instance.Load();
        }

        if (GUILayout.Button("getAlertData", GUILayout.Height(100)))
        {
            // These query buttons log empty strings until the library has started.
            Debug.Log("aaa : " + PelraRaPlugin.Instance.getAlertData());
        }

        if (GUILayout.Button("getCPMData", GUILayout.Height(100)))
        {
            Debug.Log("aaa : " + PelraRaPlugin.Instance.getCPMData());
        }

        if (GUILayout.Button("getLiveCPMData", GUILayout.Height(100)))
        {
            Debug.Log("aaa : " + PelraRaPlugin.Instance.getLiveCPMData());
        }

        if (GUILayout.Button("getAppsData", GUILayout.Height(100)))
        {
            Debug.Log("aaa : " + PelraRaPlugin.Instance.getAppsData());
        }

        if (GUILayout.Button("getOfferwall", GUILayout.Height(100)))
        {
            Debug.Log("aaa : " + PelraRaPlugin.Instance.getOfferwall());
        }

        if (GUILayout.Button("getOfferwallVersion", GUILayout.Height(100)))
        {
            Debug.Log("aaa : " + PelraRaPlugin.Instance.getOfferwallVersion());
        }

        if (GUILayout.Button("showBannerMain", GUILayout.Height(100)))
        {
            // Passing true and false satisfies the front-ad and middle-ad conditions in
            // showBannerMain.
            PelraRaPlugin.Instance.showBannerMain(true, false);
        }

        if (GUILayout.Button("showBannerInGame", GUILayout.Height(100)))
        {
            PelraRaPlugin.Instance.showBannerInGame(true, false);
        }

        if (GUILayout.Button("hideBanner", GUILayout.Height(100)))
        {
            PelraRaPlugin.Instance.hideBanner();
        }

        GUILayout.EndArea();
    }
}
