/*
 * Each clickable UI button carries this component, which gives it hover feedback (hand cursor,
 * swapped sprite, sound) and, on click, picks an action by comparing its GameObject name with
 * fixed strings. Actions mostly set shared fields on the UIManager, PlayerManager and
 * ConfigManager singletons and then call ChangeState on the game state system. The UIManager
 * "...DialogFrom" strings record which screen opened a dialog, so the dialog's OK, Cancel or Close
 * can return there later. Each handler sets that field before it calls ChangeState, and the value
 * is read only when the dialog is left. While the enter-name state is active, Update maps Return
 * and Escape to that dialog's OK and Cancel.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class ButtonHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Cached in Start from this object's Image, so the GameObject must have an Image component.
    /// The hover, exit and click code all write its sprite.
    /// </summary>
    Image       buttonImage;
    /// <summary>
    /// The sprite the Image had when Start ran. OnPointerExit and ButtonClick put it back, except
    /// on the two main-menu buttons that use UIManager's shared sprites.
    /// </summary>
    Sprite      normalSprite;
    /// <summary>
    /// Null for every button whose name GetButtonHoverSprite does not list. Null means no sprite
    /// swap on hover, no restore on exit, and the bubble hover sound instead of the wood one.
    /// </summary>
    Sprite      hoverSprite;
    /// <summary>
    /// Public, but Start overwrites it with the "HandCursor" resource. The "as" cast gives null if
    /// that asset is missing or is not a Texture2D, and Cursor.SetCursor with a null texture shows
    /// the default cursor.
    /// </summary>
    public Texture2D cursorHand;

    /// <summary>
    /// Gates hover and click handling and is changed only through SetEnable. It hides the inherited
    /// Behaviour.enabled, so setting it does not stop Update from running.
    /// </summary>
    bool enabled = true;

    /// <summary>
    /// Start runs before the first frame. The Image must be read here, before any hover, so that
    /// normalSprite holds the sprite from the scene.
    /// </summary>
    void Start()
    {
        buttonImage = GetComponent<Image>();
        normalSprite = buttonImage.sprite;
        // The hover sprite is chosen by GameObject name, so renaming a button in the scene changes
        // both its hover look and which click handler runs.
        hoverSprite = GetButtonHoverSprite(this.gameObject.name);

        // The click listener is added in code, so the Button needs no OnClick entry in the
        // Inspector. The object must also have a Button component.
        this.GetComponent<Button>().onClick.AddListener(ButtonClick);
        cursorHand = Resources.Load("HandCursor") as Texture2D;
    }


    /// <summary>
    /// Every active instance checks this each frame. Keys are read on release (GetKeyUp), so a held
    /// key fires once, in the frame it is let go.
    /// </summary>
    void Update()
    {
        if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateEnterName)
        {
            if (Input.GetKeyUp(KeyCode.Return))
            {
                EnterNameButtonOk();
            }
            else if (Input.GetKeyUp(KeyCode.Escape))
            {
                EnterNameButtonCancel();
            }


        }

        
    }

    /// <summary>
    /// Turns hover and click handling off or on. It does not change the Button's own interactable
    /// state or the current sprite.
    /// </summary>
    public void SetEnable(bool _enable)
    {
        enabled = _enable;
    }

    /// <summary>
    /// The hand cursor's hotspot is 10 pixels right and 4 down from the texture's top-left corner.
    /// Buttons with a hover sprite (the main-menu ones) get the wood sound; every other button gets
    /// the bubble sound.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!enabled)
            return;

        Cursor.SetCursor(cursorHand, new Vector2(10, 4), CursorMode.Auto);

        if (hoverSprite != null)
        {
            this.GetComponent<Image>().sprite = hoverSprite;
            SoundManager.Instance.PlayUIButtonWoodHover();
        }
        else
        {
            SoundManager.Instance.PlayUIButtonBubbleHover();
        }
    }
    /// <summary>
    /// Undoes OnPointerEnter. It restores the sprite, resets the selection and sets the cursor back
    /// to the default.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!enabled)
            return;

        if (hoverSprite != null)
        {
            // These two buttons restore UIManager's shared sprite instead of normalSprite.
            if (this.gameObject.name == "MainMenu_BtnTimeTrial" || this.gameObject.name == "MainMenu_BtnChallenge")
            {
                if (enabled)
                    buttonImage.sprite = UIManager.Instance.mainMenu_Button;
                else
                    buttonImage.sprite = UIManager.Instance.mainMenu_ButtonDisable;
            }
            else
                buttonImage.sprite = normalSprite;
        }


        // In the enter-name state the text input is selected again, so typing and the Return key
        // keep reaching the name field after the pointer leaves. In every other state nothing
        // stays selected.
        if(StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateEnterName)
            EventSystem.current.SetSelectedGameObject(UIManager.Instance.enterName_Input.gameObject);
        else
            EventSystem.current.SetSelectedGameObject(null);
        // A null texture with a zero hotspot shows the system's default cursor.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    /// <summary>
    /// The name checks are separate ifs, but the names are distinct literals, so at most one
    /// handler runs per click. A name that matches none does nothing beyond the reset at the end.
    /// Handlers run before the sprite and cursor reset below.
    /// </summary>
    public void ButtonClick()
    {
        if (!enabled)
            return;


        if (this.gameObject.name == "MainMenu_BtnPlayAdventure")
        {
            MainMenuButtonPlayAdventure();
        }
        if (this.gameObject.name == "MainMenu_BtnTimeTrial")
        {
            MainMenuButtonTimeTrial();
        }
        if (this.gameObject.name == "MainMenu_BtnChallenge")
        {
            MainMenuButtonChallenge();
        }
        if (this.gameObject.name == "MainMenu_BtnOption")
        {
            MainMenuButtonOption();
        }
        if (this.gameObject.name == "MainMenu_BtnRanking")
        {
            MainMenuButtonRanking();
        }
        if (this.gameObject.name == "MainMenu_BtnExit")
        {
            MainMenuButtonExit();
        }
        if (this.gameObject.name == "MainMenu_BtnChangePlayer")
        {
            MainMenuButtonChangePlayer();
        }
        if (this.gameObject.name == "CreatePlayer_BtnCreate")
        {
            CreatePlayerButtonCreate();
        }
        if (this.gameObject.name == "CreatePlayer_BtnDelete")
        {
            CreatePlayerButtonDelete();
        }
        if (this.gameObject.name == "CreatePlayer_BtnOk")
        {
            CreatePlayerButtonOk();
        }
        if (this.gameObject.name == "CreatePlayer_BtnCancel")
        {
            CreatePlayerButtonCancel();
        }
        if (this.gameObject.name == "EnterName_BtnOk")
        {
            EnterNameButtonOk();
        }
        if (this.gameObject.name == "EnterName_BtnCancel")
        {
            EnterNameButtonCancel();
        }
        if (this.gameObject.name == "PlayLevelToolBar_BtnMenu")
        {
            PlayLevelToolBarButtonMenu();
        }
        if (this.gameObject.name == "PopMenu_BtnContinue")
        {
            PopMenuButtonContinue();
        }
        if (this.gameObject.name == "PopMenu_BtnOption")
        {
            PopMenuButtonOption();
        }
        if (this.gameObject.name == "PopMenu_BtnHelp")
        {
            PopMenuButtonHelp();
        }
        if (this.gameObject.name == "PopMenu_BtnMainMenu")
        {
            PopMenuButtonMainMenu();
        }
     

        if (this.gameObject.name == "Option_BtnOK")
        {
            OptionButtonOk();
        }
        if (this.gameObject.name == "Option_BtnHelp")
        {
            OptionButtonHelp();
        }


        if (this.gameObject.name == "Help_BtnClose")
        {
            HelpButtonClose();
        }
        if (this.gameObject.name == "Help_BtnPrev")
        {
            HelpButtonPrev();
        }
        if (this.gameObject.name == "Help_BtnNext")
        {
            HelpButtonNext();
        }



        if (this.gameObject.name == "Confirm_BtnYes")
        {
            ConfirmButtonYes();
        }
        if (this.gameObject.name == "Confirm_BtnNo")
        {
            ConfirmButtonNo();
        }

        if (this.gameObject.name == "Credits_BtnOk")
        {
            CreditsButtonOk();
        }

        if (this.gameObject.name == "Retry_BtnRetry")
        {
            RetryButtonRetry();
        }
        if (this.gameObject.name == "Score_BtnMainMenu")
        {
            ScoreButtonMainMenu();
        }
        if (this.gameObject.name == "Score_BtnNext")
        {
            ScoreButtonNext();
        }

        if (this.gameObject.name == "NewFeature_BtnMainMenu")
        {
            NewFeatureButtonMainMenu();
        }
        if (this.gameObject.name == "NewFeature_BtnNext")
        {
            NewFeatureButtonNext();
        }

        if (this.gameObject.name == "TimeTrial_BtnClose")
        {
            TimeTrialButtonClose();
        }
        if (this.gameObject.name == "Challenge_BtnClose")
        {
            ChallengeButtonClose();
        }




        if (this.gameObject.name == "TimeTrialRank_BtnClose")
        {
            TimeTrialRankButtonClose();
        }
        if (this.gameObject.name == "ChallengeRank_BtnClose")
        {
            ChallengeRankButtonClose();
        }

        if (this.gameObject.name == "Ranking_BtnClose")
        {
            RankingButtonClose();
        }
        if (this.gameObject.name == "Ranking_BtnAdventure")
        {
            RankingButtonAdventure();
        }
        if (this.gameObject.name == "Ranking_BtnTimeTrial")
        {
            RankingButtonTimeTrial();
        }
        if (this.gameObject.name == "Ranking_BtnChallenge")
        {
            RankingButtonChallenge();
        }
        if (this.gameObject.name == "Ranking_BtnPersonal")
        {
            RankingButtonPersonal();
        }

        if (this.gameObject.name == "LevelMessage_BtnOk")
        {
            LevelMessageButtonOk();
        }

        // Same restore as in OnPointerExit, so the button is back to its normal look whatever
        // handler ran.
        if (hoverSprite != null)
        {
            if (this.gameObject.name == "MainMenu_BtnTimeTrial" || this.gameObject.name == "MainMenu_BtnChallenge")
            {
                if (enabled)
                    buttonImage.sprite = UIManager.Instance.mainMenu_Button;
                else
                    buttonImage.sprite = UIManager.Instance.mainMenu_ButtonDisable;
            }
            else
                buttonImage.sprite = normalSprite;
        }

        // Unlike OnPointerExit, this clears the selection even in the enter-name state.
        EventSystem.current.SetSelectedGameObject(null);
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    /// <summary>
    /// All six main-menu names map to the same UIManager hover sprite, and any other name returns
    /// null. That null turns off sprite swapping for the button (see hoverSprite).
    /// </summary>
    public Sprite GetButtonHoverSprite(string _name)
    {
        Sprite sprite = null;
        switch (_name)
        {
            case "MainMenu_BtnPlayAdventure":
                sprite = UIManager.Instance.mainMenu_ButtonHover;
                break;
            case "MainMenu_BtnTimeTrial":
                sprite = UIManager.Instance.mainMenu_ButtonHover;
                break;
            case "MainMenu_BtnChallenge":
                sprite = UIManager.Instance.mainMenu_ButtonHover;
                break;
            case "MainMenu_BtnOption":
                sprite = UIManager.Instance.mainMenu_ButtonHover;
                break;
            case "MainMenu_BtnRanking":
                sprite = UIManager.Instance.mainMenu_ButtonHover;
                break;
            case "MainMenu_BtnExit":
                sprite = UIManager.Instance.mainMenu_ButtonHover;
                break;
            default:
                break;
        }
        return sprite;
    }

    /// <summary>
    /// gameMode and playLevelFrom are set before the branch, so if the name dialog opens,
    /// EnterNameButtonOk can later read playLevelFrom and start the single level. Trim needs a
    /// non-null playerName, and an empty or all-space name counts as no player.
    /// </summary>
    public void MainMenuButtonPlayAdventure()
    {
        SoundManager.Instance.PlayUIButtonWoodClick();
        PlayerManager.Instance.gameMode = GameMode.Adventure;
        UIManager.Instance.playLevelFrom = "MainMenu_AdventureButton";
        if (PlayerManager.Instance.playerName.Trim() == string.Empty)
        {
            // Tells EnterNameButtonCancel and EnterNameButtonOk that this dialog was opened from
            // the main menu.
            UIManager.Instance.enterNameDialogFrom = "MainMenu";
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateEnterName);


        }
        else
        {
            // A player who already has a name goes to the video state if showMarketVideo is set,
            // or else straight into the single level.
            if (PlayerManager.Instance.showMarketVideo)
            {
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateShowVideo);
            }
            else
            {
                UIManager.Instance.StartSingleLevel();
            }
        }
    }
    /// <summary>
    /// The mode opens only if it is unlocked or god mode is on. Otherwise the locked message is
    /// shown, and LevelMessageButtonOk takes the player back to the main menu.
    /// </summary>
    public void MainMenuButtonTimeTrial()
    {
        if (PlayerManager.Instance.timeTrialUnlock || ConfigManager.Instance.GetGodMode())
        {
            SoundManager.Instance.PlayUIButtonWoodClick();
            PlayerManager.Instance.gameMode = GameMode.TimeTrial;
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateTimeTrial);
        }
        else
        {
            UIManager.Instance.messageDialogFrom = "MainMenu";
            (StateManager.Instance.GetGameStateSystem().GetState(GAMESTATETYPE.GameStateMessage) as GameStateMessage).SetText(LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonTimeTrialUnlock"]);
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMessage);
        }
       
    }
    /// <summary>
    /// Works like MainMenuButtonTimeTrial but checks challengeModeUnlock and uses the challenge
    /// message key.
    /// </summary>
    public void MainMenuButtonChallenge()
    {
        if (PlayerManager.Instance.challengeModeUnlock || ConfigManager.Instance.GetGodMode())
        {
            SoundManager.Instance.PlayUIButtonWoodClick();
            PlayerManager.Instance.gameMode = GameMode.Challenge;
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateChallenge);
        }
        else
        {
            UIManager.Instance.messageDialogFrom = "MainMenu";
            (StateManager.Instance.GetGameStateSystem().GetState(GAMESTATETYPE.GameStateMessage) as GameStateMessage).SetText(LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonChallengeUnlock"]);
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMessage);
        }
    }
    public void MainMenuButtonOption()
    {
        SoundManager.Instance.PlayUIButtonWoodClick();
        // "MainMenu" makes OptionButtonOk return to the main menu instead of the pop menu.
        UIManager.Instance.optionDialogFrom = "MainMenu";
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateOption);
    }
    public void MainMenuButtonRanking()
    {
        SoundManager.Instance.PlayUIButtonWoodClick();
        UIManager.Instance.helpDialogFrom = "MainMenu";
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateRanking);
    }
    public void MainMenuButtonExit()
    {
        SoundManager.Instance.PlayUIButtonWoodClick();
        // With "MainMenu" as the source, ConfirmButtonYes quits the application and
        // ConfirmButtonNo goes back to the main menu.
        UIManager.Instance.confirmDialogFrom = "MainMenu";
        UIManager.Instance.SetConfirmText(LanguageManager.Instance.baseLanguageDict["Confirm-Message3"]);
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateConfirm);
    }
    public void MainMenuButtonChangePlayer()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        // The current name is kept so CreatePlayerButtonCancel can switch back to it if the player
        // leaves the dialog without confirming.
        PlayerManager.Instance.oldPlayerName = PlayerManager.Instance.playerName;
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCreatePlayer);
    }
    public void CreatePlayerButtonCreate()
    {
        // No more than 10 players: when userList already has 10 or more entries, the click is
        // silently ignored, with no sound and no dialog.
        if (ConfigManager.Instance.userList.Count >= 10)
            return;

        SoundManager.Instance.PlayUIButtonBubbleClick();
        // "CreatePlayer" makes the name dialog return to this screen on OK or Cancel instead of
        // starting a level.
        UIManager.Instance.enterNameDialogFrom = "CreatePlayer";
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateEnterName);
    }
    public void CreatePlayerButtonDelete()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();

        // The file path is built from the current name before anything changes. For example,
        // player "p1" gives Path.Combine(configFolder, "user_p1.txt").
        string deletePlayerName = PlayerManager.Instance.playerName;
        string deleteFilePath = Path.Combine(ConfigManager.Instance.configFolder, "user_" + deletePlayerName + ".txt");

        ConfigManager.Instance.userList.Remove(deletePlayerName);
        // File.Delete does not throw when the file is already missing.
        File.Delete(deleteFilePath);

        // The first remaining user becomes current. The config is saved before PlayerManager is
        // reset and that user's data is loaded.
        string firstUserName = ConfigManager.Instance.GetFirstUser();
        ConfigManager.Instance.PlayerName = firstUserName;
        ConfigManager.Instance.SaveConfigData();

        PlayerManager.Instance.NewPlayerReset();
        PlayerManager.Instance.playerName = firstUserName;
        PlayerManager.Instance.LoadPlayerData(firstUserName);

        // The dialog is refreshed only if it is the current state, since the cast would give null
        // for any other state.
        if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateCreatePlayer)
        {
            (StateManager.Instance.GetGameStateSystem().CurrentState as GameStateCreatePlayer).RefreshDialog();           
        }

        SoundManager.Instance.PlayUIDeleteUser();
    }
    public void CreatePlayerButtonOk()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }
    /// <summary>
    /// The old player is restored only if the name is still in userList, because it may have been
    /// deleted in this dialog. Otherwise the player selected now stays current.
    /// </summary>
    public void CreatePlayerButtonCancel()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        if (ConfigManager.Instance.userList.Contains(PlayerManager.Instance.oldPlayerName))
            PlayerManager.Instance.ChangePlayerTo(PlayerManager.Instance.oldPlayerName);
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }
    /// <summary>
    /// Returns to the screen recorded in enterNameDialogFrom. Any other value leaves the state
    /// unchanged.
    /// </summary>
    public void EnterNameButtonCancel()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        if (UIManager.Instance.enterNameDialogFrom == "MainMenu")
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
        else if (UIManager.Instance.enterNameDialogFrom == "CreatePlayer")
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCreatePlayer);
        }
    }
    /// <summary>
    /// An empty or all-space entry gives no sound and no state change; the input field is just
    /// selected and focused again so typing can continue.
    /// </summary>
    public void EnterNameButtonOk()
    {
        if (UIManager.Instance.enterName_Input.text.Trim() == string.Empty)
        {
            UIManager.Instance.enterName_Input.Select();
            UIManager.Instance.enterName_Input.ActivateInputField();
            return;
        }

        SoundManager.Instance.PlayUIButtonBubbleClick();
        if (UIManager.Instance.enterNameDialogFrom == "MainMenu")
        {
            // Leading and trailing spaces are removed, so "  p1 " is stored and looked up as "p1".
            string playerName = UIManager.Instance.enterName_Input.text.Trim();

            // A name already in userList switches to that player instead of creating a duplicate.
            if (ConfigManager.Instance.userList.Contains(playerName))
            {
                PlayerManager.Instance.ChangePlayerTo(playerName);
            }
            else
            {
                PlayerManager.Instance.CreateNewPlayer(playerName);
            }

            if (PlayerManager.Instance.showMarketVideo)
            {
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateShowVideo); 
            }
            else
            {
                // playLevelFrom chooses the level type to start. A value that matches none of the
                // three starts nothing, and the state stays on the name dialog.
                if (UIManager.Instance.playLevelFrom == "MainMenu_AdventureButton")
                {
                    UIManager.Instance.StartSingleLevel();
                }
                else if (UIManager.Instance.playLevelFrom == "MainMenu_TeamModeButton")
                {
                    UIManager.Instance.StartTeamLevel();
                }
                else if (UIManager.Instance.playLevelFrom == "MainMenu_MiniGameButton")
                {
                    UIManager.Instance.StartMiniLevel();
                }
                else
                {
                    // other mode
                }
            }          
        }
        else if (UIManager.Instance.enterNameDialogFrom == "CreatePlayer")
        {
            // Same lookup-or-create as above, but control goes back to the player screen instead
            // of into a level.
            string playerName = UIManager.Instance.enterName_Input.text.Trim();

            if (ConfigManager.Instance.userList.Contains(playerName))
            {
                PlayerManager.Instance.ChangePlayerTo(playerName);
            }
            else
            {
                PlayerManager.Instance.CreateNewPlayer(playerName);
            }
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCreatePlayer);
        }
    }
    public void PlayLevelToolBarButtonMenu()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        // UIManager.PopMenu handles the switch to the pause menu; this handler only adds the click
        // sound.
        UIManager.Instance.PopMenu();
    }
    public void PopMenuButtonContinue()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
    }
    public void PopMenuButtonOption()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        // "PopMenu" makes OptionButtonOk go back to the pop menu instead of the main menu.
        UIManager.Instance.optionDialogFrom = "PopMenu";
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateOption);
    }
    public void PopMenuButtonHelp()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        // "PopMenu" makes HelpButtonClose return to the pop menu.
        UIManager.Instance.helpDialogFrom = "PopMenu";
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateHelp);
    }
    public void PopMenuButtonMainMenu()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        // "PopMenu" makes ConfirmButtonYes leave the level for the main menu, and ConfirmButtonNo
        // return to the pop menu.
        UIManager.Instance.confirmDialogFrom = "PopMenu";
        UIManager.Instance.SetConfirmText(LanguageManager.Instance.baseLanguageDict["Confirm-Message4"]);
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateConfirm);
    }
    public void OptionButtonOk()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        // An optionDialogFrom value other than these two leaves the state unchanged.
        if (UIManager.Instance.optionDialogFrom == "MainMenu")
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
        else if (UIManager.Instance.optionDialogFrom == "PopMenu")
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePopMenu);
        }
    }
    public void OptionButtonHelp()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        UIManager.Instance.helpDialogFrom = "Option";
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateHelp);
    }
    public void HelpButtonClose()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        // Only "Option" and "PopMenu" are handled. For any other helpDialogFrom value the click
        // plays a sound and stays in help.
        if (UIManager.Instance.helpDialogFrom == "Option")
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateOption);
        }
        else if (UIManager.Instance.helpDialogFrom == "PopMenu")
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePopMenu);
        }
    }
    /// <summary>
    /// Pages the help dialog with no sound. CurrentState must be a GameStateHelp, or the cast gives
    /// null.
    /// </summary>
    public void HelpButtonPrev()
    {
        (StateManager.Instance.GetGameStateSystem().CurrentState as GameStateHelp).PrevPage();
    }
    public void HelpButtonNext()
    {
        (StateManager.Instance.GetGameStateSystem().CurrentState as GameStateHelp).NextPage();
    }


    /// <summary>
    /// The action depends on confirmDialogFrom. A source that matches none of the four does nothing
    /// after the click sound.
    /// </summary>
    public void ConfirmButtonYes()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        if (UIManager.Instance.confirmDialogFrom == "MainMenu")
        {
            Application.Quit();
        }
        else if (UIManager.Instance.confirmDialogFrom == "PopMenu")
        {
            // The level was left before it ended, so a "levelOver" event is sent to Unity
            // Analytics with isSuccess set to "Cancel", along with the level, time left and coin
            // total.
            string evtName = "levelOver";

            var evtParam = new Dictionary<string, object>();
            evtParam.Add("levelID", PlayerManager.Instance.currentLevelID);
            evtParam.Add("leftTime", PlayerManager.Instance.currentLeftTime);
            evtParam.Add("isSuccess", "Cancel");
            evtParam.Add("coins", PlayerManager.Instance.totalCoins);
            Analytics.CustomEvent(evtName, evtParam);

            if (AnalyticsManager.Instance.selfAnalytics)
            {
            }

            // The level's checker is cleared and its toolbar and play window are hidden before the
            // main menu state takes over.
            GameManager.Instance.ClearSnakeCandyChecker();

            UIManager.Instance.dialogPlayLevelToolBar.SetActive(false);
            UIManager.Instance.windowPlayLevel.SetActive(false);

            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
        else if (UIManager.Instance.confirmDialogFrom == "MainMenu-ReplayAdventureMode")
        {
            // Adventure restarts at level 1. singleLevelID is copied from currentLevelID, then
            // saved.
            PlayerManager.Instance.currentLevelID = 1;
            PlayerManager.Instance.singleLevelID = PlayerManager.Instance.currentLevelID;
            PlayerManager.Instance.SavePlayerData();
            // The flag is cleared after SavePlayerData runs, so that save call sees its previous
            // value.
            PlayerManager.Instance.isAdventureFinished = false;
            // OpenLevel is called on CurrentState, so it must come after ChangeState has made the
            // play-level state current.
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel); 
            (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
        else if (UIManager.Instance.confirmDialogFrom == "MainMenu-ReplayTeamMode")
        {
            // Same as the adventure replay but starts at level 41 and stores it in teamLevelID.
            // isAdventureFinished is not touched.
            PlayerManager.Instance.currentLevelID = 41;
            PlayerManager.Instance.teamLevelID = PlayerManager.Instance.currentLevelID;
            PlayerManager.Instance.SavePlayerData();
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel); 
            (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
    }
    public void ConfirmButtonNo()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        // Each known source goes back to its own screen: the pop menu for "PopMenu", the main menu
        // for the other three.
        if (UIManager.Instance.confirmDialogFrom == "MainMenu")
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
        else if (UIManager.Instance.confirmDialogFrom == "PopMenu")
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePopMenu);
        }
        else if (UIManager.Instance.confirmDialogFrom == "MainMenu-ReplayAdventureMode")
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
        else if (UIManager.Instance.confirmDialogFrom == "MainMenu-ReplayTeamMode")
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
    }
    public void CreditsButtonOk()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        // The credits and their background are hidden before the next state starts.
        UIManager.Instance.uiBackground.SetActive(false);
        UIManager.Instance.dialogCredits.SetActive(false);

        // If challenge mode is still locked, the player goes straight into level 61. Otherwise the
        // level IDs are set to 0 and saved, and the main menu opens.
        if (!PlayerManager.Instance.challengeModeUnlock)
        {
            PlayerManager.Instance.currentLevelID = 61;
            PlayerManager.Instance.singleLevelID = PlayerManager.Instance.currentLevelID;
            PlayerManager.Instance.SavePlayerData();
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel); 
            (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
        else
        {
            PlayerManager.Instance.currentLevelID = 0;
            PlayerManager.Instance.singleLevelID = PlayerManager.Instance.currentLevelID;
            PlayerManager.Instance.SavePlayerData();
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu); 
        }
    }

    /// <summary>
    /// Clears the checker and reopens the play-level state without changing currentLevelID, so the
    /// same level loads again.
    /// </summary>
    public void RetryButtonRetry()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        GameManager.Instance.ClearSnakeCandyChecker();
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
        (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        
    }
    public void ScoreButtonMainMenu()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        GameManager.Instance.ClearSnakeCandyChecker();
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }
    /// <summary>
    /// The next screen depends on currentLevelID.
    /// </summary>
    public void ScoreButtonNext()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        GameManager.Instance.ClearSnakeCandyChecker();

        // Level 41 always leads to the credits.
        if (PlayerManager.Instance.currentLevelID == 41)
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCredits);
        }
        else if (PlayerManager.Instance.currentLevelID == 62)
        {
            if (PlayerManager.Instance.singleLevelID == 62)
            {
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateEggLevelEndMessage);
            }
            else
            {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu); 
            }
        }
        else if (PlayerManager.Instance.currentLevelID == 61)
        {
            if (PlayerManager.Instance.teamLevelID == 61)
            {
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateTeamModeEndMessage);
            }
        }
        else
        {
            // Any other level reopens the play-level state. Which level OpenLevel loads is decided
            // by the level state, not here.
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel); 
            (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
        
    }
    public void NewFeatureButtonMainMenu()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        GameManager.Instance.ClearSnakeCandyChecker();
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }
    /// <summary>
    /// The click is ignored outside adventure mode. From level 22 the player goes to the credits;
    /// from any other level the next level opens.
    /// </summary>
    public void NewFeatureButtonNext()
    {
        if (PlayerManager.Instance.gameMode != GameMode.Adventure)
            return;

        SoundManager.Instance.PlayUIButtonBubbleClick();
        GameManager.Instance.ClearSnakeCandyChecker();
        if (PlayerManager.Instance.currentLevelID == 22)
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCredits);
        }
        else
        {
            PlayerManager.Instance.gameMode = GameMode.Adventure;
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel); 
            (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
    }
    public void TimeTrialButtonClose()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        GameManager.Instance.ClearSnakeCandyChecker();
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }

    public void ChallengeButtonClose()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        GameManager.Instance.ClearSnakeCandyChecker();
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }

    /// <summary>
    /// Closing a mode's ranking returns to that mode's screen, not the main menu;
    /// ChallengeRankButtonClose does the same for the challenge screen.
    /// </summary>
    public void TimeTrialRankButtonClose()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        GameManager.Instance.ClearSnakeCandyChecker();
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateTimeTrial);
    }

    public void ChallengeRankButtonClose()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        GameManager.Instance.ClearSnakeCandyChecker();
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateChallenge);
    }

    public void RankingButtonClose()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        GameManager.Instance.ClearSnakeCandyChecker();
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }
    /// <summary>
    /// The three mode tabs all show page1 and fill it from the key named here. The clicked tab is
    /// marked by its own GameObject name, and the tabs play no click sound.
    /// </summary>
    public void RankingButtonAdventure()
    {
        UIManager.Instance.DialogRanking_ShowPage("page1");
        UIManager.Instance.DialogRanking_SetData("adventure");
        UIManager.Instance.DialogRanking_Select(this.gameObject.name);
    }
    public void RankingButtonTimeTrial()
    {
        UIManager.Instance.DialogRanking_ShowPage("page1");
        UIManager.Instance.DialogRanking_SetData("timetrial");
        UIManager.Instance.DialogRanking_Select(this.gameObject.name);
    }
    public void RankingButtonChallenge()
    {
        UIManager.Instance.DialogRanking_ShowPage("page1");
        UIManager.Instance.DialogRanking_SetData("challenge");
        UIManager.Instance.DialogRanking_Select(this.gameObject.name);
    }
    /// <summary>
    /// The personal tab uses page2 and its own data call instead of a mode key.
    /// </summary>
    public void RankingButtonPersonal()
    {
        UIManager.Instance.DialogRanking_ShowPage("page2");
        UIManager.Instance.DialogRanking_SetPersonalData();
        UIManager.Instance.DialogRanking_Select("Ranking_BtnPersonal");
    }


    /// <summary>
    /// During a level the message is only an overlay. It is hidden, the level is unpaused and the
    /// toolbar comes back, with no change of state.
    /// </summary>
    public void LevelMessageButtonOk()
    {
        SoundManager.Instance.PlayUIButtonBubbleClick();
        if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel)
        {
            UIManager.Instance.uiBlack.SetActive(false);
            UIManager.Instance.dialogLevelMessage.SetActive(false);
            LevelManager.Instance.isPaused = false;
            UIManager.Instance.dialogPlayLevelToolBar.SetActive(true);
        }
        else if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateMessage)
        {
            // Every messageDialogFrom value, known or not, leads back to the main menu. In any
            // state other than these two, the click only plays its sound.
            if (UIManager.Instance.messageDialogFrom == "MainMenu")
            {
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
            }
            else if (UIManager.Instance.messageDialogFrom == "DemoVersion")
            {
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
            }
            else
            {
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
            }
        }
    }
}
