/*
 * Steers a snake toward nearby food and re-decides on a timer. Update advances aiTaskTimer each
 * frame, and when a period elapses Action runs a fixed sequence of SensorSystem checks. Each check
 * that passes may call ChangeState or overwrite the snake's destination. No check returns early,
 * so a later check can override an earlier decision in the same tick. OnEnter raises speed for
 * snakes with more than five body parts, and OnExit restores the configured normal speeds.
 */
using UnityEngine;

public class FSMStateApproach : FSMState
{
    private SnakeHead snakeHead;
    private TimedTask2 aiTaskTimer = new TimedTask2(true, 0.5f); //每0.x秒做一次决策
    /// <summary>
    /// Search radius passed to LookForLargeFood.
    /// </summary>
    private float competeEatView = 100f;
    /// <summary>
    /// Radius passed to CheckAvoidance in the last check of Action.
    /// </summary>
    private float avoidanceCheckRadius = 80f;
    private float powerUpSnakeView = 300f;//超级食物出现在 x 以内能马上寻食
    /// <summary>
    /// Angle threshold handed to IsNeedEscape when deciding whether to flee.
    /// </summary>
    private float escapeEnclosedDegree = 135;
    /// <summary>
    /// Distance limit passed to CheckApproach.
    /// </summary>
    private float approachDistance = 120f;

    public  FSMStateApproach(SnakeHead _snakeHead)
    {
        stateType = STATETYPE.StateApproach;
        this.snakeHead = _snakeHead;
    }

    public void SetAITick(float _second)
    {
        aiTaskTimer.SetDuration(_second);
    }
    public void SetAvoidanceCheckRadius(float _checkRadius)
    {
        avoidanceCheckRadius = _checkRadius;
    }

    public void SetCompeteEatView(float _view)
    {
        competeEatView = _view;
    }
    public void SetPowerUpSnakeView(float _view)
    {
        powerUpSnakeView = _view;
    }

    public void SetEscapeEnclosedDegree(float _degree)
    {
        escapeEnclosedDegree = _degree;
    }

    public void SetApproachDistance(float _distance)
    {
        approachDistance = _distance;
    }

    #region 公共接口
    public override void OnEnter()
    {
        // Only snakes with more than five body parts get high speeds; with five or fewer, the
        // current speeds stay as they are.
        if( snakeHead.bodyList.Count > 5)
        {
            snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
            snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;
        }
    }

    public override void OnExit()
    {
        // Restores normal speeds unconditionally, even if OnEnter left them unchanged.
        snakeHead.lineSpeed = ConfigManager.Instance.lineSpeed;
        snakeHead.angleSpeed = ConfigManager.Instance.angleSpeed;
    }

    public override void Update(SnakeHead _snakeHead)
    {
        // The timer advances once per frame, and Action runs only when the period elapses. With a
        // 0.5 second tick at 60 frames per second, that is about once every 30 frames.
        if (aiTaskTimer.GetActive())
        {
            aiTaskTimer.AddTime();
            if (aiTaskTimer.IsTimeUp())
            {
                // Reset comes before Action, so the next period counts from this tick even if
                // Action switches to another state.
                aiTaskTimer.Reset();
                Action(_snakeHead);
            }
        }
    }

