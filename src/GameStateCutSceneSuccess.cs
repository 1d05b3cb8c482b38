using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

/// <summary>
/// State entered when a level is cleared: records the result, stops every snake step by step, then
/// awards coins and moves to the next screen.
/// </summary>
public class GameStateCutSceneSuccess : FSMGameState
{
    private bool startSpeedDown;
    private TimedTask2 speedDownTimer = new TimedTask2(false, 0.02f);
    private TimedTask2 mouthMostTimer = new TimedTask2(false, 0.02f);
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
            { "levelID", UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID },
            { "leftTime", UnitySingletonPersistent<PlayerManager>.Instance.currentLeftTime },
            { "isSuccess", "Success" },
            { "coins", UnitySingletonPersistent<PlayerManager>.Instance.totalCoins }
        });
        if (UnitySingletonPersistent<AnalyticsManager>.Instance.selfAnalytics)
        {
        }

        UnitySingletonPersistent<SoundManager>.Instance.TitleFadeOut(0.5f);
        UnitySingletonPersistent<SoundManager>.Instance.Scene1FadeOut(0.5f);
        UnitySingletonPersistent<SoundManager>.Instance.Scene2FadeOut(0.5f);
        UnitySingletonPersistent<SoundManager>.Instance.Scene3FadeOut(0.5f);
        UnitySingletonPersistent<SoundManager>.Instance.Scene4FadeOut(0.5f);
        UnitySingletonPersistent<SoundManager>.Instance.CreditFadeOut(0.5f);


        if (UnitySingletonPersistent<PlayerManager>.Instance.gameMode == GameMode.Adventure)
        {
            // The level ID is advanced here, before saving and ranking, so the saved progress and
            // AddRankingData both see the next level.
            UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID += 1;
            // Reaching level 6 opens time trial mode.
            if (UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID >= 6)
            {
                UnitySingletonPersistent<PlayerManager>.Instance.timeTrialUnlock = true;
            }
            // Past the last configured level (levelNumber + 2 or higher) the adventure wraps to
            // level 0 and marks the adventure finished, which later sends the player to the
            // credits.
            if (UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID >= UnitySingletonPersistent<ConfigManager>.Instance.levelNumber + 2)
            {
                UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID = 0;
                UnitySingletonPersistent<PlayerManager>.Instance.isAdventureFinished = true;
                UnitySingletonPersistent<PlayerManager>.Instance.challengeModeUnlock = true;
            }

            // singleLevelID mirrors the advanced ID, so it is one ahead of the level just cleared;
            // AddRankingData subtracts 1 for that reason.
            UnitySingletonPersistent<PlayerManager>.Instance.singleLevelID = UnitySingletonPersistent<PlayerManager>.Instance.currentLevelID;
        }
        // Progress is saved now, before the slowdown ends, and saved again once coins are added.
        UnitySingletonPersistent<PlayerManager>.Instance.SavePlayerData();

        AddRankingData();
        UnitySingletonPersistent<RankManager>.Instance.SaveRankData();

        ExtendGameObject effect = UnitySingletonPersistent<GameManager>.Instance.CreateEffect("LevelClearCircle");
        // Only x and y are copied, so the effect sits at z = 0 whatever the snake's depth.
        effect.transform.position = new Vector2(UnitySingletonPersistent<PlayerManager>.Instance.playerSnake.transform.position.x, UnitySingletonPersistent<PlayerManager>.Instance.playerSnake.transform.position.y);
        effect.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        Object.Destroy(effect.gameObject, 10f);

        particleBlackHole = Object.Instantiate(UnitySingletonPersistent<ObjectManager>.Instance.prefabEffectBlackHole).GetComponent<ParticleBlackHole>();
        particleBlackHole.transform.position = UnitySingletonPersistent<PlayerManager>.Instance.playerSnake.transform.position;
        particleBlackHole.PlayBlackHole();

        UnitySingletonPersistent<SoundManager>.Instance.PlayLevelEnd();

        mouthMostTimer.SetActive(true);

        AIControl aiControl = UnitySingletonPersistent<PlayerManager>.Instance.playerSnake.GetComponent<AIControl>();
        // The player snake may not carry an AIControl, so one is added to let it be driven during
        // the cut scene.
        if (aiControl == null)
        {
            aiControl = UnitySingletonPersistent<PlayerManager>.Instance.playerSnake.gameObject.AddComponent<AIControl>();
        }

        aiControl.Enable();
        aiControl.SetAIType(0);

        speedDownTimer.SetActive(true);
        startSpeedDown = true;

        // Every snake is switched to AI type 0 and reset to the configured base speeds, so the
        // slowdown starts from the same values for all. GetComponent<AIControl>() is not
        // null-checked here, so every snake in the list needs one.
        foreach (SnakeHead snake in UnitySingletonPersistent<ObjectManager>.Instance.allSnakesList)
        {
            snake.GetComponent<AIControl>().SetAIType(0);
            snake.lineSpeed = UnitySingletonPersistent<ConfigManager>.Instance.lineSpeed;
            snake.angleSpeed = UnitySingletonPersistent<ConfigManager>.Instance.angleSpeed;
        }
    }

    public override void OnExit()
    {
        UnitySingletonPersistent<UIManager>.Instance.dialogCutSceneSuccess.SetActive(false);
    }

    public override void Update()
    {
        UnitySingletonPersistent<UIManager>.Instance.RefreshStatusBar();

        // Both timers tick every 0.02 s of accumulated time, independent of frame rate.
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
                // The mouth grows by 5 per tick until it reaches snakeMouthRadiusMost, then is
                // clamped there and the timer stops.
                UnitySingletonPersistent<PlayerManager>.Instance.playerSnake.mouthRadius += 5f;
                if (UnitySingletonPersistent<PlayerManager>.Instance.playerSnake.mouthRadius >= UnitySingletonPersistent<ConfigManager>.Instance.snakeMouthRadiusMost)
                {
                    UnitySingletonPersistent<PlayerManager>.Instance.playerSnake.mouthRadius = UnitySingletonPersistent<ConfigManager>.Instance.snakeMouthRadiusMost;
                    mouthMostTimer.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Called every 0.02 s. Each call lowers every snake's speeds by 0.8 and 2.5, floored at 0. For
    /// example, a line speed of 4 reaches 0 after 5 calls.
    /// </summary>
    public void StartSpeedDown()
    {
        if (startSpeedDown)
        {
            foreach (SnakeHead snake in UnitySingletonPersistent<ObjectManager>.Instance.allSnakesList)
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

        // Finishing waits only for the player snake; other snakes may still be moving.
        if (UnitySingletonPersistent<PlayerManager>.Instance.playerSnake.lineSpeed > 0f || UnitySingletonPersistent<PlayerManager>.Instance.playerSnake.angleSpeed > 0f)
        {
            return;
        }

        // This section runs once: startSpeedDown and the timer are cleared below, so coins are not
        // added twice.
        CalcPlayerCoins();
        UnitySingletonPersistent<PlayerManager>.Instance.SavePlayerData();

        startSpeedDown = false;
        speedDownTimer.SetActive(false);
        UnitySingletonPersistent<PlayerManager>.Instance.playerSnake.mouthRadius = UnitySingletonPersistent<ConfigManager>.Instance.snakeMouthRadius;

        // The black hole is destroyed 10 s after the state changes, so its effect can finish while
        // the next screen shows.
        ChangeStateTo();
        Object.Destroy(particleBlackHole.gameObject, 10f);
    }

    /// <summary>
    /// Adventure mode goes to the credits once finished, or to the new-feature screen otherwise.
    /// Time trial and challenge modes both go to the rank screen. Any other mode stays in this
    /// state.
    /// </summary>
    public void ChangeStateTo()
    {
        if (UnitySingletonPersistent<PlayerManager>.Instance.gameMode == GameMode.Adventure)
        {
            if (UnitySingletonPersistent<PlayerManager>.Instance.isAdventureFinished)
            {
                UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateCredits);
            }
            else
            {
                UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateNewFeature);
            }
        }
        else if (UnitySingletonPersistent<PlayerManager>.Instance.gameMode == GameMode.TimeTrial)
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateRank);
        }
        else if (UnitySingletonPersistent<PlayerManager>.Instance.gameMode == GameMode.Challenge)
        {
            UnitySingletonPersistent<StateManager>.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateRank);
        }
        else
        {
        }
    }

    /// <summary>
    /// Level coins = time × 5 + length × 3 + power-ups × 8 + coins × 2 + candy + kills × 15. For
    /// example, 10 s, length 20, 2 power-ups, 3 coins, 5 candy and 1 kill give 50 + 60 + 22 + 5 +
    /// 15 = 152.
    /// </summary>
    public void CalcPlayerCoins()
    {
        float timeLeft = UnitySingletonPersistent<PlayerManager>.Instance.currentLeftTime;
        float playerLength = UnitySingletonPersistent<PlayerManager>.Instance.currentPlayerLength;
        if (UnitySingletonPersistent<LevelManager>.Instance.sceneData.IsTeamMode)
        {
            // In team mode the team's length replaces the player's.
            playerLength = UnitySingletonPersistent<PlayerManager>.Instance.currentTeamPlayerLength;
        }
        int powerUpsNums = UnitySingletonPersistent<PlayerManager>.Instance.currentChangeSkin + UnitySingletonPersistent<PlayerManager>.Instance.currentMouthUp + UnitySingletonPersistent<PlayerManager>.Instance.currentSpeedUp + UnitySingletonPersistent<PlayerManager>.Instance.currentGrowUp + UnitySingletonPersistent<PlayerManager>.Instance.currentKeys + UnitySingletonPersistent<PlayerManager>.Instance.currentChests + UnitySingletonPersistent<PlayerManager>.Instance.currentDiamonds + UnitySingletonPersistent<PlayerManager>.Instance.currentColorDiamonds + UnitySingletonPersistent<PlayerManager>.Instance.currentAddTime + UnitySingletonPersistent<PlayerManager>.Instance.currentSpreadCandy;
        int candyNums = UnitySingletonPersistent<PlayerManager>.Instance.currentCandy;
        int killsNums = UnitySingletonPersistent<PlayerManager>.Instance.currentKill + UnitySingletonPersistent<PlayerManager>.Instance.currentKillBoss;

        // Time left below zero (a level without a time goal, or one past it) earns none. The cast
        // truncates toward zero, so 12.9 s yields 64 coins, not 64.5.
        UnitySingletonPersistent<PlayerManager>.Instance.timeLeftCoins = (int)(Mathf.Max(timeLeft, 0f) * 5f);
        UnitySingletonPersistent<PlayerManager>.Instance.lengthCoins = (int)(playerLength * 3f);
        UnitySingletonPersistent<PlayerManager>.Instance.powerUpsCoins = powerUpsNums * 8 + UnitySingletonPersistent<PlayerManager>.Instance.currentCoins * 2;
        UnitySingletonPersistent<PlayerManager>.Instance.candyCoins = candyNums;
        UnitySingletonPersistent<PlayerManager>.Instance.killSnakesCoins = killsNums * 15;

        UnitySingletonPersistent<PlayerManager>.Instance.levelCoins = UnitySingletonPersistent<PlayerManager>.Instance.timeLeftCoins + UnitySingletonPersistent<PlayerManager>.Instance.lengthCoins + UnitySingletonPersistent<PlayerManager>.Instance.powerUpsCoins + UnitySingletonPersistent<PlayerManager>.Instance.candyCoins + UnitySingletonPersistent<PlayerManager>.Instance.killSnakesCoins;

        UnitySingletonPersistent<PlayerManager>.Instance.totalCoins += UnitySingletonPersistent<PlayerManager>.Instance.levelCoins;
    }

    /// <summary>
    /// Adventure and challenge modes rank by time spent; time trial ranks by candy points.
    /// </summary>
    public void AddRankingData()
    {
        float score = 0f;
        int levelID = 0;

        if (UnitySingletonPersistent<PlayerManager>.Instance.gameMode == GameMode.Adventure)
        {
            score = UnitySingletonPersistent<PlayerManager>.Instance.currentSpendTime;
            levelID = UnitySingletonPersistent<PlayerManager>.Instance.singleLevelID - 1;
        }
        else if (UnitySingletonPersistent<PlayerManager>.Instance.gameMode == GameMode.TimeTrial)
        {
            score = UnitySingletonPersistent<PlayerManager>.Instance.currentCandyPoints;
            levelID = UnitySingletonPersistent<PlayerManager>.Instance.currentTimeTrialLevelID;
        }
        else if (UnitySingletonPersistent<PlayerManager>.Instance.gameMode == GameMode.Challenge)
        {
            score = UnitySingletonPersistent<PlayerManager>.Instance.currentSpendTime;
            levelID = UnitySingletonPersistent<PlayerManager>.Instance.currentChallengeLevelID;
        }

        // Only level IDs from 1 to 20 are recorded. An adventure level ID of 0, or the wrapped
        // value of -1, is skipped.
        if (levelID > 0 && levelID < 21)
        {
            UnitySingletonPersistent<RankManager>.Instance.AddRankData(UnitySingletonPersistent<PlayerManager>.Instance.gameMode, levelID, UnitySingletonPersistent<PlayerManager>.Instance.playerName, score);
        }
    }
}
