/*
 * Keeps a snake heading for large food found within competeEatView and returns to wander once none
 * is seen. Every 0.3 seconds by default, Action refreshes the destination. It then checks
 * power-ups, revenge, escape and avoidance in order, and any of these may switch state. isPlayer,
 * fixed by the constructor, stops OnEnter and OnExit from changing speeds, so a player's snake
 * keeps its own speed.
 */
using UnityEngine;

public class FSMStateCompeteEat : FSMState
{
    private SnakeHead snakeHead;
    private bool isPlayer;

    private TimedTask2 timeAITask = new TimedTask2(true, 0.3f);//每0.3秒做一次决策
    private float competeEatView = 100f;
    private float avoidanceCheckRadius = 150f;
    private float powerUpSnakeView = 300f;//超级食物出现在 x 以内能马上寻食

    private float escapeEnclosedDegree = 135;

    public FSMStateCompeteEat(SnakeHead _snakeHead, bool _isPlayer)
    {
        stateType = STATETYPE.StateCompeteEat;
        this.snakeHead = _snakeHead;
        this.isPlayer = _isPlayer;
    }

    public void SetAITick(float _second)
    {
        timeAITask.SetDuration(_second);
    }

    public void SetCompeteEatView(float _view)
    {
        competeEatView = _view;
    }

    public void SetAvoidanceCheckRadius(float _checkRadius)
    {
        avoidanceCheckRadius = _checkRadius;
    }
    public void SetPowerUpSnakeView(float _view)
    {
        powerUpSnakeView = _view;
    }

    public void SetEscapeEnclosedDegree(float _degree)
    {
        escapeEnclosedDegree = _degree;
    }

    public override void Update(SnakeHead _snakeHead)
    {
        if (timeAITask.GetActive())
        {
            timeAITask.AddTime();
            if (timeAITask.IsTimeUp())
            {
                timeAITask.Reset();
                Action(_snakeHead);
            }
        }
    }
    public void Action(SnakeHead _snakeHead)
    {
        // 寻找两倍以上食物进行竞争式吃
        if (fsmSys.HasState(STATETYPE.StateWander))
        {
            Vector3 foodPosition = Vector3.zero;
            if (SensorSystem.LookForLargeFood(_snakeHead,ref foodPosition,competeEatView))
            {
                _snakeHead.destination = foodPosition;
            }
            else
            {
                fsmSys.ChangeState(STATETYPE.StateWander);
            }
        }

        // 发现超级食物，进入追踪超级食物状态
        if (fsmSys.HasState(STATETYPE.StatePursuitPowerUps))
        {
            PowerUps powerUps = null;
            // Same 7 second wait after powerUpGiveUpTime as the other states. SetPowerUp follows
            // ChangeState so that CurrentState is the pursuit state when cast.
            if (SensorSystem.LookForPowerUps(_snakeHead, ref powerUps, powerUpSnakeView) && Time.time - fsmSys.powerUpGiveUpTime > 7f) {
                fsmSys.ChangeState(STATETYPE.StatePursuitPowerUps);
                (fsmSys.CurrentState as FSMStatePursuitPowerUps).SetPowerUp(powerUps);
            }
        }

        // 判断是否有超过自己两倍的危险蛇，进入规避状态（狭路相逢）
        if (fsmSys.HasState(STATETYPE.StateRevenge))
        {
            Vector3 dangerousPosition = Vector3.zero;
            // 640 is the same revenge search radius the other states use.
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

        // 四周放慢或者封闭进入逃跑状态
        if (fsmSys.HasState(STATETYPE.StateEscape))
        {
            SnakeHead escapeFromSnakeHead = null;
            // CheckEscape must succeed before IsNeedEscape is evaluated.
            if (SensorSystem.CheckEscape(_snakeHead, ref escapeFromSnakeHead,3) && SensorSystem.IsNeedEscape(_snakeHead, escapeFromSnakeHead, escapeEnclosedDegree))
                fsmSys.ChangeState(STATETYPE.StateEscape);
        }

        // 判断当前是否拥挤，进入避障状态
        {
            // This avoidance operation must be the last check.
            if (fsmSys.HasState(STATETYPE.StateAvoidance))
            {
                Vector3 avoidanceDirection = Vector3.zero;
                if (SensorSystem.CheckAvoidance(_snakeHead, null, ref avoidanceDirection, avoidanceCheckRadius, null))
                {
                    // When avoidance triggers, the food destination set earlier in this tick is
                    // overwritten by the head position plus the offset.
                    _snakeHead.destination = _snakeHead.transform.position + avoidanceDirection;
                    fsmSys.ChangeState(STATETYPE.StateAvoidance);
                }
            }
        }
    }
    public override void OnEnter()
    {
        if (!isPlayer)
        {
            // Only snakes with more than five body parts speed up.
            if (snakeHead.bodyList.Count > 5)
            {
                snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
                snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;
            }
        }

    }
    public override void OnExit()
    {
        if (!isPlayer)
        {
            // Restores normal speeds only for non-player snakes, matching OnEnter.
            snakeHead.lineSpeed = ConfigManager.Instance.lineSpeed;
            snakeHead.angleSpeed = ConfigManager.Instance.angleSpeed;
        }
    }
}
