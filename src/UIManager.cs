/*
 * Drives the game's menus, dialogs and in-level toolbar from one singleton component, holding
 * references to every text, image and dialog it touches. Start first resolves child widgets of the
 * dialog objects by hierarchy path, then loads per-language fonts and outline materials. During
 * play, RefreshStatusBar updates the minimap and the clock and candy icons each call, going
 * through a small set of per-icon helpers. These helpers toggle each icon's progress bar, text and
 * complete mark. Language refresh methods copy strings from LanguageManager's dictionary into the
 * cached widgets. Navigation helpers choose and switch game states through StateManager, and
 * ranking helpers fill the ranking pages from RankManager data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using System.Text;

public class UIManager : UnitySingletonPersistent<UIManager>
{
    /// <summary>
    /// Pooled marker drawn on the minimap at the player's last death position; RefreshMiniMap
    /// positions it while it is non-null, and Update returns it to the pool and clears it when the
    /// red-cross timer runs out.
    /// </summary>
    public RectTransform mapRedCrossRectTransform;
    /// <summary>
    /// World distance from the origin to the level border, used as the divisor of the minimap scale
    /// (92 / this value); a value of zero makes that scale infinite.
    /// </summary>
    public float zeroToBorderMaxDistance;
    public Text godModeText;

    /// <summary>
    /// Set by ChangeLanguage to the language-specific object whose font, style, material and
    /// special-setting calls are then run in that order.
    /// </summary>
    public LanguageBase languageBase;

    #region Font

    /// <summary>
    /// Loaded by LoadLanguageResources for every language, together with fontEnglishOutlineToolBar,
    /// unlike the font fields below.
    /// </summary>
    public Font EnglishVanilla;

    public Material fontEnglishOutlineToolBar;

    /// <summary>
    /// The default fonts and the seven outline materials below are overwritten by
    /// LoadLanguageResources only for English, simplified and traditional Chinese; for any other
    /// language they keep whatever they held before.
    /// </summary>
    public Font fontDefault;
    public TMP_FontAsset fontTMProDefault;
    public Material fontMaterialOutlineBlue;
    public Material fontMaterialOutlineBrown;
    public Material fontMaterialOutlineDisable;
    public Material fontMaterialOutlineGreen;
    public Material fontMaterialOutlineNone;
    public Material fontMaterialOutlineRed;
    public Material fontMaterialOutlineYellow;

    #endregion

    #region sprite

    public Sprite mainMenu_Button;
    public Sprite mainMenu_ButtonHover;
    public Sprite mainMenu_ButtonDisable;

    public Sprite createPlayer_BtnCreateHover;
    public Sprite createPlayer_BtnDeleteHover;
    public Sprite createPlayer_BtnCloseHover;

    public Sprite enterName_BtnOkHover;
    public InputField enterName_Input;

    public Sprite playLevelToolBar_BtnMenuHover;

    public Sprite PopMenu_BtnContinueHover;
    public Sprite PopMenu_BtnOptionHover;
    public Sprite PopMenu_BtnHelpHover;
    public Sprite PopMenu_BtnMainMenuHover;

    public Sprite Option_BtnOKHover;

    public Sprite Help_BtnCloseHover;
    public Sprite Help_BtnPrevHover;
    public Sprite Help_BtnNextHover;

    public Sprite Confirm_BtnYesHover;
    public Sprite Confirm_BtnNoHover;

    public Sprite Score_BtnMainMenuHover;
    public Sprite Score_BtnNextHover;

    public Sprite Retry_BtnRetryHover;

    #endregion

    #region gameobject

    /// <summary>
    /// uiBackground is shown by the timed ShowMessageDialog, and by the text-only variant only when
    /// the dialog was opened for the demo message; uiBlack is shown by the text-only variant and
    /// hidden by HideMessageDialog.
    /// </summary>
    public GameObject uiBackground;
    public GameObject uiBlack;

    public GameObject dialogCreatePlayer;

    public GameObject dialogMainMenu;
    public GameObject dialogMainMenuBackground;
    public GameObject dialogMainMenuToolTip;
    public Image dialogMainMenuLogo;
    public Sprite logoEnglish;
    public Sprite logoChinese;

    public GameObject dialogEnterName;
    public GameObject dialogShowVideo;

    public GameObject windowPlayLevel;
    public GameObject dialogPlayLevelToolBar;
    public GameObject toolBarClock;
    public GameObject toolBarPoints;
    public GameObject toolBarLength;
    public GameObject toolBarCoin;
    public GameObject toolBarKilled;
    public GameObject toolBarChest;
    public GameObject toolBarRank;
    public GameObject toolBarDiamond;
    public GameObject toolBarBoss;
    public GameObject toolBarMap;
    public GameObject dialogLevelMessage;

    public GameObject dialogPopMenu;
    public GameObject dialogOption;
    public GameObject dialogHelp;
    public GameObject dialogConfirm;
    public GameObject dialogCredits;
    public GameObject EffectRays;

    public GameObject dialogScore;
    public GameObject dialogRetry;

    public GameObject dialogCutSceneSuccess;
    public GameObject dialogCutSceneRetry;

    public GameObject dialogNewFeature;
    public GameObject dialogTimeTrial;
    public GameObject dialogChallenge;
    public GameObject dialogTimeTrialRank;
    public GameObject dialogChallengeRank;
    public GameObject dialogRanking;
    public GameObject levelBorder;
    public GameObject levelBackground1;
    public GameObject levelBackground2;
    public GameObject levelBackground3;
    public GameObject levelBackground4;

    //Toolbar Icon
    //Clock
    public Image toolBarIconClock_Progress;
    /// <summary>
    /// Each toolbar icon group (progress image, complete image, text, text Animator) is filled in
    /// by FindAllObjects from the icon's children named ToolBar_Progress, ToolBar_Complete and
    /// Text, with the Animator taken from the Text object itself.
    /// </summary>
    public Image toolBarIconClock_Complete;
    public TextMeshProUGUI toolBarIconClock_Text;
    public Animator toolBarIconClock_TextController;
    //Candy
    public Image toolBarIconPoints_Progress;
    public Image toolBarIconPoints_Complete;
    public TextMeshProUGUI toolBarIconPoints_Text;
    public Animator toolBarIconPoints_TextController;

    //Length
    public Image toolBarIconLength_Progress;
    public Image toolBarIconLength_Complete;
    public TextMeshProUGUI toolBarIconLength_Text;
    public Animator toolBarIconLength_TextController;

    //Coin
    public Image toolBarIconCoin_Progress;
    public Image toolBarIconCoin_Complete;
    public TextMeshProUGUI toolBarIconCoin_Text;
    public Animator toolBarIconCoin_TextController;

    //Killed
    public Image toolBarIconKilled_Progress;
    public Image toolBarIconKilled_Complete;
    public TextMeshProUGUI toolBarIconKilled_Text;
    public Animator toolBarIconKilled_TextController;

    //Chest
    public Image toolBarIconChest_Progress;
    public Image toolBarIconChest_Complete;
    public TextMeshProUGUI toolBarIconChest_Text;
    public Animator toolBarIconChest_TextController;

    //Rank
    public Image toolBarIconRank_Icon;
    public Image toolBarIconRank_Progress;
    public Image toolBarIconRank_Complete;
    public TextMeshProUGUI toolBarIconRank_Text;
    public Animator toolBarIconRank_TextController;

    //Diamond
    public Image toolBarIconDiamond_Progress;
    public Image toolBarIconDiamond_Complete;
    public TextMeshProUGUI toolBarIconDiamond_Text;
    public Animator toolBarIconDiamond_TextController;

    //Boss
    public Image toolBarIconBoss_Progress;
    public Image toolBarIconBoss_Complete;
    public TextMeshProUGUI toolBarIconBoss_Text;
    public Animator toolBarIconBoss_TextController;

    /// <summary>
    /// Resolved from the play-level toolbar's KeyIconContainer child in FindAllObjects.
    /// </summary>
    public Image keyIconContainer;
    public Image levelHintBar;

    /// <summary>
    /// Chosen by SetToolBarIconIcon: ranks 1, 2 and 3 get their own sprite, every other value gets
    /// rankGreater3.
    /// </summary>
    public Sprite rank1;
    public Sprite rank2;
    public Sprite rank3;
    public Sprite rankGreater3;

    public Sprite PlayerBlinkingSmall;
    public Sprite PlayerBlinkingLarge;
    #endregion

    public GameObject UICanvas;
    public Image UIFadeBlack;

    public GameObject MouseBox;
    public GameObject ParticleBox;

    /// <summary>
    /// Main-menu button images and their lock and egg overlays, found under MenuFramework in
    /// FindAllObjects and changed by EnableTimeTrialButton and EnableChallengeButton.
    /// </summary>
    public Image ButtonTimeTrialImage;
    public Image ButtonTimeTrialLocker;

    public Image ButtonChallengeImage;
    public Image ButtonChallengeLocker;
    public Image ButtonChallengeEgg;

    #region Dialog_LevelMessage

    //Dialog_LevelMessage
    public Image AvatarSnake;
    /// <summary>
    /// Avatar images inside the level message dialog; both ShowMessageDialog overloads hide all
    /// eight, then show only the snake avatar.
    /// </summary>
    public Image AvatarLength;
    public Image AvatarMagnet;
    public Image AvatarTimer;
    public Image AvatarEmiter;
    public Image AvatarEgg;
    public Image AvatarLollipop;
    public Image AvatarBoss;
    #endregion

    #region Dialog_Option

    //Dialog_Option
    public Slider sliderSound;
    /// <summary>
    /// The option sliders and full-screen toggle are looked up under the option dialog in
    /// FindAllObjects, replacing any value assigned in the inspector.
    /// </summary>
    public Slider sliderMusic;
    public Toggle toggleIsFullScreen;

    #endregion

    #region Text

    //Dialog_MainMenu
    public Text MainMenu_ChangePlayerText;
    /// <summary>
    /// All text widgets in this region are reassigned by FindAllObjects from fixed child paths, so
    /// inspector assignments are replaced at Start and the paths must match the scene hierarchy.
    /// </summary>
    public Text MainMenu_PlayerCoinsText;
    public TextMeshProUGUI MainMenu_ButtonPlayText;
    public TextMeshProUGUI MainMenu_ButtonTimeTrialText;
    public TextMeshProUGUI MainMenu_ButtonChallengeText;
    public TextMeshProUGUI MainMenu_ButtonOptionsText;
    public TextMeshProUGUI MainMenu_ButtonRankingText;
    public TextMeshProUGUI MainMenu_ButtonQuitText;
    public TextMeshProUGUI MainMenu_ToolTipText;

    //Dialog_PlayLevelToolBar
    public Text ToolBar_LevelText;
    public TextMeshProUGUI ToolBar_ButtonMenuText;

    //level hint bar
    public Text LevelHintBarText;

    //Dialog_CreatePlayer
    public Text CreatePlayer_TitleText;
    public TextMeshProUGUI CreatePlayer_ButtonNewText;
    public TextMeshProUGUI CreatePlayer_ButtonDeleteText;
    public TextMeshProUGUI CreatePlayer_ButtonOkText;
    public TextMeshProUGUI CreatePlayer_ButtonCancelText;

    //Dialog_EnterName
    public Text EnterName_TitleText;
    public TextMeshProUGUI EnterName_ButtonOkText;
    public TextMeshProUGUI EnterName_ButtonCancelText;
    public Text EnterName_CharacterLimitText;

    //Dialog_PopMenu
    public Text PopMenu_TitleText;
    public TextMeshProUGUI PopMenu_ButtonResumeText;
    public TextMeshProUGUI PopMenu_ButtonOptionsText;
    public TextMeshProUGUI PopMenu_ButtonHelpText;
    public TextMeshProUGUI PopMenu_ButtonMainMenuText;

    //Dialog_Option
    public Text Options_TitleText;
    public TextMeshProUGUI Options_ButtonOkText;
    public TextMeshProUGUI Options_ButtonHelpText;
    public Text Options_MusicText;
    public Text Options_SoundText;
    public Text Options_FullScreenText;

    //Dialog_Help
    public Text Help_TitleText;
    public TextMeshProUGUI Help_ButtonOkText;
    public TextMeshProUGUI Help_ButtonPrevText;
    public TextMeshProUGUI Help_ButtonNextText;
    public TextMeshProUGUI Help_Block1Text;
    public TextMeshProUGUI Help_Block2Text;
    public TextMeshProUGUI Help_Block3Text;
    public TextMeshProUGUI Help_Block4Text;
    public TextMeshProUGUI Help_List1Text;
    public TextMeshProUGUI Help_List2Text;
    public TextMeshProUGUI Help_List3Text;
    public TextMeshProUGUI Help_List4Text;
    public TextMeshProUGUI Help_List5Text;
    public TextMeshProUGUI Help_List6Text;
    public TextMeshProUGUI Help_List7Text;
    public TextMeshProUGUI Help_List8Text;
    public TextMeshProUGUI Help_List9Text;
    public TextMeshProUGUI Help_List10Text;
    public TextMeshProUGUI Help_List11Text;
    public TextMeshProUGUI Help_List12Text;
    public TextMeshProUGUI Help_List13Text;
    public TextMeshProUGUI Help_List14Text;
    public TextMeshProUGUI Help_List15Text;
    public TextMeshProUGUI Help_List16Text;
    public TextMeshProUGUI Help_List17Text;
    public TextMeshProUGUI Help_List18Text;
    public TextMeshProUGUI Help_List19Text;
    public TextMeshProUGUI Help_List20Text;

    //Dialog_Confirm
    public Text Confirm_TitleText;
    public TextMeshProUGUI Confirm_ButtonYesText;
    public TextMeshProUGUI Confirm_ButtonNoText;
    public TextMeshProUGUI Confirm_MessageText;

    //Dialog_Credits
    public Text Credits_TitleText;
    public TextMeshProUGUI Credits_ButtonOkText;
    public Text Credits_MessageText;

    //Dialog_Retry
    public Text Retry_TitleText;
    public TextMeshProUGUI Retry_ButtonRetryText;
    public TextMeshProUGUI Retry_MessageText;

    //Dialog_Score
    public Text Score_TitleText;
    public TextMeshProUGUI Score_ButtonMenuText;
    public TextMeshProUGUI Score_ButtonNextText;

    //Dialog_NewFeature
    public Text NewFeature_TitleText;
    public Text NewFeature_RichBoxText;
    public TextMeshProUGUI NewFeature_ButtonMenuText;
    public TextMeshProUGUI NewFeature_ButtonNextText;

    //Dialog_LevelMessage
    public Text LevelMessage_TitleText;
    public TextMeshProUGUI LevelMessage_ButtonOkText;
    public TextMeshProUGUI LevelMessage_MessageText;

    //Dialog_RankingList
    public Text Ranking_TitleText;
    public TextMeshProUGUI Ranking_ButtonAdventureText;
    public TextMeshProUGUI Ranking_ButtonTimeTrialText;
    public TextMeshProUGUI Ranking_ButtonChallengeText;
    public TextMeshProUGUI Ranking_ButtonPersonalText;

    #endregion

    /// <summary>
    /// Shared builder reused by both SecondsToMin overloads; each call clears it by setting Length
    /// to 0 and returns a fresh string, so earlier results stay valid.
    /// </summary>
    private StringBuilder strTemp = new StringBuilder(5000);

    /// <summary>
    /// Last whole second at which the clock played its tick effect; starting at -1 makes the first
    /// whole second under ten always differ and trigger.
    /// </summary>
    private int lastSecond = -1;
    /// <summary>
    /// Candy count seen at the previous refresh; starting at -1 makes the first refresh play the
    /// points text animation even when the count is 0.
    /// </summary>
    private int lastPoints = -1;
    private float lastLength = -1;
    private int lastKill = -1;
    private int lastKillBoss = -1;
    private int lastCoin = -1;
    private int lastChests = -1;
    private int lastDiamonds = -1;

    /// <summary>
    /// Drives the lifetime of the minimap red cross; Update only advances it while it is active.
    /// </summary>
    public TimedTask2 showRedCrossTimer = new TimedTask2(false, 5);

    public Stack<Image> keyIconImageStack = new Stack<Image>();
    public Stack<FlyKeyEffect> flyKeyEffectStack = new Stack<FlyKeyEffect>();

    /// <summary>
    /// Records who opened the message dialog; ShowMessageDialog(string) also shows uiBackground
    /// only when this equals "DemoVersion", which the demo-message methods set.
    /// </summary>
    public string messageDialogFrom = string.Empty;
    /// <summary>
    /// Records the source of the confirm dialog; StartSingleLevel and StartTeamLevel set it to a
    /// replay tag before switching to the confirm state.
    /// </summary>
    public string confirmDialogFrom = string.Empty;
    public string enterNameDialogFrom = string.Empty;
    public string optionDialogFrom = string.Empty;
    public string helpDialogFrom = string.Empty;
    public string playLevelFrom = string.Empty;

    public void Init()
    {

    }

    /// <summary>
    /// Widget lookup runs before font loading; both must finish before any Change*Language or
    /// toolbar method uses the cached references.
    /// </summary>
    void Start()
    {
        FindAllObjects();
        LoadLanguageResources();
    }

    /// <summary>
    /// Runs the red-cross countdown each frame, with nothing to do while the timer is inactive.
    /// </summary>
    void Update()
    {
        // Time is only added while the timer is active, so an inactive timer leaves the cross
        // untouched.
        if (showRedCrossTimer.GetActive())
        {
            showRedCrossTimer.AddTime();
            if (showRedCrossTimer.IsTimeUp())
            {
                // Resetting and deactivating together means the next activation starts a full
                // countdown and Update idles until then.
                showRedCrossTimer.Reset();
                showRedCrossTimer.SetActive(false);
                if (mapRedCrossRectTransform != null)
                {
                    // The marker goes back to the object pool and the reference is cleared, so
                    // RefreshMiniMap stops moving an object that may be reused elsewhere.
                    ObjectManager.Instance.PushObjectToPool(mapRedCrossRectTransform.gameObject);
                    mapRedCrossRectTransform = null;
                }
            }
        }
    }

    /// <summary>
    /// Resolves widgets with Transform.Find, which returns null for a path that is missing; the
    /// following GetComponent call then throws a NullReferenceException, so every path here must
    /// exist in the dialog prefabs. The dialog fields used as roots must be assigned before Start.
    /// </summary>
    public void FindAllObjects()
    {
        //Dialog_MainMenu
        MainMenu_ChangePlayerText = dialogMainMenu.transform.Find("MainMenu_BtnChangePlayer/Text").GetComponent<Text>();
        MainMenu_PlayerCoinsText = dialogMainMenu.transform.Find("CoinText").GetComponent<Text>();
        MainMenu_ButtonPlayText = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnPlayAdventure/Text").GetComponent<TextMeshProUGUI>();
        MainMenu_ButtonTimeTrialText = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnTimeTrial/Text").GetComponent<TextMeshProUGUI>();
        MainMenu_ButtonChallengeText = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnChallenge/Text").GetComponent<TextMeshProUGUI>();
        MainMenu_ButtonOptionsText = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnOption/Text").GetComponent<TextMeshProUGUI>();
        MainMenu_ButtonRankingText = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnRanking/Text").GetComponent<TextMeshProUGUI>();
        MainMenu_ButtonQuitText = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnExit/Text").GetComponent<TextMeshProUGUI>();
        MainMenu_ToolTipText = dialogMainMenuToolTip.transform.Find("ToolTipText").GetComponent<TextMeshProUGUI>();
        ToolBar_LevelText = dialogPlayLevelToolBar.transform.Find("LevelText").GetComponent<Text>();
        ToolBar_ButtonMenuText = dialogPlayLevelToolBar.transform.Find("PlayLevelToolBar_BtnMenu/Text").GetComponent<TextMeshProUGUI>();
        // levelHintBar is an Image field, and its child named Text holds the hint label.
        LevelHintBarText = levelHintBar.transform.Find("Text").GetComponent<Text>();

        //Dialog_CreatePlayer
        CreatePlayer_TitleText = dialogCreatePlayer.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>();
        CreatePlayer_ButtonNewText = dialogCreatePlayer.transform.Find("CreatePlayer_BtnCreate/Text").GetComponent<TextMeshProUGUI>();
        CreatePlayer_ButtonDeleteText = dialogCreatePlayer.transform.Find("CreatePlayer_BtnDelete/Text").GetComponent<TextMeshProUGUI>();
        CreatePlayer_ButtonOkText = dialogCreatePlayer.transform.Find("CreatePlayer_BtnOk/Text").GetComponent<TextMeshProUGUI>();
        CreatePlayer_ButtonCancelText = dialogCreatePlayer.transform.Find("CreatePlayer_BtnCancel/Text").GetComponent<TextMeshProUGUI>();

        //Dialog_EnterName
        EnterName_TitleText = dialogEnterName.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>();
        EnterName_ButtonOkText = dialogEnterName.transform.Find("EnterName_BtnOk/Text").GetComponent<TextMeshProUGUI>();
        EnterName_ButtonCancelText = dialogEnterName.transform.Find("EnterName_BtnCancel/Text").GetComponent<TextMeshProUGUI>();
        EnterName_CharacterLimitText = dialogEnterName.transform.Find("CharacterLimitText").GetComponent<Text>();

        //Dialog_PopMenu
        PopMenu_TitleText = dialogPopMenu.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>();
        PopMenu_ButtonResumeText = dialogPopMenu.transform.Find("PopMenu_BtnContinue/Text").GetComponent<TextMeshProUGUI>();
        PopMenu_ButtonOptionsText = dialogPopMenu.transform.Find("PopMenu_BtnOption/Text").GetComponent<TextMeshProUGUI>();
        PopMenu_ButtonHelpText = dialogPopMenu.transform.Find("PopMenu_BtnHelp/Text").GetComponent<TextMeshProUGUI>();
        PopMenu_ButtonMainMenuText = dialogPopMenu.transform.Find("PopMenu_BtnMainMenu/Text").GetComponent<TextMeshProUGUI>();

        //Dialog_Option
        Options_TitleText = dialogOption.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>();
        Options_ButtonOkText = dialogOption.transform.Find("Option_BtnOK/Text").GetComponent<TextMeshProUGUI>();
        Options_ButtonHelpText = dialogOption.transform.Find("Option_BtnHelp/Text").GetComponent<TextMeshProUGUI>();
        Options_MusicText = dialogOption.transform.Find("Option_TextMusic").GetComponent<Text>();
        Options_SoundText = dialogOption.transform.Find("Option_TextSound").GetComponent<Text>();
        Options_FullScreenText = dialogOption.transform.Find("Option_ToggleIsFullScreen/Label").GetComponent<Text>();

        //Dialog_Help
        Help_TitleText = dialogHelp.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>();
        Help_ButtonOkText = dialogHelp.transform.Find("Help_BtnClose/Text").GetComponent<TextMeshProUGUI>();
        Help_ButtonPrevText = dialogHelp.transform.Find("Help_BtnPrev/Text").GetComponent<TextMeshProUGUI>();
        Help_ButtonNextText = dialogHelp.transform.Find("Help_BtnNext/Text").GetComponent<TextMeshProUGUI>();
        // Help page one holds four free text blocks; pages two and three each hold ten list items.
        Help_Block1Text = dialogHelp.transform.Find("Panel/HelpContent/Page1/TMPText1").GetComponent<TextMeshProUGUI>();
        Help_Block2Text = dialogHelp.transform.Find("Panel/HelpContent/Page1/TMPText2").GetComponent<TextMeshProUGUI>();
        Help_Block3Text = dialogHelp.transform.Find("Panel/HelpContent/Page1/TMPText3").GetComponent<TextMeshProUGUI>();
        Help_Block4Text = dialogHelp.transform.Find("Panel/HelpContent/Page1/TMPText4").GetComponent<TextMeshProUGUI>();
        Help_List1Text = dialogHelp.transform.Find("Panel/HelpContent/Page2/List1/Text").GetComponent<TextMeshProUGUI>();
        Help_List2Text = dialogHelp.transform.Find("Panel/HelpContent/Page2/List2/Text").GetComponent<TextMeshProUGUI>();
        Help_List3Text = dialogHelp.transform.Find("Panel/HelpContent/Page2/List3/Text").GetComponent<TextMeshProUGUI>();
        Help_List4Text = dialogHelp.transform.Find("Panel/HelpContent/Page2/List4/Text").GetComponent<TextMeshProUGUI>();
        Help_List5Text = dialogHelp.transform.Find("Panel/HelpContent/Page2/List5/Text").GetComponent<TextMeshProUGUI>();
        Help_List6Text = dialogHelp.transform.Find("Panel/HelpContent/Page2/List6/Text").GetComponent<TextMeshProUGUI>();
        Help_List7Text = dialogHelp.transform.Find("Panel/HelpContent/Page2/List7/Text").GetComponent<TextMeshProUGUI>();
        Help_List8Text = dialogHelp.transform.Find("Panel/HelpContent/Page2/List8/Text").GetComponent<TextMeshProUGUI>();
        Help_List9Text = dialogHelp.transform.Find("Panel/HelpContent/Page2/List9/Text").GetComponent<TextMeshProUGUI>();
        Help_List10Text = dialogHelp.transform.Find("Panel/HelpContent/Page2/List10/Text").GetComponent<TextMeshProUGUI>();
        // Page three's List1 to List10 map onto Help_List11 to Help_List20, so, for example,
        // Page3/List4 becomes Help_List14.
        Help_List11Text = dialogHelp.transform.Find("Panel/HelpContent/Page3/List1/Text").GetComponent<TextMeshProUGUI>();
        Help_List12Text = dialogHelp.transform.Find("Panel/HelpContent/Page3/List2/Text").GetComponent<TextMeshProUGUI>();
        Help_List13Text = dialogHelp.transform.Find("Panel/HelpContent/Page3/List3/Text").GetComponent<TextMeshProUGUI>();
        Help_List14Text = dialogHelp.transform.Find("Panel/HelpContent/Page3/List4/Text").GetComponent<TextMeshProUGUI>();
        Help_List15Text = dialogHelp.transform.Find("Panel/HelpContent/Page3/List5/Text").GetComponent<TextMeshProUGUI>();
        Help_List16Text = dialogHelp.transform.Find("Panel/HelpContent/Page3/List6/Text").GetComponent<TextMeshProUGUI>();
        Help_List17Text = dialogHelp.transform.Find("Panel/HelpContent/Page3/List7/Text").GetComponent<TextMeshProUGUI>();
        Help_List18Text = dialogHelp.transform.Find("Panel/HelpContent/Page3/List8/Text").GetComponent<TextMeshProUGUI>();
        Help_List19Text = dialogHelp.transform.Find("Panel/HelpContent/Page3/List9/Text").GetComponent<TextMeshProUGUI>();
        Help_List20Text = dialogHelp.transform.Find("Panel/HelpContent/Page3/List10/Text").GetComponent<TextMeshProUGUI>();

        //Dialog_Confirm
        Confirm_TitleText = dialogConfirm.transform.Find("BackgroundTop/HeadLine/HeadLine_Text").GetComponent<Text>();
        Confirm_ButtonYesText = dialogConfirm.transform.Find("Confirm_BtnYes/Text").GetComponent<TextMeshProUGUI>();
        Confirm_ButtonNoText = dialogConfirm.transform.Find("Confirm_BtnNo/Text").GetComponent<TextMeshProUGUI>();
        Confirm_MessageText = dialogConfirm.transform.Find("BackgroundMiddle/Comfirm_Text").GetComponent<TextMeshProUGUI>();

        //Dialog_Credits
        Credits_TitleText = dialogCredits.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>();
        Credits_ButtonOkText = dialogCredits.transform.Find("Credits_BtnOk/Text").GetComponent<TextMeshProUGUI>();
        Credits_MessageText = dialogCredits.transform.Find("Panel/Credits_Text").GetComponent<Text>();

        //Dialog_Retry
        Retry_TitleText = dialogRetry.transform.Find("BackgroundTop/HeadLine/HeadLine_Text").GetComponent<Text>();
        Retry_ButtonRetryText = dialogRetry.transform.Find("Retry_BtnRetry/Text").GetComponent<TextMeshProUGUI>();
        Retry_MessageText = dialogRetry.transform.Find("BackgroundMiddle/Hint_Text").GetComponent<TextMeshProUGUI>();

        //Dialog_Score
        Score_TitleText = dialogScore.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>();
        Score_ButtonMenuText = dialogScore.transform.Find("Score_BtnMainMenu/Text").GetComponent<TextMeshProUGUI>();
        Score_ButtonNextText = dialogScore.transform.Find("Score_BtnNext/Text").GetComponent<TextMeshProUGUI>();

        //Dialog_NewFeature
        NewFeature_TitleText = dialogNewFeature.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>();
        NewFeature_RichBoxText = dialogNewFeature.transform.Find("RichBox/Icon/Text").GetComponent<Text>();
        NewFeature_ButtonMenuText = dialogNewFeature.transform.Find("NewFeature_BtnMainMenu/Text").GetComponent<TextMeshProUGUI>();
        NewFeature_ButtonNextText = dialogNewFeature.transform.Find("NewFeature_BtnNext/Text").GetComponent<TextMeshProUGUI>();

        //Dialog_LevelMessage
        LevelMessage_TitleText = dialogLevelMessage.transform.Find("BackgroundUp/HeadLine/HeadLine_Text").GetComponent<Text>();
        LevelMessage_ButtonOkText = dialogLevelMessage.transform.Find("BackgroundBottom/LevelMessage_BtnOk/Text").GetComponent<TextMeshProUGUI>();
        LevelMessage_MessageText = dialogLevelMessage.transform.Find("BackgroundMiddle/Message").GetComponent<TextMeshProUGUI>();

        //Dialog_RankingList
        Ranking_TitleText = dialogRanking.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>();
        Ranking_ButtonAdventureText = dialogRanking.transform.Find("Ranking_BtnAdventure/Text").GetComponent<TextMeshProUGUI>();
        Ranking_ButtonTimeTrialText = dialogRanking.transform.Find("Ranking_BtnTimeTrial/Text").GetComponent<TextMeshProUGUI>();
        Ranking_ButtonChallengeText = dialogRanking.transform.Find("Ranking_BtnChallenge/Text").GetComponent<TextMeshProUGUI>();
        Ranking_ButtonPersonalText = dialogRanking.transform.Find("Ranking_BtnPersonal/Text").GetComponent<TextMeshProUGUI>();

        // These two objects are children of the main-menu background, not of the main-menu dialog.
        MouseBox = dialogMainMenuBackground.transform.Find("MouseBox").gameObject;
        ParticleBox = dialogMainMenuBackground.transform.Find("ParticleBox").gameObject;
        ButtonTimeTrialImage = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnTimeTrial").GetComponent<Image>();
        ButtonTimeTrialLocker = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnTimeTrial/Locker").GetComponent<Image>();
        ButtonChallengeImage = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnChallenge").GetComponent<Image>();
        ButtonChallengeLocker = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnChallenge/Locker").GetComponent<Image>();
        ButtonChallengeEgg = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnChallenge/Egg").GetComponent<Image>();

        //Dialog_LevelMessage
        AvatarSnake = dialogLevelMessage.transform.Find("BackgroundMiddle/AvatarSnake").GetComponent<Image>();
        AvatarLength = dialogLevelMessage.transform.Find("BackgroundMiddle/AvatarLength").GetComponent<Image>();
        AvatarMagnet = dialogLevelMessage.transform.Find("BackgroundMiddle/AvatarMagnet").GetComponent<Image>();
        AvatarTimer = dialogLevelMessage.transform.Find("BackgroundMiddle/AvatarTimer").GetComponent<Image>();
        AvatarEmiter = dialogLevelMessage.transform.Find("BackgroundMiddle/AvatarEmiter").GetComponent<Image>();
        AvatarEgg = dialogLevelMessage.transform.Find("BackgroundMiddle/AvatarEgg").GetComponent<Image>();
        AvatarLollipop = dialogLevelMessage.transform.Find("BackgroundMiddle/AvatarLollipop").GetComponent<Image>();
        AvatarBoss = dialogLevelMessage.transform.Find("BackgroundMiddle/AvatarBoss").GetComponent<Image>();

        // Toolbar icon children are resolved in the same order for each of the nine icons; only
        // the rank icon also has a ToolBar_Icon image.
        toolBarIconClock_Progress = toolBarClock.transform.Find("ToolBar_Progress").GetComponent<Image>();
        toolBarIconClock_Complete = toolBarClock.transform.Find("ToolBar_Complete").GetComponent<Image>();
        toolBarIconClock_Text = toolBarClock.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        // The Animator sits on the text object, so the text scale effect in RefreshStatusBar
        // animates only the label.
        toolBarIconClock_TextController = toolBarIconClock_Text.GetComponent<Animator>();

        toolBarIconPoints_Progress = toolBarPoints.transform.Find("ToolBar_Progress").GetComponent<Image>();
        toolBarIconPoints_Complete = toolBarPoints.transform.Find("ToolBar_Complete").GetComponent<Image>();
        toolBarIconPoints_Text = toolBarPoints.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        toolBarIconPoints_TextController = toolBarIconPoints_Text.GetComponent<Animator>();

        toolBarIconLength_Progress = toolBarLength.transform.Find("ToolBar_Progress").GetComponent<Image>();
        toolBarIconLength_Complete = toolBarLength.transform.Find("ToolBar_Complete").GetComponent<Image>();
        toolBarIconLength_Text = toolBarLength.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        toolBarIconLength_TextController = toolBarIconLength_Text.GetComponent<Animator>();

        toolBarIconCoin_Progress = toolBarCoin.transform.Find("ToolBar_Progress").GetComponent<Image>();
        toolBarIconCoin_Complete = toolBarCoin.transform.Find("ToolBar_Complete").GetComponent<Image>();
        toolBarIconCoin_Text = toolBarCoin.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        toolBarIconCoin_TextController = toolBarIconCoin_Text.GetComponent<Animator>();

        toolBarIconKilled_Progress = toolBarKilled.transform.Find("ToolBar_Progress").GetComponent<Image>();
        toolBarIconKilled_Complete = toolBarKilled.transform.Find("ToolBar_Complete").GetComponent<Image>();
        toolBarIconKilled_Text = toolBarKilled.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        toolBarIconKilled_TextController = toolBarIconKilled_Text.GetComponent<Animator>();

        toolBarIconChest_Progress = toolBarChest.transform.Find("ToolBar_Progress").GetComponent<Image>();
        toolBarIconChest_Complete = toolBarChest.transform.Find("ToolBar_Complete").GetComponent<Image>();
        toolBarIconChest_Text = toolBarChest.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        toolBarIconChest_TextController = toolBarIconChest_Text.GetComponent<Animator>();

        toolBarIconRank_Icon = toolBarRank.transform.Find("ToolBar_Icon").GetComponent<Image>();
        toolBarIconRank_Progress = toolBarRank.transform.Find("ToolBar_Progress").GetComponent<Image>();
        toolBarIconRank_Complete = toolBarRank.transform.Find("ToolBar_Complete").GetComponent<Image>();
        toolBarIconRank_Text = toolBarRank.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        toolBarIconRank_TextController = toolBarIconRank_Text.GetComponent<Animator>();

        toolBarIconDiamond_Progress = toolBarDiamond.transform.Find("ToolBar_Progress").GetComponent<Image>();
        toolBarIconDiamond_Complete = toolBarDiamond.transform.Find("ToolBar_Complete").GetComponent<Image>();
        toolBarIconDiamond_Text = toolBarDiamond.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        toolBarIconDiamond_TextController = toolBarIconDiamond_Text.GetComponent<Animator>();

        toolBarIconBoss_Progress = toolBarBoss.transform.Find("ToolBar_Progress").GetComponent<Image>();
        toolBarIconBoss_Complete = toolBarBoss.transform.Find("ToolBar_Complete").GetComponent<Image>();
        toolBarIconBoss_Text = toolBarBoss.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        toolBarIconBoss_TextController = toolBarIconBoss_Text.GetComponent<Animator>();

        // Found under the play-level toolbar dialog rather than the toolbar icons.
        keyIconContainer = dialogPlayLevelToolBar.transform.Find("KeyIconContainer").GetComponent<Image>();

        sliderMusic = dialogOption.transform.Find("Option_SliderMusic").GetComponent<Slider>();
        sliderSound = dialogOption.transform.Find("Option_SliderSound").GetComponent<Slider>();
        toggleIsFullScreen = dialogOption.transform.Find("Option_ToggleIsFullScreen").GetComponent<Toggle>();

        // The logo image is found here and its sprite is picked once from the configured language.
        dialogMainMenuLogo = dialogMainMenu.transform.Find("Logo").GetComponent<Image>();
        // Only simplified Chinese gets logoChinese; every other language, traditional Chinese
        // included, shows logoEnglish.
        if (ConfigManager.Instance.Language == LANGUAGETYPE.schinese)
        {
            dialogMainMenuLogo.sprite = logoChinese;
        }
        else
        {
            dialogMainMenuLogo.sprite = logoEnglish;
        }

    }

    /// <summary>
    /// Loads fonts and outline materials by resource name for the current language; Resources.Load
    /// returns null for a missing asset, so a wrong name leaves the field null without an error
    /// here.
    /// </summary>
    public void LoadLanguageResources()
    {
        // These two assets are loaded for every language, before the language branches.
        EnglishVanilla = (Font)Resources.Load("VanillaExtractRegular");
        fontEnglishOutlineToolBar = (Material)Resources.Load("English OutLine ToolBar", typeof(Material));

        // Each branch fills the same nine fields: one legacy Font, one TextMeshPro font asset and
        // seven outline materials.
        if (ConfigManager.Instance.Language == LANGUAGETYPE.english)
        {
            fontDefault = (Font)Resources.Load("FredokaOne-Regular");
            fontTMProDefault = (TMP_FontAsset)Resources.Load("FredokaOne-Regular None", typeof(TMP_FontAsset));
            fontMaterialOutlineBlue = (Material)Resources.Load("English OutLine Blue", typeof(Material));
            fontMaterialOutlineBrown = (Material)Resources.Load("English OutLine Brown", typeof(Material));
            fontMaterialOutlineDisable = (Material)Resources.Load("English OutLine Disable", typeof(Material));
            fontMaterialOutlineGreen = (Material)Resources.Load("English OutLine Green", typeof(Material));
            fontMaterialOutlineNone = (Material)Resources.Load("English OutLine None", typeof(Material));
            fontMaterialOutlineRed = (Material)Resources.Load("English OutLine Red", typeof(Material));
            fontMaterialOutlineYellow = (Material)Resources.Load("English OutLine Yellow", typeof(Material));
        }
        else if (ConfigManager.Instance.Language == LANGUAGETYPE.schinese)
        {
            // The simplified Chinese branch loads a different font and material set; the fields it
            // fills are the same nine.
            fontDefault = (Font)Resources.Load("microsoft-yahei");
            fontTMProDefault = (TMP_FontAsset)Resources.Load("microsoft-yahei None", typeof(TMP_FontAsset));
            fontMaterialOutlineBlue = (Material)Resources.Load("Chinese OutLine Blue", typeof(Material));
            fontMaterialOutlineBrown = (Material)Resources.Load("Chinese OutLine Brown", typeof(Material));
            fontMaterialOutlineDisable = (Material)Resources.Load("Chinese OutLine Disable", typeof(Material));
            fontMaterialOutlineGreen = (Material)Resources.Load("Chinese OutLine Green", typeof(Material));
            fontMaterialOutlineNone = (Material)Resources.Load("Chinese OutLine None", typeof(Material));
            fontMaterialOutlineRed = (Material)Resources.Load("Chinese OutLine Red", typeof(Material));
            fontMaterialOutlineYellow = (Material)Resources.Load("Chinese OutLine Yellow", typeof(Material));
        }
        else if (ConfigManager.Instance.Language == LANGUAGETYPE.tchinese)
        {
            fontDefault = (Font)Resources.Load("lmyy");
            fontTMProDefault = (TMP_FontAsset)Resources.Load("MingLiu None", typeof(TMP_FontAsset));
            fontMaterialOutlineBlue = (Material)Resources.Load("TraditionalChinese OutLine Blue", typeof(Material));
            fontMaterialOutlineBrown = (Material)Resources.Load("TraditionalChinese OutLine Brown", typeof(Material));
            fontMaterialOutlineDisable = (Material)Resources.Load("TraditionalChinese OutLine Disable", typeof(Material));
            fontMaterialOutlineGreen = (Material)Resources.Load("TraditionalChinese OutLine Green", typeof(Material));
            fontMaterialOutlineNone = (Material)Resources.Load("TraditionalChinese OutLine None", typeof(Material));
            fontMaterialOutlineRed = (Material)Resources.Load("TraditionalChinese OutLine Red", typeof(Material));
            fontMaterialOutlineYellow = (Material)Resources.Load("TraditionalChinese OutLine Yellow", typeof(Material));
        }
    }
    #region 发送消息体

    /// <summary>
    /// Opening the pause menu is only a state change; the state system decides what is shown.
    /// </summary>
    public void PopMenu()
    {
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePopMenu);
    }

    /// <summary>
    /// ChangeConfirmLanguage overwrites this message with Confirm-Message1, so a custom text must
    /// be set after any language refresh.
    /// </summary>
    public void SetConfirmText(string _text)
    {
        Confirm_MessageText.text = _text;
    }

    public void SetCreditsText(string _text)
    {
        Credits_MessageText.text = _text;
    }
    /// <summary>
    /// Unlike ChangeCreditsLanguage, which writes the raw string, this turns every {{NewLine}}
    /// placeholder into the platform line break; call it after a language refresh to keep the line
    /// breaks.
    /// </summary>
    public void LoadCreditsText()
    {
        SetCreditsText(LanguageManager.Instance.baseLanguageDict["Credits-Message"].Replace("{{NewLine}}", System.Environment.NewLine));
    }

    public void ChangeToCutSceneSuccess()
    {
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCutSceneSuccess);
    }

    public void ChangeToCutSceneRetry()
    {
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCutSceneRetry);
    }

    /// <summary>
    /// Labels the toolbar from currentLevelID in three bands, each using its own text key.
    /// </summary>
    public void RefreshToolBarLevelText()
    {
        // IDs up to 40 show the ID unchanged, e.g. 12 gives LevelText1 + " 12".
        if (PlayerManager.Instance.currentLevelID <= 40)
        {
            ToolBar_LevelText.text = LanguageManager.Instance.baseLanguageDict["ToolBar-LevelText1"] + " " + PlayerManager.Instance.currentLevelID.ToString();
        }
        else if (PlayerManager.Instance.currentLevelID >= 41 && PlayerManager.Instance.currentLevelID <= 60)
        {
            // IDs 41 to 60 are renumbered from 1: level 45 gives LevelText2 + " 5".
            ToolBar_LevelText.text = LanguageManager.Instance.baseLanguageDict["ToolBar-LevelText2"] + " " + (PlayerManager.Instance.currentLevelID - 40).ToString();
        }
        else if (PlayerManager.Instance.currentLevelID == 61)
        {
            // ID 61 shows only its label with no number; any ID above 61 leaves the previous text
            // in place.
            ToolBar_LevelText.text = LanguageManager.Instance.baseLanguageDict["ToolBar-LevelText3"];
        }

    }
    /// <summary>
    /// Maps world positions to minimap anchored positions by scaling both axes by 92 /
    /// zeroToBorderMaxDistance; with a border distance of 100, a snake at (50, -25) lands at (46,
    /// -23).
    /// </summary>
    public void RefreshMiniMap()
    {
        foreach (var snakeTemp in ObjectManager.Instance.allSnakesList)
        {
            // Each snake in allSnakesList must have its own mapPointRectTransform, which is moved
            // every refresh.
            float x = (92.0f / zeroToBorderMaxDistance) * snakeTemp.transform.position.x;
            float y = (92.0f / zeroToBorderMaxDistance) * snakeTemp.transform.position.y;
            snakeTemp.mapPointRectTransform.anchoredPosition = new Vector2(x, y);
        }

        // The death cross is placed only while the pooled marker exists, using the same scale as
        // the snakes.
        if (mapRedCrossRectTransform != null)
        {
            float x = (92.0f / zeroToBorderMaxDistance) * PlayerManager.Instance.lastPlayerDeadPosition.x;
            float y = (92.0f / zeroToBorderMaxDistance) * PlayerManager.Instance.lastPlayerDeadPosition.y;
            mapRedCrossRectTransform.anchoredPosition = new Vector2(x, y);
        }

    }
    /// <summary>
    /// Per-refresh toolbar update, done only in the play-level state: it updates the minimap, then
    /// the clock icon when the level has a time target, then the candy points icon.
    /// </summary>
    public void RefreshStatusBar()
    {
        // Outside the play-level state nothing is refreshed, including the minimap.
        if (StateManager.Instance.GetGameStateSystem().CurrentStateType != GAMESTATETYPE.GameStatePlayLevel)
            return;

        // The minimap is updated before the icons, on every call in play.
        RefreshMiniMap();

        // Reused for the clock ratio and then the points ratio.
        float ratio = 0;
        // clock Target
        if (LevelManager.Instance.successData.Time != -1)
        {
            // hide
            if (!GetToolBarIconActive(ToolBarIconType.CLOCK))
            {
                SetToolBarIconActive(ToolBarIconType.CLOCK, true);
            }

            // Remaining fraction of the time target: 30 seconds left of 120 gives 0.25 for the
            // fill; a ratio of 0 or less switches the icon to its complete mark.
            ratio = PlayerManager.Instance.currentLeftTime / LevelManager.Instance.successData.Time;
            // At or below zero the progress and text are hidden and the complete image is shown
            // instead.
            if (ratio <= 0)
            {
                SetToolBarIconComplete(ToolBarIconType.CLOCK);
            }
            else
            {
                SetToolBarIconProgress(ToolBarIconType.CLOCK, ratio);
                // The label rounds up, so 9.2 seconds left shows "0:10" while lastSecond below
                // uses the truncated 9.
                SetToolBarIconText(ToolBarIconType.CLOCK, SecondsToMin(Mathf.CeilToInt(PlayerManager.Instance.currentLeftTime)));
                // Under ten seconds the label turns light red and pulses once per whole second; at
                // ten or more it stays white.
                if (PlayerManager.Instance.currentLeftTime < 10.0f)
                {
                    toolBarIconClock_Text.color = new Color32(255, 123, 123, 255);
                    // The truncated second changes once per second, e.g. from 9.99 down to 9.0
                    // stays 9, so the scale effect and tick sound play once each time it drops.
                    if ((int)PlayerManager.Instance.currentLeftTime != lastSecond)
                    {
                        toolBarIconClock_TextController.Play("TextScaleEffectLarge", 0, 0f);
                        SoundManager.Instance.PlayUIToolBarTick();
                    }
                    // Updated every refresh under ten seconds; above ten it keeps its last value,
                    // so the first second under ten after a reset of time still compares against
                    // an old value.
                    lastSecond = (int)PlayerManager.Instance.currentLeftTime;
                }
                else
                {
                    toolBarIconClock_Text.color = Color.white;
                }
            }
        }
        // points
        if (!GetToolBarIconActive(ToolBarIconType.POINTS))
        {
            // The points icon is always made visible in play, whatever the mode.
            SetToolBarIconActive(ToolBarIconType.POINTS, true);
        }
        // Adventure and challenge modes show progress toward the level's candy target; other modes
        // show only the running count.
        if (PlayerManager.Instance.gameMode == GameMode.Adventure || PlayerManager.Instance.gameMode == GameMode.Challenge)
        {
            // Float division, so 30 of 50 candies gives 0.6; a target of 0 with any positive count
            // gives infinity and the icon shows complete.
            ratio = PlayerManager.Instance.currentCandyPoints * 1.0f / (LevelManager.Instance.successData.CandyPoints * 1.0f);
            // Reaching or passing the target hides the bar and count and shows the complete mark.
            if (ratio >= 1.0f)
            {
                SetToolBarIconComplete(ToolBarIconType.POINTS);
            }
            else
            {
                SetToolBarIconProgress(ToolBarIconType.POINTS, ratio);
                SetToolBarIconText(ToolBarIconType.POINTS, PlayerManager.Instance.currentCandyPoints.ToString() + "/" + LevelManager.Instance.successData.CandyPoints.ToString());
                if (PlayerManager.Instance.currentCandyPoints != lastPoints)
                {
                    toolBarIconPoints_TextController.Play("TextScaleEffectLarge", 0, 0f);
                }
                lastPoints = PlayerManager.Instance.currentCandyPoints;
            }
        }
        else
        {
            // Without a target the bar is kept full and only the raw candy count is shown, still
            // pulsing when it changes.
            SetToolBarIconProgress(ToolBarIconType.POINTS, 1.0f);
            SetToolBarIconText(ToolBarIconType.POINTS, PlayerManager.Instance.currentCandyPoints.ToString());
            if (PlayerManager.Instance.currentCandyPoints != lastPoints)
            {
                toolBarIconPoints_TextController.Play("TextScaleEffectLarge", 0, 0f);
            }
            lastPoints = PlayerManager.Instance.currentCandyPoints;
        }
    }

    //GetToolBarIconStatue
    public bool GetToolBarIconActive(ToolBarIconType _tbIconType)
    {
        // Reports the icon object's own active flag (activeSelf), ignoring whether a parent is
        // hidden; an unlisted icon type returns false.
        bool _active = false;
        switch (_tbIconType)
        {
            case ToolBarIconType.CLOCK:
                _active = toolBarClock.gameObject.activeSelf;
                break;
            case ToolBarIconType.POINTS:
                _active = toolBarPoints.gameObject.activeSelf;
                break;
            case ToolBarIconType.LENGTH:
                _active = toolBarLength.gameObject.activeSelf;
                break;
            case ToolBarIconType.COIN:
                _active = toolBarCoin.gameObject.activeSelf;
                break;
            case ToolBarIconType.KILLED:
                _active = toolBarKilled.gameObject.activeSelf;
                break;
            case ToolBarIconType.CHEST:
                _active = toolBarChest.gameObject.activeSelf;
                break;
            case ToolBarIconType.RANK:
                _active = toolBarRank.gameObject.activeSelf;
                break;
            case ToolBarIconType.DIAMOND:
                _active = toolBarDiamond.gameObject.activeSelf;
                break;
            case ToolBarIconType.BOSS:
                _active = toolBarBoss.gameObject.activeSelf;
                break;
            default:
                break;
        }
        return _active;
    }

    //SetToolBarIconActive
    public void SetToolBarIconActive(ToolBarIconType _tbIconType, bool _active)
    {
        // Shows or hides a whole toolbar icon; unlisted types are ignored.
        switch (_tbIconType)
        {
            case ToolBarIconType.CLOCK:
                toolBarClock.SetActive(_active);
                break;
            case ToolBarIconType.POINTS:
                toolBarPoints.SetActive(_active);
                break;
            case ToolBarIconType.LENGTH:
                toolBarLength.SetActive(_active);
                break;
            case ToolBarIconType.COIN:
                toolBarCoin.SetActive(_active);
                break;
            case ToolBarIconType.KILLED:
                toolBarKilled.SetActive(_active);
                break;
            case ToolBarIconType.CHEST:
                toolBarChest.SetActive(_active);
                break;
            case ToolBarIconType.RANK:
                toolBarRank.SetActive(_active);
                break;
            case ToolBarIconType.DIAMOND:
                toolBarDiamond.SetActive(_active);
                break;
            case ToolBarIconType.BOSS:
                toolBarBoss.SetActive(_active);
                break;
            default:
                break;
        }
    }

    //SetToolBarIconComplete
    public void SetToolBarIconComplete(ToolBarIconType _tbIconType)
    {
        // Hides the progress bar and text and shows the complete mark; SetToolBarIconProgress and
        // SetToolBarIconText each undo only part of this, so both must be called to restore a full
        // icon.
        switch (_tbIconType)
        {
            case ToolBarIconType.CLOCK:
                toolBarIconClock_Progress.gameObject.SetActive(false);
                toolBarIconClock_Text.gameObject.SetActive(false);
                toolBarIconClock_Complete.gameObject.SetActive(true);
                break;
            case ToolBarIconType.POINTS:
                toolBarIconPoints_Progress.gameObject.SetActive(false);
                toolBarIconPoints_Text.gameObject.SetActive(false);
                toolBarIconPoints_Complete.gameObject.SetActive(true);
                break;
            case ToolBarIconType.LENGTH:
                toolBarIconLength_Progress.gameObject.SetActive(false);
                toolBarIconLength_Text.gameObject.SetActive(false);
                toolBarIconLength_Complete.gameObject.SetActive(true);
                break;
            case ToolBarIconType.COIN:
                toolBarIconCoin_Progress.gameObject.SetActive(false);
                toolBarIconCoin_Text.gameObject.SetActive(false);
                toolBarIconCoin_Complete.gameObject.SetActive(true);
                break;
            case ToolBarIconType.KILLED:
                toolBarIconKilled_Progress.gameObject.SetActive(false);
                toolBarIconKilled_Text.gameObject.SetActive(false);
                toolBarIconKilled_Complete.gameObject.SetActive(true);
                break;
            case ToolBarIconType.CHEST:
                toolBarIconChest_Progress.gameObject.SetActive(false);
                toolBarIconChest_Text.gameObject.SetActive(false);
                toolBarIconChest_Complete.gameObject.SetActive(true);
                break;
            case ToolBarIconType.RANK:
                toolBarIconRank_Progress.gameObject.SetActive(false);
                toolBarIconRank_Text.gameObject.SetActive(false);
                toolBarIconRank_Complete.gameObject.SetActive(true);
                break;
            case ToolBarIconType.DIAMOND:
                toolBarIconDiamond_Progress.gameObject.SetActive(false);
                toolBarIconDiamond_Text.gameObject.SetActive(false);
                toolBarIconDiamond_Complete.gameObject.SetActive(true);
                break;
            case ToolBarIconType.BOSS:
                toolBarIconBoss_Progress.gameObject.SetActive(false);
                toolBarIconBoss_Text.gameObject.SetActive(false);
                toolBarIconBoss_Complete.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    //SetToolBarIconProgress
    public void SetToolBarIconProgress(ToolBarIconType _tbIconType, float _ratio)
    {
        // Shows the bar and hides the complete mark without touching the text; Unity clamps
        // Image.fillAmount to 0..1, so ratios above 1 draw a full bar.
        switch (_tbIconType)
        {
            case ToolBarIconType.CLOCK:
                toolBarIconClock_Progress.gameObject.SetActive(true);
                toolBarIconClock_Progress.fillAmount = _ratio;
                toolBarIconClock_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.POINTS:
                toolBarIconPoints_Progress.gameObject.SetActive(true);
                toolBarIconPoints_Progress.fillAmount = _ratio;
                toolBarIconPoints_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.LENGTH:
                toolBarIconLength_Progress.gameObject.SetActive(true);
                toolBarIconLength_Progress.fillAmount = _ratio;
                toolBarIconLength_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.COIN:
                toolBarIconCoin_Progress.gameObject.SetActive(true);
                toolBarIconCoin_Progress.fillAmount = _ratio;
                toolBarIconCoin_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.KILLED:
                toolBarIconKilled_Progress.gameObject.SetActive(true);
                toolBarIconKilled_Progress.fillAmount = _ratio;
                toolBarIconKilled_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.CHEST:
                toolBarIconChest_Progress.gameObject.SetActive(true);
                toolBarIconChest_Progress.fillAmount = _ratio;
                toolBarIconChest_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.RANK:
                toolBarIconRank_Progress.gameObject.SetActive(true);
                toolBarIconRank_Progress.fillAmount = _ratio;
                toolBarIconRank_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.DIAMOND:
                toolBarIconDiamond_Progress.gameObject.SetActive(true);
                toolBarIconDiamond_Progress.fillAmount = _ratio;
                toolBarIconDiamond_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.BOSS:
                toolBarIconBoss_Progress.gameObject.SetActive(true);
                toolBarIconBoss_Progress.fillAmount = _ratio;
                toolBarIconBoss_Complete.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    //SetToolBarIconText
    public void SetToolBarIconText(ToolBarIconType _tbIconType, string _text)
    {
        // Shows the text and sets it, and also hides the complete mark, leaving the progress bar
        // as it was.
        switch (_tbIconType)
        {
            case ToolBarIconType.CLOCK:
                toolBarIconClock_Text.gameObject.SetActive(true);
                toolBarIconClock_Text.text = _text;
                toolBarIconClock_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.POINTS:
                toolBarIconPoints_Text.gameObject.SetActive(true);
                toolBarIconPoints_Text.text = _text;
                toolBarIconPoints_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.LENGTH:
                toolBarIconLength_Text.gameObject.SetActive(true);
                toolBarIconLength_Text.text = _text;
                toolBarIconLength_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.COIN:
                toolBarIconCoin_Text.gameObject.SetActive(true);
                toolBarIconCoin_Text.text = _text;
                toolBarIconCoin_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.KILLED:
                toolBarIconKilled_Text.gameObject.SetActive(true);
                toolBarIconKilled_Text.text = _text;
                toolBarIconKilled_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.CHEST:
                toolBarIconChest_Text.gameObject.SetActive(true);
                toolBarIconChest_Text.text = _text;
                toolBarIconChest_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.RANK:
                toolBarIconRank_Text.gameObject.SetActive(true);
                toolBarIconRank_Text.text = _text;
                toolBarIconRank_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.DIAMOND:
                toolBarIconDiamond_Text.gameObject.SetActive(true);
                toolBarIconDiamond_Text.text = _text;
                toolBarIconDiamond_Complete.gameObject.SetActive(false);
                break;
            case ToolBarIconType.BOSS:
                toolBarIconBoss_Text.gameObject.SetActive(true);
                toolBarIconBoss_Text.text = _text;
                toolBarIconBoss_Complete.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only the rank icon has a changeable icon sprite; for other types the call does nothing.
    /// Ranks 0, negatives and 4 or more all use rankGreater3.
    /// </summary>
    public void SetToolBarIconIcon(ToolBarIconType _tbIconType, int _rank)
    {
        if (_tbIconType == ToolBarIconType.RANK)
        {
            if (_rank == 1)
            {
                toolBarIconRank_Icon.sprite = rank1;
            }
            else if (_rank == 2)
            {
                toolBarIconRank_Icon.sprite = rank2;
            }
            else if (_rank == 3)
            {
                toolBarIconRank_Icon.sprite = rank3;
            }
            else
            {
                toolBarIconRank_Icon.sprite = rankGreater3;
            }
        }
    }

    /// <summary>
    /// Formats seconds as minutes and two-digit seconds, truncating the fraction: 125.7 gives
    /// "2:05" and 59.9 gives "0:59".
    /// </summary>
    public string SecondsToMin(float _seconds)
    {
        // Clears the shared builder so the previous result does not carry over.
        strTemp.Length = 0;
        // The cast truncates toward zero, and the float remainder is truncated the same way.
        int min = (int)(_seconds / 60);
        int seconds = (int)(_seconds % 60);
        strTemp.AppendFormat("{0}:{1:00}", min, seconds);
        return strTemp.ToString();
    }

    /// <summary>
    /// Integer form of the same format: 605 gives "10:05".
    /// </summary>
    public string SecondsToMin(int _seconds)
    {
        strTemp.Length = 0;
        int min = _seconds / 60;
        int seconds = _seconds % 60;
        strTemp.AppendFormat("{0}:{1:00}", min, seconds);
        return strTemp.ToString();
    }

    #endregion

    #region 显示/隐藏控件体
    /// <summary>
    /// Opens the level message dialog at 1% scale with the given text, sizes it to the text, and
    /// starts the caller's timer; it also clears the object pool and shows uiBackground first.
    /// </summary>
    public void ShowMessageDialog(ref TimedTask2 _timer, string _text)
    {
        // The object pool is reset before the dialog appears.
        ObjectManager.Instance.ResetObjectPool();

        UIManager.Instance.uiBackground.SetActive(true);
        UIManager.Instance.dialogLevelMessage.SetActive(true);

        // All avatars are hidden first so only the one enabled next stays visible.
        UIManager.Instance.AvatarSnake.gameObject.SetActive(false);
        UIManager.Instance.AvatarLength.gameObject.SetActive(false);
        UIManager.Instance.AvatarMagnet.gameObject.SetActive(false);
        UIManager.Instance.AvatarTimer.gameObject.SetActive(false);
        UIManager.Instance.AvatarEmiter.gameObject.SetActive(false);
        UIManager.Instance.AvatarEgg.gameObject.SetActive(false);
        UIManager.Instance.AvatarLollipop.gameObject.SetActive(false);
        UIManager.Instance.AvatarBoss.gameObject.SetActive(false);

        // The snake is the only avatar that these message dialogs show.
        UIManager.Instance.AvatarSnake.gameObject.SetActive(true);

        // Scale 0.01 on x and y leaves the dialog nearly invisible at first.
        UIManager.Instance.dialogLevelMessage.transform.localScale = new Vector3(0.01f, 0.01f, 1.0f);

        UIManager.Instance.LevelMessage_MessageText.text = _text;

        RectTransform dialogRect = UIManager.Instance.dialogLevelMessage.GetComponent<RectTransform>();
        RectTransform backgroundRect = UIManager.Instance.dialogLevelMessage.transform.Find("BackgroundMiddle").GetComponent<RectTransform>();

        // ForceMeshUpdate makes TextMeshPro lay out the new text now, so renderedHeight below
        // matches the string just assigned rather than the previous one.
        UIManager.Instance.LevelMessage_MessageText.ForceMeshUpdate();
        float messageHeight = UIManager.Instance.LevelMessage_MessageText.renderedHeight;
        // Text height is floored at 100, so short messages still get a 100-unit middle section.
        if (messageHeight < 100)
        {
            messageHeight = 100;
        }
        // Layout from the text height h: dialog height 331 + h, middle background centred at y =
        // -131 - h/2 and h + 9 tall. For h = 100 that is 431, -181 and 109; for h = 250 it is 581,
        // -256 and 259.
        dialogRect.sizeDelta = new Vector2(dialogRect.sizeDelta.x, 331f + messageHeight);
        backgroundRect.anchoredPosition = new Vector3(0.0f, -131.0f - messageHeight / 2, 0.0f);
        backgroundRect.sizeDelta = new Vector2(backgroundRect.sizeDelta.x, messageHeight + 9);
        UIManager.Instance.LevelMessage_MessageText.rectTransform.sizeDelta = new Vector2(UIManager.Instance.LevelMessage_MessageText.rectTransform.sizeDelta.x, messageHeight);

        // Activating the caller's timer here starts its countdown as the dialog opens.
        _timer.SetActive(true);

        SoundManager.Instance.PlayUIDialogSlide();
    }

    /// <summary>
    /// Text-only message dialog: uses uiBlack, sets a title, keeps the current scale and starts no
    /// timer; otherwise it matches the timed overload's avatar and sizing steps.
    /// </summary>
    public void ShowMessageDialog(string _text)
    {
        ObjectManager.Instance.ResetObjectPool();
        // Only the demo-version message also shows the full background behind the black layer.
        if (UIManager.Instance.messageDialogFrom == "DemoVersion")
        {
            UIManager.Instance.uiBackground.SetActive(true);
        }

        // uiBlack is turned on for every message from this overload and off again by
        // HideMessageDialog.
        UIManager.Instance.uiBlack.SetActive(true);
        UIManager.Instance.dialogLevelMessage.SetActive(true);

        UIManager.Instance.AvatarSnake.gameObject.SetActive(false);
        UIManager.Instance.AvatarLength.gameObject.SetActive(false);
        UIManager.Instance.AvatarMagnet.gameObject.SetActive(false);
        UIManager.Instance.AvatarTimer.gameObject.SetActive(false);
        UIManager.Instance.AvatarEmiter.gameObject.SetActive(false);
        UIManager.Instance.AvatarEgg.gameObject.SetActive(false);
        UIManager.Instance.AvatarLollipop.gameObject.SetActive(false);
        UIManager.Instance.AvatarBoss.gameObject.SetActive(false);

        UIManager.Instance.AvatarSnake.gameObject.SetActive(true);

        // The title comes from the Confirm-TitleText key, not the LevelMessage-TitleText key set
        // by ChangeLevelMessageLanguage.
        LevelMessage_TitleText.text = LanguageManager.Instance.baseLanguageDict["Confirm-TitleText"];
        UIManager.Instance.LevelMessage_MessageText.text = _text;

        RectTransform dialogRect = UIManager.Instance.dialogLevelMessage.GetComponent<RectTransform>();
        RectTransform backgroundRect = UIManager.Instance.dialogLevelMessage.transform.Find("BackgroundMiddle").GetComponent<RectTransform>();

        UIManager.Instance.LevelMessage_MessageText.ForceMeshUpdate();
        float messageHeight = UIManager.Instance.LevelMessage_MessageText.renderedHeight;
        if (messageHeight < 100)
        {
            messageHeight = 100;
        }
        dialogRect.sizeDelta = new Vector2(dialogRect.sizeDelta.x, 331f + messageHeight);
        backgroundRect.anchoredPosition = new Vector3(0.0f, -131.0f - messageHeight / 2, 0.0f);
        backgroundRect.sizeDelta = new Vector2(backgroundRect.sizeDelta.x, messageHeight + 9);
        UIManager.Instance.LevelMessage_MessageText.rectTransform.sizeDelta = new Vector2(UIManager.Instance.LevelMessage_MessageText.rectTransform.sizeDelta.x, messageHeight);

        SoundManager.Instance.PlayUIDialogSlide();

    }

    /// <summary>
    /// Hides uiBlack, the dialog and the snake avatar; uiBackground is left as it is.
    /// </summary>
    public void HideMessageDialog()
    {
        UIManager.Instance.uiBlack.SetActive(false);
        UIManager.Instance.dialogLevelMessage.SetActive(false);

        UIManager.Instance.AvatarSnake.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears highlighting on every row of the player list, hidden rows included.
    /// </summary>
    public void ResetListBoxColor()
    {
        Transform content = dialogCreatePlayer.transform.Find("CreatePlayer_ScrollView/Viewport/Content");
        foreach (Transform child in content)
        {
            Image img = child.GetComponent<Image>();
            Text txt = child.Find("Text").GetComponent<Text>();

            // Alpha 0 hides the row background; the text returns to RGB 94, 51, 47.
            img.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            txt.color = new Color32(94, 51, 47, 255);
        }
    }

    /// <summary>
    /// Selects the first visible player row whose trimmed label equals _text exactly, case
    /// included; no match selects nothing.
    /// </summary>
    public void ListBoxSelect(string _text)
    {
        Transform content = dialogCreatePlayer.transform.Find("CreatePlayer_ScrollView/Viewport/Content");
        foreach (Transform child in content)
        {
            // Inactive rows are skipped so hidden or pooled rows cannot be selected.
            if (!child.gameObject.activeSelf)
                continue;

            Text txt = child.Find("Text").GetComponent<Text>();
            // Only the label is trimmed, so _text must already be trimmed for a match.
            if (txt.text.Trim() == _text)
            {
                child.GetComponent<ListItem>().Select();
                break;
            }
        }
    }

    /// <summary>
    /// Finds the first row whose label, trimmed and lowercased, equals _text, so _text must be
    /// given in lowercase to match.
    /// </summary>
    public void ListBoxDeleteItem(string _text)
    {
        Transform delTransform = null;

        Transform content = dialogCreatePlayer.transform.Find("CreatePlayer_ScrollView/Viewport/Content");
        foreach (Transform child in content)
        {
            Text txt = child.Find("Text").GetComponent<Text>();
            // Lowercasing only the label means "Ann" matches "ann" but never "Ann".
            if (txt.text.Trim().ToLower() == _text)
            {
                delTransform = child;
                break;
            }
        }

        if (delTransform != null)
        {
        }
    }

    /// <summary>
    /// Builds the language object for the configured language and applies its font, style, material
    /// and special settings in that order.
    /// </summary>
    public void ChangeLanguage()
    {

        switch (ConfigManager.Instance.Language)
        {
            case LANGUAGETYPE.english:
                languageBase = new LanguageEnglish();
                break;
            case LANGUAGETYPE.schinese:
                languageBase = new LanguageSChinese();
                break;
            case LANGUAGETYPE.tchinese:
                languageBase = new LanguageTChinese();
                break;
            case LANGUAGETYPE.japanese:
                languageBase = new LanguageJapanese();
                break;
            case LANGUAGETYPE.spanish:
                languageBase = new LanguageSpanish();
                break;
            case LANGUAGETYPE.danish:
                languageBase = new LanguageDanish();
                break;
            case LANGUAGETYPE.german:
                languageBase = new LanguageGerman();
                break;
            case LANGUAGETYPE.french:
                languageBase = new LanguageFrench();
                break;
            case LANGUAGETYPE.italian:
                languageBase = new LanguageItalian();
                break;
            case LANGUAGETYPE.dutch:
                languageBase = new LanguageDutch();
                break;
            case LANGUAGETYPE.portuguese:
                languageBase = new LanguagePortuguese();
                break;
            case LANGUAGETYPE.swedish:
                languageBase = new LanguageSwedish();
                break;
            case LANGUAGETYPE.russian:
                languageBase = new LanguageRussian();
                break;
            case LANGUAGETYPE.hungarian:
                languageBase = new LanguageHungarian();
                break;
            case LANGUAGETYPE.koreana:
                languageBase = new LanguageKoreana();
                break;
            case LANGUAGETYPE.finnish:
                languageBase = new LanguageFinnish();
                break;
            // Any language without its own case falls back to the English language object.
            default:
                languageBase = new LanguageEnglish();
                break;
        }

        // Font is applied before style and material; SpecialSetting runs last, after the others.
        languageBase.ChangeFont();
        languageBase.ChangeFontStyle();
        languageBase.ChangeFontMaterial();
        languageBase.SpecialSetting();
    }

    /// <summary>
    /// Refreshes every dialog's text from the current dictionary; it also resets the confirm and
    /// level message texts, clears the tooltip and picks a new random retry tip.
    /// </summary>
    public void LoadTextControlContent()
    {
        ChangeMainMenuLanguage();
        ChangeToolBarLanguage();
        ChangeCreatePlayerLanguage();
        ChangeEnterNameLanguage();
        ChangePopMenuLanguage();
        ChangeOptionsLanguage();
        ChangeHelpLanguage();
        ChangeConfirmLanguage();
        ChangeCreditsLanguage();
        ChangeRetryLanguage();
        ChangeScoreLanguage();
        ChangeNewFeatureLanguage();
        ChangeLevelMessageLanguage();
        ChangeRankLanguage();
        ChangeTimeTrialLanguage();
        ChangeChallengeLanguage();
    }

    /// <summary>
    /// Writes the main-menu labels, including the greeting line with the player's name and total
    /// coins read from PlayerManager.
    /// </summary>
    public void ChangeMainMenuLanguage()
    {
        // Greeting and player name on the first line, the change-user label on the second.
        MainMenu_ChangePlayerText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-Welcome"] + " " + PlayerManager.Instance.playerName + System.Environment.NewLine + LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonChangeUser"];
        MainMenu_PlayerCoinsText.text = PlayerManager.Instance.totalCoins.ToString();
        MainMenu_ButtonPlayText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonPlay"];
        MainMenu_ButtonTimeTrialText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonTimeTrial"];
        MainMenu_ButtonChallengeText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonChallenge"];
        MainMenu_ButtonOptionsText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonOptions"];
        MainMenu_ButtonRankingText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonRanking"];
        MainMenu_ButtonQuitText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonQuit"];
        // The tooltip starts empty and is filled elsewhere.
        MainMenu_ToolTipText.text = string.Empty;
    }

    /// <summary>
    /// The level label depends on currentLevelID, so the player's level must be set before this
    /// refresh for the text to match.
    /// </summary>
    public void ChangeToolBarLanguage()
    {
        RefreshToolBarLevelText();
        ToolBar_ButtonMenuText.text = LanguageManager.Instance.baseLanguageDict["ToolBar-ButtonMenu"];
        LevelHintBarText.text = LanguageManager.Instance.baseLanguageDict["ToolBar-LevelHintBar"];
    }

    public void ChangeCreatePlayerLanguage()
    {
        CreatePlayer_TitleText.text = LanguageManager.Instance.baseLanguageDict["CreatePlayer-TitleText"];
        CreatePlayer_ButtonNewText.text = LanguageManager.Instance.baseLanguageDict["CreatePlayer-ButtonNew"];
        CreatePlayer_ButtonDeleteText.text = LanguageManager.Instance.baseLanguageDict["CreatePlayer-ButtonDelete"];
        CreatePlayer_ButtonOkText.text = LanguageManager.Instance.baseLanguageDict["CreatePlayer-ButtonOk"];
        CreatePlayer_ButtonCancelText.text = LanguageManager.Instance.baseLanguageDict["CreatePlayer-ButtonCancel"];
    }

    public void ChangeEnterNameLanguage()
    {
        EnterName_TitleText.text = LanguageManager.Instance.baseLanguageDict["EnterName-TitleText"];
        EnterName_ButtonOkText.text = LanguageManager.Instance.baseLanguageDict["EnterName-ButtonOk"];
        EnterName_ButtonCancelText.text = LanguageManager.Instance.baseLanguageDict["EnterName-ButtonCancel"];
        EnterName_CharacterLimitText.text = LanguageManager.Instance.baseLanguageDict["EnterName-CharacterLimit"];
    }

    public void ChangePopMenuLanguage()
    {
        PopMenu_TitleText.text = LanguageManager.Instance.baseLanguageDict["PopMenu-TitleText"];
        PopMenu_ButtonResumeText.text = LanguageManager.Instance.baseLanguageDict["PopMenu-ButtonResume"];
        PopMenu_ButtonOptionsText.text = LanguageManager.Instance.baseLanguageDict["PopMenu-ButtonOptions"];
        PopMenu_ButtonHelpText.text = LanguageManager.Instance.baseLanguageDict["PopMenu-ButtonHelp"];
        PopMenu_ButtonMainMenuText.text = LanguageManager.Instance.baseLanguageDict["PopMenu-ButtonMainMenu"];
    }

    public void ChangeOptionsLanguage()
    {
        Options_TitleText.text = LanguageManager.Instance.baseLanguageDict["Options-TitleText"];
        Options_ButtonOkText.text = LanguageManager.Instance.baseLanguageDict["Options-ButtonOk"];
        Options_ButtonHelpText.text = LanguageManager.Instance.baseLanguageDict["Options-ButtonHelp"];
        Options_MusicText.text = LanguageManager.Instance.baseLanguageDict["Options-LabelMusic"];
        Options_SoundText.text = LanguageManager.Instance.baseLanguageDict["Options-LabelSound"];
        Options_FullScreenText.text = LanguageManager.Instance.baseLanguageDict["Options-LabelFullScreen"];
    }

    public void ChangeHelpLanguage()
    {
        Help_TitleText.text = LanguageManager.Instance.baseLanguageDict["Help-TitleText"];
        Help_ButtonOkText.text = LanguageManager.Instance.baseLanguageDict["Help-ButtonOk"];
        Help_ButtonPrevText.text = LanguageManager.Instance.baseLanguageDict["Help-ButtonPrev"];
        Help_ButtonNextText.text = LanguageManager.Instance.baseLanguageDict["Help-ButtonNext"];
        Help_Block1Text.text = LanguageManager.Instance.baseLanguageDict["Help-TextBlock1"];
        Help_Block2Text.text = LanguageManager.Instance.baseLanguageDict["Help-TextBlock2"];
        Help_Block3Text.text = LanguageManager.Instance.baseLanguageDict["Help-TextBlock3"];
        Help_Block4Text.text = LanguageManager.Instance.baseLanguageDict["Help-TextBlock4"];
        Help_List1Text.text = LanguageManager.Instance.baseLanguageDict["Help-List1"];
        Help_List2Text.text = LanguageManager.Instance.baseLanguageDict["Help-List2"];
        Help_List3Text.text = LanguageManager.Instance.baseLanguageDict["Help-List3"];
        Help_List4Text.text = LanguageManager.Instance.baseLanguageDict["Help-List4"];
        Help_List5Text.text = LanguageManager.Instance.baseLanguageDict["Help-List5"];
        Help_List6Text.text = LanguageManager.Instance.baseLanguageDict["Help-List6"];
        Help_List7Text.text = LanguageManager.Instance.baseLanguageDict["Help-List7"];
        Help_List8Text.text = LanguageManager.Instance.baseLanguageDict["Help-List8"];
        Help_List9Text.text = LanguageManager.Instance.baseLanguageDict["Help-List9"];
        Help_List10Text.text = LanguageManager.Instance.baseLanguageDict["Help-List10"];
        Help_List11Text.text = LanguageManager.Instance.baseLanguageDict["Help-List11"];
        Help_List12Text.text = LanguageManager.Instance.baseLanguageDict["Help-List12"];
        Help_List13Text.text = LanguageManager.Instance.baseLanguageDict["Help-List13"];
        Help_List14Text.text = LanguageManager.Instance.baseLanguageDict["Help-List14"];
        Help_List15Text.text = LanguageManager.Instance.baseLanguageDict["Help-List15"];
        Help_List16Text.text = LanguageManager.Instance.baseLanguageDict["Help-List16"];
        Help_List17Text.text = LanguageManager.Instance.baseLanguageDict["Help-List17"];
        Help_List18Text.text = LanguageManager.Instance.baseLanguageDict["Help-List18"];
        Help_List19Text.text = LanguageManager.Instance.baseLanguageDict["Help-List19"];
        Help_List20Text.text = LanguageManager.Instance.baseLanguageDict["Help-List20"];
    }

    public void ChangeConfirmLanguage()
    {
        Confirm_TitleText.text = LanguageManager.Instance.baseLanguageDict["Confirm-TitleText"];
        Confirm_ButtonYesText.text = LanguageManager.Instance.baseLanguageDict["Confirm-ButtonYes"];
        Confirm_ButtonNoText.text = LanguageManager.Instance.baseLanguageDict["Confirm-ButtonNo"];
        // Resets the confirm message to Confirm-Message1, replacing any text set through
        // SetConfirmText.
        Confirm_MessageText.text = LanguageManager.Instance.baseLanguageDict["Confirm-Message1"];
    }

    public void ChangeCreditsLanguage()
    {
        Credits_TitleText.text = LanguageManager.Instance.baseLanguageDict["Credits-TitleText"];
        Credits_ButtonOkText.text = LanguageManager.Instance.baseLanguageDict["Credits-ButtonOk"];
        // Raw credits text; {{NewLine}} placeholders stay as written until LoadCreditsText runs.
        Credits_MessageText.text = LanguageManager.Instance.baseLanguageDict["Credits-Message"];
    }

    public void ChangeRetryLanguage()
    {
        Retry_TitleText.text = LanguageManager.Instance.baseLanguageDict["Retry-TitleText"];
        Retry_ButtonRetryText.text = LanguageManager.Instance.baseLanguageDict["Retry-ButtonRetry"];
        // UnityEngine.Random.Range with ints excludes the upper bound, so this picks one of
        // Retry-Tips1 to Retry-Tips9 each call.
        Retry_MessageText.text = LanguageManager.Instance.baseLanguageDict["Retry-Tips" + UnityEngine.Random.Range(1, 10).ToString()];
    }

    public void ChangeScoreLanguage()
    {
        Score_TitleText.text = LanguageManager.Instance.baseLanguageDict["Score-TitleText"];
        Score_ButtonMenuText.text = LanguageManager.Instance.baseLanguageDict["Score-ButtonMenu"];
        Score_ButtonNextText.text = LanguageManager.Instance.baseLanguageDict["Score-ButtonNext"];
    }

    public void ChangeNewFeatureLanguage()
    {
        NewFeature_TitleText.text = LanguageManager.Instance.baseLanguageDict["NewFeature-TitleText"];
        NewFeature_RichBoxText.text = LanguageManager.Instance.baseLanguageDict["NewFeature-RichBoxText"];
        NewFeature_ButtonMenuText.text = LanguageManager.Instance.baseLanguageDict["NewFeature-ButtonMenu"];
        NewFeature_ButtonNextText.text = LanguageManager.Instance.baseLanguageDict["NewFeature-ButtonNext"];
    }

    public void ChangeLevelMessageLanguage()
    {
        LevelMessage_TitleText.text = LanguageManager.Instance.baseLanguageDict["LevelMessage-TitleText"];
        LevelMessage_ButtonOkText.text = LanguageManager.Instance.baseLanguageDict["LevelMessage-ButtonOk"];
        // The message body is cleared; the ShowMessageDialog overloads fill it when they open.
        LevelMessage_MessageText.text = string.Empty;
    }

    /// <summary>
    /// These rank dialogs are looked up by path on each call rather than cached by FindAllObjects.
    /// </summary>
    public void ChangeRankLanguage()
    {
        UIManager.Instance.dialogTimeTrialRank.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>().text = LanguageManager.Instance.baseLanguageDict["Rank-TitleText"];
        UIManager.Instance.dialogChallengeRank.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>().text = LanguageManager.Instance.baseLanguageDict["Rank-TitleText"];
    }
    public void ChangeTimeTrialLanguage()
    {
        UIManager.Instance.dialogTimeTrial.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>().text = LanguageManager.Instance.baseLanguageDict["TimeTrial-TitleText"];
    }
    public void ChangeChallengeLanguage()
    {
        UIManager.Instance.dialogChallenge.transform.Find("HeadLine/HeadLine_Text").GetComponent<Text>().text = LanguageManager.Instance.baseLanguageDict["Challenge-TitleText"];
    }

    /// <summary>
    /// Shows the time trial button in its unlocked look: hover enabled, normal sprite, lock hidden,
    /// brown outline and RGB 250, 175, 39 text.
    /// </summary>
    public void EnableTimeTrialButton(bool _enable)
    {
        ButtonTimeTrialImage.GetComponent<ButtonHover>().SetEnable(true);
        ButtonTimeTrialImage.sprite = mainMenu_Button;
        ButtonTimeTrialLocker.gameObject.SetActive(false);
        MainMenu_ButtonTimeTrialText.fontSharedMaterial = fontMaterialOutlineBrown;
        MainMenu_ButtonTimeTrialText.color = new Color32(250, 175, 39, 255);
    }

    /// <summary>
    /// Same unlocked look for the challenge button, with the egg overlay also shown.
    /// </summary>
    public void EnableChallengeButton(bool _enable)
    {
        ButtonChallengeImage.GetComponent<ButtonHover>().SetEnable(true);
        ButtonChallengeImage.sprite = mainMenu_Button;
        ButtonChallengeLocker.gameObject.SetActive(false);
        ButtonChallengeEgg.gameObject.SetActive(true);
        MainMenu_ButtonChallengeText.fontSharedMaterial = fontMaterialOutlineBrown;
        MainMenu_ButtonChallengeText.color = new Color32(250, 175, 39, 255);
    }

    /// <summary>
    /// Lays out the main menu with or without the challenge button; buttons sit 70 units apart and
    /// the whole frame shifts to keep the group placed.
    /// </summary>
    public void ShowMiniGameButton(bool _visible)
    {
        RectTransform MenuFramework = dialogMainMenu.transform.Find("MenuFramework").GetComponent<RectTransform>();
        RectTransform ButtonChallenge = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnChallenge").GetComponent<RectTransform>();
        RectTransform ButtonOption = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnOption").GetComponent<RectTransform>();
        RectTransform ButtonRanking = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnRanking").GetComponent<RectTransform>();
        RectTransform ButtonExit = dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnExit").GetComponent<RectTransform>();

        if (_visible)
        {
            // With the challenge button: Challenge 260, Option 190, Ranking 120, Exit 50, and the
            // frame at y -30.
            MenuFramework.anchoredPosition = new Vector2(-150.0f, -30.0f);
            ButtonChallenge.gameObject.SetActive(true);
            ButtonChallenge.anchoredPosition = new Vector2(0.0f, 260.0f);
            ButtonOption.anchoredPosition = new Vector2(0.0f, 190.0f);
            ButtonRanking.anchoredPosition = new Vector2(0.0f, 120.0f);
            ButtonExit.anchoredPosition = new Vector2(0.0f, 50.0f);
        }
        else
        {
            // Without it, Option, Ranking and Exit each move up one slot to 260, 190 and 120, and
            // the frame drops 70 units to y -100.
            MenuFramework.anchoredPosition = new Vector2(-150.0f, -100.0f);
            ButtonChallenge.gameObject.SetActive(false);
            ButtonChallenge.anchoredPosition = new Vector2(0.0f, 260.0f);
            ButtonOption.anchoredPosition = new Vector2(0.0f, 260.0f);
            ButtonRanking.anchoredPosition = new Vector2(0.0f, 190.0f);
            ButtonExit.anchoredPosition = new Vector2(0.0f, 120.0f);
        }
    }

    /// <summary>
    /// Starts the adventure level stored in singleLevelID: 0 asks to replay, 1 to levelNumber + 1
    /// plays that level, and any other value is clamped to levelNumber + 1 before playing.
    /// </summary>
    public void StartSingleLevel()
    {
        // ID 0 opens the confirm dialog tagged for replaying adventure mode instead of loading a
        // level.
        if (PlayerManager.Instance.singleLevelID == 0)
        {
            UIManager.Instance.confirmDialogFrom = "MainMenu-ReplayAdventureMode";
            UIManager.Instance.SetConfirmText(LanguageManager.Instance.baseLanguageDict["Confirm-Message1"]);
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateConfirm);
        }
        else if (PlayerManager.Instance.singleLevelID >= 1 && PlayerManager.Instance.singleLevelID <= ConfigManager.Instance.levelNumber + 1)
        {
            // The chosen level is saved before the state change; the cast that follows expects
            // ChangeState to have made the play-level state current, or OpenLevel is called on
            // null.
            PlayerManager.Instance.currentLevelID = PlayerManager.Instance.singleLevelID;
            PlayerManager.Instance.SavePlayerData();
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
            (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
        else
        {
            // Negative IDs and IDs above the range both land here: with a levelNumber of 40, an ID
            // of 45 becomes 41 and is saved before play.
            PlayerManager.Instance.singleLevelID = ConfigManager.Instance.levelNumber + 1;
            PlayerManager.Instance.currentLevelID = PlayerManager.Instance.singleLevelID;
            PlayerManager.Instance.SavePlayerData();
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
            (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
    }

    /// <summary>
    /// Starts team mode from teamLevelID: 0 asks to replay, 41 to 60 plays that level, and 61 shows
    /// the end message; any other value does nothing.
    /// </summary>
    public void StartTeamLevel()
    {
        // ID 0 uses the team replay tag and Confirm-Message2 text.
        if (PlayerManager.Instance.teamLevelID == 0)
        {// 重玩
            UIManager.Instance.confirmDialogFrom = "MainMenu-ReplayTeamMode";
            UIManager.Instance.SetConfirmText(LanguageManager.Instance.baseLanguageDict["Confirm-Message2"]);
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateConfirm);
        }
        else if (PlayerManager.Instance.teamLevelID >= 41 && PlayerManager.Instance.teamLevelID <= 60)
        {// 进行teamMode
            // Same save-then-open order as the single-level path.
            PlayerManager.Instance.currentLevelID = PlayerManager.Instance.teamLevelID;
            PlayerManager.Instance.SavePlayerData();
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
            (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
        else if (PlayerManager.Instance.teamLevelID == 61)
        {// 已经完成了teamMode
            // ID 61 changes to the team-mode end message state without loading a level.
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateTeamModeEndMessage);
        }
    }

    /// <summary>
    /// Always opens level 61; unlike the other start methods it does not save player data.
    /// </summary>
    public void StartMiniLevel()
    {
        PlayerManager.Instance.currentLevelID = 61;
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
        (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
    }

    /// <summary>
    /// Shows feature _id in the new-feature dialog: moves the frame onto that feature and copies
    /// its icon and description into the rich box.
    /// </summary>
    public void ClickFeatureButton(int _id)
    {
        // Only features 1 to 20 are accepted; any other ID returns with nothing changed.
        if (_id < 1 || _id > 20)
            return;

        Transform FeatureFrame = UIManager.Instance.dialogNewFeature.transform.Find("FeatureFrame");
        FeatureFrame.gameObject.SetActive(true);
        // The frame takes the world position of the child named Feature + id, e.g. Feature7.
        FeatureFrame.position = UIManager.Instance.dialogNewFeature.transform.Find("Feature" + _id.ToString()).position;

        Image imageTarget = UIManager.Instance.dialogNewFeature.transform.Find("Feature" + _id.ToString() + "/Icon").GetComponent<Image>();
        Image imageRichBox = UIManager.Instance.dialogNewFeature.transform.Find("RichBox/Icon").GetComponent<Image>();
        imageRichBox.gameObject.SetActive(true);
        imageRichBox.sprite = imageTarget.sprite;
        // SetNativeSize resizes the rich-box icon to the copied sprite's own pixel size.
        imageRichBox.SetNativeSize();

        Text textTarget = UIManager.Instance.dialogNewFeature.transform.Find("RichBox/Icon/Text").GetComponent<Text>();
        textTarget.gameObject.SetActive(true);
        // The description key follows the ID, so feature 7 reads NewFeature-Feature7.
        textTarget.text = LanguageManager.Instance.baseLanguageDict["NewFeature-Feature" + _id.ToString()];
    }

    /// <summary>
    /// Highlights one ranking tab: every tab is reset to white first, and the named one is tinted
    /// grey (165, 165, 165).
    /// </summary>
    public void DialogRanking_Select(string _buttonName)
    {
        Color32 unFocus = Color.white;
        Color32 focus = new Color32(165, 165, 165, 255);

        Transform adTrans = UIManager.Instance.dialogRanking.transform.Find("Ranking_BtnAdventure");
        Transform ttTrans = UIManager.Instance.dialogRanking.transform.Find("Ranking_BtnTimeTrial");
        Transform chTrans = UIManager.Instance.dialogRanking.transform.Find("Ranking_BtnChallenge");
        Transform psTrans = UIManager.Instance.dialogRanking.transform.Find("Ranking_BtnPersonal");

        Image adImage = adTrans.GetComponent<Image>();
        Image ttImage = ttTrans.GetComponent<Image>();
        Image chImage = chTrans.GetComponent<Image>();
        Image psImage = psTrans.GetComponent<Image>();

        // Because all four are reset first, an unknown button name leaves every tab white.
        adImage.color = unFocus;
        ttImage.color = unFocus;
        chImage.color = unFocus;
        psImage.color = unFocus;

        if (_buttonName == "Ranking_BtnAdventure")
        {
            adImage.color = focus;
        }
        else if (_buttonName == "Ranking_BtnTimeTrial")
        {
            ttImage.color = focus;
        }
        else if (_buttonName == "Ranking_BtnChallenge")
        {
            chImage.color = focus;
        }
        else if (_buttonName == "Ranking_BtnPersonal")
        {
            psImage.color = focus;
        }
    }
    /// <summary>
    /// Fills ranking page one for levels 1 to 20 from RankManager data for the given mode,
    /// formatting values and colouring the current player's first row.
    /// </summary>
    public void DialogRanking_SetData(string _type)
    {
        Color32 colNormal = new Color32(94, 51, 47, 255);
        Color32 colScore = new Color32(158, 66, 58, 255);
        Color32 colSelf = new Color32(255, 47, 199, 255);

        bool isSelf = false;

        // Runs i from 1 to 20, so exactly twenty level blocks are written.
        for (int i = 1; i < 21; i++)
        {
            Text levelTitle = dialogRanking.transform.Find("Page1/Page1Content/Level" + i + "/LevelID").GetComponent<Text>();
            levelTitle.text = LanguageManager.Instance.baseLanguageDict["Ranking-Level"] + " " + i.ToString();

            // The key joins mode, "level" and number, e.g. "timetrial" and 3 give
            // "timetriallevel3".
            RankData[] datas = RankManager.Instance.GetArrayFromString(_type + "level" + i);

            // Reset per level so the player can be highlighted once in each level's list.
            isSelf = false;
            for (int j = 0; j < datas.Length; j++)
            {
                string playerName = datas[j].playerName;
                float playerValue = datas[j].playerValue;

                string strValue = playerValue.ToString();

                // Adventure and challenge values are shown as m:ss; other modes show the float's
                // default ToString.
                if (_type == "adventure" || _type == "challenge")
                {
                    strValue = SecondsToMin(playerValue);
                }

                // Row widgets are named from a zero-based index, so the first entry fills
                // Rank0PlayerName and Rank0PlayerValue; rows past datas.Length are not touched.
                dialogRanking.transform.Find("Page1/Page1Content/Level" + i + "/Rank" + j + "PlayerName").GetComponent<Text>().text = playerName;
                dialogRanking.transform.Find("Page1/Page1Content/Level" + i + "/Rank" + j + "PlayerValue").GetComponent<Text>().text = strValue;

                dialogRanking.transform.Find("Page1/Page1Content/Level" + i + "/Rank" + j + "PlayerName").GetComponent<Text>().color = colNormal;
                dialogRanking.transform.Find("Page1/Page1Content/Level" + i + "/Rank" + j + "PlayerValue").GetComponent<Text>().color = colScore;

                // The stored name is compared with the trimmed player name, and only the first
                // match is coloured; later duplicates keep the normal colours.
                if (!isSelf && playerName == PlayerManager.Instance.playerName.Trim())
                {
                    isSelf = true;

                    dialogRanking.transform.Find("Page1/Page1Content/Level" + i + "/Rank" + j + "PlayerName").GetComponent<Text>().color = colSelf;
                    dialogRanking.transform.Find("Page1/Page1Content/Level" + i + "/Rank" + j + "PlayerValue").GetComponent<Text>().color = colSelf;
                }
            }
        }
    }

    /// <summary>
    /// "page1" shows page one and its scrollbar; any other string shows page two.
    /// </summary>
    public void DialogRanking_ShowPage(string _page)
    {
        Transform Page1 = UIManager.Instance.dialogRanking.transform.Find("Page1");
        Transform Page1Scrollbar = UIManager.Instance.dialogRanking.transform.Find("Page1Scrollbar");
        Transform Page2 = UIManager.Instance.dialogRanking.transform.Find("Page2");

        // The comparison is exact and case-sensitive.
        if (_page == "page1")
        {
            Page1.gameObject.SetActive(true);
            Page1Scrollbar.gameObject.SetActive(true);
            Page2.gameObject.SetActive(false);
        }
        else
        {
            Page1.gameObject.SetActive(false);
            Page1Scrollbar.gameObject.SetActive(false);
            Page2.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the personal page: for each mode and level 1 to 20, shows the player's value or a
    /// dashed placeholder when no entry matches.
    /// </summary>
    public void DialogRanking_SetPersonalData()
    {
        string _type = "adventurelevel";

        dialogRanking.transform.Find("Page2/Page2Content/AdventureBox/Title").GetComponent<Text>().text = LanguageManager.Instance.baseLanguageDict["Ranking-Adventure"];
        for (int i = 1; i < 21; i++)
        {
            Text levelTitle = dialogRanking.transform.Find("Page2/Page2Content/AdventureBox/Level" + i + "Key").GetComponent<Text>();
            levelTitle.text = LanguageManager.Instance.baseLanguageDict["Ranking-Level"] + " " + i.ToString();

            // Each value is reset to the placeholder first, so a level without the player's entry
            // never shows a stale value.
            dialogRanking.transform.Find("Page2/Page2Content/AdventureBox/Level" + i + "Value").GetComponent<Text>().text = "--- --- ---";

            RankData[] datas = RankManager.Instance.GetArrayFromString(_type + i);
            for (int j = 0; j < datas.Length; j++)
            {
                // Compares names exactly, without the trimming used on page one, and stops at the
                // first match.
                if (datas[j].playerName == PlayerManager.Instance.playerName)
                {
                    float playerValue = datas[j].playerValue;

                    string strValue = playerValue.ToString();

                    // Here _type is "adventurelevel", so values show as m:ss.
                    if (_type == "adventurelevel" || _type == "challengelevel")
                    {
                        strValue = SecondsToMin(playerValue);
                    }

                    dialogRanking.transform.Find("Page2/Page2Content/AdventureBox/Level" + i + "Value").GetComponent<Text>().text = strValue;
                    break;
                }
            }
        }

        // For "timetriallevel" the m:ss check below never matches, so time trial values show as
        // plain floats.
        _type = "timetriallevel";

        dialogRanking.transform.Find("Page2/Page2Content/TimeTrialBox/Title").GetComponent<Text>().text = LanguageManager.Instance.baseLanguageDict["Ranking-TimeTrial"];
        for (int i = 1; i < 21; i++)
        {
            Text levelTitle = dialogRanking.transform.Find("Page2/Page2Content/TimeTrialBox/Level" + i + "Key").GetComponent<Text>();
            levelTitle.text = LanguageManager.Instance.baseLanguageDict["Ranking-Level"] + " " + i.ToString();

            dialogRanking.transform.Find("Page2/Page2Content/TimeTrialBox/Level" + i + "Value").GetComponent<Text>().text = "--- --- ---";

            RankData[] datas = RankManager.Instance.GetArrayFromString(_type + i);
            for (int j = 0; j < datas.Length; j++)
            {
                if (datas[j].playerName == PlayerManager.Instance.playerName)
                {
                    float playerValue = datas[j].playerValue;

                    string strValue = playerValue.ToString();

                    if (_type == "adventurelevel" || _type == "challengelevel")
                    {
                        strValue = SecondsToMin(playerValue);
                    }

                    dialogRanking.transform.Find("Page2/Page2Content/TimeTrialBox/Level" + i + "Value").GetComponent<Text>().text = strValue;
                    break;
                }
            }
        }

        // Challenge values match the check again and are shown as m:ss.
        _type = "challengelevel";

        dialogRanking.transform.Find("Page2/Page2Content/ChallengeBox/Title").GetComponent<Text>().text = LanguageManager.Instance.baseLanguageDict["Ranking-Challenge"];
        for (int i = 1; i < 21; i++)
        {
            Text levelTitle = dialogRanking.transform.Find("Page2/Page2Content/ChallengeBox/Level" + i + "Key").GetComponent<Text>();
            levelTitle.text = LanguageManager.Instance.baseLanguageDict["Ranking-Level"] + " " + i.ToString();

            dialogRanking.transform.Find("Page2/Page2Content/ChallengeBox/Level" + i + "Value").GetComponent<Text>().text = "--- --- ---";

            RankData[] datas = RankManager.Instance.GetArrayFromString(_type + i);
            for (int j = 0; j < datas.Length; j++)
            {
                if (datas[j].playerName == PlayerManager.Instance.playerName)
                {
                    float playerValue = datas[j].playerValue;

                    string strValue = playerValue.ToString();

                    if (_type == "adventurelevel" || _type == "challengelevel")
                    {
                        strValue = SecondsToMin(playerValue);
                    }

                    dialogRanking.transform.Find("Page2/Page2Content/ChallengeBox/Level" + i + "Value").GetComponent<Text>().text = strValue;

                    break;
                }
            }
        }
    }

    /// <summary>
    /// From level 11 upward, tags the message as the demo message, sets its text on the message
    /// state before switching to it, then calls GameManager.ClearSnakeCandyChecker; lower levels do
    /// nothing.
    /// </summary>
    public void PopSteamDemoMessage(int _levelID)
    {
        // Level 10 and below return without any change.
        if (_levelID >= 11)
        {
            // This tag makes ShowMessageDialog(string) also show uiBackground.
            UIManager.Instance.messageDialogFrom = "DemoVersion";
            ((GameStateMessage)StateManager.Instance.GetGameStateSystem().GetState(GAMESTATETYPE.GameStateMessage))
                .SetText(LanguageManager.Instance.baseLanguageDict["Message-DemoVersion"]);
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMessage);

            // The checker is cleared after the state change.
            GameManager.Instance.ClearSnakeCandyChecker();
        }
    }
    /// <summary>
    /// Same steps and level 11 threshold as PopSteamDemoMessage, using the same message key.
    /// </summary>
    public void PopCNDemoMessage(int _levelID)
    {
        if (_levelID >= 11)
        {
            UIManager.Instance.messageDialogFrom = "DemoVersion";
            ((GameStateMessage)StateManager.Instance.GetGameStateSystem().GetState(GAMESTATETYPE.GameStateMessage))
                .SetText(LanguageManager.Instance.baseLanguageDict["Message-DemoVersion"]);
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMessage);

            GameManager.Instance.ClearSnakeCandyChecker();
        }
    }
    #endregion
}