    /// <summary>
    /// Checks run in priority-numbered order but none returns early. When several pass, the last
    /// ChangeState wins and destination holds the last value written.
    /// </summary>
    public void Action(SnakeHead _snakeHead)
    {
        // [优先级1]
        // Check to approach food.
        if (fsmSys.HasState(STATETYPE.StateToEat))
        {
            Vector3 targetFood = Vector3.zero;
            // When CheckApproach succeeds, the destination follows targetFood; when it fails,
            // control goes to the eat state, yet the remaining checks still run.
            if (SensorSystem.CheckApproach(_snakeHead, ref targetFood, approachDistance))
                _snakeHead.destination = targetFood;
            else
                fsmSys.ChangeState(STATETYPE.StateToEat);
        }

        // [优先级2]
        // Check for assistant attack.
        if (fsmSys.HasState(STATETYPE.StateAssistAttack))
        {
            SnakeHead assistAttackerSnakeHead = null;
            SnakeHead beAttackedSnakeHead = null;
            // SetAssist is called after ChangeState because CurrentState is the assist state only
            // once the change has been made, which the cast relies on.
            if (SensorSystem.CheckAssistAttack(_snakeHead, ref assistAttackerSnakeHead, ref beAttackedSnakeHead))
            {
                fsmSys.ChangeState(STATETYPE.StateAssistAttack);
                (fsmSys.CurrentState as FSMStateAssistAttack).SetAssist(assistAttackerSnakeHead, beAttackedSnakeHead);
            }
        }

        // [优先级3]
        // 寻找两倍以上食物进行竞争式吃
        if (fsmSys.HasState(STATETYPE.StateCompeteEat))
        {
            Vector3 foodPosition = Vector3.zero;
            if (SensorSystem.LookForLargeFood(_snakeHead, ref foodPosition,competeEatView))
            {
                _snakeHead.destination = foodPosition;
                fsmSys.ChangeState(STATETYPE.StateCompeteEat);
            }
        }

        // [优先级4]
        // 发现超级食物，进入追踪超级食物状态
        if (fsmSys.HasState(STATETYPE.StatePursuitPowerUps))
        {
            PowerUps powerUps = null;
            // A pursuit starts only if more than 7 seconds have passed since powerUpGiveUpTime; a
            // give-up at time 100 blocks it until after time 107.
            if (SensorSystem.LookForPowerUps(_snakeHead, ref powerUps, powerUpSnakeView) && Time.time - fsmSys.powerUpGiveUpTime > 7f)//智能蛇检查超级食物
            {
                fsmSys.ChangeState(STATETYPE.StatePursuitPowerUps);
                (fsmSys.CurrentState as FSMStatePursuitPowerUps).SetPowerUp(powerUps);
            }
        }

        // [优先级5]
        // 判断是否有超过自己两倍的危险蛇，进入报复状态（狭路相逢勇者胜）
        if (fsmSys.HasState(STATETYPE.StateRevenge))
        {
            Vector3 dangerousPosition = Vector3.zero;
            // 640 is the search radius passed to CheckRevenge. The revenge state is entered only
            // when that state also reports IsRechargeOK.
            if (SensorSystem.CheckRevenge(_snakeHead, ref dangerousPosition, 640f))//检查危险蛇
            {
                FSMState stateRevenge = fsmSys.GetState(STATETYPE.StateRevenge);
                if ((stateRevenge as FSMStateRevenge).IsRechargeOK())
                {
                    _snakeHead.destination = dangerousPosition;
                    fsmSys.ChangeState(STATETYPE.StateRevenge);
                }
            }       
        }

        // [优先级6]
        // 四周放慢或者封闭进入逃跑状态
        if (fsmSys.HasState(STATETYPE.StateEscape))
        {
            SnakeHead escapeFromSnakeHead = null;
            // Because && short-circuits, IsNeedEscape is not reached after a failed CheckEscape.
            if (SensorSystem.CheckEscape(_snakeHead, ref escapeFromSnakeHead, 3) && SensorSystem.IsNeedEscape(_snakeHead, escapeFromSnakeHead, escapeEnclosedDegree))
                fsmSys.ChangeState(STATETYPE.StateEscape);
        }

        // [优先级7]
        // 判断当前是否拥挤，进入避障状态
        {
            // This avoidance operation must be the last check.
            if (fsmSys.HasState(STATETYPE.StateAvoidance))
            {
                Vector3 avoidanceDirection = Vector3.zero;
                // Passes revengeSnakeHead as the last argument, where the other states in this
                // document pass null.
                if (SensorSystem.CheckAvoidance(_snakeHead, null, ref avoidanceDirection, avoidanceCheckRadius, _snakeHead.revengeSnakeHead))
                {
                    // avoidanceDirection is an offset, so it is added to the current head position
                    // to get a world-space destination.
                    _snakeHead.destination = _snakeHead.transform.position + avoidanceDirection;
                    fsmSys.ChangeState(STATETYPE.StateAvoidance);
                }
            }
        }
    }

    #endregion
}
