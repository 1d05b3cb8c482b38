/*
 * Runs one playable level as a state of the game's state machine. OnEnter swaps the main menu for
 * the play window and toolbar, and OnExit disables the toolbar again. Each Update runs input,
 * candy spawning, player revival, auto creation and the Challenge-mode bonus only while the level
 * is unpaused, but always runs level preparation, the goal message, its pop animation, the status
 * bar and the demo sequence. A level is built only after OpenLevel sets a flag that the next
 * PrepareLevel consumes, so callers change state first and then call OpenLevel on the new current
 * state. Every timer is a TimedTask2 polled once per frame with AddTime, IsTimeUp and Reset, and
 * each behaviour here is a chain of such timers.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class GameStatePlayLevel : FSMGameState
{
    /// <summary>
    /// Drives the market-video demo: DemoModeGo compares its elapsed time against the 7 and 14
    /// second marks and leaves demo mode when IsTimeUp reports true; SetDemoTimer sets whether it
    /// runs and its duration.
    /// </summary>
    public TimedTask2 demoModeTimer = new TimedTask2(false, 5.0f);
    /// <summary>
    /// Short wait after a level is built before ShowLevelMessage runs; PrepareLevel activates it
    /// outside market video mode.
    /// </summary>
    public TimedTask2 messageDelayTimer = new TimedTask2(false, 0.2f);
    /// <summary>
    /// Tick interval of the goal dialog's pop animation; MessageBoxPop also uses this duration to
    /// size each scale step, so changing it changes both the tick rate and the step size.
    /// </summary>
    public TimedTask2 messageAnimationTimer = new TimedTask2(false, 0.02f);
    /// <summary>
    /// Once active, RelivePlayerSnake waits this long and then calls GameManager.RelivePlayer a
    /// single time.
    /// </summary>
    public TimedTask2 relivePlayerTimer = new TimedTask2(false, 1.5f);

    /// <summary>
    /// GenerateCandy overwrites these three durations every frame from the level's candy data, so
    /// the 10 second value only applies until the first call.
    /// </summary>
    public TimedTask2 smallCandyTimer = new TimedTask2(false, 10.0f);
    public TimedTask2 mediumCandyTimer = new TimedTask2(false, 10.0f);
    public TimedTask2 largeCandyTimer = new TimedTask2(false, 10.0f);
    
    public string levelPath = "./Config";
    
    /// <summary>
    /// One-shot request flag set by OpenLevel and cleared by PrepareLevel after the level is built.
    /// </summary>
    public bool isOpenLevel = false;

    /// <summary>
    /// Challenge-mode bonus clock: every 5 seconds of unpaused play it raises the CandyPoints goal
    /// by challengeAddCandyPointsValue.
    /// </summary>
    private TimedTask2 challengeAddCandyPointsTimer = new TimedTask2(false, 5.0f);
    /// <summary>
    /// Computed per level in PrepareLevel and capped at 200.
    /// </summary>
    private int challengeAddCandyPointsValue = 0;
    
    public GameStatePlayLevel()
    {
        // Tags this state with its type so the state system can match it in ChangeState calls.
        stateType = GAMESTATETYPE.GameStatePlayLevel;
    }   

    public void OpenLevel()
    {
        // Only sets the flag; the actual build waits for the next Update, so calling this twice
        // before that frame still builds the level once.
        isOpenLevel = true;
    }

    public void SetDemoTimer(bool _isActive, float _duration = 5.0f)
    {
        // Duration defaults to 5 seconds when the caller gives none.
        demoModeTimer.SetActive(_isActive);
        demoModeTimer.SetDuration(_duration);
    }
    
    // Public methods go here
    public override void OnEnter() 
    {
        // Play starts by hiding the main menu and its background.
        UIManager.Instance.dialogMainMenu.SetActive(false);
        UIManager.Instance.dialogMainMenuBackground.SetActive(false);

        // The bonus timer is switched off first and turned on only in Challenge mode, so other
        // modes never receive the periodic bonus.
        challengeAddCandyPointsTimer.SetActive(false);
        if(PlayerManager.Instance.gameMode == GameMode.Challenge)
        {
            challengeAddCandyPointsTimer.SetActive(true);
        }

        // Unpausing here lets Update run the gameplay steps from the first frame.
        LevelManager.Instance.isPaused = false;
        UIManager.Instance.windowPlayLevel.SetActive(true);

        // In market video mode the toolbar stays hidden.
        if(ConfigManager.Instance.isMarketVideoMode)
        {
            UIManager.Instance.dialogPlayLevelToolBar.SetActive(false);
        }
        else
        {
            UIManager.Instance.dialogPlayLevelToolBar.SetActive(true);
        }

        // Re-enables ButtonHover and Button on each toolbar child that has a ButtonHover, undoing
        // OnExit; children without ButtonHover are left alone, and those with one are expected to
        // carry a Button as well.
        foreach(Transform child in UIManager.Instance.dialogPlayLevelToolBar.transform)
        {
            if(child.GetComponent<ButtonHover>() != null)
            {
                child.GetComponent<ButtonHover>().enabled = true;
                child.GetComponent<Button>().enabled = true;
            }
        }

        // All goal icons start hidden; nothing in this class turns them back on.
        UIManager.Instance.toolBarClock.SetActive(false);
        UIManager.Instance.toolBarPoints.SetActive(false);
        UIManager.Instance.toolBarLength.SetActive(false);
        UIManager.Instance.toolBarCoin.SetActive(false);
        UIManager.Instance.toolBarKilled.SetActive(false);
        UIManager.Instance.toolBarChest.SetActive(false);
        UIManager.Instance.toolBarRank.SetActive(false);
        UIManager.Instance.toolBarDiamond.SetActive(false);
        UIManager.Instance.toolBarBoss.SetActive(false);
    }

    // Override the OnExit method to add exit behavior for this state
    public override void OnExit() 
    {
        // Stops the Challenge bonus when leaving the state.
        challengeAddCandyPointsTimer.SetActive(false);

        // Hides the toolbar and disables its hover and button components so they do nothing
        // outside play.
        UIManager.Instance.dialogPlayLevelToolBar.SetActive(false);
        foreach(Transform child in UIManager.Instance.dialogPlayLevelToolBar.transform)
        {
            if(child.GetComponent<ButtonHover>() != null)
            {
                child.GetComponent<ButtonHover>().enabled = false;
                child.GetComponent<Button>().enabled = false;
            }
        }

        UIManager.Instance.levelHintBar.gameObject.SetActive(false);
    }

    // Override the Update method to add update behavior for this state
    public override void Update() 
    {
        // While paused, none of these timers receive AddTime, so candy spawning, revival and the
        // Challenge bonus freeze rather than run on in the background.
        if(!LevelManager.Instance.isPaused)
        {
            ProcessInput();

            GenerateCandy();

            RelivePlayerSnake();

            GameManager.Instance.AutoCreateReliveSnake();
            GameManager.Instance.AutoCreateRelivePowerUp();

            if(PlayerManager.Instance.gameMode == GameMode.Challenge)
            {
                ChallengeAddCandyPoints();
            }            
        }

        // These run even while paused, which they must: ShowLevelMessage pauses the level, and the
        // dialog's pop animation and the demo sequence still have to advance.
        PrepareLevel();
        ShowMessageInDelay();
        MessageAnimation();

        // Status bar is refreshed every frame, paused or not.
        UIManager.Instance.RefreshStatusBar();

        DemoModeGo();
    }

    public void ProcessInput()
    {
        // Escape or a right-click release opens the pop menu, except in market video mode.
        if(Input.GetKeyUp(KeyCode.Escape) || Input.GetMouseButtonUp(1))
        {
            if(!ConfigManager.Instance.isMarketVideoMode)
            {
                UIManager.Instance.PopMenu();
            }
        }

        // Debug keys in god mode; the else-if chain lets only the first matching key act in a
        // frame.
        if(ConfigManager.Instance.GetGodMode())
        {
            if(Input.GetKeyUp(KeyCode.R))
            {
                // R reloads the current level: change to this same state type, then request the
                // build on whatever state is now current; the cast assumes that state is a
                // GameStatePlayLevel.
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);

                ((GameStatePlayLevel) StateManager.Instance.GetGameStateSystem().CurrentState).OpenLevel();
            }
            else if(Input.GetKeyUp(KeyCode.UpArrow))
            {
                // Up arrow goes back a level; only zero is caught, so level 1 becomes 0 and is set
                // back to 1.
                PlayerManager.Instance.currentLevelID--;
                if(PlayerManager.Instance.currentLevelID == 0)
                {
                    PlayerManager.Instance.currentLevelID = 1;
                }

                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);

                ((GameStatePlayLevel) StateManager.Instance.GetGameStateSystem().CurrentState).OpenLevel();
            }
            else if(Input.GetKeyUp(KeyCode.DownArrow))
            {
                // Down arrow advances a level, held at 61 at most.
                PlayerManager.Instance.currentLevelID++;

                if(PlayerManager.Instance.currentLevelID > 61)
                {
                    PlayerManager.Instance.currentLevelID = 61;
                }

                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);

                ((GameStatePlayLevel) StateManager.Instance.GetGameStateSystem().CurrentState).OpenLevel();
            }
            else if(Input.GetKeyUp(KeyCode.RightArrow))
            {
                // Right and left arrows jump straight to the success or retry cut scene.
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCutSceneSuccess);
            }
            else if(Input.GetKeyUp(KeyCode.LeftArrow))
            {
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCutSceneRetry);
            }
            else if(Input.GetKeyUp(KeyCode.Space))
            {
                // Space toggles the toolbar on or off.
                if(UIManager.Instance.dialogPlayLevelToolBar.activeSelf)
                {
                    UIManager.Instance.dialogPlayLevelToolBar.SetActive(false);                    
                }
                else
                {
                    UIManager.Instance.dialogPlayLevelToolBar.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Re-reads the candy settings every frame: a frequency of -1 switches that size off, and any
    /// other value becomes its timer's interval. Each active timer is then advanced, and when it
    /// runs out it resets and asks GameManager for candy of size 1, 2 or 3 with that size's count
    /// and lifetime. For example, with smallFrequency 3, a batch of smallNumber small candies
    /// appears every 3 seconds of unpaused play.
    /// </summary>
    public void GenerateCandy()
    {
        //--Small
        smallCandyTimer.SetActive(false);
        // Exact float comparison against the -1 sentinel; any other value, including 0, enables
        // the timer.
        if(LevelManager.Instance.candyData.smallFrequency != -1.0f)
        {
            smallCandyTimer.SetActive(true);
            smallCandyTimer.SetDuration(LevelManager.Instance.candyData.smallFrequency);            
        }        
       
        //--Medium
        mediumCandyTimer.SetActive(false);
        if(LevelManager.Instance.candyData.mediumFrequency != -1.0f)
        {
            mediumCandyTimer.SetActive(true);
            mediumCandyTimer.SetDuration(LevelManager.Instance.candyData.mediumFrequency);            
        } 

        //--Large
        largeCandyTimer.SetActive(false);;
        if(LevelManager.Instance.candyData.largeFrequency != -1.0f)
        {
            largeCandyTimer.SetActive(true);
            largeCandyTimer.SetDuration(LevelManager.Instance.candyData.largeFrequency);            
        }

        if(smallCandyTimer.GetActive())
        {
            smallCandyTimer.AddTime();

            if(smallCandyTimer.IsTimeUp())
            {
                smallCandyTimer.Reset();
                GameManager.Instance.GenerateCandy(1, LevelManager.Instance.candyData.smallNumber, LevelManager.Instance.candyData.smallDuration, Vector3.zero, false);
            }
        }

        if(mediumCandyTimer.GetActive())
        {
            mediumCandyTimer.AddTime();

            if(mediumCandyTimer.IsTimeUp())
            {
                mediumCandyTimer.Reset();
                GameManager.Instance.GenerateCandy(2, LevelManager.Instance.candyData.mediumNumber, LevelManager.Instance.candyData.mediumDuration, Vector3.zero, false);
            }
        }

        if(largeCandyTimer.GetActive())
        {
            largeCandyTimer.AddTime();

            if(largeCandyTimer.IsTimeUp())
            {
                largeCandyTimer.Reset();
                GameManager.Instance.GenerateCandy(3, LevelManager.Instance.candyData.largeNumber, LevelManager.Instance.candyData.largeDuration, Vector3.zero, false);
            }
        }
    }

    public void ShowMessageInDelay()
    {
        // One-shot: after firing, the timer is reset and switched off, so the message appears once
        // per activation by PrepareLevel.
        if(messageDelayTimer.GetActive())
        {
            messageDelayTimer.AddTime();
            
            if(messageDelayTimer.IsTimeUp())
            {
                messageDelayTimer.Reset();                                
                messageDelayTimer.SetActive(false);

                // The slide sound plays together with the dialog.
                ShowLevelMessage();
                SoundManager.Instance.PlayUIDialogSlide();
            }
        }
    }
    
    public void MessageAnimation()
    {
        // Each time the interval passes, MessageBoxPop grows the dialog one step; the timer keeps
        // repeating until MessageBoxPop switches it off at full size.
        if(messageAnimationTimer.GetActive())
        {
            messageAnimationTimer.AddTime();
            
            if(messageAnimationTimer.IsTimeUp())
            {
                messageAnimationTimer.Reset();              
                MessageBoxPop();
            }
        }
    }

    public void PrepareLevel()
    {
        // Runs its body only once per OpenLevel.
        if(isOpenLevel)
        {
            // Order matters: coroutines are cleared and player data reset before the level loads,
            // and InitPlayerData, the toolbar layout and the Challenge value all read data that
            // LoadLevel and CreateLevel have just set up.
            GameManager.Instance.ClearLevelCoroutine();

            if(ConfigManager.Instance.isMarketVideoMode)
            {
                // The black fade overlay is shown only in market video mode and hidden otherwise.
                UIManager.Instance.UIFadeBlack.gameObject.SetActive(true);
            }
            else
            {
                UIManager.Instance.UIFadeBlack.gameObject.SetActive(false);
            }

            PlayerManager.Instance.ResetPlayerData();

            //--Load & Init Level
            LevelManager.Instance.LoadLevel(PlayerManager.Instance.currentLevelID);
            LevelManager.Instance.CreateLevel();

            //--Player
            PlayerManager.Instance.InitPlayerData();
            AdjustToolBarIconPosition();

            UIManager.Instance.RefreshToolBarLevelText();

            if(PlayerManager.Instance.gameMode == GameMode.Challenge)
            {
                // The bonus is the level's CandyPoints goal times the rate of the current
                // challenge level, which is 1-based, hence the minus one. For example, a goal of
                // 150 at rate 0.5 gives 75 added every 5 seconds, and a goal of 1000 at rate 0.5
                // gives 500, which is capped to 200.
                challengeAddCandyPointsValue = Mathf.RoundToInt(LevelManager.Instance.successData.CandyPoints*GameLogic.levelChallengeRate[PlayerManager.Instance.currentChallengeLevelID-1]);
                if(challengeAddCandyPointsValue > 200)
                {
                    challengeAddCandyPointsValue = 200;
                }
            }

            // Puts the points text animation back on its Default state on layer 1 from the start,
            // since ChallengeAddCandyPoints may have switched it to PointsTextColorRed.
            UIManager.Instance.toolBarIconPoints_TextController.Play("Default", 1, 0.0f);

            //--Music
            SoundManager.Instance.TitleFadeOut(0.5f);
            SoundManager.Instance.CreditFadeOut(0.5f);

            if(LevelManager.Instance.sceneData.BackgroundID == 1)
            {
                SoundManager.Instance.Scene2FadeOut(0.5f);
                SoundManager.Instance.Scene3FadeOut(0.5f);
                SoundManager.Instance.Scene4FadeOut(0.5f);

                if(!SoundManager.Instance.musicScene1.isPlaying)
                {
                    SoundManager.Instance.Scene1FadeIn(1.5f);
                }
            }
            else if(LevelManager.Instance.sceneData.BackgroundID == 2)
            {
                SoundManager.Instance.Scene1FadeOut(0.5f);
                SoundManager.Instance.Scene3FadeOut(0.5f);
                SoundManager.Instance.Scene4FadeOut(0.5f);
                
                if(!SoundManager.Instance.musicScene2.isPlaying)
                {
                    SoundManager.Instance.Scene2FadeIn(1.5f);
                }
            }
            else if(LevelManager.Instance.sceneData.BackgroundID == 3)
            {
                SoundManager.Instance.Scene2FadeOut(0.5f);
                SoundManager.Instance.Scene1FadeOut(0.5f);
                SoundManager.Instance.Scene4FadeOut(0.5f);

                if(!SoundManager.Instance.musicScene3.isPlaying)
                {
                    SoundManager.Instance.Scene3FadeIn(1.5f);
                }
            }
            else if(LevelManager.Instance.sceneData.BackgroundID == 4)
            {
                SoundManager.Instance.Scene2FadeOut(0.5f);
                SoundManager.Instance.Scene3FadeOut(0.5f);
                SoundManager.Instance.Scene1FadeOut(0.5f);

                if(!SoundManager.Instance.musicScene4.isPlaying)
                {
                    SoundManager.Instance.Scene4FadeIn(1.5f);
                }
            }
            else
            {
                // Any BackgroundID other than 1 to 4 falls back to the scene 1 music.
                SoundManager.Instance.Scene2FadeOut(0.5f);
                SoundManager.Instance.Scene3FadeOut(0.5f);
                SoundManager.Instance.Scene4FadeOut(0.5f);
                if(!SoundManager.Instance.musicScene1.isPlaying)
                {
                    SoundManager.Instance.Scene1FadeIn(1.5f);
                }
            }
            
            // Cleared before the message or AI setup, so the next frame does not rebuild the
            // level.
            isOpenLevel = false;

            if(!ConfigManager.Instance.isMarketVideoMode)
            {
                // Normal play starts the short delay that leads to the goal dialog.
                messageDelayTimer.SetActive(true);
            }
            else
            {
                //--AI Auto
                AIControl ai = PlayerManager.Instance.playerSnake.GetComponent<AIControl>();
                if(ai == null)
                {
                    ai = PlayerManager.Instance.playerSnake.gameObject.AddComponent<AIControl>();
                }
                ai.Enable();
                ai.SetAIType(206);
            }
        }
    }

    public void DemoModeGo()
    {
        // Acts only in market video mode while the demo timer is active.
        if(ConfigManager.Instance.isMarketVideoMode)
        {
            if(demoModeTimer.GetActive())
            {
                demoModeTimer.AddTime();

                // Level 101 switches to 102 once 7 seconds have passed, by reloading this state
                // and requesting the build.
                if(PlayerManager.Instance.currentLevelID == 101)
                {
                    if(demoModeTimer.GetTime() >= 7.0f)
                    {
                        PlayerManager.Instance.currentLevelID = 102;
                        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);

                        ((GameStatePlayLevel)StateManager.Instance.GetGameStateSystem().CurrentState).OpenLevel();
                    }
                }

                // A separate if rather than else-if, so it is also checked right after a 101 to
                // 102 switch; at level 102 and 14 seconds or more, it moves to 103 and starts the
                // demo fade-out.
                if(PlayerManager.Instance.currentLevelID == 102)
                {
                    if(demoModeTimer.GetTime() >= 14.0f)
                    {
                        PlayerManager.Instance.currentLevelID = 103;                
                        GameManager.Instance.DemoModeFadeOut();
                    }
                }

                // When the timer's full duration is reached, it is switched off and demo mode
                // ends, whatever level is showing.
                if(demoModeTimer.IsTimeUp())
                {
                    demoModeTimer.Reset();

                    demoModeTimer.SetActive(false);

                    ExitDemoMode();
                }
            }
        }
    }

    public void ShowLevelMessage()
    {
        // Pauses gameplay while the dialog is up; Update's unpaused steps stop until something
        // clears isPaused.
        LevelManager.Instance.isPaused = true;

        UIManager.Instance.uiBlack.SetActive(true);
        UIManager.Instance.dialogLevelMessage.SetActive(true);

        // Every avatar is hidden first, then only the one named by the scene data is shown; any
        // other avatar value leaves them all hidden.
        UIManager.Instance.AvatarSnake.gameObject.SetActive(false);

        UIManager.Instance.AvatarLength.gameObject.SetActive(false);

        UIManager.Instance.AvatarMagnet.gameObject.SetActive(false);
        UIManager.Instance.AvatarTimer.gameObject.SetActive(false);
        UIManager.Instance.AvatarEmiter.gameObject.SetActive(false);
        UIManager.Instance.AvatarEgg.gameObject.SetActive(false);
        UIManager.Instance.AvatarLollipop.gameObject.SetActive(false);

        UIManager.Instance.AvatarBoss.gameObject.SetActive(false);

        if(LevelManager.Instance.sceneData.Avatar == AVATARENUM.Snake)
        {
            UIManager.Instance.AvatarSnake.gameObject.SetActive(true);
        }
        else if(LevelManager.Instance.sceneData.Avatar == AVATARENUM.Length)
        {
            UIManager.Instance.AvatarLength.gameObject.SetActive(true);
        }
        else if(LevelManager.Instance.sceneData.Avatar == AVATARENUM.Magnet)
        {
            UIManager.Instance.AvatarMagnet.gameObject.SetActive(true);
        }
        else if(LevelManager.Instance.sceneData.Avatar == AVATARENUM.Timer)
        {
            UIManager.Instance.AvatarTimer.gameObject.SetActive(true);
        }
        else if(LevelManager.Instance.sceneData.Avatar == AVATARENUM.Emiter)
        {
            UIManager.Instance.AvatarEmiter.gameObject.SetActive(true);
        }
        else if(LevelManager.Instance.sceneData.Avatar == AVATARENUM.Egg)
        {
            UIManager.Instance.AvatarEgg.gameObject.SetActive(true);
        }
        else if(LevelManager.Instance.sceneData.Avatar == AVATARENUM.Lollipop)
        {
            UIManager.Instance.AvatarLollipop.gameObject.SetActive(true);
        }
        else if(LevelManager.Instance.sceneData.Avatar == AVATARENUM.Boss)
        {
            UIManager.Instance.AvatarBoss.gameObject.SetActive(true);
        }
        
        // The dialog starts at 1% scale so MessageBoxPop can grow it into view.
        UIManager.Instance.dialogLevelMessage.transform.localScale = new Vector3(0.01f, 0.01f, 1.0f);
        
        // Required text keys are read with the indexer, which throws KeyNotFoundException if a key
        // is missing; only the per-level hint is checked with ContainsKey and treated as optional.
        UIManager.Instance.LevelMessage_TitleText.text = LanguageManager.Instance.baseLanguageDict["LevelMessage-TitleText"];

        string messageText = string.Empty;

        // For level 12 the key is "LevelMessage-Level12Hint"; when present, the hint is followed
        // by a blank line before the goals.
        if(LanguageManager.Instance.baseLanguageDict.ContainsKey("LevelMessage-Level" + PlayerManager.Instance.currentLevelID.ToString() + "Hint"))
        {
            messageText += LanguageManager.Instance.baseLanguageDict["LevelMessage-Level" + PlayerManager.Instance.currentLevelID.ToString() + "Hint"] + System.Environment.NewLine + System.Environment.NewLine;
        }

        messageText += LanguageManager.Instance.baseLanguageDict["LevelMessage-YourGoals"] + System.Environment.NewLine;

        //--Goal
        if(LevelManager.Instance.successData.Time != -1.0f)
        {
            // Convert.ToInt32 rounds to the nearest whole number with ties to even, so 150 seconds
            // gives 2.5 and then 2 minutes, while 210 seconds gives 3.5 and then 4.
            string minutes = System.Convert.ToInt32(LevelManager.Instance.successData.Time/60.0f).ToString();
            messageText += "<sprite index=0> " + LanguageManager.Instance.baseLanguageDict["LevelMessage-Goals0"].Replace("{{Minutes}}", minutes) + System.Environment.NewLine;
        }
        if(LevelManager.Instance.successData.CandyPoints != 0)
        {
            string candyPoints = LevelManager.Instance.successData.CandyPoints.ToString();
            // The CandyPoints line uses a different text for each mode; any other mode gets no
            // candy line.
            if(PlayerManager.Instance.gameMode == GameMode.Adventure)
            {
                messageText += "<sprite index=8> " + LanguageManager.Instance.baseLanguageDict["LevelMessage-Goals8"].Replace("{{CandyPoints}}", candyPoints) + System.Environment.NewLine;
            }
            else if(PlayerManager.Instance.gameMode == GameMode.TimeTrial)
            {
                messageText += "<sprite index=8> " + LanguageManager.Instance.baseLanguageDict["LevelMessage-Goals8-TimeTrial"].Replace("{{CandyPoints}}", candyPoints) + System.Environment.NewLine;
            }
            else if(PlayerManager.Instance.gameMode == GameMode.Challenge)
            {
                messageText += "<sprite index=8> " + LanguageManager.Instance.baseLanguageDict["LevelMessage-Goals8-Challenge"].Replace("{{CandyPoints}}", candyPoints) + System.Environment.NewLine;
            }
            
        }
        if(LevelManager.Instance.successData.PlayerLength != -1.0f)
        {
            string PlayerLength = LevelManager.Instance.successData.PlayerLength.ToString();
            messageText += "<sprite index=1> " + LanguageManager.Instance.baseLanguageDict["LevelMessage-Goals1"].Replace("{{Length}}", PlayerLength) + System.Environment.NewLine;
        }
        // These Dict keys must exist in successData or the lookup throws.
        if(LevelManager.Instance.successData.Dict["levelPowerUpCoin"] != -1.0f)
        {
            string levelPowerUpCoin = LevelManager.Instance.successData.Dict["levelPowerUpCoin"].ToString();
            messageText += "<sprite index=2> " + LanguageManager.Instance.baseLanguageDict["LevelMessage-Goals2"].Replace("{{Coins}}", levelPowerUpCoin) + System.Environment.NewLine;
        }
        if(LevelManager.Instance.successData.Dict["levelKilled"] != -1.0f)
        {
            string levelKilled = LevelManager.Instance.successData.Dict["levelKilled"].ToString();
            messageText += "<sprite index=3> " + LanguageManager.Instance.baseLanguageDict["LevelMessage-Goals3"].Replace("{{Enemies}}", levelKilled) +  System.Environment.NewLine;
        }
        if(LevelManager.Instance.successData.Dict["levelPowerUpChest"] != -1.0f)
        {
            string levelPowerUpChest = LevelManager.Instance.successData.Dict["levelPowerUpChest"].ToString(); 
            messageText += "<sprite index=4> " + LanguageManager.Instance.baseLanguageDict["LevelMessage-Goals4"].Replace("{{Chests}}", levelPowerUpChest) + System.Environment.NewLine;
        }
        if(LevelManager.Instance.successData.Dict["levelPlayerTopNumber"] != -1.0f)
        {
            string levelPlayerTopNumber = LevelManager.Instance.successData.Dict["levelPlayerTopNumber"].ToString();
            messageText += "<sprite index=5> " + LanguageManager.Instance.baseLanguageDict["LevelMessage-Goals5"].Replace("{{Rank}}", levelPlayerTopNumber) + System.Environment.NewLine;
        }
        if(LevelManager.Instance.successData.Dict["levelPowerUpDiamond"] != -1.0f)
        {
            string levelPowerUpDiamond = LevelManager.Instance.successData.Dict["levelPowerUpDiamond"].ToString();
            messageText += "<sprite index=6> " + LanguageManager.Instance.baseLanguageDict["LevelMessage-Goals6"].Replace("{{Diamonds}}", levelPowerUpDiamond) + System.Environment.NewLine;
        }
        if(LevelManager.Instance.successData.Dict["levelKilledBoss"] != -1.0f)
        {
            string levelKilledBoss = LevelManager.Instance.successData.Dict["levelKilledBoss"].ToString();
            messageText += "<sprite index=7> " + LanguageManager.Instance.baseLanguageDict["LevelMessage-Goals7"].Replace("{{Bosses}}", levelKilledBoss) + System.Environment.NewLine;
        }
        
        UIManager.Instance.LevelMessage_MessageText.text = messageText;

        RectTransform dialogLevelMessageRectTransform = UIManager.Instance.dialogLevelMessage.GetComponent<RectTransform>();
        // The middle background is found by its child name "BackgroundMiddle"; renaming it in the
        // scene breaks this lookup.
        RectTransform dialogGoalMiddleRectTransform = UIManager.Instance.dialogLevelMessage.transform.Find("BackgroundMiddle").GetComponent<RectTransform>();

        // Forces layout now so renderedHeight reflects the text just assigned in this same frame.
        UIManager.Instance.LevelMessage_MessageText.ForceMeshUpdate();
        float messageHeight = UIManager.Instance.LevelMessage_MessageText.renderedHeight;
        // Height is floored at 100 so a short goal list still gets a full-sized dialog.
        if(messageHeight < 100.0f)
        {
            messageHeight = 100.0f;
        }
        // With a rendered height of 160, the dialog becomes 491 tall, the middle panel is centred
        // at y -211 and is 169 tall, and the text box is 160 tall; at the 100 minimum these become
        // 431, -181 and 109.
        dialogLevelMessageRectTransform.sizeDelta = new Vector2(dialogLevelMessageRectTransform.sizeDelta.x, 331.0f+messageHeight);
        dialogGoalMiddleRectTransform.anchoredPosition = new Vector3(0.0f, -131.0f-messageHeight/2.0f, 0.0f);
        dialogGoalMiddleRectTransform.sizeDelta = new Vector2(dialogGoalMiddleRectTransform.sizeDelta.x, messageHeight+9.0f);
        
        UIManager.Instance.LevelMessage_MessageText.rectTransform.sizeDelta = new Vector2(UIManager.Instance.LevelMessage_MessageText.rectTransform.sizeDelta.x, messageHeight);
                
        // Starts the pop animation that MessageAnimation drives.
        messageAnimationTimer.SetActive(true);
    }

    public void MessageBoxPop()
    {
        float animationSpeedMultiplyNumber = 5.0f;
        // Step is 5 × 0.02 = 0.1 per tick, so from 0.01 the scale passes 0.11, 0.21 and so on,
        // exceeds 1 at 1.01 after 10 ticks, and is then clamped to 1.
        float scaleStep = animationSpeedMultiplyNumber*messageAnimationTimer.GetDuration();
        UIManager.Instance.dialogLevelMessage.transform.localScale = new Vector3(UIManager.Instance.dialogLevelMessage.transform.localScale.x+scaleStep, UIManager.Instance.dialogLevelMessage.transform.localScale.y+scaleStep, 1.0f);
        if(UIManager.Instance.dialogLevelMessage.transform.localScale.x > 1.0f)
        {
            UIManager.Instance.dialogLevelMessage.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // Stopping the timer ends the animation; the new-feature sound plays only once, on the
            // tick that reaches full size, and only when the scene is flagged NewFeature.
            messageAnimationTimer.SetActive(false);

            if(LevelManager.Instance.sceneData.NewFeature)
            {
                SoundManager.Instance.PlayUINewFeature();
            }
        }
    }
    
    public void AdjustToolBarIconPosition()
    {
        RectTransform tempRectTransform;

        float x = 0.0f;

        // With a time goal, the points icon sits at x 120 and the clock at x -120; without one,
        // points is centred at 0 and the clock is not moved. The y positions are kept in every
        // case.
        if(LevelManager.Instance.successData.Time != -1.0f)
        {
            x = 120.0f;
            tempRectTransform = UIManager.Instance.toolBarPoints.GetComponent<RectTransform>();
            tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);

            x = -120.0f;
            tempRectTransform = UIManager.Instance.toolBarClock.GetComponent<RectTransform>();
            tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);
        }
        else
        {
            x = 0.0f;
            tempRectTransform = UIManager.Instance.toolBarPoints.GetComponent<RectTransform>();
            tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);
        }
    }

    public void AdjustToolBarIconPosition_old()
    {
        RectTransform tempRectTransform;

        // Lays icons left to right in a fixed order, always placing points and clock and skipping
        // each other goal whose value is -1. The nth placed icon goes to x = (n-1)·153 + n·30,
        // giving 30, 213 and 396 for the first three.
        int iconCount = 0;
        float x = 0.0f;

        for(int i = 1; i <= 9; ++i)
        {            
            if(i == 1)
            {
                iconCount++;
                x = (iconCount-1)*153.0f+iconCount*30.0f;
                tempRectTransform = UIManager.Instance.toolBarPoints.GetComponent<RectTransform>();
                tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);
            }
            else if(i == 2)
            {
                iconCount++;
                x = (iconCount-1)*153.0f+iconCount*30.0f;
                tempRectTransform = UIManager.Instance.toolBarClock.GetComponent<RectTransform>();
                tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);
            }
            else if(i == 3)
            {
                if(LevelManager.Instance.successData.PlayerLength != -1.0f)
                {
                    iconCount++;
                    x = (iconCount-1)*153.0f+iconCount*30.0f;
                    tempRectTransform = UIManager.Instance.toolBarLength.GetComponent<RectTransform>();
                    tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);
                }
            }
            else if(i == 4)
            {
                if(LevelManager.Instance.successData.Dict["levelPowerUpCoin"] != -1)
                {
                    iconCount++;
                    x = (iconCount-1)*153.0f+iconCount*30.0f;
                    tempRectTransform = UIManager.Instance.toolBarCoin.GetComponent<RectTransform>();
                    tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);
                }
            }
            else if(i == 5)
            {
                if(LevelManager.Instance.successData.Dict["levelKilled"] != -1)
                {
                    iconCount++;
                    x = (iconCount-1)*153.0f+iconCount*30.0f;
                    tempRectTransform = UIManager.Instance.toolBarKilled.GetComponent<RectTransform>();
                    tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);
                }
            }
            else if(i == 6)
            {
                if(LevelManager.Instance.successData.Dict["levelPowerUpChest"] != -1)
                {
                    iconCount++;
                    x = (iconCount-1)*153.0f+iconCount*30.0f;
                    tempRectTransform = UIManager.Instance.toolBarChest.GetComponent<RectTransform>();
                    tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);
                }
            }
            else if(i == 7)
            {
                if(LevelManager.Instance.successData.Dict["levelPlayerTopNumber"] != -1)
                {
                    iconCount++;
                    x = (iconCount-1)*153.0f+iconCount*30.0f;
                    tempRectTransform = UIManager.Instance.toolBarRank.GetComponent<RectTransform>();
                    tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);
                }
            }
            else if(i == 8)
            {
                if(LevelManager.Instance.successData.Dict["levelPowerUpDiamond"] != -1)
                {
                    iconCount++;
                    x = (iconCount-1)*153.0f+iconCount*30.0f;
                    tempRectTransform = UIManager.Instance.toolBarDiamond.GetComponent<RectTransform>();
                    tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);
                }
            }
            else if(i == 9)
            {
                if(LevelManager.Instance.successData.Dict["levelKilledBoss"] != -1)
                {
                    iconCount++;
                    x = (iconCount-1)*153.0f+iconCount*30.0f;
                    tempRectTransform = UIManager.Instance.toolBarBoss.GetComponent<RectTransform>();
                    tempRectTransform.anchoredPosition = new Vector2(x, tempRectTransform.anchoredPosition.y);
                }
            }
        }
    }

    public void ExitDemoMode()
    {
        // Leaving demo mode turns the flag off, shows the cursor, restores the configured sound
        // volume, and clears and saves the market-video flag in the player data.
        ConfigManager.Instance.isMarketVideoMode = false; 
        Cursor.visible = true;
        SoundManager.Instance.SetSoundVolume(ConfigManager.Instance.soundVolume);
        PlayerManager.Instance.showMarketVideo = false;
        PlayerManager.Instance.SavePlayerData();
        // The level that starts next depends on which main menu button led here; any other
        // playLevelFrom value starts nothing.
        if(UIManager.Instance.playLevelFrom == "MainMenu_AdventureButton")
        {
            UIManager.Instance.StartSingleLevel();
        }
        else if(UIManager.Instance.playLevelFrom == "MainMenu_TeamModeButton")
        {
            UIManager.Instance.StartTeamLevel();
        }
        else if(UIManager.Instance.playLevelFrom == "MainMenu_MiniGameButton")
        {
            UIManager.Instance.StartMiniLevel();
        }
    }
    
    public void RelivePlayerSnake()
    {
        // One-shot: after the delay, the timer resets and switches off, and the player is revived
        // once.
        if(relivePlayerTimer.GetActive())
        {
            relivePlayerTimer.AddTime();

            if(relivePlayerTimer.IsTimeUp())
            {
                relivePlayerTimer.Reset();

                relivePlayerTimer.SetActive(false);

                GameManager.Instance.RelivePlayer();
            }
        }
    }

    public void ChallengeAddCandyPoints()
    {
        // Only called in Challenge mode while unpaused, so the goal rises only during active play;
        // for example, with a value of 75, 20 seconds of play raise the CandyPoints goal by 300.
        if(challengeAddCandyPointsTimer.GetActive())
        {
            challengeAddCandyPointsTimer.AddTime();

            if(challengeAddCandyPointsTimer.IsTimeUp())
            {
                challengeAddCandyPointsTimer.Reset();

                LevelManager.Instance.successData.CandyPoints += challengeAddCandyPointsValue;

                // Plays the red points animation to show the raised goal; PrepareLevel sets it
                // back to Default on the next build.
                UIManager.Instance.toolBarIconPoints_TextController.Play("PointsTextColorRed", 1, 0.0f);
            }
        }
    }
}
