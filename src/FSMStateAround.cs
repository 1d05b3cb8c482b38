/*
 * Makes a snake circle a fixed point at a set radius. On each tick (0.02 seconds by default),
 * Update reapplies high speed and calls Action. Action moves the destination a small step around
 * target, then checks whether to switch to the avoidance state. target and radius come from the
 * three-argument constructor or from SetTarget and SetRadius, and radius must be positive before
 * the first tick.
 */
using UnityEngine;

public class FSMStateAround : FSMState
{
    private SnakeHead snakeHead;

    private TimedTask2 aiTaskTimer = new TimedTask2(true, 0.02f);//每0.02秒做一次决策

    private Vector3 target;
    private float radius;
    /// <summary>
    /// Only OnEnter consults this flag; Update calls HighSpeed on every tick regardless.
    /// </summary>
    private bool isHighSpeed = true;

    public FSMStateAround(SnakeHead _snakeHead)
    {
        stateType = STATETYPE.StateAround;
        this.snakeHead = _snakeHead;
    }

    public FSMStateAround(SnakeHead _snakeHead, Vector3 _target, float _radius)
    {
        stateType = STATETYPE.StateAround;
        this.snakeHead = _snakeHead;
        this.target = _target;
        this.radius = _radius;
    }

    public void SetAITick(float _second)
    {
        aiTaskTimer.SetDuration(_second);
    }

    public void SetTarget(Vector3 _v3)
    {
        target = _v3;
    }

    public void SetRadius(float _radius)
    {
        radius = _radius;
    }

    public void SetHighSpeed(bool _isHighSpeed)
    {
        isHighSpeed = _isHighSpeed;
    }

    #region 公共接口

    private void HighSpeed()
    {
        // Switches only from the normal line speed, so repeated calls do nothing once high speed
        // or any other value is in place.
        if (snakeHead.lineSpeed == ConfigManager.Instance.lineSpeed && snakeHead.bodyList.Count > 5)
        {
            snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
            snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;
        }
    }

    public override void OnEnter()
    {
        if (isHighSpeed)
        {
            HighSpeed();
        }
    }

    public override void OnExit()
    {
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
                HighSpeed();
                Action(_snakeHead);
            }
        }
    }

    public void Action(SnakeHead _snakeHead)
    {
        // [优先级1]
        // 围绕运动
        Around(_snakeHead);

        // [优先级2]
        // 判断当前是否拥挤，进入避障状态
        if (fsmSys.HasState(STATETYPE.StateAvoidance))
        {
            SnakeHead escapeFromSnakeHead = null;
            // Uses 360 as the angle here, and on success switches to avoidance rather than escape.
            if (SensorSystem.CheckEscape(_snakeHead, ref escapeFromSnakeHead, 3) && SensorSystem.IsNeedEscape(_snakeHead, escapeFromSnakeHead, 360))
                fsmSys.ChangeState(STATETYPE.StateAvoidance);
        }

        if (fsmSys.HasState(STATETYPE.StateEscape))
        {
        }
    }

    // 围绕目标运动
    public void Around(SnakeHead _snakeHead)
    {
        // Example: a 0.02 second tick at line speed 100 moves 2 units. On radius 50 the
        // circumference is about 314, so the step is about 2.3 degrees.
        float moveDistance = aiTaskTimer.GetDuration() * snakeHead.lineSpeed;
        float deltaAngle = moveDistance * 360f / (2f * Mathf.PI * radius);
        // Negating the angle reverses the direction of rotation about z, which fixes the sense of
        // circling.
        deltaAngle *= -1f;
        Vector3 oriDestination = snakeHead.transform.position - target;
        Vector3 rotatedDestination = Quaternion.Euler(0, 0, deltaAngle) * oriDestination;
        // Normalizing and scaling by radius pulls the destination back onto the circle even if the
        // head has drifted inward or outward.
        snakeHead.destination = target + rotatedDestination.normalized * radius;
    }

    #endregion
}
