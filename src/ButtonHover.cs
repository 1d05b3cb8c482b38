using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// One component sits on each UI button. It handles the hover look, cursor and sounds, and sends
/// clicks to a handler chosen by the object's name. Dialog origins are kept in UIManager string
/// fields, which the matching close and confirm handlers read to decide where to return.
/// </summary>
public class ButtonHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    Image       buttonImage;
    Sprite      normalSprite;
    Sprite      hoverSprite;
    public Texture2D cursorHand;

    /// <summary>
    /// This field hides Behaviour.enabled. SetEnable changes only this flag, which gates hover and
    /// click handling; Update keeps running and the component stays active.
    /// </summary>
    bool enabled = true;

    void Start()
    {
        buttonImage = GetComponent<Image>();
        // The sprite the Image shows at start is kept as the one to restore after hovering.
        normalSprite = buttonImage.sprite;
        // Only the six main-menu buttons get a hover sprite. A null result marks a bubble-style
        // button that keeps its sprite and uses the bubble sounds.
        hoverSprite = GetButtonHoverSprite(this.gameObject.name);

        // Clicks are routed by GameObject name, so renaming a button in the scene silently
        // disconnects it from its handler.
        this.GetComponent<Button>().onClick.AddListener(ButtonClick);
        // Any value set in the inspector is replaced here. If the resource is missing or is not a
        // Texture2D, the field becomes null and SetCursor falls back to the default cursor.
        cursorHand = Resources.Load("HandCursor") as Texture2D;
    }


    /// <summary>
    /// Return and Escape act as the OK and Cancel buttons of the name-entry dialog.
    /// </summary>
    void Update()
    {
        if (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateEnterName)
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

    public void SetEnable(bool _enable)
    {
        enabled = _enable;
    }

    /// <summary>
    /// The hand cursor is shown for every enabled button. The sprite swap and the wood sound apply
    /// only to buttons that have a hover sprite.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!enabled)
            return;

        Cursor.SetCursor(cursorHand, new Vector2(10, 4), CursorMode.Auto);

        if (hoverSprite != null)
        {
            this.GetComponent<Image>().sprite = hoverSprite;
            UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonWoodHover();
        }
        else
        {
            UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleHover();
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!enabled)
            return;

        if (hoverSprite != null)
        {
            if (this.gameObject.name == "MainMenu_BtnTimeTrial" || this.gameObject.name == "MainMenu_BtnChallenge")
            {
                if (enabled)
                    buttonImage.sprite = UnitySingletonPersistent<UIManager>.Instance.mainMenu_Button;
                else
                    buttonImage.sprite = UnitySingletonPersistent<UIManager>.Instance.mainMenu_ButtonDisable;
            }
            else
                buttonImage.sprite = normalSprite;
        }


        // While the name dialog is open, focus goes back to the input field so typing still
        // reaches it. In any other state, clearing the selection stops the button from looking
        // selected.
        if(UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateEnterName)
            EventSystem.current.SetSelectedGameObject(UnitySingletonPersistent<UIManager>.Instance.enterName_Input.gameObject);
        else
            EventSystem.current.SetSelectedGameObject(null);
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    public void ButtonClick()
    {
        if (!enabled)
            return;


        // The names are distinct, so at most one branch runs even though these are separate ifs
        // rather than else-ifs.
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

        // The click may hide this button through a state change before the pointer leaves it.
        // Resetting the sprite, selection and cursor here keeps the hover look and the hand cursor
        // from staying behind.
        if (hoverSprite != null)
        {
            if (this.gameObject.name == "MainMenu_BtnTimeTrial" || this.gameObject.name == "MainMenu_BtnChallenge")
            {
                if (enabled)
                    buttonImage.sprite = UnitySingletonPersistent<UIManager>.Instance.mainMenu_Button;
                else
                    buttonImage.sprite = UnitySingletonPersistent<UIManager>.Instance.mainMenu_ButtonDisable;
            }
            else
                buttonImage.sprite = normalSprite;
        }

        EventSystem.current.SetSelectedGameObject(null);
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    /// <summary>
    /// Names must match the scene objects exactly. Every other button gets null and keeps its
    /// sprite on hover.
    /// </summary>
    public Sprite GetButtonHoverSprite(string _name)
    {
        Sprite sprite = null;
        switch (_name)
        {
            case "MainMenu_BtnPlayAdventure":
                sprite = UnitySingletonPersistent<UIManager>.Instance.mainMenu_ButtonHover;
                break;
            case "MainMenu_BtnTimeTrial":
                sprite = UnitySingletonPersistent<UIManager>.Instance.mainMenu_ButtonHover;
                break;
            case "MainMenu_BtnChallenge":
                sprite = UnitySingletonPersistent<UIManager>.Instance.mainMenu_ButtonHover;
                break;
            case "MainMenu_BtnOption":
                sprite = UnitySingletonPersistent<UIManager>.Instance.mainMenu_ButtonHover;
                break;
            case "MainMenu_BtnRanking":
                sprite = UnitySingletonPersistent<UIManager>.Instance.mainMenu_ButtonHover;
                break;
            case "MainMenu_BtnExit":
                sprite = UnitySingletonPersistent<UIManager>.Instance.mainMenu_ButtonHover;
                break;
            default:
                break;
        }
        return sprite;
    }

    public void MainMenuButtonPlayAdventure()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonWoodClick();
        UnitySingletonPersistent<PlayerManager>.Instance.gameMode = GameMode.Adventure;
        // This is recorded before any name prompt, because EnterNameButtonOk reads playLevelFrom
        // to decide which level to start once a name is given.
        UnitySingletonPersistent<UIManager>.Instance.playLevelFrom = "MainMenu_AdventureButton";
        // A blank or whitespace-only name means no profile is active yet, so the player must enter
        // one before playing.
        if (UnitySingletonPersistent<PlayerManager>.Instance.playerName.Trim() == string.Empty)
        {
            UnitySingletonPersistent<UIManager>.Instance.enterNameDialogFrom = "MainMenu";
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateEnterName);


        }
        else
        {
            // When showMarketVideo is set, the video state runs instead of starting the level
            // directly.
            if (UnitySingletonPersistent<PlayerManager>.Instance.showMarketVideo == true)
            {
                UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateShowVideo);
            }
            else
            {
                UnitySingletonPersistent<UIManager>.Instance.StartSingleLevel();
            }
        }
    }
    public void MainMenuButtonTimeTrial()
    {
        // God mode opens Time Trial even while it is locked.
        if (UnitySingletonPersistent<PlayerManager>.Instance.timeTrialUnlock == true || UnitySingletonPersistent<ConfigManager>.Instance.GetGodMode() == true)
        {
            UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonWoodClick();
            UnitySingletonPersistent<PlayerManager>.Instance.gameMode = GameMode.TimeTrial;
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateTimeTrial);
        }
        else
        {
            // messageDialogFrom tells LevelMessageButtonOk where to return. The localized unlock
            // hint is set on the message state before it is shown.
            UnitySingletonPersistent<UIManager>.Instance.messageDialogFrom = "MainMenu";
            (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().GetState(GAMESTATETYPE.GameStateMessage) as GameStateMessage).SetText(UnitySingletonPersistent<LanguageManager>.Instance.baseLanguageDict["MainMenu-ButtonTimeTrialUnlock"]);
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMessage);
        }
       
    }
    public void MainMenuButtonChallenge()
    {
        // God mode opens Challenge even while it is locked.
        if (UnitySingletonPersistent<PlayerManager>.Instance.challengeModeUnlock == true || UnitySingletonPersistent<ConfigManager>.Instance.GetGodMode() == true)
        {
            UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonWoodClick();
            UnitySingletonPersistent<PlayerManager>.Instance.gameMode = GameMode.Challenge;
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateChallenge);
        }
        else
        {
            UnitySingletonPersistent<UIManager>.Instance.messageDialogFrom = "MainMenu";
            (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().GetState(GAMESTATETYPE.GameStateMessage) as GameStateMessage).SetText(UnitySingletonPersistent<LanguageManager>.Instance.baseLanguageDict["MainMenu-ButtonChallengeUnlock"]);
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMessage);
        }
    }
    public void MainMenuButtonOption()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonWoodClick();
        UnitySingletonPersistent<UIManager>.Instance.optionDialogFrom = "MainMenu";
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateOption);
    }
    public void MainMenuButtonRanking()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonWoodClick();
        UnitySingletonPersistent<UIManager>.Instance.helpDialogFrom = "MainMenu";
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateRanking);
    }
    public void MainMenuButtonExit()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonWoodClick();
        // confirmDialogFrom selects the branch that ConfirmButtonYes and ConfirmButtonNo take;
        // "MainMenu" makes Yes quit the application.
        UnitySingletonPersistent<UIManager>.Instance.confirmDialogFrom = "MainMenu";
        UnitySingletonPersistent<UIManager>.Instance.SetConfirmText(UnitySingletonPersistent<LanguageManager>.Instance.baseLanguageDict["Confirm-Message3"]);
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateConfirm);
    }
    public void MainMenuButtonChangePlayer()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        // The current name is remembered so that Cancel on the profile screen can switch back to
        // it.
        UnitySingletonPersistent<PlayerManager>.Instance.oldPlayerName = UnitySingletonPersistent<PlayerManager>.Instance.playerName;
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCreatePlayer);
    }
    public void CreatePlayerButtonCreate()
    {
        // New profiles are capped at 10. At the cap the click is ignored without a sound.
        if (UnitySingletonPersistent<ConfigManager>.Instance.userList.Count >= 10)
            return;

        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<UIManager>.Instance.enterNameDialogFrom = "CreatePlayer";
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateEnterName);
    }
    public void CreatePlayerButtonDelete()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();

        string deletePlayerName = UnitySingletonPersistent<PlayerManager>.Instance.playerName;
        // Profile files are named from the player name, e.g. "Ann" maps to "user_Ann.txt" inside
        // configFolder.
        string deleteFilePath = Path.Combine(UnitySingletonPersistent<ConfigManager>.Instance.configFolder, "user_" + deletePlayerName + ".txt");

        // The profile goes from the in-memory list and from disk before a replacement is chosen,
        // so GetFirstUser can no longer return the deleted name. File.Delete does not throw when
        // the file is already gone.
        UnitySingletonPersistent<ConfigManager>.Instance.userList.Remove(deletePlayerName);
        File.Delete(deleteFilePath);

        string firstUserName = UnitySingletonPersistent<ConfigManager>.Instance.GetFirstUser();
        UnitySingletonPersistent<ConfigManager>.Instance.PlayerName = firstUserName;
        UnitySingletonPersistent<ConfigManager>.Instance.SaveConfigData();

        // Reset comes before the name is set and the data is loaded, so no progress from the
        // deleted profile carries over into the next one.
        UnitySingletonPersistent<PlayerManager>.Instance.NewPlayerReset();
        UnitySingletonPersistent<PlayerManager>.Instance.playerName = firstUserName;
        UnitySingletonPersistent<PlayerManager>.Instance.LoadPlayerData(firstUserName);

        // The dialog is refreshed only when it is the current state. The cast relies on that
        // check, because "as" would yield null in any other state.
        if (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateCreatePlayer)
        {
            ((UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentState as GameStateCreatePlayer)).RefreshDialog();           
        }

        UnitySingletonPersistent<SoundManager>.Instance.PlayUIDeleteUser();
    }
    public void CreatePlayerButtonOk()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }
    public void CreatePlayerButtonCancel()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        // The switch back happens only when the old profile still exists. After a deletion the
        // first remaining user stays active.
        if (UnitySingletonPersistent<ConfigManager>.Instance.userList.Contains(UnitySingletonPersistent<PlayerManager>.Instance.oldPlayerName))
            UnitySingletonPersistent<PlayerManager>.Instance.ChangePlayerTo(UnitySingletonPersistent<PlayerManager>.Instance.oldPlayerName);
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }
    public void EnterNameButtonCancel()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        // Any other origin leaves the dialog open.
        if (UnitySingletonPersistent<UIManager>.Instance.enterNameDialogFrom == "MainMenu")
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
        else if (UnitySingletonPersistent<UIManager>.Instance.enterNameDialogFrom == "CreatePlayer")
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCreatePlayer);
        }
    }
    public void EnterNameButtonOk()
    {
        // Blank input is rejected without a click sound. The field is reselected and reactivated
        // so the player can type at once.
        if (UnitySingletonPersistent<UIManager>.Instance.enterName_Input.text.Trim() == string.Empty)
        {
            UnitySingletonPersistent<UIManager>.Instance.enterName_Input.Select();
            UnitySingletonPersistent<UIManager>.Instance.enterName_Input.ActivateInputField();
            return;
        }

        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        if (UnitySingletonPersistent<UIManager>.Instance.enterNameDialogFrom == "MainMenu")
        {
            // The name is trimmed before lookup and creation, e.g. "  Ann " is stored and matched
            // as "Ann".
            string playerName = UnitySingletonPersistent<UIManager>.Instance.enterName_Input.text.Trim();

            // An existing name switches to that profile rather than creating a duplicate.
            if (UnitySingletonPersistent<ConfigManager>.Instance.userList.Contains(playerName))
            {
                UnitySingletonPersistent<PlayerManager>.Instance.ChangePlayerTo(playerName);
            }
            else
            {
                UnitySingletonPersistent<PlayerManager>.Instance.CreateNewPlayer(playerName);
            }

            if (UnitySingletonPersistent<PlayerManager>.Instance.showMarketVideo == true)
            {
                UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateShowVideo); 
            }
            else
            {
                // If playLevelFrom holds any other value, no state change happens here and the
                // name dialog stays open.
                if (UnitySingletonPersistent<UIManager>.Instance.playLevelFrom == "MainMenu_AdventureButton")
                {
                    // StartTeamLevel and StartMiniLevel are reached only when playLevelFrom was
                    // set to one of those values.
                    UnitySingletonPersistent<UIManager>.Instance.StartSingleLevel();
                }
                else if (UnitySingletonPersistent<UIManager>.Instance.playLevelFrom == "MainMenu_TeamModeButton")
                {
                    UnitySingletonPersistent<UIManager>.Instance.StartTeamLevel();
                }
                else if (UnitySingletonPersistent<UIManager>.Instance.playLevelFrom == "MainMenu_MiniGameButton")
                {
                    UnitySingletonPersistent<UIManager>.Instance.StartMiniLevel();
                }
                else
                {
                    // other mode
                }
            }          
        }
        else if (UnitySingletonPersistent<UIManager>.Instance.enterNameDialogFrom == "CreatePlayer")
        {
            string playerName = UnitySingletonPersistent<UIManager>.Instance.enterName_Input.text.Trim();

            if (UnitySingletonPersistent<ConfigManager>.Instance.userList.Contains(playerName))
            {
                UnitySingletonPersistent<PlayerManager>.Instance.ChangePlayerTo(playerName);
            }
            else
            {
                UnitySingletonPersistent<PlayerManager>.Instance.CreateNewPlayer(playerName);
            }
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCreatePlayer);
        }
    }
    public void PlayLevelToolBarButtonMenu()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<UIManager>.Instance.PopMenu();
    }
    public void PopMenuButtonContinue()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
    }
    public void PopMenuButtonOption()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<UIManager>.Instance.optionDialogFrom = "PopMenu";
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateOption);
    }
    public void PopMenuButtonHelp()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<UIManager>.Instance.helpDialogFrom = "PopMenu";
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateHelp);
    }
    public void PopMenuButtonMainMenu()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        // With "PopMenu" as the origin, Yes abandons the level and No returns to the pop menu.
        UnitySingletonPersistent<UIManager>.Instance.confirmDialogFrom = "PopMenu";
        UnitySingletonPersistent<UIManager>.Instance.SetConfirmText(UnitySingletonPersistent<LanguageManager>.Instance.baseLanguageDict["Confirm-Message4"]);
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateConfirm);
    }
    public void OptionButtonOk()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        // Any other origin leaves the options dialog open.
        if (UnitySingletonPersistent<UIManager>.Instance.optionDialogFrom == "MainMenu")
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
        else if (UnitySingletonPersistent<UIManager>.Instance.optionDialogFrom == "PopMenu")
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePopMenu);
        }
    }
    public void OptionButtonHelp()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<UIManager>.Instance.helpDialogFrom = "Option";
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateHelp);
    }
    public void HelpButtonClose()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        // Only the "Option" and "PopMenu" origins have a return path; any other value leaves the
        // help dialog open.
        if (UnitySingletonPersistent<UIManager>.Instance.helpDialogFrom == "Option")
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateOption);
        }
        else if (UnitySingletonPersistent<UIManager>.Instance.helpDialogFrom == "PopMenu")
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePopMenu);
        }
    }
    /// <summary>
    /// This assumes the help state is current. Otherwise the cast yields null and the call throws.
    /// No click sound is played.
    /// </summary>
    public void HelpButtonPrev()
    {
        (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentState as GameStateHelp).PrevPage();
    }
    public void HelpButtonNext()
    {
        (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentState as GameStateHelp).NextPage();
    }


    /// <summary>
    /// Each confirmDialogFrom value has its own outcome; any unlisted value does nothing.
    /// </summary>
    public void ConfirmButtonYes()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        if (UnitySingletonPersistent<UIManager>.Instance.confirmDialogFrom == "MainMenu")
        {
            // Application.Quit has no effect in the editor.
            Application.Quit();
        }
        else if (UnitySingletonPersistent<UIManager>.Instance.confirmDialogFrom == "PopMenu")
        {
            // Leaving a level through the pop menu is reported as a "levelOver" event with
            // isSuccess set to "Cancel", together with the level, the remaining time and the
            // coins.
            string evtName = "levelOver";

            var evtParam = new Dictionary<string, object>();
            evtParam.Add("levelID", UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID);
            evtParam.Add("leftTime", UnitySingletonPersistent<PlayerManager>.Instance.currentLeftTime);
            evtParam.Add("isSuccess", "Cancel");
            evtParam.Add("coins", UnitySingletonPersistent<PlayerManager>.Instance.totalCoins);
            Analytics.CustomEvent(evtName, evtParam);

            if (UnitySingletonPersistent<AnalyticsManager>.Instance.selfAnalytics == true)
            {
            }

            // The checker is cleared and the level window and toolbar are hidden before returning,
            // so nothing from the abandoned level remains on screen.
            UnitySingletonPersistent<GameManager>.Instance.ClearSnakeCandyChecker();

            UnitySingletonPersistent<UIManager>.Instance.dialogPlayLevelToolBar.SetActive(false);
            UnitySingletonPersistent<UIManager>.Instance.windowPlayLevel.SetActive(false);

            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
        else if (UnitySingletonPersistent<UIManager>.Instance.confirmDialogFrom == "MainMenu-ReplayAdventureMode")
        {
            // The adventure restarts from level 1, and level 1 is written into singleLevelID and
            // saved before the level opens.
            UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID = 1;
            UnitySingletonPersistent<PlayerManager>.Instance.singleLevelID = UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID;
            UnitySingletonPersistent<PlayerManager>.Instance.SavePlayerData();
            UnitySingletonPersistent<PlayerManager>.Instance.isAdventureFinished = false;
            // ChangeState must come before OpenLevel. CurrentState is cast to GameStatePlayLevel,
            // and the "as" cast is null until the switch has happened.
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel); 
            (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
        else if (UnitySingletonPersistent<UIManager>.Instance.confirmDialogFrom == "MainMenu-ReplayTeamMode")
        {
            // Team replay restarts at level 41. Only teamLevelID is updated here.
            UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID = 41;
            UnitySingletonPersistent<PlayerManager>.Instance.teamLevelID = UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID;
            UnitySingletonPersistent<PlayerManager>.Instance.SavePlayerData();
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel); 
            (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
    }
    /// <summary>
    /// Every origin except "PopMenu" returns to the main menu; "PopMenu" returns to the pop menu.
    /// </summary>
    public void ConfirmButtonNo()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        if (UnitySingletonPersistent<UIManager>.Instance.confirmDialogFrom == "MainMenu")
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
        else if (UnitySingletonPersistent<UIManager>.Instance.confirmDialogFrom == "PopMenu")
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePopMenu);
        }
        else if (UnitySingletonPersistent<UIManager>.Instance.confirmDialogFrom == "MainMenu-ReplayAdventureMode")
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
        else if (UnitySingletonPersistent<UIManager>.Instance.confirmDialogFrom == "MainMenu-ReplayTeamMode")
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
        }
    }
    public void CreditsButtonOk()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<UIManager>.Instance.uiBackground.SetActive(false);
        UnitySingletonPersistent<UIManager>.Instance.dialogCredits.SetActive(false);

        // The first branch moves to level 61, records it in singleLevelID and opens it. Otherwise
        // the level id is set to 0, saved, and play returns to the main menu.
        if (UnitySingletonPersistent<PlayerManager>.Instance.challengeModeUnlock == false)
        {
            UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID = 61;
            UnitySingletonPersistent<PlayerManager>.Instance.singleLevelID = UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID;
            UnitySingletonPersistent<PlayerManager>.Instance.SavePlayerData();
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel); 
            (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
        else
        {
            UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID = 0;
            UnitySingletonPersistent<PlayerManager>.Instance.singleLevelID = UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID;
            UnitySingletonPersistent<PlayerManager>.Instance.SavePlayerData();
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu); 
        }
    }

    /// <summary>
    /// The checker is cleared before the level is reopened, and the state switch comes before the
    /// cast to GameStatePlayLevel.
    /// </summary>
    public void RetryButtonRetry()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<GameManager>.Instance.ClearSnakeCandyChecker();
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
        (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        
    }
    public void ScoreButtonMainMenu()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<GameManager>.Instance.ClearSnakeCandyChecker();
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }
    public void ScoreButtonNext()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<GameManager>.Instance.ClearSnakeCandyChecker();

        // Levels 41, 61 and 62 have special endings. Every other level continues straight into the
        // next one through GameStatePlayLevel.
        if (UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID == 41)
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCredits);
        }
        else if (UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID == 62)
        {
            // Level 62 shows its end message only when singleLevelID is also 62. Otherwise play
            // returns to the main menu.
            if (UnitySingletonPersistent<PlayerManager>.Instance.singleLevelID == 62)
            {
                UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateEggLevelEndMessage);
            }
            else
            {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu); 
            }
        }
        else if (UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID == 61)
        {
            // Level 61 changes state only when teamLevelID is also 61. Otherwise no state change
            // happens and the score screen stays.
            if (UnitySingletonPersistent<PlayerManager>.Instance.teamLevelID == 61)
            {
                UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateTeamModeEndMessage);
            }
        }
        else
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel); 
            (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
        
    }
    public void NewFeatureButtonMainMenu()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<GameManager>.Instance.ClearSnakeCandyChecker();
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }
    public void NewFeatureButtonNext()
    {
        // Only Adventure mode moves on from this screen. In any other mode the click does nothing
        // and plays no sound.
        if (UnitySingletonPersistent<PlayerManager>.Instance.gameMode != GameMode.Adventure)
            return;

        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<GameManager>.Instance.ClearSnakeCandyChecker();
        // Level 22 leads to the credits instead of the next level.
        if (UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID == 22)
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCredits);
        }
        else
        {
            UnitySingletonPersistent<PlayerManager>.Instance.gameMode = GameMode.Adventure;
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel); 
            (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
    }
    public void TimeTrialButtonClose()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<GameManager>.Instance.ClearSnakeCandyChecker();
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }

    public void ChallengeButtonClose()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<GameManager>.Instance.ClearSnakeCandyChecker();
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }

    /// <summary>
    /// Closing a mode's ranking returns to that mode's screen, not to the main menu.
    /// </summary>
    public void TimeTrialRankButtonClose()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<GameManager>.Instance.ClearSnakeCandyChecker();
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateTimeTrial);
    }

    public void ChallengeRankButtonClose()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<GameManager>.Instance.ClearSnakeCandyChecker();
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateChallenge);
    }

    public void RankingButtonClose()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        UnitySingletonPersistent<GameManager>.Instance.ClearSnakeCandyChecker();
        UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
    }
    /// <summary>
    /// Mode rankings share page1 and differ only in the data key. The personal view uses page2.
    /// </summary>
    public void RankingButtonAdventure()
    {
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_ShowPage("page1");
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_SetData("adventure");
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_Select(this.gameObject.name);
    }
    public void RankingButtonTimeTrial()
    {
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_ShowPage("page1");
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_SetData("timetrial");
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_Select(this.gameObject.name);
    }
    public void RankingButtonChallenge()
    {
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_ShowPage("page1");
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_SetData("challenge");
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_Select(this.gameObject.name);
    }
    public void RankingButtonPersonal()
    {
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_ShowPage("page2");
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_SetPersonalData();
        UnitySingletonPersistent<UIManager>.Instance.DialogRanking_Select("Ranking_BtnPersonal");
    }


    public void LevelMessageButtonOk()
    {
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIButtonBubbleClick();
        // During play the message is an overlay. It is closed, the game is unpaused and the
        // toolbar comes back, all without a state change.
        if (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel)
        {
            UnitySingletonPersistent<UIManager>.Instance.uiBlack.SetActive(false);
            UnitySingletonPersistent<UIManager>.Instance.dialogLevelMessage.SetActive(false);
            UnitySingletonPersistent<LevelManager>.Instance.isPaused = false;
            UnitySingletonPersistent<UIManager>.Instance.dialogPlayLevelToolBar.SetActive(true);
        }
        else if (UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateMessage)
        {
            // Every messageDialogFrom value, including unknown ones, returns to the main menu.
            if (UnitySingletonPersistent<UIManager>.Instance.messageDialogFrom == "MainMenu")
            {
                UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
            }
            else if (UnitySingletonPersistent<UIManager>.Instance.messageDialogFrom == "DemoVersion")
            {
                UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
            }
            else
            {
                UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateMainMenu);
            }
        }
    }
}
