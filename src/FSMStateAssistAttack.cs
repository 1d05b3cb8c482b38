/*
 * Makes a snake trail the tail of another snake given through SetAssist, alongside a second snake
 * recorded as the one being attacked. Each tick, Action points the destination at the last body
 * part of assistAttackerSnakeHead. It speeds up when that tail is more than 50 units away and
 * returns to normal speeds when closer. It leaves for the eat state when the followed snake is
 * dead or when IsEncloseDegree fails at 120 degrees. Like the other states, it then checks
 * revenge, escape and finally avoidance. SetAssist must be called right after switching to this
 * state, as FSMStateApproach does.
 */
using UnityEngine;

public class FSMStateAssistAttack : FSMState
{
    private SnakeHead snakeHead;
    private SnakeHead assistAttackerSnakeHead;
    private SnakeHead beAttackedSnakeHead;
    private TimedTask2 aiTaskTimer = new TimedTask2(true, 0.6f);//每0.6秒做一次决策
    float avoidanceCheckRadius = 75f;
    private float escapeEnclosedDegree = 135;

    public FSMStateAssistAttack(SnakeHead _snakeHead)
    {
        stateType = STATETYPE.StateAssistAttack;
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

    public void SetAssist(SnakeHead _snakeHead, SnakeHead _beAttacked)
    {
        assistAttackerSnakeHead = _snakeHead;
        beAttackedSnakeHead = _beAttacked;
    }

    public void SetEscapeEnclosedDegree(float _degree)
    {
        escapeEnclosedDegree = _degree;
    }


    #region 公共接口
    public override void OnEnter()
    {

    }

    public override void OnExit()
    {

            // Always resets to normal speeds, since Action may have left high speeds set.
            snakeHead.lineSpeed = ConfigManager.Instance.lineSpeed;
            snakeHead.angleSpeed = ConfigManager.Instance.angleSpeed;
    }

    public override void Update(SnakeHead _snakeHead)
    {
        if (aiTaskTimer.GetActive())
        {
            aiTaskTimer.AddTime();
            if (aiTaskTimer.IsTimeUp())
            {
                aiTaskTimer.Reset();
                Action(_snakeHead);
            }
        }
    }

    public void Action(SnakeHead _snakeHead)
    {
        // A dead followed snake sends this snake to the eat state, but the checks below still run
        // after the change.
        if(fsmSys.HasState(STATETYPE.StateToEat) && assistAttackerSnakeHead != null && assistAttackerSnakeHead.snakeState == STATETYPE.StateDead)
        {
            fsmSys.ChangeState(STATETYPE.StateToEat);
        }

        if (assistAttackerSnakeHead != null && assistAttackerSnakeHead.snakeState != STATETYPE.StateDead)
        {
            // bodyList must be non-empty here, since its last entry is read.
            _snakeHead.destination = assistAttackerSnakeHead.bodyList[assistAttackerSnakeHead.bodyList.Count - 1].transform.position;
        }

        if(assistAttackerSnakeHead != null && assistAttackerSnakeHead.snakeState != STATETYPE.StateDead)
        {
            // Compares squared lengths to avoid a square root. 50 squared is 2500, so a tail 60
            // units away (3600) triggers high speed and one 40 units away (1600) restores normal
            // speed.
            if((assistAttackerSnakeHead.bodyList[assistAttackerSnakeHead.bodyList.Count-1].transform.position - _snakeHead.transform.position).sqrMagnitude > Mathf.Pow(50f,2f))
            {
                // As elsewhere, snakes with five or fewer body parts keep their speed when far
                // away.
                if(_snakeHead.bodyList.Count > 5)
                {
                    _snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
                    _snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;
                }
            }
            else
            {
                _snakeHead.lineSpeed = ConfigManager.Instance.lineSpeed;
                _snakeHead.angleSpeed = ConfigManager.Instance.angleSpeed;
            }
        }
        // 火力全开，包抄几蛇，让他们无处可逃
        if (fsmSys.HasState(STATETYPE.StateToEat))
        {
            // Leaves for the eat state when the two snakes no longer satisfy the 120 degree
            // enclosure test.
            if (!SensorSystem.IsEncloseDegree(assistAttackerSnakeHead,beAttackedSnakeHead, 120))
            {
                fsmSys.ChangeState(STATETYPE.StateToEat);
            }
        }

        if (fsmSys.HasState(STATETYPE.StateRevenge))
        {
            Vector3 dangerousPosition = Vector3.zero;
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

        // 四周封闭进入逃跑状态
        if (fsmSys.HasState(STATETYPE.StateEscape))
        {
            SnakeHead escapeFromSnakeHead = null;
            if (SensorSystem.CheckEscape(_snakeHead, ref escapeFromSnakeHead,3) && SensorSystem.IsNeedEscape(_snakeHead,escapeFromSnakeHead,escapeEnclosedDegree))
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
                    // The offset is added to the head position, overwriting the tail destination
                    // set earlier in this tick.
                    _snakeHead.destination = _snakeHead.transform.position + avoidanceDirection;
                    fsmSys.ChangeState(STATETYPE.StateAvoidance);
                }
            }
        }

    }
    #endregion

}
