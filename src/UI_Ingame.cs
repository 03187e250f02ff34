/*
 * Runs the in-game scene's whole UI from one MonoBehaviour that moves between the screens listed
 * in Panel. InitPanel records the new panel, passes its number to UIManager.StartUI and calls that
 * panel's Init_ method. Each Init_ method activates the child named "Panel_" plus the panel name
 * under goPanel. ClosePanel ends the panel through UIManager, runs follow-ups such as opening a
 * dialog or going back to the gallery, and reads the current panel back from UIManager. Clicks
 * reach OnClick, which handles the shared HUD buttons and passes everything else to the OnClick_
 * handler for curPanel. Panels share PData and PDataBase, save through StorageManager or
 * PlayerPrefs, and run item spawning, the apple countdown, fades and fever time as coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FenbeNia;

public class UI_Ingame : MonoBehaviour
{
    /// <summary>
    /// The integer value of each member goes to UIManager.StartUI and comes back through GetCurUI,
    /// and its name builds the "Panel_" object names, so renaming or reordering members changes
    /// both the UIManager bookkeeping and the object lookups.
    /// </summary>
    public enum Panel
    {
        main,
        room,
        history,
        dialog,
        upgradePu,
        applePu,
        cardPu,
        lvupPu,
        final,
        gallery,
        ending,
        assetChgPu,
        tutorial,
        tutorialPage,
    }

    /// <summary>
    /// Chooses which OnClick_ handler and which Escape action apply; InitPanel sets it, and the end
    /// of ClosePanel reads it back from UIManager.
    /// </summary>
    public Panel curPanel;
    int idx = 0;
    /// <summary>
    /// Static fields keep their value when a scene loads, so InitUI can cast it to
    /// Constants.StartType to choose the first panel. History, dialog and ending code also check it
    /// for the 미녀갤러리 and 엔딩도감 modes.
    /// </summary>
    public static int startType = 0;
    public static Constants.ShareFB shareFB;
    /// <summary>
    /// Parent of the Panel_ objects. The InitUI_ methods use transform.FindChild on it, which also
    /// finds inactive children, so a hidden panel can be switched on.
    /// </summary>
    public GameObject goPanel;

    void Awake()
    {
        // Awake runs before any Start in the scene, so the scene-start animation is requested
        // before the first panel is built.
        UIFramework.Instance.SceneStartAni();
    }

    void Start()
    {
        // Init runs before InitUI so that the debug experience value is in place before main reads
        // the item data.
        Init();
        InitUI();
    }

    void Update()
    {
        if (UIManager.isCameraInput == false) return;
        if (SceneManager.isLoading) return;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape works like the back buttons. Main, gallery and ending go to the intro scene;
            // room, history, upgrade and asset popups close. Apple, card, level-up, final and the
            // tutorials ignore it. Dialog has no case, so Escape does nothing there.
            switch (curPanel)
            {
                case Panel.main:
                    UIManager.Instance.LoadLevel(UIManager.Scene.intro);
                    break;
                case Panel.room:
                    // ClosePanel leaves the room's card instances in place, so they are destroyed
                    // first. Otherwise the next InitUI_Room would add a second card under each
                    // parent.
                    Room_DestroyCards();
                    ClosePanel();
                    break;
                case Panel.history:
                    ClosePanel();
                    break;
                case Panel.upgradePu:
                    ClosePanel();
                    break;
                case Panel.applePu:
                    break;
                case Panel.cardPu:
                    break;
                case Panel.lvupPu:
                    break;
                case Panel.final:
                    break;
                case Panel.gallery:
                    UIManager.Instance.LoadLevel(UIManager.Scene.intro);
                    break;
                case Panel.ending:
                    UIManager.Instance.LoadLevel(UIManager.Scene.intro);
                    break;
                case Panel.assetChgPu:
                    ClosePanel();
                    break;
                case Panel.tutorial:
                    break;
                case Panel.tutorialPage:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Only the resume case (pause == false) is handled. It refreshes labels that depend on currency or
    /// timers, since these may have changed while the app was in the background.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            print("OnApplicationPause : " + pause);
            // UpdateHUD indexes lvTable, so the refresh on resume is skipped until that table has
            // loaded.
            if (XMLTableManager.Instance.lvTable == null) return;

            UpdateHUD();
            AssetChgPu_UpdateUI();
            UpgradePu_UpdateInfo();
        }
    }

    void Init()
    {
        // In debug builds the cta tab's experience starts at 590, just under the 600 lower bound
        // that Main_CheckFinalGuide tests for its first guide.
        if (Prisalin.IsDebugBuild(true) == true)
        {
            PData.itemData[(int)Constants.CurTab.cta].Exp = 590;
        }
    }

    void InitUI()
    {
        switch ((Constants.StartType)startType)
        {
            case Constants.StartType.시작하기:

                InitPanel(Panel.main);

                // If the prologue is already cleared, main opens with the daily reward check and
                // the level music. Otherwise the prologue dialog opens on top of main, and
                // Dialog_EndCoroutine runs the daily check when it ends.
                if (PDataBase.isClearProlog == true)
                {
                    Main_CheckDailyReward();
                    SetMainMusic();
                }
                else
                {
                    InitPanel(Panel.dialog, (int)Constants.DialogType.prolog);
                }
                // At level 5 or higher, while isOpenLv5 is unset (Final_OpenLv6Del sets it), the
                // final panel opens on top of whatever the branch above opened.
                if (PData.Lv >= 5 && PData.isOpenLv5 == false)
                    InitPanel(Panel.final);
                break;
            case Constants.StartType.미녀갤러리:
                InitPanel(Panel.gallery);
                break;
            case Constants.StartType.엔딩도감:
                InitPanel(Panel.ending);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Picks one of three tracks by level, pairing levels three apart: 0 and 3, 1 and 4, then 2 and
    /// any level from 5 up. Negative levels fall into the first branch. For example, Lv 4 plays
    /// playbgm_stage1_4.
    /// </summary>
    static void SetMainMusic()
    {
        if (PData.Lv <= 0 || PData.Lv == 3)
        {
            UIManager.AudioPlayMusic("playbgm_stage0_3");
        }
        else if (PData.Lv == 1 || PData.Lv == 4)
        {
            UIManager.AudioPlayMusic("playbgm_stage1_4");
        }
        else if (PData.Lv == 2 || PData.Lv >= 5)
        {
            UIManager.AudioPlayMusic("playbgm_stage2_5");
        }
    }

    void OnClick(GameObject gui)
    {
        Debug.Log("gui.name : " + gui.name);
        // Objects named Constants.none are not buttons, so they are dropped before any handler
        // sees them.
        if (gui.name == Constants.none) return;

        // The upgrade, room, history and asset buttons are shared HUD buttons. They are handled
        // before the per-panel dispatch, so they work on any panel. Each waits until the character
        // is back to wandering (AutoMove), so a panel cannot open while it walks to an item.
        if (gui.name == Constants.None)
        {

        }
        else if (gui.name == Constants.upgrade)
        {
            if (FindObjectOfType<UI_Char>().state != UI_Char.State.AutoMove) return;
            InitPanel(Panel.upgradePu);
        }
        else if (gui.name == Constants.room)
        {
            if (FindObjectOfType<UI_Char>().state != UI_Char.State.AutoMove) return;
            InitPanel(Panel.room);
        }
        else if (gui.name == Constants.history)
        {
            if (FindObjectOfType<UI_Char>().state != UI_Char.State.AutoMove) return;
            InitPanel(Panel.history, PData.beautyLine);
        }
        else if (gui.name == Constants.pdAsset)
        {
            if (FindObjectOfType<UI_Char>().state != UI_Char.State.AutoMove) return;
            InitPanel(Panel.assetChgPu);
        }
        else if (gui.name.Contains("asdf"))
        {

        }
        else
        {
            switch (curPanel)
            {
                case Panel.main:
                    OnClick_Main(gui);
                    break;
                case Panel.room:
                    OnClick_Room(gui);
                    break;
                case Panel.history:
                    OnClick_History(gui);
                    break;
                case Panel.dialog:
                    OnClick_Dialog(gui);
                    break;
                case Panel.upgradePu:
                    OnClick_UpgradePu(gui);
                    break;
                case Panel.applePu:
                    OnClick_ApplePu(gui);
                    break;
                case Panel.cardPu:
                    OnClick_CardPu(gui);
                    break;
                case Panel.lvupPu:
                    OnClick_lvupPu(gui);
                    break;
                case Panel.final:
                    OnClick_Final(gui);
                    break;
                case Panel.gallery:
                    OnClick_Gallery(gui);
                    break;
                case Panel.ending:
                    OnClick_Ending(gui);
                    break;
                case Panel.assetChgPu:
                    OnClick_AssetChgPu(gui);
                    break;
                case Panel.tutorial:
                    OnClick_Tutorial(gui);
                    break;
                case Panel.tutorialPage:
                    OnClick_TutorialPage(gui);
                    break;
                default:
                    break;
            }
        }
    }


    /// <summary>
    /// Drags are routed only on the main panel, where dragging across items counts as tapping them.
    /// </summary>
    void OnDragOver(GameObject gui)
    {
        Debug.Log("gui.name : " + gui.name);
        if (gui.name == Constants.none) return;

        switch (curPanel)
        {
            case Panel.main:
                OnDragOver_Main(gui);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opens a panel without closing the one before it. The enum value goes to UIManager.StartUI
    /// and the matching Init_ method builds the panel. param is read only by history (the beauty
    /// line index), dialog (a DialogType) and tutorial (a tutorial index); other panels ignore the
    /// default -1.
    /// </summary>
    void InitPanel(Panel panel, int param = -1)
    {
        if (curPanel != panel)
            curPanel = panel;

        UIManager.Instance.StartUI((int)curPanel);
        // The ready-to-level-up effect belongs to main, so it stops whenever another panel opens.
        // ClosePanel starts it again on return to main when the ready button is live.
        if (curPanel != Panel.main && AudioController.IsPlaying("effect_readytolevelup"))
        {
            AudioController.Stop("effect_readytolevelup");
        }

        switch (panel)
        {
            case Panel.main:
                Init_Main();
                break;
            case Panel.room:
                Init_Room();
                break;
            case Panel.history:
                Init_History(param);
                break;
            case Panel.dialog:
                Init_Dialog(param);
                break;
            case Panel.upgradePu:
                Init_UpgradePu();
                break;
            case Panel.applePu:
                Init_ApplePu();
                break;
            case Panel.cardPu:
                Init_CardPu();
                break;
            case Panel.lvupPu:
                Init_lvupPu();
                break;
            case Panel.final:
                Init_Final();
                break;
            case Panel.gallery:
                Init_Gallery();
                break;
            case Panel.ending:
                Init_Ending();
                break;
            case Panel.assetChgPu:
                Init_AssetChgPu();
                break;
            case Panel.tutorial:
                Init_Tutorial(param);
                break;
            case Panel.tutorialPage:
                Init_TutorialPage();
                break;
        }
    }

    public void ClosePanel()
    {
        // Main is the base panel and is never closed here; the call only logs a warning.
        if (curPanel == Panel.main)
        {
            Debug.LogWarning("try close main");
            return;
        }

        // EndUI runs before the switch below, so any panel opened in that switch (gallery after
        // history, the mid dialog after level-up, upgrade after its tutorial) starts after the
        // closing one has ended.
        UIManager.Instance.EndUI();
        // GameObject.Find returns only active objects. The panel is found because its InitUI_
        // method activated it, and the name comes from the enum, for example Panel_history.
        GameObject.Find("Panel_" + curPanel).gameObject.SetActive(false);

        switch (curPanel)
        {
            case Panel.main:
                break;
            case Panel.room:
                SetMainMusic();
                break;
            case Panel.history:
                // UpdateHUD hid every HUD object while history was open, so they are shown again
                // here.
                foreach (var item in goHUD)
                {
                    item.SetActive(true);
                }
                // History opened from the gallery (startType 미녀갤러리) goes back to the gallery.
                // Otherwise the level music replaces the fitting-room music that history started.
                if (startType == (int)Constants.StartType.미녀갤러리)
                {
                    InitPanel(Panel.gallery);
                }
                else
                {
                    SetMainMusic();
                }
                break;
            case Panel.dialog:
                SetMainMusic();
                break;
            case Panel.upgradePu:
                break;
            case Panel.applePu:
                Main_UpdateInfo();
                break;
            case Panel.cardPu:
                break;
            case Panel.lvupPu:
                // At level 5 or below, closing the level-up popup leads straight into the mid
                // dialog for the new level. Above 5 nothing follows.
                if (PData.Lv <= 5)
                {
                    InitPanel(Panel.dialog, (int)Constants.DialogType.mid);
                }
                break;
            case Panel.final:
                break;
            case Panel.gallery:
                break;
            case Panel.ending:
                break;
            case Panel.assetChgPu:
                break;
            case Panel.tutorial:
                // The upgrade tutorial hands over to the upgrade popup it explains.
                if (tutorial_tutorialIdx == (int)Constants.Tutorial.upgrade)
                {
                    InitPanel(Panel.upgradePu);
                }
                break;
            default:
                break;
        }

        // The current panel is taken from UIManager, not from the switch above, so it matches
        // whatever UIManager reports after EndUI and after any InitPanel call made in the switch.
        curPanel = (Panel)UIManager.Instance.GetCurUI();

        UpdateHUD();

        // Back on main, the ready sound plays again only if Main_CheckReady left the ready button
        // active with its collider on. That state occurs when every tab below cta has a card.
        if (curPanel == Panel.main && main_GoReady.activeSelf == true
            && main_GoReady.GetComponent<Collider>().enabled)
        {
            UIManager.AudioPlay("effect_readytolevelup", false);
        }
    }

    /// <summary>
    /// Indexed by Constants.HUDInfo (Lv, Affection, Title, Asset). goHUD is also indexed with
    /// HUDInfo.Lv, and the parent of goHUD[0] is the container that UpdateHUD shifts sideways.
    /// </summary>
    public UILabel[] lblHUD;
    public GameObject[] goHUD;
    /// <summary>
    /// Indexed by the integer value of Constants.FinalType, so it needs entries at the positions of
    /// 화떡녀 and 존예보스.
    /// </summary>
    public Texture[] finalCharTxSource;

    /// <summary>
    /// Rebuilds the HUD from PData for the current panel: level and title first, then the panel's
    /// own title and layout, then coins. The defaults (container at x 0, back button hidden) are
    /// set before the switch, so panels without a case keep them.
    /// </summary>
    public void UpdateHUD()
    {
        lblHUD[(int)Constants.HUDInfo.Lv].text = PData.Lv + Localization.Get("text0");
        if (PData.Lv <= 5)
        {
            // Levels up to 5 take their title from lvTable; above 5 the title comes from
            // Constants.GetLvTitleInfo.
            lblHUD[(int)Constants.HUDInfo.Affection].text = XMLTableManager.Instance.lvTable[PData.Lv].title;
        }
        else
        {
            lblHUD[(int)Constants.HUDInfo.Affection].text = Constants.GetLvTitleInfo()[MyString.LvTitle];
        }
        goHUD[0].transform.parent.localPosition = new Vector2(
            0,
            - 35);
        main_GoBtnBack.SetActive(false);

        switch (curPanel)
        {
            case Panel.main:
                string[] tabNameInfo = new string[] {
                    Localization.Get("text7"),
                    Localization.Get("text8"),
                    Localization.Get("text9"),
                    Localization.Get("text10")
                };
                // curTab indexes these four tab names, so it must stay between 0 and 3 while main
                // is showing.
                lblHUD[(int)Constants.HUDInfo.Title].text = tabNameInfo[curTab];
                goHUD[0].transform.parent.localPosition = new Vector2(
                    35,
                    - 35);
                main_GoBtnBack.SetActive(true);
                break;
            case Panel.room:
                lblHUD[(int)Constants.HUDInfo.Title].text = Localization.Get("text2");
                goHUD[0].transform.parent.localPosition = new Vector2(
                    35,
                    - 35);
                main_GoBtnBack.SetActive(true);
                break;
            case Panel.history:
                foreach (var item in goHUD)
                {
                    item.SetActive(false);
                }
                lblHUD[(int)Constants.HUDInfo.Title].text = Localization.Get("text3");
                main_GoBtnBack.SetActive(true);
                break;
            case Panel.upgradePu:
                break;
            case Panel.applePu:
                break;
            case Panel.cardPu:
                break;
            case Panel.final:
                lblHUD[(int)Constants.HUDInfo.Title].text = Localization.Get("text4");
                break;
            case Panel.gallery:
                foreach (var item in goHUD)
                {
                    item.SetActive(false);
                }
                lblHUD[(int)Constants.HUDInfo.Title].text = Localization.Get("text5");
                main_GoBtnBack.SetActive(true);
                break;
            case Panel.ending:
                // Ending hides only the level HUD object and leaves the others as they are.
                goHUD[(int)Constants.HUDInfo.Lv].SetActive(false);
                lblHUD[(int)Constants.HUDInfo.Title].text = Localization.Get("text6");
                main_GoBtnBack.SetActive(true);
                break;
            case Panel.assetChgPu:

                break;
            default:
                break;
        }

        // The n0 format gives group separators and no decimals; for example 1234567 becomes
        // 1,234,567 under an English culture.
        lblHUD[(int)Constants.HUDInfo.Asset].text = PDataBase.asset[(int)AssetInfo.Type.COIN].Value.ToString("n0");
    }

    /// <summary>
    /// Passed as the callback to AssetInfo.CheckAsset and CheckAssetPu. It ignores its argument,
    /// opens no panel, and only calls ShowOfferwall4 on BecomeOfferwallAds.
    /// </summary>
    void OpenAssetChgPu(object o)
    {
        BecomeOfferwallAds.Instance.ShowOfferwall4();
    }


    public void CheckTutorial(Constants.Tutorial ttIdx)
    {
        // Opens the tutorial only while PDataBase marks it uncleared. OnClick_Tutorial clears it,
        // so until then every trigger point opens it again.
        if (PDataBase.isClearTutorial[(int)ttIdx] == false)
        {
            InitPanel(Panel.tutorial, (int)ttIdx);
        }
    }

    /// <summary>
    /// Indexed by Constants.ApplePuType (startPu, timerPu, resultPu). The Result and Char arrays
    /// below are indexed by the o and x outcome values.
    /// </summary>
    public GameObject[] applePu_GoType;
    public UILabel[] applePu_LblStartPu;
    public UILabel[] applePu_LblTimerPu;
    public GameObject[] applePu_GoTypeResult;
    public GameObject[] applePu_GoTypeChar;
    public UI2DSprite applePu_Sp2dMent;
    public GameObject applePu_GoInfo;
    public UILabel applePu_LblResultPu;

    /// <summary>
    /// Init_ApplePu
    /// </summary>
    void Init_ApplePu()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        InitUI_ApplePu();
    }

    void InitUI_ApplePu()
    {
        goPanel.transform.FindChild("Panel_applePu").gameObject.SetActive(true);
        print(PData.appleTimer);
        // A timer at or below zero means the apple is ready, so the start view with odds and
        // rewards is shown. Otherwise the countdown and purchase price are shown. The info block
        // stays hidden until ApplePu_Result.
        if (PData.appleTimer <= 0)
        {
            ApplePu_SetActive((int)Constants.ApplePuType.startPu);
            UIManager.AudioPlay("effect_itemupgrade_applepopup", true);
        }
        else
        {
            ApplePu_SetActive((int)Constants.ApplePuType.timerPu);
        }
        applePu_GoInfo.SetActive(false);
    }

    /// <summary>
    /// Update_ApplePu
    /// </summary>
    void Update_ApplePu()
    {

    }

    /// <summary>
    /// OnClick_ApplePu
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_ApplePu(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name == Constants.cancel)
        {
            UIFramework.Instance.OpenPopup(Localization.Get("text55"), UIFramework.ButtonType.two, ApplePu_Cancel, null, false);
        }
        else if (gui.name == Constants.call)
        {
            // Starting the apple hides the start and timer views and shows the result view with
            // the hair reset and the character redrawn. It then pauses the music for the playing
            // time of the apple effect. The outcome is filled in by the public ApplePu_Result,
            // which this handler does not call.
            ApplePu_SetActive();
            applePu_GoType[(int)Constants.ApplePuType.resultPu].SetActive(true);
            applePu_GoTypeChar[0].GetComponent<UI_Char>().ResetFailHair();
            applePu_GoTypeChar[0].GetComponent<UI_Char>().UpdateCharUI();
            applePu_Sp2dMent.sprite2D = Sp2dLocalize.GetSp2D("popup_p6_txt2");
            applePu_Sp2dMent.MakePixelPerfect();
            UIManager.SetActive(applePu_GoTypeResult, -1);
            UIManager.AudioPlay("effect_magicapplepage", true);
            UIManager.Instance.AudioPauseMusic(
                UIManager.GetPlayingAudioTime("effect_magicapplepage"), 0);
        }
        else if (gui.name == Constants.buyApple)
        {
            // Buying skips the wait. The first CheckAsset call passes false and OpenAssetChgPu,
            // and CheckAsset is called again with true only when that first call returns S_OK. The
            // timer is then zeroed and stored, and the popup is closed and reopened so
            // InitUI_ApplePu takes the start branch.
            AssetInfo ai = new AssetInfo(0, Constants.ApplePrice);
            Constants.ErrorCode ec = AssetInfo.CheckAsset(ai, false, OpenAssetChgPu);
            if (ec == Constants.ErrorCode.S_OK)
            {
                AssetInfo.CheckAsset(ai, true, null);
                PData.appleTimer = 0;
                PlayerPrefs.SetInt(Constants.appleTimer, PData.appleTimer);
                PlayerPrefs.Save();
                UpdateHUD();
                ClosePanel();
                InitPanel(Panel.applePu);

                // The Adjust event token is the AdjustCodeTable value for the buyApple type at
                // index 0.
                com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Constants.AdjustCodeTableType.buyApple, 0));
                com.adjust.sdk.Adjust.trackEvent(adjustEvent);
            }
        }
        else if (gui.name.Contains("asdf"))
        {

        }
    }

    /// <summary>
    /// Confirm callback of the cancel popup. Declining the apple still restarts its timer, and the
    /// full save stores that before the popup closes.
    /// </summary>
    void ApplePu_Cancel(object o)
    {
        PData.ResetAppleTimer();
        StorageManager.Instance.Save(StorageManager.SaveData.All);
        main_GoAppleAni.SetActive(false);
        ClosePanel();
    }

    /// <summary>
    /// With -1, all apple views are hidden. Otherwise the chosen start or timer view is filled and
    /// shown, the other is hidden with type ^ 1, and the result view is hidden. XOR with 1 swaps
    /// only two indices that differ in the lowest bit, such as 0 and 1, which is how startPu and
    /// timerPu must be numbered.
    /// </summary>
    void ApplePu_SetActive(int type = -1)
    {
        if (type == -1)
        {
            foreach (var item in applePu_GoType)
            {
                item.SetActive(false);
            }
        }
        else
        {
            ApplePu_UpdateInfo(type);
            applePu_GoType[type].SetActive(true);
            applePu_GoType[type ^ 1].SetActive(false);
            applePu_GoType[(int)Constants.ApplePuType.resultPu].SetActive(false);
        }
    }

    void ApplePu_UpdateInfo(int type)
    {
        if (type == (int)Constants.ApplePuType.startPu)
        {
            // The start view shows the success percent from appleTable at the current apple level,
            // and the success and failure BP from lvTable at the player's level, filled into the
            // text11 and text12 templates.
            applePu_LblStartPu[0].text = Constants.appleTable[PData.AppleLv][(int)Constants.AppleTableInfo.percent] + "%";
            applePu_LblStartPu[1].text = string.Format(Localization.Get("text11"), XMLTableManager.Instance.lvTable[PData.Lv].appleBPtrue);
            applePu_LblStartPu[2].text = string.Format(Localization.Get("text12"), XMLTableManager.Instance.lvTable[PData.Lv].appleBPfalse);
        }
        else
        {
            // TimeSpan.FromSeconds prints the remaining seconds as hh:mm:ss; for example 125
            // becomes 00:02:05.
            applePu_LblTimerPu[0].text = TimeSpan.FromSeconds(PData.appleTimer).ToString();
            applePu_LblTimerPu[1].text = Constants.ApplePrice.ToString("n0");
        }
    }

    public void ApplePu_Result()
    {
        Prisalin.AnimationReset(applePu_GoType[(int)Constants.ApplePuType.resultPu]);
        applePu_GoInfo.SetActive(true);

        // Random.Range with int arguments excludes the upper bound, so the roll is 0 to 99. The <=
        // test succeeds on rolls from 0 up to the table percent; with a table value of 30, rolls 0
        // to 30 succeed.
        int randomPercent = UnityEngine.Random.Range(0, 100);
        if (randomPercent <= int.Parse(Constants.appleTable[PData.AppleLv][(int)Constants.AppleTableInfo.percent]))
        {
            UIManager.SetActive(applePu_GoTypeChar, (int)Constants.ApplePuTypeChar.o);
            UIManager.SetActive(applePu_GoTypeResult, (int)Constants.ApplePuTypeResult.o);
            applePu_Sp2dMent.sprite2D = Sp2dLocalize.GetSp2D("txt_success_p6_2");
            applePu_LblResultPu.text = "BP +" + XMLTableManager.Instance.lvTable[PData.Lv].appleBPtrue;
            // Both outcomes add BP to the current tab's experience: appleBPtrue on success,
            // appleBPfalse on failure. Both are stored as strings and read with int.Parse.
            PData.itemData[curTab].Exp += int.Parse(XMLTableManager.Instance.lvTable[PData.Lv].appleBPtrue);
            UIManager.AudioPlay("effect_congratulation", true);
        }
        else
        {
            UIManager.SetActive(applePu_GoTypeChar, (int)Constants.ApplePuTypeChar.x);
            applePu_GoTypeChar[0].GetComponent<UI_Char>().FailHair();
            UIManager.SetActive(applePu_GoTypeResult, (int)Constants.ApplePuTypeResult.x);
            // The failure animation gets its first three frames replaced with localized sprites
            // before it restarts, so its frames array needs at least three entries.
            var uis2d = applePu_GoTypeResult[(int)Constants.ApplePuTypeResult.x].transform.GetChild((int)Constants.ApplePuTypeResultX.frameAnimation).GetComponent<UI2DSpriteAnimation>();

            uis2d.frames[0] = Sp2dLocalize.GetSp2D("animation_failure_p6_1");
            uis2d.frames[1] = Sp2dLocalize.GetSp2D("animation_failure_p6_2");
            uis2d.frames[2] = Sp2dLocalize.GetSp2D("animation_failure_p6_3");

            applePu_GoTypeResult[(int)Constants.ApplePuTypeResult.x].transform.GetChild((int)Constants.ApplePuTypeResultX.frameAnimation).GetComponent<UI2DSpriteAnimation>().ResetToBeginning();
            applePu_Sp2dMent.sprite2D = Sp2dLocalize.GetSp2D("txt_failure_p6_1");
            applePu_LblResultPu.text = "BP +" + XMLTableManager.Instance.lvTable[PData.Lv].appleBPfalse;
            PData.itemData[curTab].Exp += int.Parse(XMLTableManager.Instance.lvTable[PData.Lv].appleBPfalse);
            UIManager.AudioPlay("effect_magicapplefailbomb", true);
        }

        applePu_Sp2dMent.MakePixelPerfect();

        // Either outcome restarts the apple timer, saves everything and hides the apple-ready
        // animation on main, the same steps ApplePu_Cancel takes.
        PData.ResetAppleTimer();
        StorageManager.Instance.Save(StorageManager.SaveData.All);
        main_GoAppleAni.SetActive(false);
    }

    public UILabel[] assetChgPu_LblPDAsset;
    public GameObject[] assetChgPu_GoClear;
    public GameObject[] assetChgPu_GoBtnFree;

    /// <summary>
    /// Init_AssetChgPu
    /// </summary>
    void Init_AssetChgPu()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        InitUI_AssetChgPu();
    }

    void InitUI_AssetChgPu()
    {
        goPanel.transform.FindChild("Panel_assetChgPu").gameObject.SetActive(true);
        AssetChgPu_UpdateUI();

        // The free-offer buttons show only when PelraRaPlugin's isUsePelraRa returns true; the
        // upgrade popup applies the same rule.
        foreach (GameObject item in assetChgPu_GoBtnFree)
        {
            item.SetActive(PelraRaPlugin.Instance.isUsePelraRa());
        }
    }

    /// <summary>
    /// Update_AssetChgPu
    /// </summary>
    void Update_AssetChgPu()
    {

    }

    /// <summary>
    /// OnClick_AssetChgPu
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_AssetChgPu(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name.Contains("asdf"))
        {

        }
    }

    public void AssetChgPu_PlaySFX()
    {
    }

    /// <summary>
    /// Marks purchase packs that are already done. The rec_facebook..sub_facebook values are offset
    /// by 2 to index assetChgPu_GoClear, so these events must start at index 2 in AssetEvent. Marks are
    /// only ever turned on here, never off.
    /// </summary>
    public void AssetChgPu_UpdateUI()
    {
        foreach (var item in assetChgPu_LblPDAsset)
        {
            item.text = PDataBase.asset[(int)AssetInfo.Type.COIN].ValueToString;
        }

        if (PDataBase.isClearAssetEvent[(int)Constants.AssetEvent.rec_facebook])
        {
            assetChgPu_GoClear[(int)Constants.AssetEvent.rec_facebook - 2].SetActive(true);
        }
        if (PDataBase.isClearAssetEvent[(int)Constants.AssetEvent.rec_twitter])
        {
            assetChgPu_GoClear[(int)Constants.AssetEvent.rec_twitter - 2].SetActive(true);
        }
        if (PDataBase.isClearAssetEvent[(int)Constants.AssetEvent.sub_kkoStory])
        {
            assetChgPu_GoClear[(int)Constants.AssetEvent.sub_kkoStory - 2].SetActive(true);
        }
        if (PDataBase.isClearAssetEvent[(int)Constants.AssetEvent.sub_facebook])
        {
            assetChgPu_GoClear[(int)Constants.AssetEvent.sub_facebook - 2].SetActive(true);
        }
    }

    /// <summary>
    /// AssetChgPu_TestFunction
    /// </summary>
    void AssetChgPu_TestFunction()
    {

    }

    public UISprite[] cardPu_Sp;
    public UI2DSprite cardPu_Sp2d;
    public UIGrid cardPu_Grid;

    /// <summary>
    /// Init_CardPu
    /// </summary>
    void Init_CardPu()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        selCard = -1;
        InitUI_CardPu();
    }

    /// <summary>
    /// At level 0 there is a single card: only grid child 1 is shown, set up as card index 0, with
    /// first-time texts. From level 1 every grid child is shown, with a card index equal to its
    /// position. The level-0 branch needs at least three grid children.
    /// </summary>
    void InitUI_CardPu()
    {
        goPanel.transform.FindChild("Panel_cardPu").gameObject.SetActive(true);

        var goList = cardPu_Grid.GetChildList();

        if (PData.Lv <= 0)
        {
            cardPu_Sp[0].spriteName = "txt_p7_1";
            cardPu_Sp2d.sprite2D = Sp2dLocalize.GetSp2D("txt_p7_2");

            goList[0].gameObject.SetActive(false);
            goList[2].gameObject.SetActive(false);
            goList[1].GetComponent<UI_Card>().SetInfo(curTab, 0);
        }
        else
        {
            cardPu_Sp[0].spriteName = "txt_p7_3";
            cardPu_Sp2d.sprite2D = Sp2dLocalize.GetSp2D("txt_p7_4");

            foreach (var item in goList)
            {
                item.gameObject.SetActive(true);
            }
            for (int i = 0; i < goList.Count; i++)
            {
                goList[i].GetComponent<UI_Card>().SetInfo(curTab, i);
            }
        }

        // The music pause gets the warming effect's playing time as its length, the same pattern
        // the apple and level-up popups use.
        UIManager.AudioPlay("effect_warmingboostup", true);
        UIManager.Instance.AudioPauseMusic(
            UIManager.GetPlayingAudioTime("effect_warmingboostup"), 0);
    }

    /// <summary>
    /// Update_CardPu
    /// </summary>
    void Update_CardPu()
    {

    }

    /// <summary>
    /// -1 means no card is chosen. Init_CardPu resets it each time the popup opens, and CloseCardPu
    /// refuses to close while it is -1.
    /// </summary>
    int selCard;

    /// <summary>
    /// OnClick_CardPu
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_CardPu(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name.Contains(Constants.card))
        {
            // The card index is the number after the card prefix in the object name; for example
            // card2 selects grid child 2. Every selection mark is cleared before the chosen one is
            // shown.
            selCard = Prisalin.StringRemoveStartToInt(gui.name, Constants.card);

            var goList = cardPu_Grid.GetChildList();
            foreach (var item in goList)
            {
                item.GetComponent<UI_Card>().goCardSel.SetActive(false);
            }

            goList[selCard].GetComponent<UI_Card>().goCardSel.SetActive(true);
            UIManager.AudioPlay("effect_button", true);
        }
        else if (gui.name == Constants.ok)
        {
            CloseCardPu();
        }
        else if (gui.name == Constants.checkRoom)
        {
            // The room opens only if CloseCardPu succeeded. Without a selection the player stays
            // on the card popup and sees the warning.
            if (CloseCardPu())
            {
                InitPanel(Panel.room);
            }
        }
        else if (gui.name.Contains("asdf"))
        {

        }
    }

    /// <summary>
    /// Stores the chosen card for the current tab, saves, clears the marks, closes the popup and
    /// runs Main_CheckReady again. That check removes the tab's items and may enable the level-up
    /// button. At level 0 the stored index is 0 whatever selCard holds, which matches the single
    /// card InitUI_CardPu set up with index 0.
    /// </summary>
    bool CloseCardPu()
    {
        if (selCard == -1)
        {
            UIFramework.Instance.OpenPopup(Localization.Get("text56"), UIFramework.ButtonType.one, null, null, false);
            return false;
        }

        if (PData.Lv <= 0)
        {
            PData.cardData[curTab].idx = 0;
        }
        else
        {
            PData.cardData[curTab].idx = selCard;
        }
        StorageManager.Instance.Save(StorageManager.SaveData.All);

        foreach (var item in cardPu_Grid.GetChildList())
        {
            item.GetComponent<UI_Card>().goCardSel.SetActive(false);
        }

        ClosePanel();
        Main_CheckReady();

        return true;
    }

    /// <summary>
    /// CardPu_TestFunction
    /// </summary>
    void CardPu_TestFunction()
    {

    }

    /// <summary>
    /// Init_Dialog
    /// </summary>
    void Init_Dialog(int type)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        // The table loads first so that InitUI_Dialog, which runs as a coroutine because of its
        // fades, already sees dialog_type and the rows.
        Dialog_LoadTable(type);
        StartCoroutine(InitUI_Dialog());
    }

    /// <summary>
    /// Update_Dialog
    /// </summary>
    void Update_Dialog()
    {

    }

    /// <summary>
    /// EndUI_Dialog
    /// </summary>
    void EndUI_Dialog()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        // dialog_isEndProc turns away a second end request made during this call. End_Dialog
        // clears it as soon as StartCoroutine returns at the coroutine's first yield; the fade and
        // closing steps carry on after that.
        if (dialog_isEndProc) return;
        dialog_isEndProc = true;

        StartCoroutine(Dialog_EndCoroutine());
        End_Dialog();
    }

    /// <summary>
    /// End_Dialog
    /// </summary>
    void End_Dialog()
    {
        dialog_isEndProc = false;
    }

    /// <summary>
    /// Chooses which script loads, how InitUI_Dialog opens it and how Dialog_EndCoroutine finishes
    /// it; Dialog_LoadTable sets it.
    /// </summary>
    private Constants.DialogType dialog_type;
    /// <summary>
    /// Rows of the running script. dialog_curIdx is the row on screen, starting at 0.
    /// </summary>
    public XMLTable.DialogTable[] dialog_dialogTable;
    private int dialog_curIdx;
    /// <summary>
    /// Zero-based ending number. It names the ending table, fills the ending HUD and drives the
    /// character swap in Dialog_SetChar.
    /// </summary>
    private int dialog_EndingIdx;
    private bool dialog_isEndProc;
    public GameObject dialog_GoHUD;
    public Transform dialog_TrHUDType;
    public UILabel[] dialog_LblHUD;
    public GameObject dialog_GoBtnSet;
    public UITexture dialog_scene;
    public GameObject[] dialog_char;
    public GameObject[] dialog_bangAni;
    public GameObject[] dialog_auraAni;
    public UILabel dialog_LblName;
    public UILabel dialog_LblLine;
    /// <summary>
    /// Its dialog entry is the fade object, and the duration of its UITweener sets every wait in
    /// the dialog and ending coroutines.
    /// </summary>
    public GameObject[] dialog_GoFade;
    public Transform dialog_btnSkip;

    void Dialog_LoadTable(int type)
    {
        dialog_type = (Constants.DialogType)type;
        // Every load starts the script again from row 0.
        dialog_curIdx = 0;

        switch (dialog_type)
        {
            case Constants.DialogType.prolog:
                dialog_dialogTable = XMLTableManager.Load<XMLTable.DialogTable>(Constants.intro);
                break;
            case Constants.DialogType.mid:
                // Mid dialogs are numbered from the level before the current one; for example
                // level 3 loads MidDialog2. This expects PData.Lv to be raised before the dialog
                // opens.
                dialog_dialogTable = XMLTableManager.Load<XMLTable.DialogTable>(
                    "MidDialog" + (PData.Lv - 1));
                break;
            case Constants.DialogType.ending:
                // From the ending book (startType 엔딩도감), the ending picked in the grid is replayed
                // and progress is left alone. Otherwise the player's ending is recorded and its
                // zero-based index taken first; only then does PData.NewGame start a new run,
                // which is saved at once.
                if (startType == (int)Constants.StartType.엔딩도감)
                {
                    dialog_EndingIdx = ending_idx;
                }
                else
                {
                    PData.SetEndingData();
                    dialog_EndingIdx = PData.GetEndingIdx() - 1;
                    PData.NewGame();
                    StorageManager.Instance.Save(StorageManager.SaveData.All);
                }
                // For example, dialog_EndingIdx 4 loads EndingDialog4.
                dialog_dialogTable = XMLTableManager.Load<XMLTable.DialogTable>(
                    "EndingDialog" + dialog_EndingIdx);
                break;
            default:
                break;
        }
    }

    void Dialog_Next(bool dialogStart = false)
    {
        // With dialogStart true, row 0 is shown without advancing; every later call moves to the
        // next row first.
        if (dialogStart == false)
            dialog_curIdx++;

        // Past the last row, an ending dialog stays on screen and shows dialog_GoBtnSet so the
        // player chooses the next step. Prologue and mid dialogs end at once.
        if (dialog_curIdx >= dialog_dialogTable.Length)
        {
            if (dialog_type == Constants.DialogType.ending)
                dialog_GoBtnSet.SetActive(true);
            else
                EndUI_Dialog();
        }
        else
        {
            XMLTable.DialogTable dt = dialog_dialogTable[dialog_curIdx];
            // Each row supplies the scene, transition animation, speaker, line, two character ids
            // with directions, music and sound effect.
            StartCoroutine(Dialog_SetDialog(
                dt.scene,
                (Constants.DialogAniType)dt.ani,
                dt.name, dt.line, dt.Char, dt.Dir,
                dt.bgm, dt.sfx
            ));
        }
    }
    
    void OnClick_Dialog(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        // next moves on one row; skip and restart both end the dialog the same way, through
        // EndUI_Dialog.
        if (gui.name == Constants.next)
        {
            Dialog_Next();
        }
        else if (gui.name == Constants.skip)
        {
            EndUI_Dialog();
        }
        else if (gui.name == Constants.restart)
        {
            EndUI_Dialog();
        }
        else if (gui.name.Contains(Constants.someString))
        {

        }
    }

    IEnumerator InitUI_Dialog()
    {
        // The prologue shows at once with the slot character. Mid dialogs and endings reached in
        // play wait one fade duration before the panel appears and another after the first row.
        // Prologue and mid hide the dialog HUD, while endings use Dialog_SetHUD to show the ending
        // number and title.
        switch (dialog_type)
        {
            case Constants.DialogType.prolog:
                goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);
                dialog_GoHUD.SetActive(false);
                dialog_char[0].GetComponent<UI_Char>().UpdateCharUI();
                dialog_char[0].GetComponent<UI_Char>().charType[(int)UI_Char.CharGroup.Slot
                    ].SetActive(true);

                Dialog_Next(true);
                break;
            case Constants.DialogType.mid:
                dialog_GoFade[(int)Constants.DialogGoFade.dialog].SetActive(true);
                yield return new WaitForSeconds(dialog_GoFade[(int)Constants.DialogGoFade.dialog].GetComponent<UITweener>().duration);

                goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);
                dialog_GoHUD.SetActive(false);
                // Up to level 1 the mid dialog shows the base slot character; from level 2 the
                // character is dressed from PData.charSetData.
                if (PData.Lv <= 1)
                {
                    dialog_char[0].GetComponent<UI_Char>().UpdateCharUI();
                    dialog_char[0].GetComponent<UI_Char>().charType[(int)UI_Char.CharGroup.Slot
                        ].SetActive(true);
                }
                else
                {
                    dialog_char[0].GetComponent<UI_Char>().UpdateChar(PData.charSetData);
                }
                Dialog_Next(true);
                yield return new WaitForSeconds(dialog_GoFade[(int)Constants.DialogGoFade.dialog].GetComponent<UITweener>().duration);
                break;
            case Constants.DialogType.ending:
                if (startType == (int)Constants.StartType.엔딩도감)
                {
                    goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);
                    Dialog_SetHUD(true);
                    // The character takes the outfit stored with this ending in endingData, not
                    // the player's current one.
                    dialog_char[0].GetComponent<UI_Char>().SetEndingCharUI(PData.endingData[dialog_EndingIdx].charSetData);

                    Dialog_Next(true);
                    // In the ending book the skip button moves to y 520 and keeps its x.
                    dialog_btnSkip.localPosition = new Vector3(
                        dialog_btnSkip.localPosition.x,
                        520);
                }
                else
                {
                    dialog_GoFade[(int)Constants.DialogGoFade.dialog].SetActive(true);
                    yield return new WaitForSeconds(dialog_GoFade[(int)Constants.DialogGoFade.dialog].GetComponent<UITweener>().duration);

                    goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);
                    Dialog_SetHUD(true);
                    dialog_char[0].GetComponent<UI_Char>().SetEndingCharUI(PData.endingData[dialog_EndingIdx].charSetData);
                    Dialog_Next(true);
                    yield return new WaitForSeconds(dialog_GoFade[(int)Constants.DialogGoFade.dialog].GetComponent<UITweener>().duration);

                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Switches the dialog HUD between its mid and ending children. In ending mode the number is
    /// one-based, so dialog_EndingIdx 4 shows text14 followed by 5, next to that ending's title.
    /// UpdateHUD runs first so the main HUD matches the current panel.
    /// </summary>
    void Dialog_SetHUD(bool ending)
    {
        UpdateHUD();
        dialog_TrHUDType.GetChild((int)Constants.DialogTrHUDType.mid)
            .gameObject.SetActive(!ending);
        dialog_TrHUDType.GetChild((int)Constants.DialogTrHUDType.ending).gameObject.SetActive(ending);
        if (ending)
        {
            dialog_LblHUD[0].text = Localization.Get("text14") + (dialog_EndingIdx + 1);
            dialog_LblHUD[1].text =
                PData.endingData[dialog_EndingIdx].EndingTitle;
        }
    }

    /// <summary>
    /// Runs the row's transition with camera input off, then applies the row. The string "0" means
    /// no change for scene and bgm and an empty speaker name; sfx has no such check.
    /// </summary>
    IEnumerator Dialog_SetDialog(string scene,
        Constants.DialogAniType ani,
        string name, string line, string[] chars, int[] dirs,
        string bgm, string sfx)
    {
        UIManager.CameraInput(false);
        yield return StartCoroutine(Dialog_DialogAni(scene, ani, dirs));
        UIManager.CameraInput(true);

        if (scene != "0")
        {
            // bg_4 comes from Sp2dLocalize as a localized texture; any other scene loads from
            // Resources under dialogBg/.
            if (scene == Constants.bg_4)
            {
                dialog_scene.mainTexture = Sp2dLocalize.GetTexture(Constants.bg_4);
            }
            else
            {
                dialog_scene.mainTexture = Resources.Load("dialogBg/" + scene) as Texture;
            }
        }

        if (name != "0")
        {
            dialog_LblName.text = name;
        }
        else
        {
            dialog_LblName.text = string.Empty;
        }

        dialog_LblLine.text = line;
        // The line's tween is reset and started again so each new line animates in.
        Prisalin.TweenResetStart(dialog_LblLine.gameObject);

        // All character slots are hidden, then at most two are shown again from the row's first
        // two ids. Every row therefore needs at least two entries in Char and Dir.
        foreach (var item in dialog_char)
        {
            item.SetActive(false);
        }

        Dialog_SetChar(chars[0], dirs[0]);
        Dialog_SetChar(chars[1], dirs[1]);

        if (bgm != "0")
        {
            UIManager.AudioPlayMusic(bgm);
        }
        UIManager.AudioPlay(sfx, true);
    }

    /// <summary>
    /// Id "0" leaves the slot empty. Id "1" is the player's character in slot 0, at x -175 for left
    /// or 175 for right and y 100; other directions keep its last position. Any other id is a
    /// texture character placed by Dialog_SetSubChar.
    /// </summary>
    void Dialog_SetChar(string charId, int dir)
    {
        if (charId == "0")
        {

        }
        else if (charId == "1")
        {
            dialog_char[0].SetActive(true);
            if (dir == (int)Constants.DialogDirType.left)
            {
                dialog_char[0].transform.localPosition = new Vector2(
                    -175,
                    100);
            }
            else if (dir == (int)Constants.DialogDirType.right)
            {
                dialog_char[0].transform.localPosition = new Vector2(
                    175,
                    100);
            }

            // In ending 5 from row 36, and in ending 9 from row 35, each row that shows character
            // 1 switches it to the basic look of chapter 씨앗.
            if ((dialog_EndingIdx == 5 && dialog_curIdx >= 36)
                || (dialog_EndingIdx == 9 && dialog_curIdx >= 35))
            {
                dialog_char[0].GetComponent<UI_Char>().SetBasicCharUI((int)Constants.Chapter.씨앗);
            }
        }
        else
        {
            if (dialog_char[1].activeSelf == false)
            {
                Dialog_SetSubChar(charId, dir);

            }
            else
            {
                Dialog_SetSubChar(charId, dir);

            }
        }
    }

    /// <summary>
    /// Left puts the texture in slot 1 and any other direction in slot 2; the goChar argument is
    /// always replaced with that slot. f_5_0 gets only the rotation tween and f_6_0 only the
    /// position tween. Every other id turns both off, so tweens left on by an earlier row stop.
    /// </summary>
    void Dialog_SetSubChar(string charId, int dir, GameObject goChar = null)
    {
        if (dir == (int)Constants.DialogDirType.left)
        {
            dialog_char[1].GetComponent<UITexture>().mainTexture = Resources.Load("dialogChar/" + charId) as Texture;
            dialog_char[1].SetActive(true);
            goChar = dialog_char[1];
        }
        else
        {
            dialog_char[2].GetComponent<UITexture>().mainTexture = Resources.Load("dialogChar/" + charId) as Texture;
            dialog_char[2].SetActive(true);
            goChar = dialog_char[2];
        }

        if (charId == Constants.f_5_0)
        {
            goChar.GetComponent<TweenRotation>().enabled = true;
            goChar.GetComponent<TweenPosition>().enabled = false;
        }
        else if (charId == Constants.f_6_0)
        {
            goChar.GetComponent<TweenRotation>().enabled = false;
            goChar.GetComponent<TweenPosition>().enabled = true;
        }
        else
        {
            goChar.GetComponent<TweenRotation>().enabled = false;
            goChar.GetComponent<TweenPosition>().enabled = false;
        }
    }

    /// <summary>
    /// Clears aura and bang effects left from the previous row, then plays this row's transition.
    /// FI covers the screen with the fade, swaps the background and clears characters and text
    /// while covered, then waits a second duration. none and FO add nothing.
    /// </summary>
    IEnumerator Dialog_DialogAni(string scene, Constants.DialogAniType ani, int[] dirs)
    {
        foreach (var item in dialog_auraAni)
        {
            if (item.activeSelf)
                item.SetActive(false);
        }
        foreach (var item in dialog_bangAni)
        {
            if (item.activeSelf)
                item.SetActive(false);
        }

        switch (ani)
        {
            case Constants.DialogAniType.none:
                break;
            case Constants.DialogAniType.FI:
                dialog_GoFade[(int)Constants.DialogGoFade.dialog].SetActive(true);

                yield return new WaitForSeconds(dialog_GoFade[(int)Constants.DialogGoFade.dialog].GetComponent<UITweener>().duration);

                if (scene != "0")
                {
                    if (scene == Constants.bg_4)
                    {
                        dialog_scene.mainTexture = Sp2dLocalize.GetTexture(Constants.bg_4);
                    }
                    else
                    {
                        dialog_scene.mainTexture = Resources.Load("dialogBg/" + scene) as Texture;
                    }
                }
                foreach (var item in dialog_char)
                {
                    item.SetActive(false);
                }
                dialog_LblName.text = string.Empty;
                dialog_LblLine.text = string.Empty;

                yield return new WaitForSeconds(dialog_GoFade[(int)Constants.DialogGoFade.dialog].GetComponent<UITweener>().duration);
                break;
            case Constants.DialogAniType.FO:
                break;
            case Constants.DialogAniType.bang:
                // Left is checked before right, so when the two ids face different sides the left
                // effect plays; aura follows the same rule.
                if (dirs[0] == (int)Constants.DialogDirType.left || dirs[1] == (int)Constants.DialogDirType.left)
                {
                    dialog_bangAni[0].SetActive(false);
                    dialog_bangAni[0].SetActive(true);
                }
                else if (dirs[0] == (int)Constants.DialogDirType.right || dirs[1] == (int)Constants.DialogDirType.right)
                {
                    dialog_bangAni[1].SetActive(false);
                    dialog_bangAni[1].SetActive(true);
                }
                break;
            case Constants.DialogAniType.aura:
                if (dirs[0] == (int)Constants.DialogDirType.left || dirs[1] == (int)Constants.DialogDirType.left)
                {
                    dialog_auraAni[0].SetActive(true);
                }
                else if (dirs[0] == (int)Constants.DialogDirType.right || dirs[1] == (int)Constants.DialogDirType.right)
                {
                    dialog_auraAni[1].SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fades with camera input off, finishes according to the dialog type, waits one more fade
    /// duration and turns input back on.
    /// </summary>
    IEnumerator Dialog_EndCoroutine()
    {
        dialog_GoFade[(int)Constants.DialogGoFade.dialog].SetActive(true);
        UIManager.CameraInput(false);

        yield return new WaitForSeconds(dialog_GoFade[(int)Constants.DialogGoFade.dialog].GetComponent<UITweener>().duration);

        switch (dialog_type)
        {
            case Constants.DialogType.prolog:
                // After the prologue, it is marked cleared, the dialog closes and the daily reward
                // is offered. The tutorial pages open if the main tutorial is uncleared, and
                // first-experience and Adjust level events are sent with the current level.
                PDataBase.ClearProlog();
                ClosePanel();
                dialog_GoHUD.SetActive(true);
                Main_CheckDailyReward();
                if (PDataBase.isClearTutorial[(int)Constants.Tutorial.main] == false)
                {
                    InitPanel(Panel.tutorialPage);
                }

                BecomeOfferwallAds.Instance.SendFirstTimeExperience("Player Lv : " + PData.Lv);

                com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Constants.AdjustCodeTableType.lv, PData.Lv));
                com.adjust.sdk.Adjust.trackEvent(adjustEvent);
                break;
            case Constants.DialogType.mid:
                ClosePanel();
                dialog_GoHUD.SetActive(true);
                // After a mid dialog at level 5 or more, while the level-up popup's first ending
                // button is inactive (InitUI_lvupPu shows it only from level 6), the final panel
                // opens. Otherwise, at levels 1 and 4, the review prompt opens until PlayerPrefs
                // holds 1 for isClearReview.
                if (PData.Lv >= 5 && lvupPu_GoEndingBtn[0].activeSelf == false)
                {
                    InitPanel(Panel.final);
                }
                else
                {
                    if ((PlayerPrefs.GetInt(Constants.isClearReview) != 1))
                    {
                        if (PData.Lv == 1 || PData.Lv == 4)
                        {
                            UIManager.Instance.OpenPuAppReview();
                        }
                    }
                }
                break;
            case Constants.DialogType.ending:
                // A replay from the ending book returns to the ending grid and hides the ending
                // look. An ending reached in play already started a new game in Dialog_LoadTable,
                // so the scene goes back to the intro.
                if (startType == (int)Constants.StartType.엔딩도감)
                {
                    ClosePanel();
                    Dialog_SetHUD(false);
                    dialog_GoBtnSet.SetActive(false);
                    InitPanel(Panel.ending);

                    dialog_char[0].GetComponent<UI_Char>().charType[(int)UI_Char.CharGroup.Ending
                        ].SetActive(false);
                }
                else
                {
                    UIManager.Instance.LoadLevel(UIManager.Scene.intro);
                    UIManager.CameraInput(true);
                }
                break;
            default:
                break;
        }
        yield return new WaitForSeconds(dialog_GoFade[(int)Constants.DialogGoFade.dialog].GetComponent<UITweener>().duration);

        UIManager.CameraInput(true);
    }

    /// <summary>
    /// Dialog_TestFunction
    /// </summary>
    void Dialog_TestFunction()
    {

    }

    private void onRatePopUpClose(IOSDialogResult result)
    {
        // Only RATED stores isClearReview as 1, the key Dialog_EndCoroutine checks before offering
        // a review again; REMIND and DECLINED leave it unchanged.
        switch (result)
        {
            case IOSDialogResult.RATED:
                Debug.Log("Rate button pressed");
                PlayerPrefs.SetInt(Constants.isClearReview, 1);
                PlayerPrefs.Save();
                break;
            case IOSDialogResult.REMIND:
                Debug.Log("Remind button pressed");
                break;
            case IOSDialogResult.DECLINED:
                Debug.Log("Decline button pressed");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Init_Ending
    /// </summary>
    void Init_Ending()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        InitUI_Ending();
    }

    void InitUI_Ending()
    {
        goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);
        UpdateHUD();

        // The grid is filled only while it is empty, so reopening the panel reuses its items. Each
        // item gets its index appended to its name, and OnClick_Ending reads that index back.
        if (ending_GoGrid.transform.childCount <= 0)
        {
            int endingCount = Constants.EndingCount;
            for (int i = 0; i < endingCount; i++)
            {
                GameObject go = NGUITools.AddChild(ending_GoGrid, ending_GoGridItem);
                go.name = go.name + i;
            }
        }
    }

    /// <summary>
    /// Update_Ending
    /// </summary>
    void Update_Ending()
    {

    }

    /// <summary>
    /// EndUI_Ending
    /// </summary>
    void EndUI_Ending()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        StartCoroutine(_EndUI_Ending());

        End_Ending();
    }

    /// <summary>
    /// Fades, swaps the ending grid for the ending dialog while the screen is covered, then waits a
    /// second duration. In 엔딩도감 mode, the mode in which InitUI opens this panel, the dialog plays
    /// ending_idx.
    /// </summary>
    IEnumerator _EndUI_Ending()
    {
        dialog_GoFade[(int)Constants.DialogGoFade.dialog].SetActive(true);

        yield return new WaitForSeconds(dialog_GoFade[(int)Constants.DialogGoFade.dialog].GetComponent<UITweener>().duration);

        ClosePanel();
        InitPanel(Panel.dialog, (int)Constants.DialogType.ending);

        yield return new WaitForSeconds(dialog_GoFade[(int)Constants.DialogGoFade.dialog].GetComponent<UITweener>().duration);
    }

    /// <summary>
    /// End_Ending
    /// </summary>
    void End_Ending()
    {

    }

    public GameObject ending_GoGrid;
    public GameObject ending_GoGridItem;
    /// <summary>
    /// Zero-based ending picked in the grid; Dialog_LoadTable reads it in 엔딩도감 mode.
    /// </summary>
    int ending_idx;
    /// <summary>
    /// OnClick_Ending
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_Ending(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name == Constants.goIntro || gui.name == Constants.goBack)
        {
            UIManager.Instance.LoadLevel(UIManager.Scene.intro);
        }
        else if (gui.name.Contains("endingGridItem(Clone)"))
        {
            // Item names have the form endingGridItem(Clone)7, which gives index 7.
            ending_idx = Prisalin.StringRemoveStartToInt(gui.name, "endingGridItem(Clone)");

            // A null entry is a locked ending. Indices 24 and up only show text58. Otherwise, with
            // two or fewer endings unlocked outside debug builds, text59 is shown. Only in the
            // remaining case is the purchase offered through CheckAssetPu, with the index passed
            // on to Ending_Buy.
            if (PData.endingData[ending_idx] == null)
            {
                if (ending_idx >= 24)
                {
                    UIFramework.Instance.OpenPopup(Localization.Get("text58"), UIFramework.ButtonType.one, null, null, false);
                }
                else if (PData.endingData.Count(
                    ed => ed != null) <= 2 && !Prisalin.IsDebugBuild(true))
                {
                    UIFramework.Instance.OpenPopup(Localization.Get("text59"), UIFramework.ButtonType.one, null, null, false);
                }
                else
                {
                    print(PData.endingData.Count(
                    ed => ed != null));
                    // Asset Check
                    AssetInfo ai = new AssetInfo(0, Constants.EndingPrice);
                    AssetInfo.CheckAssetPu(
                        ai,
                        Localization.Get("text66"),
                        Ending_Buy,
                        OpenAssetChgPu,
                        ending_idx);
                }
            }
            else
            {
                EndUI_Ending();
            }
        }
        else if (gui.name.Contains(Constants.someString))
        {

        }
    }

    /// <summary>
    /// o is the ending index handed to CheckAssetPu. CheckAsset is called with true for the ending
    /// price, the ending is recorded as unlocked and saved, its grid item refreshed and the dialog
    /// started. The retention event uses the one-based number; for example index 7 sends ending8.
    /// </summary>
    void Ending_Buy(object o)
    {
        AssetInfo.CheckAsset(new AssetInfo(
            0, Constants.EndingPrice), true, null);

        PData.endingData[(int)o] = new GameData.EndingData((int)o, true);
        StorageManager.Instance.Save(StorageManager.SaveData.All);
        UpdateHUD();

        ending_GoGrid.GetComponent<UIGrid>().GetChild((int)o).GetComponent<UI_EndingGridItem>().UpdateUI();
        EndUI_Ending();

        BecomeOfferwallAds.Instance.SendRetention("ending" + ((int)o + 1));

        com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Constants.AdjustCodeTableType.buyEnding, 0));
        com.adjust.sdk.Adjust.trackEvent(adjustEvent);
    }

    /// <summary>
    /// Ending_TestFunction
    /// </summary>
    void Ending_TestFunction()
    {

    }

    /// <summary>
    /// Init_Final
    /// </summary>
    void Init_Final()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        InitUI_Final();
    }

    void InitUI_Final()
    {
        goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);
        final_GoNotiPu.SetActive(false);

        // Once isOpenLv5 is set, the price label is emptied and the button behind it gets the
        // btn_p12_3 texture. Otherwise the label shows OpenLv6Price in n0 format.
        if (PData.isOpenLv5)
        {
            final_LblLv6Price.text = string.Empty;
            final_LblLv6Price.GetComponentInParent<UITexture>().mainTexture = Sp2dLocalize.GetTexture("btn_p12_3");
        }
        else
        {
            final_LblLv6Price.text = Constants.OpenLv6Price.ToString("n0");
        }
    }

    /// <summary>
    /// Update_Final
    /// </summary>
    void Update_Final()
    {

    }

    public GameObject final_GoNotiPu;
    public UILabel final_LblLv6Price;
    public Texture final_TxBtnLv6;

    /// <summary>
    /// OnClick_Final
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_Final(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name == Constants.endingDialog)
        {
            ClosePanel();
            InitPanel(Panel.dialog, (int)Constants.DialogType.ending);
        }
        else if (gui.name == Constants.openLv6)
        {
            // If level 6 is already open, only the notice popup shows. Otherwise the price goes
            // through CheckAssetPu, whose confirm callback is Final_OpenLv6Del.
            if (PData.isOpenLv5)
            {
                final_GoNotiPu.SetActive(true);
            }
            else
            {
                AssetInfo ai = new AssetInfo(0, Constants.OpenLv6Price);
                AssetInfo.CheckAssetPu(ai,
                    Localization.Get("text66"), Final_OpenLv6Del, OpenAssetChgPu, 0);
            }
        }
        else if (gui.name == Constants.closeLv6Pu)
        {
            // Closing the notice returns to main and sets it up for the final stage on the cta
            // tab.
            ClosePanel();
            Main_InitFinal();
        }
        else if (gui.name.Contains("asdf"))
        {

        }
    }

    /// <summary>
    /// Calls CheckAsset with true for OpenLv6Price, sets isOpenLv5 and saves, shows the notice, and
    /// sends retention and Adjust events. The next InitUI_Final shows the opened button, and InitUI
    /// no longer forces the final panel.
    /// </summary>
    void Final_OpenLv6Del(object o)
    {
        AssetInfo.CheckAsset(new AssetInfo(
            0, Constants.OpenLv6Price), true, null);
        PData.isOpenLv5 = true;
        StorageManager.Instance.Save(StorageManager.SaveData.All);
        final_GoNotiPu.SetActive(true);
        BecomeOfferwallAds.Instance.SendRetention("final");

        com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Constants.AdjustCodeTableType.openLv6, 0));
        com.adjust.sdk.Adjust.trackEvent(adjustEvent);
    }

    /// <summary>
    /// Final_TestFunction
    /// </summary>
    void Final_TestFunction()
    {

    }

    /// <summary>
    /// Init_Gallery
    /// </summary>
    void Init_Gallery()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        InitUI_Gallery();
    }

    void InitUI_Gallery()
    {
        // gallery_curIdx keeps its value while this component lives, starting at 0, so the gallery
        // reopens on the last entry shown.
        goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);

        Gallery_UpdateUI();
        UpdateHUD();
        UIManager.AudioPlayMusic(Constants.playbgm_fittingroom_beautygallery);
    }

    /// <summary>
    /// Update_Gallery
    /// </summary>
    void Update_Gallery()
    {

    }

    /// <summary>
    /// End_Gallery
    /// </summary>
    void End_Gallery()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        EndUI_Gallery();
    }

    void EndUI_Gallery()
    {

    }

    int gallery_curIdx;
    public UI_Char gallery_char;
    public UITexture gallery_GoFinal;
    public UILabel gallery_LblInfo;

    /// <summary>
    /// OnClick_Gallery
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_Gallery(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name == Constants.left)
        {
            Gallery_UpdateUI(-1);
        }
        else if (gui.name == Constants.right)
        {
            Gallery_UpdateUI(1);
        }
        else if (gui.name == Constants.goHistory)
        {
            // History opened from here uses the gallery entry on screen as its beauty line.
            ClosePanel();
            InitPanel(Panel.history, gallery_curIdx);
        }
        else if (gui.name == Constants.goIntro || gui.name == Constants.goBack)
        {
            UIManager.Instance.LoadLevel(UIManager.Scene.intro);
        }
        else if (gui.name.Contains("asdf"))
        {

        }
    }

    /// <summary>
    /// An offset of -1 or 1 steps gallery_curIdx through Prisalin.GetCircularIdx, with beautyLine -
    /// 1 as the highest index, then draws that entry. The label is one-based.
    /// </summary>
    void Gallery_UpdateUI(int offset = 0)
    {
        if (offset == -1)
        {
            gallery_curIdx = Prisalin.GetCircularIdx(gallery_curIdx, true, PData.beautyLine - 1);
        }
        else if (offset == 1)
        {
            gallery_curIdx = Prisalin.GetCircularIdx(gallery_curIdx, false, PData.beautyLine - 1);
        }

        gallery_LblInfo.text = string.Format(Localization.Get("text15"), gallery_curIdx + 1);
        // The finalType of the Final character set decides the drawing. 화떡녀 and 존예보스 show a fixed
        // texture from finalCharTxSource with the character panel off. 성괴녀 draws the Final set and
        // applies SetSurgiholic. none draws the Base set.
        switch ((Constants.FinalType)PData.galleryData[gallery_curIdx].charSetData[(int)UI_Char.Type.Final].finalType)
        {
            case Constants.FinalType.화떡녀:
            case Constants.FinalType.존예보스:
                gallery_char.GetComponent<UIPanel>().enabled = false;
                gallery_GoFinal.gameObject.SetActive(true);
                gallery_GoFinal.mainTexture = finalCharTxSource[PData.galleryData[gallery_curIdx].charSetData[(int)UI_Char.Type.Final].finalType];
                break;
            case Constants.FinalType.성괴녀:
                gallery_char.SetGalleryCharUI(PData.galleryData[gallery_curIdx].charSetData[(int)UI_Char.Type.Final]);
                gallery_char.GetComponent<UIPanel>().enabled = true;
                gallery_GoFinal.gameObject.SetActive(false);
                gallery_char.SetSurgiholic();
                break;
            case Constants.FinalType.none:
                gallery_char.SetGalleryCharUI(PData.galleryData[gallery_curIdx].charSetData[(int)UI_Char.Type.Base]);
                gallery_char.GetComponent<UIPanel>().enabled = true;
                gallery_GoFinal.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Gallery_TestFunction
    /// </summary>
    void Gallery_TestFunction()
    {

    }

    /// <summary>
    /// Init_History
    /// </summary>
    void Init_History(int beautyLine)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        // beautyLine chooses whose history is shown: PData.beautyLine from the HUD button, or the
        // gallery's current index.
        history_beautyLine = beautyLine;
        InitUI_History();
    }

    void InitUI_History()
    {
        goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);
        UpdateHUD();

        history_LblInfo[0].text = string.Format(Localization.Get("text15"), history_beautyLine + 1);
        
        // Labels 4 and 5 both show the share reward with a + in front.
        history_LblInfo[4].text = "+" + Constants.KkoShareReward_Char.ToString();
        history_LblInfo[5].text = "+" + Constants.KkoShareReward_Char.ToString();
        History_UpdateUI();
        CheckTutorial(Constants.Tutorial.history);
        UIManager.AudioPlayMusic(Constants.playbgm_fittingroom_beautygallery);
    }

    /// <summary>
    /// Update_History
    /// </summary>
    void Update_History()
    {

    }

    /// <summary>
    /// End_History
    /// </summary>
    void End_History()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        EndUI_History();
    }

    void EndUI_History()
    {

    }

    int history_curIdx;
    int history_beautyLine;
    public UI_Char history_char;
    public GameObject[] history_GoType;
    public UILabel[] history_LblInfo;
    public UIGrid history_grid;
    public UITexture history_GoFinal;

    /// <summary>
    /// OnClick_History
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_History(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name == Constants.left)
        {
            History_UpdateUI(-1);
        }
        else if (gui.name == Constants.right)
        {
            History_UpdateUI(1);
        }
        else if (gui.name == Constants.goBack)
        {
            ClosePanel();
        }
        else if (gui.name.Contains("asdf"))
        {

        }
    }

    /// <summary>
    /// Six slides, 0 to 5, wrap at both ends: left from 0 gives 5 and right from 5 gives 0. The old
    /// slide's marker becomes slide_p10_1 and the new one slide_p10_2.
    /// </summary>
    void History_UpdateUI(int offset = 0)
    {
        if (offset == -1)
        {
            history_grid.GetChild(history_curIdx).GetComponent<UISprite>().spriteName = "slide_p10_1";
            // The compound assignment changes history_curIdx first and the test then keeps it or
            // wraps it; for example 0 becomes -1 and is replaced with 5.
            history_curIdx = (history_curIdx -= 1) < 0 ? 5 : history_curIdx;
        }
        else if (offset == 1)
        {
            history_grid.GetChild(history_curIdx).GetComponent<UISprite>().spriteName = "slide_p10_1";
            history_curIdx = (history_curIdx += 1) > 5 ? 0 : history_curIdx;
        }

        history_grid.GetChild(history_curIdx).GetComponent<UISprite>().spriteName = "slide_p10_2";
        // Slides below the current level are unlocked, and in 미녀갤러리 mode all of them are. For
        // example, at Lv 3 outside the gallery, slides 0 to 2 open and 3 to 5 are locked.
        if (history_curIdx < PData.Lv || startType == (int)Constants.StartType.미녀갤러리)
        {
            // The share button is the first child of the object named kkoShareSet, looked up by
            // name each time. It shows for unlocked slides and hides for locked ones.
            GameObject.Find("kkoShareSet").transform.GetChild(0).gameObject.SetActive(true);
            // Slides 0 to 4 are levels 1 to 5 and read lvTable at slide index + 1. Slide 5 is the
            // final stage: its title comes from GetLvTitleInfo and its look from the finalType of
            // the chosen line.
            if (history_curIdx <= 4)
            {
                history_char.GetComponent<UIPanel>().enabled = true;
                history_GoFinal.gameObject.SetActive(false);
                history_LblInfo[2].text = (history_curIdx + 1)
                    + Localization.Get("text0") + " [" +
                XMLTableManager.Instance.lvTable[history_curIdx + 1].title + "]";
                history_LblInfo[3].text = XMLTableManager.Instance.lvTable[history_curIdx + 1].titleDesc;
                history_char.SetHistoryCharUI(history_beautyLine, history_curIdx + 1);
                History_Lock(false);
            }
            else
            {
                history_LblInfo[2].text = (history_curIdx + 1)
                    + Localization.Get("text0") + " [" + Constants.GetLvTitleInfo()[MyString.LvTitle] + "]";
                history_LblInfo[3].text = Constants.GetLvTitleInfo()[MyString.LvTitleDesc];
                History_Lock(false);
                switch ((Constants.FinalType)PData.galleryData[history_beautyLine].charSetData[(int)UI_Char.Type.Final].finalType)
                {
                    case Constants.FinalType.화떡녀:
                    case Constants.FinalType.존예보스:
                        history_char.GetComponent<UIPanel>().enabled = false;
                        history_GoFinal.gameObject.SetActive(true);
                        history_GoFinal.mainTexture = finalCharTxSource[PData.galleryData[history_beautyLine].charSetData[(int)UI_Char.Type.Final].finalType];
                        break;
                    case Constants.FinalType.성괴녀:
                        history_char.SetSurgiholic();
                        break;
                    // A line that never reached a final look shows the final slide locked, the
                    // same as an unreached level.
                    case Constants.FinalType.none:
                        history_LblInfo[2].text = (history_curIdx + 1)
                    + Localization.Get("text0") + " [?]";
                        history_LblInfo[3].text = "??";

                        history_char.GetComponent<UIPanel>().enabled = false;
                        History_Lock(true);
                        GameObject.Find("kkoShareSet").transform.GetChild(0).gameObject.SetActive(false);
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            history_LblInfo[2].text = (history_curIdx + 1)
                + Localization.Get("text0") + " [?]";
            history_LblInfo[3].text = "??";
            History_Lock(true);
            GameObject.Find("kkoShareSet").transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Swaps the lock and unlock views. The lock picture is bg_p10_lock_2 only for the final slide
    /// (index 5) when locked, and bg_p10_lock_1 in every other case.
    /// </summary>
    void History_Lock(bool b)
    {
        history_GoType[(int)Constants.HistoryType.Unlock].SetActive(!b);
        history_GoType[(int)Constants.HistoryType.Lock].SetActive(b);
        if (b == true && history_curIdx >= 5)
        {
            history_GoType[(int)Constants.HistoryType.Lock].transform.GetChild(0).
            GetComponent<UISprite>().spriteName = "bg_p10_lock_2";
        }
        else
        {
            history_GoType[(int)Constants.HistoryType.Lock].transform.GetChild(0).
            GetComponent<UISprite>().spriteName = "bg_p10_lock_1";
        }
    }

    /// <summary>
    /// History_TestFunction
    /// </summary>
    void History_TestFunction()
    {

    }

    bool isShareFB;

    /// <summary>
    /// Init_lvupPu
    /// </summary>
    void Init_lvupPu()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        isShareFB = false;
        // First-experience and Adjust level events are sent each time the level-up popup opens,
        // with the level at that moment.
        BecomeOfferwallAds.Instance.SendFirstTimeExperience("Player Lv : " + PData.Lv);

        com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Constants.AdjustCodeTableType.lv, PData.Lv));
        com.adjust.sdk.Adjust.trackEvent(adjustEvent);

        InitUI_lvupPu();
    }

    void InitUI_lvupPu()
    {
        goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);

        // Every UI_Char in the scene is redrawn so that all characters show the new level's look.
        foreach (var item in FindObjectsOfType<UI_Char>())
        {
            Debug.Log("instance id: " + item.gameObject.GetInstanceID());
            item.UpdateCharUI();
        }

        lvupPu_GoTypeLv6[(int)Constants.LvupPuTypeLv6.const1To5].SetActive(true);
        lvupPu_GoTypeLv6[(int)Constants.LvupPuTypeLv6.lv6].SetActive(false);

        // Levels up to 5 read their title and description from lvTable. Above 5, the default is
        // the first final title with the 화떡녀 texture, and the cta tab's experience may raise it
        // below.
        if (PData.Lv <= 5)
        {
            lvupPu_LblInfo[0].text = PData.Lv + Localization.Get("text0") + " [" + XMLTableManager.Instance.lvTable[PData.Lv].title + "]";
            lvupPu_LblInfo[1].text = XMLTableManager.Instance.lvTable[PData.Lv].titleDesc;
        }
        else
        {
            lvupPu_GoTypeLv6[(int)Constants.LvupPuTypeLv6.const1To5].SetActive(false);
            lvupPu_GoTypeLv6[(int)Constants.LvupPuTypeLv6.lv6].SetActive(true);
            lvupPu_TxLv6.mainTexture = finalCharTxSource[(int)Constants.FinalType.화떡녀];
            string title = Constants.lvTitleInfo[0][MyString.LvTitle];
            string titleDesc = Constants.lvTitleInfo[0][MyString.LvTitleDesc];

            // The higher threshold, lvTitleExp[1], is tested first. At or above it, both textures
            // hide and lvupPu_UIChar is dressed from charSetData with the third title. Between
            // lvTitleExp[0] and lvTitleExp[1], the second title shows with the 존예보스 texture.
            if (PData.itemData[(int)Constants.CurTab.cta].Exp >= Constants.lvTitleExp[1])
            {
                lvupPu_GoTypeLv6[(int)Constants.LvupPuTypeLv6.const1To5].SetActive(false);
                lvupPu_GoTypeLv6[(int)Constants.LvupPuTypeLv6.lv6].SetActive(false);
                lvupPu_UIChar.UpdateChar(PData.charSetData);
                title = Constants.lvTitleInfo[2][MyString.LvTitle];
                titleDesc = Constants.lvTitleInfo[2][MyString.LvTitleDesc];
            }
            else if (PData.itemData[(int)Constants.CurTab.cta].Exp >= Constants.lvTitleExp[0])
            {
                lvupPu_GoTypeLv6[(int)Constants.LvupPuTypeLv6.const1To5].SetActive(false);
                lvupPu_GoTypeLv6[(int)Constants.LvupPuTypeLv6.lv6].SetActive(true);
                lvupPu_TxLv6.mainTexture = finalCharTxSource[(int)Constants.FinalType.존예보스];
                title = Constants.lvTitleInfo[1][MyString.LvTitle];
                titleDesc = Constants.lvTitleInfo[1][MyString.LvTitleDesc];
            }

            lvupPu_LblInfo[0].text = PData.Lv + Localization.Get("text0") + " [" + title + "]";
            lvupPu_LblInfo[1].text = titleDesc;
        }

        // Ending buttons show from level 6 and the close button only up to level 5, so above level
        // 5 the popup's own way forward is the ending dialog. Dialog_EndCoroutine reads the first
        // ending button's state as this level test.
        foreach (var item in lvupPu_GoEndingBtn)
        {
            item.SetActive(PData.Lv >= 6);
        }
        lvupPu_GoCloseBtn.SetActive(PData.Lv <= 5);

        UIManager.AudioPlay("effect_beautylevelup", true);
        UIManager.Instance.AudioPauseMusic(
            UIManager.GetPlayingAudioTime("effect_beautylevelup"), 0);
    }

    /// <summary>
    /// Update_lvupPu
    /// </summary>
    void Update_lvupPu()
    {

    }

    public UI_Char lvupPu_UIChar;
    public GameObject[] lvupPu_GoTypeLv6;
    public UITexture lvupPu_TxLv6;
    public UILabel[] lvupPu_LblInfo;
    public GameObject[] lvupPu_GoEvtReward;
    public UILabel[] lvupPu_LblEvtReward;
    public GameObject[] lvupPu_GoEndingBtn;
    public GameObject lvupPu_GoCloseBtn;

    /// <summary>
    /// OnClick_lvupPu
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_lvupPu(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.close)
        {

        }
        else if (gui.name == Constants.endingDialog)
        {
            // The popup closes first, so the ending dialog opens as the next panel.
            ClosePanel();
            InitPanel(Panel.dialog, (int)Constants.DialogType.ending);
        }
        else if (gui.name.Contains("asdf"))
        {

        }
    }

    /// <summary>
    /// lvupPu_TestFunction
    /// </summary>
    void lvupPu_TestFunction()
    {

    }

    /// <summary>
    /// Init_Main
    /// </summary>
    void Init_Main()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        InitUI_Main();
    }

    /// <summary>
    /// InitUI_Main
    /// </summary>
    void InitUI_Main()
    {
        goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);

        // From level 5 main switches to the final stage first. Spawners start for the three item
        // tabs, plus the apple countdown; the cta tab's spawner is started only by Main_InitFinal.
        if (PData.Lv >= 5)
        {
            Main_InitFinal();
        }
        Main_UpdateInfo();
        UpdateHUD();

        StartCoroutine(Main_AddItem((int)Constants.CurTab.BPItem));
        StartCoroutine(Main_AddItem((int)Constants.CurTab.TVItem));
        StartCoroutine(Main_AddItem((int)Constants.CurTab.SNSItem));
        StartCoroutine(Main_AppleTimer());

        Main_SetActiveApple();

        SetActiveCurTabItem();
    }

    /// <summary>
    /// Update_Main
    /// </summary>
    void Update_Main()
    {

    }

    public void Main_CheckCardPu()
    {
        // A full bar (value 1 or more) opens the card popup. A running fever ends first, which
        // turns off its effects and its music.
        if (main_bar.value >= 1)
        {
            if (main_isFever) Main_FeverEnd();

            InitPanel(Panel.cardPu);
        }
    }

    /// <summary>
    /// Index of the tab on screen, a Constants.CurTab value. It picks the item data, the card, the
    /// HUD title and the tab that receives apple BP.
    /// </summary>
    public int curTab;
    /// <summary>
    /// Counts item taps; the tap that makes it equal Constants.feverCnt adds one extra item.
    /// Nothing in this class resets it, so that happens once while the component lives.
    /// </summary>
    public int main_feverCnt = 0;
    public bool main_isFever = false;
    /// <summary>
    /// One flag for each final guide type, h and v, so each guide opens at most once while this
    /// component lives.
    /// </summary>
    bool[] main_isClearFGPu = new bool[2];

    bool toggleAD = false;
    /// <summary>
    /// Counts item taps while ads are on. Every Constants.ADCnt-th tap requests a mid ad, and tap
    /// 31 triggers the upgrade tutorial check.
    /// </summary>
    public int main_ADCnt = 0;
    public UI_Char main_char;

    /// <summary>
    /// OnClick_Main
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_Main(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name == Constants.apple)
        {
            // The apple is refused while the character is walking to an item, or when the tab's
            // experience is already at its maximum.
            if (FindObjectOfType<UI_Char>().state != UI_Char.State.AutoMove) return;
            if (PData.itemData[curTab].IsMaxExp()) return;
            InitPanel(Panel.applePu);
        }
        else if (gui.name.Contains(Constants.tab) && gui.GetComponent<UIToggle>().group == 1)
        {
            // From level 5 main stays on cta, so tab toggles are switched off. They are also
            // switched off while the character is moving.
            if (PData.Lv >= 5)
            {
                SetEnableTabBtnGrid(false);
                return;
            }

            if (FindObjectOfType<UI_Char>().state != UI_Char.State.AutoMove)
            {
                SetEnableTabBtnGrid(false);
                return;
            }
            // Tapping a toggle that is switched off turns the whole grid back on, so a later tap
            // can change tabs.
            if (gui.GetComponent<UIToggle>().enabled == false)
            {
                SetEnableTabBtnGrid(true);
            }
            // Below level 5 the cta tab is refused with text60, and its toggle is left switched
            // off.
            if (Prisalin.StringRemoveStartToInt(gui.name, Constants.tab) == (int)Constants.CurTab.cta
                && PData.Lv < 5)
            {
                gui.GetComponent<UIToggle>().enabled = false;
                UIFramework.Instance.OpenPopup(Localization.Get("text60"), UIFramework.ButtonType.one, null, null, false);
                return;
            }

            // The tab number follows the tab prefix in the toggle's name; for example tab2 gives
            // 2. The spring panel pages to it, its items show, and the info and HUD refresh.
            curTab = Prisalin.StringRemoveStartToInt(gui.name, Constants.tab);
            Prisalin.SetPage(panelSpring, curTab);
            SetActiveCurTabItem();
            Main_UpdateInfo();
            UpdateHUD();
            
        }
        else if (gui.name == Constants.item)
        {
            // Item taps are ignored once the tab is at maximum experience and already has a card.
            if (PData.itemData[curTab].IsMaxExp()
                && PData.cardData[curTab].idx != -1) return;

            UI_Item item = gui.GetComponentInParent<UI_Item>();
            item.SetState(UI_Item.State.Idle);

            // The character walks to the tapped item's parent object; until it returns to
            // AutoMove, the HUD buttons, apple and tabs stay blocked.
            FindObjectOfType<UI_Char>().SetState(
                UI_Char.State.Move,
                gui.transform.parent.gameObject);

            // The test short-circuits. On the tap that makes the counter equal feverCnt, one item
            // is added and Create is not called. On other taps during fever, an item is added only
            // when the tab's Create succeeds.
            if (++main_feverCnt == Constants.feverCnt || (main_isFever && PData.itemData[curTab].Create()))
            {
                Main_AddItemFever();
            }

            UIManager.AudioPlay("effect_touchitem", true);

            // Ad-free players skip the counter, so for them main_ADCnt keeps its value and the
            // tap-31 check below is not reached through taps. For example, with ADCnt at 10, taps
            // 10, 20 and 30 request an ad.
            if (PDataBase.isADFree == false)
            {
                if (++main_ADCnt % Constants.ADCnt == 0)
                {
                    print("midAD : " + main_ADCnt);
                    if (toggleAD == false)
                    {
                        BC21ADLib.ReqADMid(BC21ADLib.AniType.none);
                    }
                    else
                    {

                    }
                }
            }

            if (main_ADCnt == 31)
            {
                CheckTutorial(Constants.Tutorial.upgrade);
            }
        }
        else if (gui.name == Constants.stop)
        {
            main_GoPuStop.SetActive(true);

            UIManager.AudioPlay("effect_beautylevelup", true);
            UIManager.Instance.AudioPauseMusic(
                UIManager.GetPlayingAudioTime("effect_beautylevelup"), 0);
        }
        else if (gui.name == Constants.cancel)
        {
            main_GoPuStop.SetActive(false);
        }
        else if (gui.name == Constants.goLvupPu)
        {
            // LvUp gets true here and false in Room_StyleUpAni; either way the level-up popup
            // opens next.
            PData.LvUp(true);
            main_GoPuStop.SetActive(false);
            InitPanel(Panel.lvupPu);
        }
        else if (gui.name == Constants.dailyClose)
        {
            // The claim time is set to now, so Main_CheckDailyReward offers the next reward 24
            // hours later. The coins are added and saved together with the time.
            PData.dailyReward = System.DateTime.Now;
            PDataBase.asset[(int)AssetInfo.Type.COIN].Value += Constants.DailyReward;
            StorageManager.Instance.Save(StorageManager.SaveData.All);
            UpdateHUD();
            main_GoPuDaily.SetActive(false);
        }
        else if (gui.name == Constants.feverClose)
        {
            // The video ad is requested and the 10-second fever starts straight away; the fever
            // does not wait for the ad.
            BecomeVideoAds.Instance.ShowVideo();
            StartCoroutine(Main_FeverTimer());

        }
        else if (gui.name == Constants.feverCancel)
        {
            main_GoPuFever.SetActive(false);
        }
        else if (gui.name == Constants.closePuFG)
        {
            main_GoPuFinalGuide.SetActive(false);
        }
        else if (gui.name == Constants.goBack)
        {
            UIManager.Instance.LoadLevel(UIManager.Scene.intro);
        }
    }

    /// <summary>
    /// Only the current tab's item container stays active, so items of other tabs cannot be tapped.
    /// </summary>
    void SetActiveCurTabItem()
    {
        for (int i = 0; i < main_tabs.Length; i++)
        {
            if (i == curTab)
            {
                main_tabs[i].SetActive(true);
            }
            else
            {
                main_tabs[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Applies b to every UIToggle under the tab button grid at once.
    /// </summary>
    void SetEnableTabBtnGrid(bool b)
    {
        foreach (var toggle in main_tabBtnGrid.GetComponentsInChildren<UIToggle>())
        {
            toggle.enabled = b;
        }
    }

    void OnDragOver_Main(GameObject gui)
    {
        // Dragging across an item, or across an object named gold, is passed to OnClick_Main as a
        // tap.
        if (gui.name == Constants.item)
        {
            OnClick_Main(gui);
        }
        else if (gui.name == "gold")
        {
            OnClick_Main(gui);
        }
    }

    public GameObject panelSpring;
    public GameObject itemPrefab;
    public UIGrid main_tabBtnGrid;
    public GameObject[] main_tabs;
    public UILabel main_LblItemExp;
    public UIProgressBar main_bar;
    public GameObject main_GoApple;
    public UISprite main_SpApple;
    public GameObject main_GoAppleAni;
    public GameObject main_GoReady;
    public UI2DSprite main_Sp2dReady;
    public UILabel main_LblReady;
    public Texture[] main_TxReadyRes;
    public UITexture main_TxReady;
    public GameObject main_GoStop;
    public GameObject main_GoPuStop;
    public GameObject main_GoPuDaily;
    public GameObject main_GoPuFever;
    public GameObject[] main_GoFeverAni;
    public GameObject main_GoPuFinalGuide;
    public GameObject[] main_GoFinalGuideType;
    public GameObject main_GoBtnBack;
    public GameObject main_GoParticleGetItem;

    /// <summary>
    /// A spawner for one tab that never ends. It first rebuilds the tab's stored item count, one
    /// per frame, when the level is 5 or more or the tab has no card.
    /// </summary>
    IEnumerator Main_AddItem(int tab)
    {
        if (PData.itemData[tab].Count > 0)
        {
            if (PData.Lv >= 5 || (PData.cardData[tab].idx == -1))
            {
                for (int i = 0; i < PData.itemData[tab].Count; i++)
                {
                    Main_AddChild(main_tabs[tab], itemPrefab);
                    yield return null;
                }
            }
        }

        while (true)
        {
            // When experience is 0 or less and the tab is below ItemMaxCnt, Create is called until
            // it returns false, and one object is added per success, a frame apart.
            if (PData.itemData[tab].Exp <= 0 && PData.itemData[tab].Count < Constants.ItemMaxCnt)
            {
                while (PData.itemData[tab].Create())
                {
                    Main_AddChild(main_tabs[tab], itemPrefab);
                    yield return null;
                }
            }

            // The table stores milliseconds as text, so for example "1500" waits 1.5 seconds. The
            // wait is read again each pass, so a regen upgrade takes effect on the next loop.
            yield return new WaitForSeconds(
                float.Parse(Constants.itemRegenTable[PData.ItemRegenLv][(int)Constants.ItemRegenTable.Msec])
                / 1000);

            // After the wait, one more item spawns on cta or on a tab without a card, and the
            // spawn time goes into PlayerPrefs.
            if (tab == (int)Constants.CurTab.cta || (PData.cardData[tab].idx == -1))
            {
                if (PData.itemData[tab].Create())
                {
                    Main_AddChild(main_tabs[tab], itemPrefab);

                    PlayerPrefs.SetString(Constants.itemRegenTime, System.DateTime.Now.ToString());
                    PlayerPrefs.Save();
                }
            }
        }
    }

    public void Main_AddItemFever()
    {
        Main_AddChild(main_tabs[curTab], itemPrefab);
    }

    /// <summary>
    /// Instantiates the prefab under parent at a random local spot, with identity rotation, unit
    /// scale and the parent's layer. Int Random.Range excludes its maximum, so x runs from -270 to
    /// 270 and y from -110 to 210. With a null parent the object is returned unplaced.
    /// </summary>
    public static GameObject Main_AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;

            int randomOffX = 270;
            int randomOffY = 110;
            int randomX = UnityEngine.Random.Range(-randomOffX, randomOffX + 1);
            int randomY = UnityEngine.Random.Range(-randomOffY, randomOffY + 100 + 1);
            t.localPosition = new Vector2(randomX, randomY);
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;

            go.layer = parent.layer;
        }
        return go;
    }

    public void Main_UpdateInfo()
    {
        // cta has no target, so it shows Exp/? with an empty bar.
        if (curTab == (int)Constants.CurTab.cta)
        {
            main_LblItemExp.text = "BP : " + PData.itemData[curTab].Exp + "/?";
            main_bar.value = 0;
        }
        else
        {
            // Other tabs cap the label at ReqBP, while the bar gets the raw ratio. For example,
            // Exp 150 with ReqBP 100 shows 100/100 and assigns 1.5, which Main_CheckReady then
            // treats as full.
            main_LblItemExp.text = "BP : " +
            (PData.itemData[curTab].Exp > XMLTableManager.Instance.lvTable[PData.Lv].ReqBP ?
            XMLTableManager.Instance.lvTable[PData.Lv].ReqBP :
            PData.itemData[curTab].Exp) + "/" + XMLTableManager.Instance.lvTable[PData.Lv].ReqBP;
            main_bar.value = (float)PData.itemData[curTab].Exp / (float)XMLTableManager.Instance.lvTable[PData.Lv].ReqBP;
        }

        // Apple, ready and final guide are checked again after every info refresh; the ready check
        // can open the card popup.
        Main_SetActiveApple();
        Main_CheckReady();
        Main_CheckFinalGuide();
    }

    void Main_InitItem()
    {
        var scripts = main_tabs[curTab].transform.GetComponentsInChildren<UI_Item>();
        foreach (var item in scripts)
        {
            item.Destroy();
        }
    }

    void Main_SetActiveApple()
    {
        if (PData.Lv > 0)
            main_GoApple.SetActive(true);
        else
            main_GoApple.SetActive(false);
    }

    /// <summary>
    /// Counts down once per second only while main is showing at level 1 or more. The apple fill is
    /// the remaining fraction of AppleRegenTimeSec, so half the time left gives 0.5. PlayerPrefs is
    /// written only at multiples of 10 seconds, so the stored value can be up to 9 seconds higher.
    /// </summary>
    IEnumerator Main_AppleTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (curPanel == Panel.main && PData.appleTimer > 0 && PData.Lv >= 1)
            {
                PData.appleTimer--;

                main_SpApple.fillAmount = (float)PData.appleTimer / (float)Constants.AppleRegenTimeSec;

                if (PData.appleTimer % 10 == 0)
                {
                    PlayerPrefs.SetInt(Constants.appleTimer, PData.appleTimer);
                    PlayerPrefs.Save();
                }
            }
            else if (curPanel == Panel.main && PData.Lv >= 1)
            {
                // At zero the fill empties, the apple tutorial is offered and the ready animation
                // shows. These steps repeat every second while main is showing.
                main_SpApple.fillAmount = 0;
                CheckTutorial(Constants.Tutorial.apple);
                main_GoAppleAni.SetActive(true);
            }
        }
    }

    void Main_CheckReady()
    {
        // cta never shows the ready button.
        if (curTab == (int)Constants.CurTab.cta)
        {
            main_GoReady.SetActive(false);
            return;
        }

        // A tab with a card shows the ready button. The button is live only when every tab below
        // cta has a card, because cta's integer value is also the count of those tabs. The live
        // state plays the ready sound and turns on the button's collider.
        if (PData.cardData[curTab].idx != -1)
        {
            main_GoReady.SetActive(true);

            int cardMax = 0;
            for (int i = 0; i < (int)Constants.CurTab.cta; i++)
            {
                if (PData.cardData[i].idx != -1)
                {
                    cardMax++;
                }
            }

            if (cardMax == (int)Constants.CurTab.cta)
            {
                main_Sp2dReady.sprite2D = Sp2dLocalize.GetSp2D("popup_p9_2");
                main_LblReady.text = Localization.Get("text16");
                main_TxReady.mainTexture = main_TxReadyRes[(int)Constants.MainTxReady.active];
                main_LblReady.alpha = 1;
                main_LblReady.GetComponent<TweenAlpha>().enabled = false;
                main_TxReady.GetComponent<TweenAlpha>().enabled = true;
                main_GoReady.GetComponent<Collider>().enabled = true;

                UIManager.AudioPlay("effect_readytolevelup", false);
            }
            else
            {
                main_Sp2dReady.sprite2D = Sp2dLocalize.GetSp2D("popup_p9_1");
                main_LblReady.text = Localization.Get("text35");
                main_TxReady.mainTexture = main_TxReadyRes[(int)Constants.MainTxReady.disable];
                main_LblReady.GetComponent<TweenAlpha>().enabled = true;
                main_TxReady.GetComponent<TweenAlpha>().enabled = false;
                main_GoReady.GetComponent<Collider>().enabled = false;
            }

            // Once a tab has its card, its remaining items are destroyed.
            foreach (var item in main_tabs[curTab].transform.GetComponentsInChildren<UI_Item>())
            {
                NGUITools.Destroy(item.gameObject);
            }
        }
        else
        {
            // A tab without a card hides the button and opens the card popup when its bar is full.
            main_GoReady.SetActive(false);
            Main_CheckCardPu();
        }
    }

    /// <summary>
    /// Handle of the cta spawner. Main_InitFinal starts it only while this is null, so repeated
    /// visits to the final stage do not add spawners.
    /// </summary>
    Coroutine main_finalAddItem;

    /// <summary>
    /// Switches main to the cta tab for the final stage and starts its item spawner, once however
    /// often the final stage is shown. Level 6 or higher also shows the level-up popup.
    /// </summary>
    void Main_InitFinal()
    {
        curTab = (int)Constants.CurTab.cta;
        main_tabBtnGrid.GetChild((int)Constants.CurTab.cta).GetComponent<UIToggle>().enabled = true;
        main_tabBtnGrid.GetChild((int)Constants.CurTab.cta).GetComponent<UIToggle>().Set(true);
        Prisalin.SetPage(panelSpring, curTab);
        Main_UpdateInfo();
        UpdateHUD();

        main_GoStop.SetActive(true);
        if (main_finalAddItem == null) main_finalAddItem = StartCoroutine(Main_AddItem((int)Constants.CurTab.cta));
        SetActiveCurTabItem();


        if (PData.Lv >= 6)
        {
            InitPanel(Panel.lvupPu);
        }
    }

    void Main_CheckDailyReward()
    {
        // Offers the reward when the last claim is more than 24 hours old; for example, a claim at
        // 09:00 yesterday makes it show from just after 09:00 today.
        if (PData.dailyReward < System.DateTime.Now.AddHours(-24))
        {
            main_GoPuDaily.SetActive(true);
            UIManager.AudioPlay("effect_itemupgrade_applepopup", true);
        }
    }

    public void Main_OpenPuFever()
    {
        main_GoPuFever.SetActive(true);
    }

    /// <summary>
    /// Hides the fever offer, adds one item at once, and turns on fever mode for 10 seconds:
    /// effects, fever music, and character idleTime 0.1 instead of 0.15. Main_FeverEnd undoes
    /// these, and Main_CheckCardPu may call it early.
    /// </summary>
    IEnumerator Main_FeverTimer()
    {
        float feverTime = 10;
        main_GoPuFever.SetActive(false);
        Main_AddItemFever();
        main_isFever = true;
        foreach (var item in main_GoFeverAni)
        {
            item.SetActive(true);
        }

        UIManager.AudioPlayMusic(Constants.playbgm_fevertime);
        main_char.idleTime = 0.1f;

        yield return new WaitForSeconds(feverTime);

        Main_FeverEnd();
    }

    void Main_FeverEnd()
    {
        main_isFever = false;
        foreach (var item in main_GoFeverAni)
        {
            item.SetActive(false);
        }

        SetMainMusic();
        main_char.idleTime = 0.15f;
    }

    /// <summary>
    /// Opens guide h when cta experience is between 600 and 680 and guide v between 1800 and 1880,
    /// bounds included; main_isClearFGPu limits each to one showing.
    /// </summary>
    public void Main_CheckFinalGuide()
    {
        if (PData.itemData[(int)Constants.CurTab.cta].Exp >= 600
            && PData.itemData[(int)Constants.CurTab.cta].Exp <= 680)
        {
            Main_OpenPuFinalGuide((int)Constants.FinalGuideType.h);
        }
        else if (PData.itemData[(int)Constants.CurTab.cta].Exp >= 1800
            && PData.itemData[(int)Constants.CurTab.cta].Exp <= 1880)
        {
            Main_OpenPuFinalGuide((int)Constants.FinalGuideType.v);
        }
    }

    /// <summary>
    /// type indexes both main_isClearFGPu and main_GoFinalGuideType, so it must be 0 or 1.
    /// </summary>
    public void Main_OpenPuFinalGuide(int type)
    {
        if (main_isClearFGPu[type] == true)
        {
            return;
        }

        main_GoPuFinalGuide.SetActive(true);
        UIManager.SetActive(main_GoFinalGuideType, type);
        main_isClearFGPu[type] = true;
    }

    /// <summary>
    /// Init_Room
    /// </summary>
    void Init_Room()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        InitUI_Room();
    }

    public GameObject room_GoGrid;
    public GameObject room_GoBtn;
    public GameObject[] room_GoCardParent;
    public UILabel[] room_LblInfo;
    public GameObject room_GoCardPrefab;
    public GameObject room_GoParticleVortex;

    /// <summary>
    /// InitUI_Room
    /// </summary>
    void InitUI_Room()
    {
        goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);
        UpdateHUD();

        // The line number is one-based, and the level's ment text has its literal backslash-n
        // pairs turned into real line breaks.
        room_LblInfo[0].text = string.Format(Localization.Get("text15"), PData.beautyLine + 1);
        room_LblInfo[1].text = XMLTableManager.Instance.lvTable[PData.Lv].ment.Replace("\\n", "\n");

        // Every UI_Char in the scene is redrawn before the cards are added.
        foreach (var item in FindObjectsOfType<UI_Char>())
        {
            Debug.Log("instance id: " + item.gameObject.GetInstanceID());
            item.UpdateCharUI();
        }

        // One card slot for each item tab that has a card. The style-up button appears only when
        // every item tab before cta has one.
        int cardMax = 0;
        for (int i = 0; i < room_GoCardParent.Length; i++)
        {
            if (PData.cardData[i].idx != -1)
            {
                var go = NGUITools.AddChild(room_GoCardParent[i], room_GoCardPrefab);
                go.GetComponent<UI_Card>().SetInfo(i, PData.cardData[i].idx);
                cardMax++;
            }
        }

        if (cardMax == (int)Constants.CurTab.cta)
        {
            room_GoBtn.SetActive(true);
            main_GoFeverAni[0].SetActive(false);
        }
        else
        {
            room_GoBtn.SetActive(false);
        }

        // The room music replaces the level track; ClosePanel puts the level music back when the
        // room closes.
        CheckTutorial(Constants.Tutorial.room);
        UIManager.AudioPlayMusic(Constants.playbgm_fittingroom_beautygallery);
    }

    /// <summary>
    /// Update_Room
    /// </summary>
    void Update_Room()
    {

    }

    /// <summary>
    /// OnClick_Room
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_Room(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name == Constants.close || gui.name == Constants.goBack)
        {
            // close only removes the cards; goBack also closes the panel.
            Room_DestroyCards();
            if (gui.name == Constants.goBack)
            {
                ClosePanel();
            }
        }
        else if (gui.name == Constants.styleUp)
        {
            StartCoroutine(Room_StyleUpAni());
        }
        else if (gui.name.Contains("asdf"))
        {

        }
    }

    /// <summary>
    /// With input off, plays the grid animation and the vortex particle, waits the clip's length,
    /// clears the cards and resets the animation. It then closes the room, levels up, opens the
    /// level-up popup and refreshes main before input returns. ClosePanel runs before LvUp, so its
    /// music choice uses the old level.
    /// </summary>
    IEnumerator Room_StyleUpAni()
    {
        UIManager.AudioPlay("effect_levelupanimation1", true);
        UIManager.CameraInput(false);
        room_GoBtn.SetActive(false);
        room_GoGrid.GetComponent<Animation>().Play();
        room_GoParticleVortex.SetActive(true);
        room_GoParticleVortex.layer = (int)Constants.CustomLayer.Particle;

        yield return new WaitForSeconds(room_GoGrid.GetComponent<Animation>().clip.length);
        print("room_GoGrid.animation.clip.length : " + room_GoGrid.GetComponent<Animation>().clip.length);

        room_GoParticleVortex.SetActive(false);
        Room_DestroyCards();

        Prisalin.AnimationReset(room_GoGrid);

        ClosePanel();

        PData.LvUp(false);
        InitPanel(Panel.lvupPu);
        Main_UpdateInfo();
        UIManager.CameraInput(true);
    }

    /// <summary>
    /// InitUI_Room adds at most one card to each parent, so destroying child 0 empties it; empty
    /// parents are skipped.
    /// </summary>
    private void Room_DestroyCards()
    {
        foreach (var goParent in room_GoCardParent)
        {
            if (goParent.transform.childCount > 0)
                Destroy(goParent.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Init_Tutorial
    /// </summary>
    void Init_Tutorial(int _tutorialIdx)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        tutorial_tutorialIdx = _tutorialIdx;
        InitUI_Tutorial();
    }

    void InitUI_Tutorial()
    {
        // Column 1 of the tutorialTable row is parsed as the index of both the tutorial view and
        // its label, and column 2 is the text.
        goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);

        UIManager.SetActive(tutorial_GoType, int.Parse(Constants.tutorialTable[tutorial_tutorialIdx][1]));
        tutorial_LblMent[int.Parse(Constants.tutorialTable[tutorial_tutorialIdx][1])].text = Constants.tutorialTable[tutorial_tutorialIdx][2];
    }

    /// <summary>
    /// Update_Tutorial
    /// </summary>
    void Update_Tutorial()
    {

    }

    /// <summary>
    /// End_Tutorial
    /// </summary>
    void End_Tutorial()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        EndUI_Tutorial();
    }

    void EndUI_Tutorial()
    {

    }

    public GameObject[] tutorial_GoType;
    public UILabel[] tutorial_LblMent;

    int tutorial_tutorialIdx;
    /// <summary>
    /// OnClick_Tutorial
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_Tutorial(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name == Constants.close)
        {
            // Closing marks the tutorial cleared, so CheckTutorial will not open it again.
            PDataBase.ClearTutorial(tutorial_tutorialIdx);
        }
        else if (gui.name.Contains(Constants.someString))
        {

        }
    }

    /// <summary>
    /// Tutorial_TestFunction
    /// </summary>
    void Tutorial_TestFunction()
    {

    }

    public GameObject tutorialPage_GoPanelSpring;

    /// <summary>
    /// Init_TutorialPage
    /// </summary>
    void Init_TutorialPage()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        // The banner is hidden while the tutorial pages show, and OnClick_TutorialPage brings it
        // back on game start.
        PelraRaPlugin.Instance.hideBanner();
        InitUI_TutorialPage();
    }

    void InitUI_TutorialPage()
    {
        goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);
    }

    /// <summary>
    /// Update_TutorialPage
    /// </summary>
    void Update_TutorialPage()
    {

    }

    /// <summary>
    /// End_TutorialPage
    /// </summary>
    void End_TutorialPage()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        EndUI_TutorialPage();
    }

    void EndUI_TutorialPage()
    {

    }

    /// <summary>
    /// OnClick_TutorialPage
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_TutorialPage(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name == Constants.gameStart)
        {
            // Game start marks the main tutorial cleared, closes the pages and shows the banner
            // again, passing the front and mid ad flags from BC21ADLib.
            PDataBase.ClearTutorial((int)Constants.Tutorial.main);
            ClosePanel();
            PelraRaPlugin.Instance.showBannerInGame(BC21ADLib.IsClosedADFront, BC21ADLib.IsActiveADMid);
        }
        else if (gui.name.Contains(Constants.next))
        {
            // A button named next plus N moves the spring panel to page N+1; for example next0
            // goes to page 1.
            int idx = Prisalin.StringRemoveStartToInt(gui.name, Constants.next);
            Prisalin.SetPage(tutorialPage_GoPanelSpring, idx + 1);
        }
        else if (gui.name.Contains(Constants.someString))
        {

        }
    }

    /// <summary>
    /// TutorialPage_TestFunction
    /// </summary>
    void TutorialPage_TestFunction()
    {

    }

    public GameObject[] upgradePu_goType;
    public UILabel upgradePu_LblPdAsset;
    public UISprite[] upgradePu_SpItem;
    public UILabel[] upgradePu_LblLv;
    public UILabel[] upgradePu_LblDesc;
    public UILabel[] upgradePu_LblPrice;
    public GameObject[] upgradePu_GoBtn;
    public UISprite upgradePu_SpLvup;
    public UILabel[] upgradePu_LblLvup;
    public GameObject upgradePu_GoLitRotAni;
    public GameObject[] upgradePu_GoBtnFree;

    /// <summary>
    /// Init_UpgradePu
    /// </summary>
    void Init_UpgradePu()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        InitUI_UpgradePu();
    }

    void InitUI_UpgradePu()
    {
        goPanel.transform.FindChild("Panel_" + Panel.upgradePu.ToString()).gameObject.SetActive(true);

        // The popup opens in the Idle view with current levels and prices; the free buttons follow
        // isUsePelraRa, as in the asset popup.
        UpgradePu_SetActive((int)Constants.UpgradePuType.Idle);
        UpgradePu_UpdateInfo();

        foreach (GameObject item in upgradePu_GoBtnFree)
        {
            item.SetActive(PelraRaPlugin.Instance.isUsePelraRa());
        }
    }

    /// <summary>
    /// Update_UpgradePu
    /// </summary>
    void Update_UpgradePu()
    {

    }

    /// <summary>
    /// OnClick_UpgradePu
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_UpgradePu(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name == Constants.ok)
        {
            UpgradePu_SetActive((int)Constants.UpgradePuType.Idle);
        }
        else if (gui.name.Contains(Constants.upgrade))
        {
            // The number after the upgrade prefix is a Constants.CurTab value. Item tabs price
            // their next level from itemTable and confirm with UpgradePu_LvupPu. cta prices the
            // next regen level from column 1 of itemRegenTable, and apple the next apple level;
            // both confirm with UpgradePu_UpgradePuDel.
            int type = Prisalin.StringRemoveStartToInt(gui.name, Constants.upgrade);
            switch (type)
            {
                case (int)Constants.CurTab.BPItem:
                case (int)Constants.CurTab.TVItem:
                case (int)Constants.CurTab.SNSItem:
                    AssetInfo ai = new AssetInfo(0, XMLTableManager.Instance.itemTable[PData.itemData[type].Lv + 1].Price);
                    string s = Localization.Get("text68");
                    CheckAsset(type, ai, s, UpgradePu_LvupPu);
                    break;
                case (int)Constants.CurTab.cta:
                    ai = new AssetInfo(0, int.Parse(Constants.itemRegenTable[PData.ItemRegenLv + 1][1]));
                    s = Localization.Get("text69");
                    CheckAsset(type, ai, s, UpgradePu_UpgradePuDel);
                    break;
                case (int)Constants.CurTab.apple:
                    ai = new AssetInfo(0, int.Parse(Constants.appleTable[PData.AppleLv + 1][(int)Constants.AppleTableInfo.price]));
                    s = Localization.Get("text70");
                    CheckAsset(type, ai, s, UpgradePu_UpgradePuDel);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Checks the price with false and OpenAssetChgPu. Only on S_OK does it open a two-button
    /// popup, whose confirm calls del with idx as its argument.
    /// </summary>
    void CheckAsset(int idx, AssetInfo ai, string s, Del del)
    {
        Constants.ErrorCode ec = AssetInfo.CheckAsset(ai, false, OpenAssetChgPu);
        if (ec == Constants.ErrorCode.S_OK)
        {
            UIFramework.Instance.OpenPopup(s, UIFramework.ButtonType.two, del, idx, false);
        }
    }

    /// <summary>
    /// Idle refreshes the info first. type ^ 1 hides the other view, so Idle and Lvup must be two
    /// indices that differ in the lowest bit, such as 0 and 1.
    /// </summary>
    void UpgradePu_SetActive(int type)
    {
        if (type == (int)Constants.UpgradePuType.Idle)
        {
            UpgradePu_UpdateInfo();
        }

        upgradePu_goType[type].SetActive(true);
        upgradePu_goType[type ^ 1].SetActive(false);
    }

    /// <summary>
    /// o is the item tab. After Upgrade, the Lvup view takes the level now stored: a sprite suffix
    /// one above it (so Lv 2 uses suffix 3), and the name, description and popup text from that
    /// itemTable row. Retention and Adjust events follow.
    /// </summary>
    void UpgradePu_LvupPu(object o)
    {
        int type = (int)o;
        PData.itemData[type].Upgrade();

        UpdateHUD();
        Main_UpdateInfo();
        upgradePu_SpLvup.spriteName = "iteam_" + Constants.itemName[type][(int)Constants.ItemNameInfo.name]
            + (PData.itemData[type].Lv + 1);
        upgradePu_LblLvup[0].text = XMLTableManager.Instance.itemTable[PData.itemData[type].Lv].
            Name[type];
        upgradePu_LblLvup[1].text = XMLTableManager.Instance.itemTable[PData.itemData[type].Lv].
            Desc[type];
        upgradePu_LblLvup[2].text = XMLTableManager.Instance.itemTable[PData.itemData[type].Lv].
            descPu;

        UpgradePu_SetActive((int)Constants.UpgradePuType.Lvup);
        UIManager.AudioPlay("effect_itemupgrade_applepopup", true);
        BecomeOfferwallAds.Instance.SendRetention("item upgrade : " + Constants.GetItemTypeName(type) + (PData.itemData[type].Lv + 1));

        // Adjust event types for upgrades start at hair plus the item type.
        com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue((Constants.AdjustCodeTableType)((int)Constants.AdjustCodeTableType.hair + type), PData.itemData[type].Lv));
        com.adjust.sdk.Adjust.trackEvent(adjustEvent);
    }

    /// <summary>
    /// Used for cta and apple. After PData.Upgrade(type), the popup refreshes, a one-button success
    /// popup opens, and the events report ItemRegenLv or AppleLv, whichever matches the type.
    /// </summary>
    void UpgradePu_UpgradePuDel(object o)
    {
        int type = (int)o;
        PData.Upgrade(type);

        UpdateHUD();
        UpgradePu_UpdateInfo();
        // Success popup
        UIFramework.Instance.OpenPopup(Localization.Get("text61"), UIFramework.ButtonType.one, null, null, true);
        UIManager.AudioPlay("effect_itemupgrade_applepopup", true);

        if (type == (int)Constants.CurTab.cta)
        {
            BecomeOfferwallAds.Instance.SendRetention("item upgrade : " + Constants.GetItemTypeName(type) + (PData.ItemRegenLv + 1));

            com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue((Constants.AdjustCodeTableType)((int)Constants.AdjustCodeTableType.hair + type), PData.ItemRegenLv));
            com.adjust.sdk.Adjust.trackEvent(adjustEvent);
        }
        else if (type == (int)Constants.CurTab.apple)
        {
            BecomeOfferwallAds.Instance.SendRetention("item upgrade : " + Constants.GetItemTypeName(type) + (PData.AppleLv + 1));

            com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue((Constants.AdjustCodeTableType)((int)Constants.AdjustCodeTableType.hair + type), PData.AppleLv));
            com.adjust.sdk.Adjust.trackEvent(adjustEvent);
        }
    }

    /// <summary>
    /// UpgradePu_UpdateInfo
    /// </summary>
    public void UpgradePu_UpdateInfo()
    {
        upgradePu_LblPdAsset.text = PDataBase.asset[(int)AssetInfo.Type.COIN].ValueToString;
        for (int i = 0; i < upgradePu_SpItem.Length; i++)
        {
            upgradePu_LblLv[i].text = "LV." + (PData.itemData[i].Lv + 1);

            if (PData.itemData[i].Lv >= XMLTableManager.Instance.itemTable.Length - 1)
            {
                upgradePu_LblPrice[i].text = string.Empty;
                upgradePu_GoBtn[i].GetComponent<Collider>().enabled = false;
                upgradePu_LblDesc[i].text = XMLTableManager.Instance.itemTable[PData.itemData[i].Lv].descPu;
            }
            else
            {
                upgradePu_SpItem[i].spriteName =
                    "iteam_" + Constants.itemName[i][(int)Constants.ItemNameInfo.name] + (PData.itemData[i].Lv + 2);
                upgradePu_LblDesc[i].text = XMLTableManager.Instance.itemTable[PData.itemData[i].Lv + 1].descPu;
                upgradePu_LblPrice[i].text = XMLTableManager.Instance.itemTable[PData.itemData[i].Lv + 1].Price.ToString("n0");
            }
        }

        // cta
        upgradePu_LblLv[(int)Constants.UpgradePuLbl.item4].text = "LV." + (PData.ItemRegenLv + 1);
        // cta is at its maximum on the last row of itemRegenTable. Its button, like apple's below,
        // is switched off through UIButton.isEnabled instead of the collider the item rows use.
        if (PData.ItemRegenLv >= Constants.itemRegenTable.GetLength(0) - 1)
        {
            upgradePu_LblPrice[(int)Constants.CurTab.cta].text = string.Empty;
            upgradePu_GoBtn[(int)Constants.CurTab.cta].GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            upgradePu_LblPrice[(int)Constants.CurTab.cta].text = int.Parse(Constants.itemRegenTable[PData.ItemRegenLv + 1][(int)Constants.ItemRegenTable.price]).ToString("n0");
        }

        // apple
        upgradePu_LblLv[(int)Constants.UpgradePuLbl.item5].text = "LV." + (PData.AppleLv + 1);
        // apple is at its maximum on the last row of appleTable; otherwise the price of the next
        // row shows in n0 format.
        if (PData.AppleLv >= Constants.appleTable.GetLength(0) - 1)
        {
            upgradePu_LblPrice[(int)Constants.CurTab.apple].text = string.Empty;
            upgradePu_GoBtn[(int)Constants.CurTab.apple].GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            upgradePu_LblPrice[(int)Constants.CurTab.apple].text = int.Parse(Constants.appleTable[PData.AppleLv + 1][(int)Constants.AppleTableInfo.price]).ToString("n0");
        }
    }

    public GameObject[] sample_Go;
    public UILabel[] sample_Lbl;

    /// <summary>
    /// Init_Sample
    /// </summary>
    void Init_Sample()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);

        InitUI_Sample();
    }

    void InitUI_Sample()
    {
        goPanel.transform.FindChild("Panel_" + curPanel).gameObject.SetActive(true);
    }

    /// <summary>
    /// Update_Sample
    /// </summary>
    void Update_Sample()
    {

    }

    /// <summary>
    /// End_Sample
    /// </summary>
    void End_Sample()
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        EndUI_Sample();
    }

    void EndUI_Sample()
    {

    }

    /// <summary>
    /// OnClick_Sample
    /// </summary>
    /// <param name="gui"></param>
    void OnClick_Sample(GameObject gui)
    {
        print(System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (gui.name == Constants.none) return;

        if (gui.name == Constants.None)
        {

        }
        else if (gui.name.Contains(Constants.someString))
        {

        }
    }

    /// <summary>
    /// Sample_TestFunction
    /// </summary>
    void Sample_TestFunction()
    {

    }
}
