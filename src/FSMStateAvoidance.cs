/*
 * Steers a snake away from crowding until no obstacle remains, then returns it to circling or
 * wandering. Every 0.3 seconds by default, Action may first hand off to escape. While another
 * snake keeps it enclosed at fearEnclosedDegree, Action grows fearRadius by fearRadiusDelta, uses
 * that as the avoidance radius and switches to high speed. If CheckAvoidance still finds a
 * direction, the destination moves that way. Otherwise the state changes to around if present,
 * else to wander. Entry and exit change speeds only while the game state is GameStatePlayLevel.
 */
using UnityEngine;

public class FSMStateAvoidance : FSMState
{
    private SnakeHead snakeHead;
    /// <summary>
    /// Defaults to false, so OnEnter keeps normal speed unless SetHighSpeed(true) was called;
    /// HighSpeed in Action ignores this flag.
    /// </summary>
    private bool isHighSpeed;

    private TimedTask2 timeAITask = new TimedTask2(true, 0.3f);//每0.3秒做一次决策
    private float avoidanceCheckRadius = 150f;

    private float fearRadius = 100f;
    private float fearRadiusDelta = 2;
    private float fearEnclosedDegree = 360;
    private float escapeEnclosedDegree = 135;

    public FSMStateAvoidance(SnakeHead _snakeHead)
    {
        stateType = STATETYPE.StateAvoidance;
        this.snakeHead = _snakeHead;
        fearRadius = 100;
    }

    public void SetAITick(float _second)
    {
        timeAITask.SetDuration(_second);
    }
    public void SetAvoidanceCheckRadius(float _checkRadius)
    {
        avoidanceCheckRadius = _checkRadius;
    }



    public void SetHighSpeed(bool _isHighSpeed)
    {
        isHighSpeed = _isHighSpeed;
    }

    public void SetFearRadius(float _radius)
    {
        fearRadius = _radius;
    }
    public void SetFearRadiusDelta(float _delta)
    {
        fearRadiusDelta = _delta;
    }

    public void SetFearEnclosedDegree(float _degree)
    {
        fearEnclosedDegree = _degree;
    }
    public void SetEscapeEnclosedDegree(float _degree)
    {
        escapeEnclosedDegree = _degree;
    }
 

    public override void OnEnter()
    {
        // Resets to 100 on every entry, overriding SetFearRadius, so growth restarts each time.
        fearRadius = 100;

        if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel && isHighSpeed && snakeHead.bodyList.Count > 5)
        {
            snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
            snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;
        }

    }

    public override void OnExit()
    {
        if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel)
        {
            snakeHead.lineSpeed = ConfigManager.Instance.lineSpeed;
            snakeHead.angleSpeed = ConfigManager.Instance.angleSpeed;
        }
    }

    public void HighSpeed(SnakeHead _snakeHead)
    {
        if (_snakeHead.bodyList.Count > 5)
        {
            // The enclosed sound plays only on the switch from normal speed, not on every tick
            // already at high speed.
            if (_snakeHead.lineSpeed == ConfigManager.Instance.lineSpeed)
            {
                SoundManager.Instance.PlaySnakeEnclosedNo(_snakeHead.transform.position);
            }
            _snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
            _snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;

        }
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
        //蛇回避处理
        // 四周封闭进入逃跑状态
        if (fsmSys.HasState(STATETYPE.StateEscape))
        {
            SnakeHead escapeFromSnakeHead = null;
            if (SensorSystem.CheckEscape(_snakeHead, ref escapeFromSnakeHead,3) && SensorSystem.IsNeedEscape(_snakeHead, escapeFromSnakeHead, escapeEnclosedDegree))
                fsmSys.ChangeState(STATETYPE.StateEscape);
        }

        SnakeHead avoidSnakeHead = null;
        if (SensorSystem.CheckEscape(_snakeHead, ref avoidSnakeHead,3) && SensorSystem.IsNeedEscape(_snakeHead, avoidSnakeHead, fearEnclosedDegree))
        {
            // The first enclosed tick replaces the default check radius of 150 with 102. With
            // delta 2, five such ticks raise it to 110.
            fearRadius += fearRadiusDelta;
            SetAvoidanceCheckRadius(fearRadius);
            HighSpeed(_snakeHead);
        }

        // [优先级2]
        // 判断当前是否拥挤，进入避障状态
        if (fsmSys.HasState(STATETYPE.StateWander))
        {
            Vector3 avoidanceDirection = Vector3.zero;
            // Uses avoidanceCheckRadius, which the fear step above may just have replaced.
            if (SensorSystem.CheckAvoidance(_snakeHead, null, ref avoidanceDirection, avoidanceCheckRadius, null))
                _snakeHead.destination = _snakeHead.transform.position + avoidanceDirection;
            else
            {
                if (fsmSys.HasState(STATETYPE.StateAround))
                {
                    fsmSys.ChangeState(STATETYPE.StateAround);
                }
                else
                {
                    fsmSys.ChangeState(STATETYPE.StateWander);
                }
            }
        }

    }
}
