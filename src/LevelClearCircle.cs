/*
 * Declares the top-level game state enum and a sprite effect that keeps itself centred on the
 * player snake. On each expiry of its 0.03-second timer, the effect grows a little and fades a
 * little.
 */
using UnityEngine;

public enum GAMESTATETYPE
{
    NullStateType,//0
    GameStateMainMenu,
    GameStateCreatePlayer,
    GameStateEnterName,
    GameStateShowVideo,
    GameStatePlayLevel,
    GameStatePopMenu,
    GameStateOption,
    GameStateHelp,
    GameStateConfirm,
    GameStateTeamMode,
    GameStateMiniGame,
    GameStateCredits,
    GameStateEgg,
    GameStateScore,
    GameStateRetry,
    GameStateCutSceneSuccess,
    GameStateCutSceneRetry,
    GameStateEggLevelEndMessage,
    GameStateTeamModeEndMessage,
    GameStateNewFeature,
    GameStateTimeTrial,
    GameStateChallenge,
    GameStateRank,
    GameStateRanking,
    GameStateMessage,
}

public class LevelClearCircle : MonoBehaviour
{
    public SpriteRenderer sr; 

    public TimedTask2 Timer1
        = new TimedTask2(true, 0.03f);

    // Use this for initialization
    void Start()
    {
        sr = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer is advanced only while it is active, and each expiry resets it and applies one
        // effect step. The effect therefore advances in fixed timed steps rather than once per
        // frame.
        if (Timer1.GetActive())
        {
            Timer1.AddTime();
            if (Timer1.IsTimeUp())
            {
                Timer1.Reset();
                UpdateEffect();
            }
        }
        if (PlayerManager.Instance.playerSnake != null)
        {
            // Converting the Vector2 to a position sets z to 0, so only the snake's x and y are
            // followed.
            transform.position = new Vector2(PlayerManager.Instance.playerSnake.transform.position.x, PlayerManager.Instance.playerSnake.transform.position.y);
        }


    }

    public void UpdateEffect()
    {
        float tscale = 2.0f;
        // If the timer duration is 0.03, each step adds 0.06 to both x and y scale, while alpha
        // drops 0.02, so a fully opaque sprite becomes invisible after 50 steps.
        float scaledelta = tscale * Timer1.GetDuration();
        transform.localScale = new Vector3(transform.localScale.x + scaledelta, transform.localScale.y + scaledelta, 1.0f);

        float alpha = 0.02f;
        Color tColor = Color.white;
        float colorA = 1.0f;
        colorA = sr.color.a - alpha;
        // Clamping keeps alpha from going negative once the fade is complete.
        if (colorA < 0.0f)
        {
            colorA = 0.0f;
        }
        tColor = new Color(sr.color.r, sr.color.g, sr.color.b, colorA);
        sr.color = tColor;
    }
}
