/*
 * Runs the level-success cut scene. On entry it sends a "levelOver" analytics event, fades out all
 * music tracks, advances and saves adventure progress, records a ranking entry, spawns the clear
 * and black-hole effects, and hands every snake to AI type 0 at the configured base speeds. Update
 * then drives two 0.02 s timers: one widens the player's mouth radius, and the other calls
 * StartSpeedDown to slow all snakes step by step. Once the player snake has fully stopped, coins
 * are computed and saved, the mouth radius is restored and ChangeStateTo picks the next state by
 * game mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class GameStateCutSceneSuccess : FSMGameState
{
    /// <summary>
    /// Gates the per-tick slowdown in StartSpeedDown. It is set in OnEnter and cleared when the
    /// player snake has stopped, so the slowdown happens only once.
    /// </summary>
    private bool startSpeedDown;
    /// <summary>
    /// Switched on in OnEnter. Each time it comes due, Update resets it and calls StartSpeedDown.
    /// </summary>
    private TimedTask2 speedDownTimer = new TimedTask2(false, 0.02f);
    /// <summary>
    /// Each time it comes due, the player's mouth radius grows by 5 until it reaches
    /// snakeMouthRadiusMost, and then the timer switches itself off.
    /// </summary>
    private TimedTask2 mouthMostTimer = new TimedTask2(false, 0.02f);
    /// <summary>
    /// Kept so that StartSpeedDown can schedule its destruction after the state has changed.
    /// </summary>
    private ParticleBlackHole particleBlackHole;

    public GameStateCutSceneSuccess()
    {
        stateType = GAMESTATETYPE.GameStateCutSceneSuccess;
    }

    public override void OnEnter()
    {
        //Analytics
        Analytics.CustomEvent("levelOver", new Dictionary<string, object>
        {
            { "levelID", PlayerManager.Instance.currentLevelID },
            { "leftTime", PlayerManager.Instance.currentLeftTime },
            { "isSuccess", "Success" },
            { "coins", PlayerManager.Instance.totalCoins }
        });
        if (AnalyticsManager.Instance.selfAnalytics)
        {
        }

        // Every music track gets the same 0.5 fade, whichever one is playing.
        SoundManager.Instance.TitleFadeOut(0.5f);
        SoundManager.Instance.Scene1FadeOut(0.5f);
        SoundManager.Instance.Scene2FadeOut(0.5f);
        SoundManager.Instance.Scene3FadeOut(0.5f);
        SoundManager.Instance.Scene4FadeOut(0.5f);
        SoundManager.Instance.CreditFadeOut(0.5f);


        if (PlayerManager.Instance.gameMode == GameMode.Adventure)
        {
            // Adventure mode moves on to the next level ID before anything is saved or ranked.
            PlayerManager.Instance.currentLevelID += 1;
            // Once the counter reaches 6, time trial stays unlocked. The flag is only ever set
            // here, never cleared.
            if (PlayerManager.Instance.currentLevelID >= 6)
            {
                PlayerManager.Instance.timeTrialUnlock = true;
            }
            // For example, with levelNumber 20 the counter wraps to 0 when it reaches 22, which
            // marks the adventure finished and unlocks challenge mode.
            if (PlayerManager.Instance.currentLevelID >= ConfigManager.Instance.levelNumber + 2)
            {
                PlayerManager.Instance.currentLevelID = 0;
                PlayerManager.Instance.isAdventureFinished = true;
                PlayerManager.Instance.challengeModeUnlock = true;
            }

            // AddRankingData subtracts 1 from this value to get the level that was just cleared,
            // so it must be updated before that call.
            PlayerManager.Instance.singleLevelID = PlayerManager.Instance.currentLevelID;
        }
        PlayerManager.Instance.SavePlayerData();

        // After a wrap to 0 the derived adventure ID is -1, and no ranking entry is added.
        AddRankingData();
        RankManager.Instance.SaveRankData();

        ExtendGameObject effect = GameManager.Instance.CreateEffect("LevelClearCircle");
        // The effect takes only the player's x and y, so its z is dropped.
        effect.transform.position = new Vector2(PlayerManager.Instance.playerSnake.transform.position.x, PlayerManager.Instance.playerSnake.transform.position.y);
        effect.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        // The effect is destroyed 10 s later, whether or not this state is still active.
        Object.Destroy(effect.gameObject, 10f);

        particleBlackHole = Object.Instantiate(ObjectManager.Instance.prefabEffectBlackHole).GetComponent<ParticleBlackHole>();
        particleBlackHole.transform.position = PlayerManager.Instance.playerSnake.transform.position;
        particleBlackHole.PlayBlackHole();

        SoundManager.Instance.PlayLevelEnd();

        mouthMostTimer.SetActive(true);

        // The component is added if it is missing, so the player snake can be steered during the
        // cut scene.
        AIControl aiControl = PlayerManager.Instance.playerSnake.GetComponent<AIControl>();
        if (aiControl == null)
        {
            aiControl = PlayerManager.Instance.playerSnake.gameObject.AddComponent<AIControl>();
        }

        aiControl.Enable();
        aiControl.SetAIType(0);

        speedDownTimer.SetActive(true);
        startSpeedDown = true;

        // Speeds are reset to the configured base values here. StartSpeedDown then lowers them
        // from these values.
        foreach (SnakeHead snake in ObjectManager.Instance.allSnakesList)
        {
            snake.GetComponent<AIControl>().SetAIType(0);
            snake.lineSpeed = ConfigManager.Instance.lineSpeed;
            snake.angleSpeed = ConfigManager.Instance.angleSpeed;
        }
    }

    public override void OnExit()
    {
        UIManager.Instance.dialogCutSceneSuccess.SetActive(false);
    }

    public override void Update()
    {
        // The status bar is refreshed on every frame while the scene plays.
        UIManager.Instance.RefreshStatusBar();

        if (speedDownTimer.GetActive())
        {
            speedDownTimer.AddTime();
            if (speedDownTimer.IsTimeUp())
            {
                speedDownTimer.Reset();

                StartSpeedDown();
            }
        }

        if (mouthMostTimer.GetActive())
        {
            mouthMostTimer.AddTime();
            if (mouthMostTimer.IsTimeUp())
            {
                mouthMostTimer.Reset();
                PlayerManager.Instance.playerSnake.mouthRadius += 5f;
                if (PlayerManager.Instance.playerSnake.mouthRadius >= ConfigManager.Instance.snakeMouthRadiusMost)
                {
                    PlayerManager.Instance.playerSnake.mouthRadius = ConfigManager.Instance.snakeMouthRadiusMost;
                    mouthMostTimer.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Each call lowers every snake's lineSpeed by 0.8 and angleSpeed by 2.5, clamped at 0. For
    /// example, a lineSpeed of 8 needs 10 calls, which is at least 0.2 s at the 0.02 s timer
    /// interval.
    /// </summary>
    public void StartSpeedDown()
    {
        if (startSpeedDown)
        {
            foreach (SnakeHead snake in ObjectManager.Instance.allSnakesList)
            {
                snake.lineSpeed -= 0.8f;
                if (snake.lineSpeed <= 0f)
                {
                    snake.lineSpeed = 0f;
                }
                snake.angleSpeed -= 2.5f;
                if (snake.angleSpeed <= 0f)
                {
                    snake.angleSpeed = 0f;
                }
            }
        }

        // Only the player snake's speeds decide when the scene ends. Other snakes may still be
        // moving.
        if (PlayerManager.Instance.playerSnake.lineSpeed > 0f || PlayerManager.Instance.playerSnake.angleSpeed > 0f)
        {
            return;
        }

        // Coins are computed and then saved, after the progress save done in OnEnter.
        CalcPlayerCoins();
        PlayerManager.Instance.SavePlayerData();

        startSpeedDown = false;
        speedDownTimer.SetActive(false);
        PlayerManager.Instance.playerSnake.mouthRadius = ConfigManager.Instance.snakeMouthRadius;

        // The state changes before the black hole's destruction is scheduled. The 10 s delay lets
        // the effect keep playing into the next state.
        ChangeStateTo();
        Object.Destroy(particleBlackHole.gameObject, 10f);
    }

    /// <summary>
    /// Adventure goes to the credits once finished and to the new-feature state otherwise. Time
    /// trial and challenge both go to the rank state, and any other mode leaves the state
    /// unchanged.
    /// </summary>
    public void ChangeStateTo()
    {
        if (PlayerManager.Instance.gameMode == GameMode.Adventure)
        {
            if (PlayerManager.Instance.isAdventureFinished)
            {
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCredits);
            }
            else
            {
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateNewFeature);
            }
        }
        else if (PlayerManager.Instance.gameMode == GameMode.TimeTrial)
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateRank);
        }
        else if (PlayerManager.Instance.gameMode == GameMode.Challenge)
        {
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateRank);
        }
        else
        {
        }
    }

    public void CalcPlayerCoins()
    {
        float timeLeft = PlayerManager.Instance.currentLeftTime;
        float playerLength = PlayerManager.Instance.currentPlayerLength;
        // In team mode, the team's length is used in place of the player's own length.
        if (LevelManager.Instance.sceneData.IsTeamMode)
        {
            playerLength = PlayerManager.Instance.currentTeamPlayerLength;
        }
        // All ten pickup counters are weighted equally, at 8 coins each, on the next lines.
        int powerUpsNums = PlayerManager.Instance.currentChangeSkin + PlayerManager.Instance.currentMouthUp + PlayerManager.Instance.currentSpeedUp + PlayerManager.Instance.currentGrowUp + PlayerManager.Instance.currentKeys + PlayerManager.Instance.currentChests + PlayerManager.Instance.currentDiamonds + PlayerManager.Instance.currentColorDiamonds + PlayerManager.Instance.currentAddTime + PlayerManager.Instance.currentSpreadCandy;
        int candyNums = PlayerManager.Instance.currentCandy;
        int killsNums = PlayerManager.Instance.currentKill + PlayerManager.Instance.currentKillBoss;

        // Time left below zero (a level without a time goal, or one past it) earns none. The cast
        // truncates toward zero, so 12.9 s yields 64 coins, not 64.5.
        PlayerManager.Instance.timeLeftCoins = (int)(Mathf.Max(timeLeft, 0f) * 5f);
        PlayerManager.Instance.lengthCoins = (int)(playerLength * 3f);
        PlayerManager.Instance.powerUpsCoins = powerUpsNums * 8 + PlayerManager.Instance.currentCoins * 2;
        PlayerManager.Instance.candyCoins = candyNums;
        PlayerManager.Instance.killSnakesCoins = killsNums * 15;

        // For example, 12.9 s left gives 64, a length of 40 gives 120, 3 power-ups plus 5 coins
        // give 34, 50 candy gives 50, and 2 kills give 30, for a total of 298.
        PlayerManager.Instance.levelCoins = PlayerManager.Instance.timeLeftCoins + PlayerManager.Instance.lengthCoins + PlayerManager.Instance.powerUpsCoins + PlayerManager.Instance.candyCoins + PlayerManager.Instance.killSnakesCoins;

        // The analytics event in OnEnter reported totalCoins before this addition.
        PlayerManager.Instance.totalCoins += PlayerManager.Instance.levelCoins;
    }

    /// <summary>
    /// Adventure and challenge rank by time spent, while time trial ranks by candy points.
    /// </summary>
    public void AddRankingData()
    {
        float score = 0f;
        int levelID = 0;

        if (PlayerManager.Instance.gameMode == GameMode.Adventure)
        {
            score = PlayerManager.Instance.currentSpendTime;
            levelID = PlayerManager.Instance.singleLevelID - 1;
        }
        else if (PlayerManager.Instance.gameMode == GameMode.TimeTrial)
        {
            score = PlayerManager.Instance.currentCandyPoints;
            levelID = PlayerManager.Instance.currentTimeTrialLevelID;
        }
        else if (PlayerManager.Instance.gameMode == GameMode.Challenge)
        {
            score = PlayerManager.Instance.currentSpendTime;
            levelID = PlayerManager.Instance.currentChallengeLevelID;
        }

        // Only level IDs 1 to 20 are recorded, so 0 and negative IDs are skipped.
        if (levelID > 0 && levelID < 21)
        {
            RankManager.Instance.AddRankData(PlayerManager.Instance.gameMode, levelID, PlayerManager.Instance.playerName, score);
        }
    }
}
