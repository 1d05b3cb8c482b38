/*
 * Runs four states of the game's state machine, each an FSMGameState whose OnEnter, Update and
 * OnExit show and hide UIManager dialogs. The score state caches the score dialog's Text
 * components once in its constructor. On each entry it grows the dialog from a tiny scale, waits
 * on a congratulation timer, counts the level's coins up frame by frame, and then reveals the
 * total. The video state switches into the play-level state for a demo run, the team-mode end
 * state pops up a localized message box, and the time-trial state pauses the level and colors
 * three stars per level from the player's best rank. Timing in the score and message states comes
 * from TimedTask2 objects advanced from Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;


/// <summary>
/// Update runs the score state as a chain: popup timer, then congratulation timer, then coin
/// counting. Each stage is switched on only when the previous one finishes, so changing where a
/// stage is activated breaks the sequence.
/// </summary>
public class GameStateScore : FSMGameState
{
    #region Variable

    /// <summary>
    /// Everything is looked up by child name under UIManager.Instance.dialogScore, so that dialog
    /// must exist when this state is constructed. A renamed or missing child makes Find return null
    /// and the following GetComponent call throw. ChangeFont runs only here, so fonts follow the
    /// language set at construction, while texts are re-localized on every OnEnter.
    /// </summary>
    public GameStateScore()
    {
        stateType = GAMESTATETYPE.GameStateScore;

        // Get unit parent
        Transform unitParent = UIManager.Instance.dialogScore.transform.Find("Unit");
        // Cache all unit variable
        int i = 0;
        // Children of "Unit" are stored in hierarchy order into the seven-slot units array, and
        // each is expected to carry a Text component.
        foreach (Transform child in unitParent)
        {
            units[i] = child.GetComponent<Text>();
            i++;
        }

        // Cache key
        TimeLeftKey = UIManager.Instance.dialogScore.transform.Find("TimeLeftKey").GetComponent<Text>();
        LengthKey = UIManager.Instance.dialogScore.transform.Find("LengthKey").GetComponent<Text>();
        PowerUpsKey = UIManager.Instance.dialogScore.transform.Find("PowerUpsKey").GetComponent<Text>();
        CandyKey = UIManager.Instance.dialogScore.transform.Find("CandyKey").GetComponent<Text>();
        KillSnakesKey = UIManager.Instance.dialogScore.transform.Find("KillSnakesKey").GetComponent<Text>();
        LevelCoinsKey = UIManager.Instance.dialogScore.transform.Find("LevelCoinsKey").GetComponent<Text>();
        TotalCoinsKey = UIManager.Instance.dialogScore.transform.Find("TotalCoinsKey").GetComponent<Text>();

        // Cache value
        TimeLeftValue = UIManager.Instance.dialogScore.transform.Find("TimeLeftValue").GetComponent<Text>();
        LengthValue = UIManager.Instance.dialogScore.transform.Find("LengthValue").GetComponent<Text>();
        PowerUpsValue = UIManager.Instance.dialogScore.transform.Find("PowerUpsValue").GetComponent<Text>();
        CandyValue = UIManager.Instance.dialogScore.transform.Find("CandyValue").GetComponent<Text>();
        KillSnakesValue = UIManager.Instance.dialogScore.transform.Find("KillSnakesValue").GetComponent<Text>();
        LevelCoinsValue = UIManager.Instance.dialogScore.transform.Find("LevelCoinsValue").GetComponent<Text>();
        TotalCoinsValue = UIManager.Instance.dialogScore.transform.Find("TotalCoinsValue").GetComponent<Text>();
        ScoreText_LevelNumber = UIManager.Instance.dialogScore.transform.Find("ScoreText_LevelNumber").GetComponent<Text>();

        // Change font
        ChangeFont();
    }

    #endregion

    #region BuildIn Function
    public override void OnEnter()
    {
        UIManager.Instance.uiBlack.SetActive(true);
        UIManager.Instance.dialogScore.SetActive(true);
        // The dialog restarts at 0.01 scale on every entry, and WindowPopup then adds to x and y
        // each time windowAnimationTimer fires until the scale passes 1.0.
        UIManager.Instance.dialogScore.transform.localScale = new Vector3(0.01f, 0.01f, 1.0f);

        // Reset timer
        windowAnimationTimer.Reset();
        // The popup timer is reset and re-activated here, while the congratulation timer is only
        // reset; WindowPopup activates it once the dialog reaches full size.
        windowAnimationTimer.SetActive(true);
        congratulationDurationTimer.Reset();

        // Calc coins
        startCalcCoins = false;
        // Clearing the counter state stops a count left over from an earlier visit from running on
        // the new dialog.
        currentCoins = 0;
        soundDuration = 1.3f;

        // Change language
        ChangeDialogLanguage();

        // Refresh score data
        RefreshScoreData();

        // Sound
        SoundManager.Instance.PlayUIDialogSlide();
    }

    public override void OnExit()
    {
        UIManager.Instance.uiBlack.SetActive(false);
        // EffectRays is switched on by WindowPopup, so it is turned off here along with the
        // dialog.
        UIManager.Instance.EffectRays.SetActive(false);
        UIManager.Instance.dialogScore.SetActive(false);
    }

    // Update is called once per frame
    public override void Update()
    {
        // Stage one: each time the popup timer expires, it is reset and WindowPopup enlarges the
        // dialog one step; WindowPopup deactivates the timer when the dialog is full size.
        if (windowAnimationTimer.GetActive())
        {
            windowAnimationTimer.AddTime();

            if (windowAnimationTimer.IsTimeUp())
            {
                // Reset timer
                windowAnimationTimer.Reset();

                WindowPopup();
            }
        }

        // Check calc coins process
        if (startCalcCoins)
        {
            // Stage three, started by CalcCoins: currentCoins climbs by currentCoinsDelta every
            // frame while soundDuration falls from 1.3 by the frame time.
            currentCoins += currentCoinsDelta;
            soundDuration -= Time.deltaTime;

            // Counting ends once 1.1 seconds have passed (1.3 down to 0.2). The counter is then
            // forced to exactly levelCoins and the hidden total is revealed with its sound. At 60
            // frames per second about 66 frames fit in those 1.1 seconds, the same number
            // CalcCoins divides by.
            if (soundDuration <= 0.2f)
            {
                currentCoins = PlayerManager.Instance.levelCoins;
                startCalcCoins = false;
                soundDuration = 1.3f;
                TotalCoinsValue.gameObject.SetActive(true);
                SoundManager.Instance.PlayUIScoreTotalCoins();
            }

            // Written on every counting frame, including the final one with the snapped value;
            // "N0" gives group separators and no decimals.
            LevelCoinsValue.text = currentCoins.ToString("N0");
        }

        // Check congratulation timeup
        if (congratulationDurationTimer.GetActive())
        {
            // Add time
            congratulationDurationTimer.AddTime();

            // Stage two: when the congratulation timer expires it is reset and switched off, so
            // CalcCoins starts the count once.
            if (congratulationDurationTimer.IsTimeUp())
            {
                // Ready for calc
                congratulationDurationTimer.Reset();
                congratulationDurationTimer.SetActive(false);

                // Start calc
                CalcCoins();

                // Sound
                SoundManager.Instance.PlayUIScoreCoins();
            }
        }
    }

    #endregion

    #region Custom Function

    /// <summary>
    /// Window popup
    /// </summary>
    public void WindowPopup()
    {
        // Full size, Change this to change window start effect
        float size = 9;

        // Calculate next scale
        float scale = size * windowAnimationTimer.GetDuration();

        // Change localscale to popup window
        UIManager.Instance.dialogScore.transform.localScale = new Vector3(
            UIManager.Instance.dialogScore.transform.localScale.x + scale,
            UIManager.Instance.dialogScore.transform.localScale.y + scale, 1.0f);

        // Check if localscale arrive normal size, Stop timer
        if (UIManager.Instance.dialogScore.transform.localScale.x > 1.0f)
        {
            // Each WindowPopup call adds 9 times the timer duration to the scale. With a duration
            // of 0.02 that is 0.18 per step, so from 0.01 the scale goes 0.19, 0.37, 0.55, 0.73,
            // 0.91, 1.09, passing 1.0 on the sixth step. The overshoot is clamped back to exactly
            // 1.0 here.
            UIManager.Instance.dialogScore.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            windowAnimationTimer.SetActive(false);

            // Active ray effect
            UIManager.Instance.EffectRays.SetActive(true);

            // Sound
            SoundManager.Instance.PlayUIScoreCongratulation();

            // Activating this timer hands control to stage two in Update, which starts the coin
            // count when the timer expires.
            congratulationDurationTimer.SetActive(true);
        }
    }

    /// <summary>
    /// Change dialog language
    /// </summary>
    public void ChangeDialogLanguage()
    {
        // Units
        foreach (Text unit in units)
        {
            // Every cached unit label receives the same localized coins word, and all labels are
            // refreshed from baseLanguageDict on each OnEnter.
            unit.text = LanguageManager.Instance.baseLanguageDict["Score-Coins"];
        }

        // Key
        TimeLeftKey.text = LanguageManager.Instance.baseLanguageDict["Score-LabelTime"];
        LengthKey.text = LanguageManager.Instance.baseLanguageDict["Score-LabelLength"];
        PowerUpsKey.text = LanguageManager.Instance.baseLanguageDict["Score-LabelPowerUp"];
        CandyKey.text = LanguageManager.Instance.baseLanguageDict["Score-LabelCandy"];
        KillSnakesKey.text = LanguageManager.Instance.baseLanguageDict["Score-LabelEnemy"];
        LevelCoinsKey.text = LanguageManager.Instance.baseLanguageDict["Score-LabelLevelCoins"];
        TotalCoinsKey.text = LanguageManager.Instance.baseLanguageDict["Score-LabelTotalCoins"];
    }

    /// <summary>
    /// Refresh score
    /// </summary>
    public void RefreshScoreData()
    {
        // Level number
        if (PlayerManager.Instance.currentLevelID <= 41)
        {
            // IDs up to 41 show the first label with the ID minus 1, so ID 2 shows 1. IDs 42 to 61
            // use the second label with the ID minus 41, so ID 42 shows 1 and ID 61 shows 20. ID
            // 62 shows the third label alone, and any higher ID leaves the previous text in place.
            ScoreText_LevelNumber.text = LanguageManager.Instance.baseLanguageDict["ToolBar-LevelText1"] + " " + (PlayerManager.Instance.currentLevelID - 1).ToString();
        }
        else if (PlayerManager.Instance.currentLevelID >= 42 && PlayerManager.Instance.currentLevelID <= 61)
        {
            ScoreText_LevelNumber.text = LanguageManager.Instance.baseLanguageDict["ToolBar-LevelText2"] + " " + (PlayerManager.Instance.currentLevelID - 41).ToString();
        }
        else if (PlayerManager.Instance.currentLevelID == 62)
        {
            ScoreText_LevelNumber.text = LanguageManager.Instance.baseLanguageDict["ToolBar-LevelText3"];
        }

        // Refresh values
        TimeLeftValue.text = PlayerManager.Instance.timeLeftCoins.ToString("N0");
        LengthValue.text = PlayerManager.Instance.lengthCoins.ToString("N0");
        PowerUpsValue.text = PlayerManager.Instance.powerUpsCoins.ToString("N0");
        CandyValue.text = PlayerManager.Instance.candyCoins.ToString("N0");
        KillSnakesValue.text = PlayerManager.Instance.killSnakesCoins.ToString("N0");
        // Level coins start at "0" because Update counts them up later, and the total stays hidden
        // until that count finishes.
        LevelCoinsValue.text = "0";
        TotalCoinsValue.text = PlayerManager.Instance.totalCoins.ToString("N0");
        TotalCoinsValue.gameObject.SetActive(false);
    }

    /// <summary>
    /// Change font by language
    /// </summary>
    public void ChangeFont()
    {
        // EN
        if (ConfigManager.Instance.Language == LANGUAGETYPE.english)
        {
            // Unit
            foreach (Text unit in units)
            {
                // In the english branch every cached label, values included, gets fontDefault. The
                // two Chinese branches below set the units, level number and keys but leave the
                // value texts as they are.
                unit.font = UIManager.Instance.fontDefault;
            }

            ScoreText_LevelNumber.font = UIManager.Instance.fontDefault;

            // Key
            TimeLeftKey.font = UIManager.Instance.fontDefault;
            LengthKey.font = UIManager.Instance.fontDefault;
            PowerUpsKey.font = UIManager.Instance.fontDefault;
            CandyKey.font = UIManager.Instance.fontDefault;
            KillSnakesKey.font = UIManager.Instance.fontDefault;
            LevelCoinsKey.font = UIManager.Instance.fontDefault;
            TotalCoinsKey.font = UIManager.Instance.fontDefault;

            // Value
            TimeLeftValue.font = UIManager.Instance.fontDefault;
            LengthValue.font = UIManager.Instance.fontDefault;
            PowerUpsValue.font = UIManager.Instance.fontDefault;
            CandyValue.font = UIManager.Instance.fontDefault;
            KillSnakesValue.font = UIManager.Instance.fontDefault;
            LevelCoinsValue.font = UIManager.Instance.fontDefault;
            TotalCoinsValue.font = UIManager.Instance.fontDefault;
        }

        // SChinese
        if (ConfigManager.Instance.Language == LANGUAGETYPE.schinese)
        {
            // Unit
            foreach (Text unit in units)
            {
                unit.font = UIManager.Instance.fontDefault;
            }

            // Level number;
            ScoreText_LevelNumber.font = UIManager.Instance.fontDefault;

            // Key
            TimeLeftKey.font = UIManager.Instance.fontDefault;
            LengthKey.font = UIManager.Instance.fontDefault;
            PowerUpsKey.font = UIManager.Instance.fontDefault;
            CandyKey.font = UIManager.Instance.fontDefault;
            KillSnakesKey.font = UIManager.Instance.fontDefault;
            LevelCoinsKey.font = UIManager.Instance.fontDefault;
            TotalCoinsKey.font = UIManager.Instance.fontDefault;
        }

        // TChinese
        if (ConfigManager.Instance.Language == LANGUAGETYPE.tchinese)
        {
            // Unit
            foreach (Text unit in units)
            {
                unit.font = UIManager.Instance.fontDefault;
            }

            // Level number;
            ScoreText_LevelNumber.font = UIManager.Instance.fontDefault;

            // Key
            TimeLeftKey.font = UIManager.Instance.fontDefault;
            LengthKey.font = UIManager.Instance.fontDefault;
            PowerUpsKey.font = UIManager.Instance.fontDefault;
            CandyKey.font = UIManager.Instance.fontDefault;
            KillSnakesKey.font = UIManager.Instance.fontDefault;
            LevelCoinsKey.font = UIManager.Instance.fontDefault;
            TotalCoinsKey.font = UIManager.Instance.fontDefault;
        }
    }

    /// <summary>
    /// Start calc coins
    /// </summary>
    public void CalcCoins()
    {
        // Ready to calc coins
        startCalcCoins = true;
        currentCoins = 0;
        // The step is levelCoins divided by 66, rounded up. For 1000 coins the count advances by
        // ceil(15.15) = 16 per frame. For zero coins the step is 0 and the display stays at 0
        // until the final snap.
        currentCoinsDelta = (int)Mathf.Ceil(PlayerManager.Instance.levelCoins / 66f);
        soundDuration = 1.3f;
    }
    #endregion

    #region Variable
    /// <summary>
    /// True only while coins are counting; set by CalcCoins and cleared by OnEnter and by Update
    /// when the count ends.
    /// </summary>
    private bool startCalcCoins;
    /// <summary>
    /// Per-frame increment, computed once in CalcCoins from levelCoins.
    /// </summary>
    private int currentCoinsDelta;
    /// <summary>
    /// Value currently shown in LevelCoinsValue during the count.
    /// </summary>
    private int currentCoins;
    private Text TimeLeftKey;
    private Text LengthKey;
    private Text PowerUpsKey;
    private Text CandyKey;
    private Text KillSnakesKey;
    private Text LevelCoinsKey;
    private Text TotalCoinsKey;
    private Text TimeLeftValue;
    private Text LengthValue;
    private Text PowerUpsValue;
    private Text CandyValue;
    private Text KillSnakesValue;
    private Text LevelCoinsValue;
    private Text TotalCoinsValue;
    private Text ScoreText_LevelNumber;

    // Timer
    private TimedTask2 windowAnimationTimer = new TimedTask2(true, 0.02f);
    /// <summary>
    /// Unlike the popup timer, this one is created with false and 5 as its arguments; WindowPopup
    /// activates it, and its expiry starts the coin count.
    /// </summary>
    private TimedTask2 congratulationDurationTimer = new TimedTask2(false, 5);

    /// <summary>
    /// Counting clock: set to 1.3 by OnEnter, CalcCoins and the end of each count; counting stops
    /// once it reaches 0.2.
    /// </summary>
    private float soundDuration = 1.3f;

    /// <summary>
    /// Seven slots, filled in the constructor from the children of "Unit".
    /// </summary>
    private Text[] units = new Text[7];
    #endregion
}


/// <summary>
///  Show video
/// </summary>
public class GameStateShowVideo : FSMGameState
{
    public GameStateShowVideo()
    {
        stateType = GAMESTATETYPE.GameStateShowVideo;
    }

    /// <summary>
    /// On entry this state sets market video mode on, hides the cursor, and plays level 101 through
    /// the play-level state.
    /// </summary>
    public override void OnEnter()
    {
        // Market video mode
        ConfigManager.Instance.isMarketVideoMode = true;

        // Disable cursor
        Cursor.visible = false;

        // Level
        PlayerManager.Instance.currentLevelID = 101;
        // The level ID is set before the switch. The two casts expect ChangeState to have made
        // GameStatePlayLevel current already; otherwise "as" yields null and the calls throw.
        StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
        (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).SetDemoTimer(true, 16.5f);
        // OpenLevel runs before SetDemoTimer and the fade-in, all on the state just made current.
        GameManager.Instance.DemoModeFadeIn();

        // Analytics
        Analytics.CustomEvent("showVideo");
    }

    /// <summary>
    /// Nothing is undone on exit; isMarketVideoMode and the cursor stay as OnEnter left them.
    /// </summary>
    public override void OnExit()
    {
    }

    public override void Update()
    {
    }
}


/// <summary>
/// Team game state end message
/// </summary>
public class GameStateTeamModeEndMessage : FSMGameState
{
    /// <summary>
    /// Created inactive. OnEnter passes it by reference to ShowMessageDialog, and Update animates
    /// the message box only while it is active.
    /// </summary>
    private TimedTask2 messageAnimationTimer = new TimedTask2(false, 0.02f);

    public GameStateTeamModeEndMessage()
    {
        stateType = GAMESTATETYPE.GameStateTeamModeEndMessage;
    }

    public override void OnEnter()
    {
        // Dialog
        UIManager.Instance.dialogMainMenu.SetActive(false);
        UIManager.Instance.dialogMainMenuBackground.SetActive(false);
        // The main menu dialogs are hidden and the black overlay shown before the message opens.
        UIManager.Instance.uiBlack.SetActive(true);

        // Animation
        string messageText = LanguageManager.Instance.baseLanguageDict["LevelMessage-TeamModeEnd"].Replace("{{NewLine}}", System.Environment.NewLine) + System.Environment.NewLine;
        // Each "{{NewLine}}" placeholder in the localized text becomes the platform line break,
        // and one more line break is appended before the text goes to ShowMessageDialog.
        UIManager.Instance.ShowMessageDialog(ref messageAnimationTimer, messageText);
    }

    public override void OnExit()
    {
        // Dialog
        UIManager.Instance.dialogLevelMessage.SetActive(false);
        // OnExit hides the message dialog and both overlay layers.
        UIManager.Instance.uiBackground.SetActive(false);
        UIManager.Instance.uiBlack.SetActive(false);
    }

    public override void Update()
    {
        // Each time the timer expires it is reset and MessageBoxPop grows the box one step, until
        // MessageBoxPop switches the timer off.
        if (messageAnimationTimer.GetActive())
        {
            messageAnimationTimer.AddTime();

            if (messageAnimationTimer.IsTimeUp())
            {
                // Reset timer
                messageAnimationTimer.Reset();

                MessageBoxPop();
            }
        }
    }

    public void MessageBoxPop()
    {
        // Full size, Change this to change window start effect
        float size = 5;

        // Calculate next scale
        float scale = size * messageAnimationTimer.GetDuration();

        // Change localscale to popup window
        UIManager.Instance.dialogLevelMessage.transform.localScale = new Vector3(
            UIManager.Instance.dialogLevelMessage.transform.localScale.x + scale,
            UIManager.Instance.dialogLevelMessage.transform.localScale.y + scale, 1.0f);

        // Check if localscale arrive normal size, Stop timer
        if (UIManager.Instance.dialogLevelMessage.transform.localScale.x > 1.0f)
        {
            // MessageBoxPop adds 5 times the timer duration per step, 0.1 for a 0.02 duration,
            // which is slower than the score dialog's 9. Once x passes 1.0 the scale is clamped to
            // exactly 1.0 and the timer stops.
            UIManager.Instance.dialogLevelMessage.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            messageAnimationTimer.SetActive(false);
        }
    }
}


/// <summary>
/// Time trial dialog
/// </summary>
public class GameStateTimeTrial : FSMGameState
{
    public GameStateTimeTrial()
    {
        stateType = GAMESTATETYPE.GameStateTimeTrial;
    }

    /// <summary>
    /// On entry this state pauses the level through LevelManager.isPaused, replaces the main menu
    /// with the time-trial dialog over the background and black layers, and refreshes the stars.
    /// </summary>
    public override void OnEnter()
    {
        // Pause
        LevelManager.Instance.isPaused = true;

        // Dialog
        UIManager.Instance.dialogMainMenuBackground.SetActive(false);
        UIManager.Instance.dialogMainMenu.SetActive(false);
        UIManager.Instance.uiBackground.SetActive(true);
        UIManager.Instance.uiBlack.SetActive(true);
        // ActiveStarIcon then walks level IDs 1 to 20, asks RankManager for the player's highest
        // time-trial rank on each, and passes it to ActiveLevelStar.
        UIManager.Instance.dialogTimeTrial.SetActive(true);

        // Active star icon
        ActiveStarIcon();
    }

    public override void OnExit()
    {
        // Dialog
        UIManager.Instance.uiBackground.SetActive(false);
        UIManager.Instance.uiBlack.SetActive(false);
        UIManager.Instance.dialogTimeTrial.SetActive(false);
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Active star icon
    /// </summary>
    public void ActiveStarIcon()
    {
        // Wall
        for (int i = 1; i < 21; i++)
        {
            // Highest rank
            int highestRank = RankManager.Instance.GetHighestRankNumber(GameMode.TimeTrial, i, PlayerManager.Instance.playerName);

            // Active star
            ActiveLevelStar(i, highestRank);
        }
    }

    /// <summary>
    /// Active level star
    /// </summary>
    public void ActiveLevelStar(int _levelID, int _rank)
    {
        // Star Yellow
        Transform star1Yellow = UIManager.Instance.dialogTimeTrial.transform.Find("Level" + _levelID.ToString() + "/Star1Yellow");
        // Each level's six star objects are found under "Level<id>/Star<n><color>", so the dialog
        // needs children Level1 to Level20, each holding those six entries.
        Transform star1Gray = UIManager.Instance.dialogTimeTrial.transform.Find("Level" + _levelID.ToString() + "/Star1Gray");
        Transform star2Yellow = UIManager.Instance.dialogTimeTrial.transform.Find("Level" + _levelID.ToString() + "/Star2Yellow");
        Transform star2Gray = UIManager.Instance.dialogTimeTrial.transform.Find("Level" + _levelID.ToString() + "/Star2Gray");
        Transform star3Yellow = UIManager.Instance.dialogTimeTrial.transform.Find("Level" + _levelID.ToString() + "/Star3Yellow");
        Transform star3Gray = UIManager.Instance.dialogTimeTrial.transform.Find("Level" + _levelID.ToString() + "/Star3Gray");

        // Active star
        if (_rank == 1)
        {
            // Rank 1 lights three yellow stars, rank 2 lights two and rank 3 lights one; each
            // unlit slot shows its gray star instead.
            star1Yellow.gameObject.SetActive(true);
            star1Gray.gameObject.SetActive(false);
            star2Yellow.gameObject.SetActive(true);
            star2Gray.gameObject.SetActive(false);
            star3Yellow.gameObject.SetActive(true);
            star3Gray.gameObject.SetActive(false);
        }
        else if (_rank == 2)
        {
            star1Yellow.gameObject.SetActive(true);
            star1Gray.gameObject.SetActive(false);
            star2Yellow.gameObject.SetActive(true);
            star2Gray.gameObject.SetActive(false);
            star3Yellow.gameObject.SetActive(false);
            star3Gray.gameObject.SetActive(true);
        }
        else if (_rank == 3)
        {
            star1Yellow.gameObject.SetActive(true);
            star1Gray.gameObject.SetActive(false);
            star2Yellow.gameObject.SetActive(false);
            star2Gray.gameObject.SetActive(true);
            star3Yellow.gameObject.SetActive(false);
            star3Gray.gameObject.SetActive(true);
        }
        else if (_rank == 4 || _rank == 5)
        {
            // Ranks 4 and 5 show all three stars gray.
            star1Yellow.gameObject.SetActive(false);
            star1Gray.gameObject.SetActive(true);
            star2Yellow.gameObject.SetActive(false);
            star2Gray.gameObject.SetActive(true);
            star3Yellow.gameObject.SetActive(false);
            star3Gray.gameObject.SetActive(true);
        }
        else
        {
            // Any other rank, such as 0 or 6, hides all six stars, so that level shows no star
            // row.
            star1Yellow.gameObject.SetActive(false);
            star1Gray.gameObject.SetActive(false);
            star2Yellow.gameObject.SetActive(false);
            star2Gray.gameObject.SetActive(false);
            star3Yellow.gameObject.SetActive(false);
            star3Gray.gameObject.SetActive(false);
        }
    }
}
