/*
 * Plays the failure cut scene that leads into the retry state. On entry it sends a "levelOver"
 * analytics event marked "Fail", fades out all music, plays the time-up sound, puts the player
 * snake and every snake in allSnakesList on AI type 0, and resets those snakes to the configured
 * speeds. Three timers then run phases in order through Update: speedDownTimer slows the snakes
 * until the player snake stops, bodyCloseEffectTimer pulls the player's body segments onto its
 * head, and bodyBombEffectTimer flings head and segments toward random points. Each phase turns
 * its own timer off and the next one on, and the bomb phase changes to GameStateRetry after 30
 * ticks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;


public class GameStateCutSceneRetry : FSMGameState
{
    /// <summary>
    /// startSpeedDown gates the deceleration in StartSpeedDown; bombTick counts bomb-phase ticks
    /// and is zeroed by InitBombData.
    /// </summary>
    bool startSpeedDown;
    int bombTick;

    TimedTask2 speedDownTimer           = new TimedTask2(false, 0.02f);
    TimedTask2 bodyCloseEffectTimer     = new TimedTask2(false, 0.02f);
    TimedTask2 bodyBombEffectTimer      = new TimedTask2(false, 0.02f);

    public GameStateCutSceneRetry()
    {
        stateType = GAMESTATETYPE.GameStateCutSceneRetry;
    }

    public override void OnEnter()
    {
        //analytics
        string eventName = "levelOver";
        Dictionary<string, object> eventValues = new Dictionary<string, object>();
        eventValues.Add("levelID", PlayerManager.Instance.currentLevelID);
        eventValues.Add("leftTime", PlayerManager.Instance.currentLeftTime);
        eventValues.Add("isSuccess", "Fail");
        eventValues.Add("coins", PlayerManager.Instance.totalCoins);
        Analytics.CustomEvent(eventName, eventValues);
        if (AnalyticsManager.Instance.selfAnalytics)
        {
        }

        SoundManager.Instance.TitleFadeOut(0.5f);
        SoundManager.Instance.Scene1FadeOut(0.5f);
        SoundManager.Instance.Scene2FadeOut(0.5f);
        SoundManager.Instance.Scene3FadeOut(0.5f);
        SoundManager.Instance.Scene4FadeOut(0.5f);
        SoundManager.Instance.CreditFadeOut(0.5f);

        SoundManager.Instance.PlayTimeUp();

        // The component is added when missing so the player snake can be driven by AI during the
        // scene.
        AIControl playerAIControl = PlayerManager.Instance.playerSnake.GetComponent<AIControl>();
        if (playerAIControl == null)
        {
            playerAIControl = PlayerManager.Instance.playerSnake.gameObject.AddComponent<AIControl>();
        }
        playerAIControl.Enable();
        playerAIControl.SetAIType(0);

        speedDownTimer.SetActive(true);
        startSpeedDown = true;

        foreach(SnakeHead snake in ObjectManager.Instance.allSnakesList)
        {
            // Unlike the player snake, these snakes get no AIControl added, so each must already
            // carry one.
            AIControl snakeAIControl = snake.GetComponent<AIControl>();

            snakeAIControl.SetAIType(0);

            // Restoring the configured speeds gives the deceleration the same starting point on
            // every entry.
            snake.lineSpeed = ConfigManager.Instance.lineSpeed;
            snake.angleSpeed = ConfigManager.Instance.angleSpeed;
        }
    }

    public override void OnExit()
    {
        UIManager.Instance.dialogCutSceneRetry.SetActive(false);
    }

    public override void Update()
    {
        if (speedDownTimer.GetActive())
        {
            speedDownTimer.AddTime();
            if (speedDownTimer.IsTimeUp())
            {
                speedDownTimer.Reset();
                StartSpeedDown();
            }
        }

        if (bodyCloseEffectTimer.GetActive())
        {
            bodyCloseEffectTimer.AddTime();
            if (bodyCloseEffectTimer.IsTimeUp())
            {
                bodyCloseEffectTimer.Reset();
                BodyCloseEffect();
            }
        }

        if (bodyBombEffectTimer.GetActive())
        {
            bodyBombEffectTimer.AddTime();
            if (bodyBombEffectTimer.IsTimeUp())
            {
                bodyBombEffectTimer.Reset();
                BodyBombEffect();
            }
        }
    }

    public void StartSpeedDown()
    {
        if (startSpeedDown)
        {
            foreach (SnakeHead snake in ObjectManager.Instance.allSnakesList)
            {
                // Each tick removes 2.4 from line speed and 7.5 from angle speed, clamped at 0;
                // e.g. a line speed of 12 reaches 0 after 5 ticks.
                snake.lineSpeed = snake.lineSpeed - 2.4f;
                if (snake.lineSpeed <= 0)
                {
                    snake.lineSpeed = 0;
                }
                snake.angleSpeed = snake.angleSpeed - 7.5f;
                if (snake.angleSpeed <= 0)
                {
                    snake.angleSpeed = 0;
                }
            }            
        }

        // The phase ends only when the player snake's speeds are both at or below zero; that also
        // starts the body-gathering phase and marks the player stopped.
        if (PlayerManager.Instance.playerSnake.lineSpeed <= 0 && PlayerManager.Instance.playerSnake.angleSpeed <= 0)
        {
            startSpeedDown = false;
            speedDownTimer.SetActive(false);
            bodyCloseEffectTimer.SetActive(true);
            PlayerManager.Instance.playerSnake.isStop = true;
        }
    }

    public void BodyCloseEffect()
    {
        float bodyMoveSpeed = 3000;
        // Maximum distance each segment moves this tick: 3000 times the timer's duration, e.g. 60
        // units for a duration of 0.02.
        float translation = bodyMoveSpeed * bodyCloseEffectTimer.GetDuration();

        Vector3 targetPosition = PlayerManager.Instance.playerSnake.transform.position;
        bool notArrived = false;

        foreach (SnakeBody snakeBody in PlayerManager.Instance.playerSnake.bodyList)
        {

            // MoveTowards never overshoots, so segments land exactly on the head and this check
            // eventually fails for all of them; the phase ends on the first tick in which no
            // segment had to move.
            if (snakeBody.transform.position != targetPosition)
            {
                snakeBody.transform.position = Vector3.MoveTowards(snakeBody.transform.position, targetPosition, translation);
                notArrived = true;
            }
        }

        if (!notArrived)
        {
            bodyCloseEffectTimer.SetActive(false);
            bodyBombEffectTimer.SetActive(true);
            // The explosion is placed on the head, where every segment has just been gathered.
            ParticleExplosion particleExplosion = GameObject.Instantiate(ObjectManager.Instance.prefabEffectParticleExplosion).GetComponent<ParticleExplosion>();

            particleExplosion.transform.position = PlayerManager.Instance.playerSnake.transform.position;
            particleExplosion.PlayExplode();
            SoundManager.Instance.PlayRetryBomb();
            // Sets the speeds and destinations BodyBombEffect reads, before the bomb timer's first
            // tick in a later Update; the camera is then detached from the player so it does not
            // follow the flying head.
            InitBombData();
            UnityEngine.Camera.main.GetComponent<CameraLookat>().player = null;
        }
    }

    public void BodyBombEffect()
    {
        // Head and each segment move by their own bombSpeed times the timer duration toward their
        // own bombDest.
        float translation = PlayerManager.Instance.playerSnake.bombSpeed * bodyBombEffectTimer.GetDuration();

        Vector3 target = PlayerManager.Instance.playerSnake.bombDest;

        if (PlayerManager.Instance.playerSnake.transform.position != target)
            PlayerManager.Instance.playerSnake.transform.position = Vector3.MoveTowards(PlayerManager.Instance.playerSnake.transform.position, target, translation);

        foreach (SnakeBody snakeBody in PlayerManager.Instance.playerSnake.bodyList)
        {
            translation = snakeBody.bombSpeed * bodyBombEffectTimer.GetDuration();
            target = snakeBody.bombDest;

            if (snakeBody.transform.position != target)
            {
                snakeBody.transform.position = Vector3.MoveTowards(snakeBody.transform.position, target, translation);
            }
        }

        // Speeds drop by 20 each tick so the pieces slow as they fly out, with 100 as the lower
        // bound.
        PlayerManager.Instance.playerSnake.bombSpeed -= 20;
        if (PlayerManager.Instance.playerSnake.bombSpeed < 100) PlayerManager.Instance.playerSnake.bombSpeed = 100;
        foreach (SnakeBody snakeBody in PlayerManager.Instance.playerSnake.bodyList)
        {
            snakeBody.bombSpeed -= 20;
            if (snakeBody.bombSpeed < 100) snakeBody.bombSpeed = 100;
        }

        bombTick++;
        // After the 30th tick the timer stops and the state machine moves to GameStateRetry, whose
        // change runs this state's OnExit.
        if (bombTick == 30)
        {
            bodyBombEffectTimer.SetActive(false);
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStateRetry);
        }
    }

    public void InitBombData()
    {
        bombTick = 0;
        // Each piece gets a random speed between 800 and 1400 and a destination within 4000 units
        // of the head's current position, where all segments were gathered.
        PlayerManager.Instance.playerSnake.bombSpeed = Random.Range(800f, 1400f);
        PlayerManager.Instance.playerSnake.bombDest = Random.insideUnitCircle * 4000 + (Vector2)PlayerManager.Instance.playerSnake.transform.position;

        foreach (SnakeBody snakeBody in PlayerManager.Instance.playerSnake.bodyList)
        {
            snakeBody.bombSpeed = Random.Range(800f, 1400f);
            snakeBody.bombDest = Random.insideUnitCircle * 4000 + (Vector2)PlayerManager.Instance.playerSnake.transform.position;
        }
    }
}
