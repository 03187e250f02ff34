// Stand-ins for the ad network plug-in: BC21ADLib (the front ad closes at once and calls back; icon,
// mid and end ads are logged), offerwalls that give no points, video ads that finish at once, and
// empty ad settings. No ad is shown.
using System;
using SA.Common.Pattern;
using UnityEngine;

public static class BC21ADLib
{
	public enum Domain { _21G }

	public enum Orientation { portrait }

	public enum AniType { none }

	public static bool IsClosedADFront { get; private set; }
	public static bool IsActiveADMid { get; private set; }

	public static void Init(Domain domain, Orientation orientation, Vector2 resolution, bool useFront, bool useIcon)
	{
		Debug.Log("[Ads] init " + domain);
	}

	public static void ReqADFront(Action closedDel, bool show)
	{
		Debug.Log("[Ads] front ad closed");
		IsClosedADFront = true;
		closedDel();
	}

	public static void ReqADIcon(bool show) { Debug.Log("[Ads] icon ad"); }

	public static void HideADIcon() { Debug.Log("[Ads] icon ad hidden"); }

	public static void ReqADMid(AniType aniType) { Debug.Log("[Ads] mid ad"); }

	public static void ReqADEnd() { Debug.Log("[Ads] end ad"); }
}

public class BecomeOfferwallAds : Singleton<BecomeOfferwallAds>
{
	/// <summary>Raised with the points earned; the stand-in earns none.</summary>
	public static event Action<int> Event_OfferwallSuccess = delegate { };

	public void ShowOfferwall2() { Debug.Log("[Offerwall] offerwall 2"); }
	public void ShowOfferwall4() { Debug.Log("[Offerwall] offerwall 4"); }
	public void SendRetention(string name) { Debug.Log("[Offerwall] retention : " + name); }
	public void SendBuy(string productId) { Debug.Log("[Offerwall] buy : " + productId); }
	public void SendFirstTimeExperience(string name) { Debug.Log("[Offerwall] first time : " + name); }
}

public class BecomeVideoAds : Singleton<BecomeVideoAds>
{
	public static event Action BecomeVideoAdsFinished = delegate { };

	public void ShowVideo()
	{
		Debug.Log("[Video] shown");
		BecomeVideoAdsFinished();
	}
}

namespace BecomeSDK
{
	/// <summary>No ad keys, and the banner networks off.</summary>
	public class BecomeSettings
	{
		public static readonly BecomeSettings Instance = new BecomeSettings();

		public string BannerCaulyKey = string.Empty;
		public string BannerAdmobKey = string.Empty;
		public bool BannerCaulyAPI;
		public bool BannerAdmobAPI;
	}
}
