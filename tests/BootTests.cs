/*
 * Drives the boot flow through the stubbed frame loop. Each test builds its scene objects in code,
 * advances time with Host.Run, and then checks the levels recorded in Host.RequestedLevels along
 * with static state such as Localization.language and the in-app managers. The first test runs
 * UIManager alone on scene 0. The second taps the logo and waits for the ad library to report
 * false before the intro is asked for. The third presses the intro's buttons on a scene that
 * StartIntro builds.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenbeNia;
using UnityEngine;
using Xunit;

/// <summary>Scene 0, the logo and the intro.</summary>
public class BootTests : GameTest
{
	[Fact]
	public void UIManagerOnSceneZeroSetsUpAndAsksForTheLogo()
	{
		List<bool> billingSetup = new List<bool>();
		System.Action<BillingResult> onSetup = r => billingSetup.Add(r.IsSuccess);
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += onSetup;
		// The event is static, so the handler is removed in finally; left attached, it would keep
		// collecting results in later tests, even after a failed run.
		try
		{
			new GameObject("UIManager").AddComponent<UIManager>();
			Host.Run(5f);
		}
		finally
		{
			AndroidInAppPurchaseManager.ActionBillingSetupFinished -= onSetup;
		}

		Assert.Equal(new[] { "logo" }, Host.RequestedLevels);
		Assert.Equal("Korean", Localization.language);
		Assert.True(BecomeInappManager.Instance.IsInited);
		Assert.Empty(BecomeInappManager.Instance.ProductList);
		Assert.Equal(new[] { true }, billingSetup);
	}

	[Fact]
	public void LogoTapStartsTheAdLibraryWhichGivesUpThenTheIntroIsAskedFor()
	{
		MakeFramework();
		new GameObject("UIManager").AddComponent<UIManager>();
		UI_Logo logo = new GameObject("logo").AddComponent<UI_Logo>();
		List<bool> results = new List<bool>();
		System.Action<bool> onInit = b => results.Add(b);
		PelraRaPlugin.InitAdComplete += onInit;
		try
		{
			Host.Run(0);
			Click(logo, "logo");
			Host.Run(20f);
			// There is still no answer 20 seconds after the tap; the 2 further seconds let the ad
			// library report false, and the intro is then expected among the requested levels.
			Assert.Empty(results);
			Host.Run(2f);
		}
		finally
		{
			PelraRaPlugin.InitAdComplete -= onInit;
		}

		Assert.Equal(new[] { false }, results);
		Assert.Equal(new[] { "logo", "intro" }, Host.RequestedLevels);
	}

	UI_Intro StartIntro()
	{
		MakeFramework();
		new GameObject("AudioController").AddComponent<AudioController>();
		new GameObject("UIManager").AddComponent<UIManager>();
		GameObject go = new GameObject("UI Root(intro)");
		// The root stays inactive while the intro is wired and its two tabs are parented under
		// toogleAssetChgPu, so in this frame loop Awake and OnEnable run once, at SetActive(true),
		// with everything in place.
		go.SetActive(false);
		UI_Intro intro = go.AddComponent<UI_Intro>();
		Wire(intro);
		for (int i = 0; i < 2; i++)
		{
			GameObject tab = new GameObject("tab" + i);
			tab.transform.parent = intro.toogleAssetChgPu;
			tab.AddComponent<UIToggle>().group = 2;
		}
		go.SetActive(true);
		Host.Run(0.1f);
		return intro;
	}

	[Fact]
	public void IntroButtons()
	{
		UI_Intro intro = StartIntro();
		UIFramework framework = UIFramework.Instance;
		Assert.Equal(Constants.mainBGM, AudioController.Instance.music);

		Click(intro, "gallery");
		Assert.True(framework.popup.activeSelf);
		Assert.Equal(Localization.Get("text62"), framework.label.GetComponent<UILabel>().text);
		Assert.DoesNotContain("ingame", Host.RequestedLevels);

		Click(intro, "toggleOn");
		Assert.False(AudioController.IsMusicEnabled());
		Assert.True(AudioController.Instance.soundMuted);

		// startType is first set to another value, so the check below shows that start resets it
		// to 시작하기 rather than leaving it unchanged.
		UI_Ingame.startType = (int)Constants.StartType.엔딩도감;
		Click(intro, "start");
		Host.Run(0.1f);
		Assert.Equal((int)Constants.StartType.시작하기, UI_Ingame.startType);
		Assert.Contains("ingame", Host.RequestedLevels);
	}
}
