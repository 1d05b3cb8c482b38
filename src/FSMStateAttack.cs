/*
 * Hunts one enemy snake, set through SetEnemy, by circling it while other opportunities are still
 * checked. Update runs two timers. timeAITask triggers Action on every tick. timeTaskGiveUp,
 * activated in OnEnter, calls GiveUp after 15 seconds by default. GiveUp switches to wander and
 * starts a recharge cooldown, which Recharging counts down and IsRechargeOK reports on. Action
 * first steers through AttackEnemy and TryAttack, then checks compete-eat, power-ups and
 * avoidance, passing the enemy in excludeSnakes. SetEnemy marks the enemy's state, and OnExit
 * undoes the mark unless the enemy died.
 */
using UnityEngine;
public class FSMStateAttack : FSMState
{
    private SnakeHead snakeHead;
    /// <summary>
    /// Set once the enemy is found fully enclosed; after that the enclosure test is skipped until
    /// OnEnter clears it.
    /// </summary>
    bool IsFullEnclosed;

    private TimedTask2 timeAITask = new TimedTask2(true, 0.02f);//每0.02秒做一次决策
    /// <summary>
    /// Activated by OnEnter through ActiveGiveUp and switched off again after it fires once.
    /// </summary>
    private TimedTask2 timeTaskGiveUp = new TimedTask2(false, 15f);

    private SnakeHead enemyHead;
    /// <summary>
    /// Single-slot array reused as the exclusion list for CheckAvoidance; SetEnemy fills it.
    /// </summary>
    private SnakeHead[] excludeSnakes = new SnakeHead[1];
    private float safeDistance = 20f;
    private float competeEatView = 100f;
    private float avoidanceCheckRadius = 150f;
    private float powerUpSnakeView = 300f;//超级食物出现在 x 以内能马上寻食
    private float rechargeTime = 20;//恢复时间

    /// <summary>
    /// Remaining cooldown in seconds. GiveUp sets it to rechargeTime, and Recharging lowers it to
    /// exactly 0.
    /// </summary>
    private float rechargeTick;//蛇的报复时间状态
    private bool onlyPlayer = true;
    public FSMStateAttack(SnakeHead _snakeHead)
    {
        stateType = STATETYPE.StateAttack;
        this.snakeHead = _snakeHead;
    }

    public FSMStateAttack(SnakeHead _snakeHead,float _safeDistance)
    {
        stateType = STATETYPE.StateAttack;
        this.snakeHead = _snakeHead;
        this.safeDistance = _safeDistance;
    }

    public void SetAITick(float _second)
    {
        timeAITask.SetDuration(_second);
    }

    public void SetSafeDistance(float _distance)
    {
        safeDistance = _distance;
    }

    public void SetEnemy(SnakeHead _snakeHead)
    {
        enemyHead = _snakeHead;
        // _snakeHead must not be null, since its state is written immediately.
        enemyHead.snakeState = STATETYPE.StateBeAttacked;
        excludeSnakes[0] = enemyHead;
    }

    public void SetGiveUpTime(float _second)
    {
        timeTaskGiveUp.SetDuration(_second);
    }

    public void ActiveGiveUp()
    {
        timeTaskGiveUp.SetActive(true);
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

    public void SetAttackSafeRadius(float _radius)
    {
        safeDistance = _radius;
    }

    public void SetRechargeTime(float _second)
    {
        rechargeTime = _second;
    }

    public void SetOnlyPlayer(bool _onlyPlayer)
    {
        onlyPlayer = _onlyPlayer;
    }
    public bool GetOnlyPlayer()
    {
        return onlyPlayer;
    }
    #region 公共接口
    public void Recharging()
    {
        // Nothing happens once the cooldown is spent. The clamp below lands it on exactly zero:
        // 0.01 minus a 0.016 frame gives -0.006, which becomes 0.
        if (rechargeTick <= 0)
        {
            return;
        }
        rechargeTick -= Time.deltaTime;
        if (rechargeTick < 0)
        {
            rechargeTick = 0;
        }
    }
    public bool IsRechargeOK()
    {
        // The exact comparison works because Recharging clamps negatives to 0. The field also
        // starts at 0, so a fresh state reports ready.
        if (rechargeTick == 0)
        {
            return true;
        }
        return false;
    }
    public override void OnEnter()
    {
        ActiveGiveUp();
        // Cleared on each entry so the full-enclosure check runs again for a new attack.
        IsFullEnclosed = false;

        if (snakeHead.bodyList.Count > 5)
        {
            snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
            snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;

            // Plays the boss sound when any of the three boss flags is set, otherwise the normal
            // attack sound. No sound plays for snakes with five or fewer parts.
            if(snakeHead.bSmallBoss || snakeHead.bMiddleBoss || snakeHead.bLargeBoss)               
                SoundManager.Instance.PlayBossAttack(snakeHead.transform.position);
            else
                SoundManager.Instance.PlaySnakeAttack(snakeHead.transform.position);
        }

     }

    public override void OnExit()
    {

        snakeHead.lineSpeed = ConfigManager.Instance.lineSpeed;
        snakeHead.angleSpeed = ConfigManager.Instance.angleSpeed;
        // Gives a living enemy the wander state back, undoing the mark made in SetEnemy; a dead
        // enemy keeps its dead state.
        if (enemyHead != null && enemyHead.snakeState != STATETYPE.StateDead)
        {
            enemyHead.snakeState = STATETYPE.StateWander;
        }

        // The give-up sound plays on every exit, including exits caused by the enemy's death or by
        // another state taking over.
        SoundManager.Instance.PlaySnakeAttackGiveUp(snakeHead.transform.position);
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
        // The give-up timer advances every frame alongside the decision timer, independent of when
        // Action runs.
        if (timeTaskGiveUp.GetActive())
        {
            timeTaskGiveUp.AddTime();
            if (timeTaskGiveUp.IsTimeUp())
            {
                timeTaskGiveUp.Reset();
                timeTaskGiveUp.SetActive(false);
                GiveUp();
            }
        }
    }
    public void GiveUp()
    {
        // Without a wander state nothing happens and no cooldown is set. The timer is already
        // deactivated, so it does not retry until the next OnEnter.
        if (fsmSys.HasState(STATETYPE.StateWander))
        {
            Debug.Log("give up");
            fsmSys.ChangeState(STATETYPE.StateWander);
            rechargeTick = rechargeTime;
        }
    }
    /// <summary>
    /// AttackEnemy runs first and may already change state when the enemy is dead. The later checks
    /// still run and can override that choice.
    /// </summary>
    public void Action(SnakeHead _snakeHead)
    {
        // [优先级1]
        // Attack target enemy.
        AttackEnemy();

        // [优先级2]
        // 寻找两倍以上食物进行竞争式吃
        if (fsmSys.HasState(STATETYPE.StateCompeteEat))
        {
            Vector3 foodPosition = Vector3.zero;
            if (SensorSystem.LookForLargeFood(_snakeHead, ref foodPosition, competeEatView))
            {
                _snakeHead.destination = foodPosition;
                fsmSys.ChangeState(STATETYPE.StateCompeteEat);
            }
        }

        // [优先级3]
        // 发现超级食物，进入追踪超级食物状态
        if (fsmSys.HasState(STATETYPE.StatePursuitPowerUps))
        {
            PowerUps powerUps = null;
            if (SensorSystem.LookForPowerUps(_snakeHead, ref powerUps, powerUpSnakeView) && Time.time - fsmSys.powerUpGiveUpTime > 7f)//智能蛇检查超级食物
            {
                fsmSys.ChangeState(STATETYPE.StatePursuitPowerUps);
                (fsmSys.CurrentState as FSMStatePursuitPowerUps).SetPowerUp(powerUps);
            }
        }

        // [优先级4]
        // 判断当前是否拥挤，进入避障状态
        {
            // This avoidance operation must be the last check.
            if (fsmSys.HasState(STATETYPE.StateAvoidance))
            {
                Vector3 avoidanceDirection = Vector3.zero;
                // excludeSnakes carries the enemy, unlike the other states here, which pass null.
                if (SensorSystem.CheckAvoidance(_snakeHead, excludeSnakes, ref avoidanceDirection, avoidanceCheckRadius, null))
                {
                    _snakeHead.destination = _snakeHead.transform.position + avoidanceDirection;
                    fsmSys.ChangeState(STATETYPE.StateAvoidance);
                }
            }
        }

    }

    public void AttackEnemy()
    {
        // TryAttack always runs before the death check, so it still reads the enemy's mass centre
        // in the tick the enemy died.
        TryAttack();

        // 返程巡航
        if (!IsFullEnclosed)
        {
            // Once the enemy is fully enclosed, normal speed is restored so the snake slows while
            // keeping its circle.
            if (SensorSystem.IsFullEnclosed(snakeHead, enemyHead))
            {
                snakeHead.lineSpeed = ConfigManager.Instance.lineSpeed;
                snakeHead.angleSpeed = ConfigManager.Instance.angleSpeed;
                IsFullEnclosed = true;
            }
        }

        // A dead enemy is released, and the first available of compete-eat, eat or wander is
        // chosen; each return skips the rest.
        if (enemyHead.snakeState == STATETYPE.StateDead)
        {
            enemyHead = null;
            if (fsmSys.HasState(STATETYPE.StateCompeteEat))
            {
                
                fsmSys.ChangeState(STATETYPE.StateCompeteEat);
                return;

            }
            if (fsmSys.HasState(STATETYPE.StateToEat))
            {
                fsmSys.ChangeState(STATETYPE.StateToEat);
                return;
            }
            if (fsmSys.HasState(STATETYPE.StateWander))
            {
                fsmSys.ChangeState(STATETYPE.StateWander);
                return;
            }
        }
    }

    public void TryAttack()
    {
        // The enemy's mass centre and minimum body radius define a circle. The snake chases the
        // enemy's head while far away and orbits that circle when near.
        Vector2 snakeHeadCenter = SensorSystem.CalcMassCenter(enemyHead);
        float snakeMinRadius = SensorSystem.CalcSnakeMinRadius(enemyHead, snakeHeadCenter);

        // A margin of 30 times this snake's x scale is added to the enemy's radius.
        float _snakeBodyMinCircleRadius = snakeMinRadius + snakeHead.transform.localScale.x * 30f;
        float _snakeBaseRadius = _snakeBodyMinCircleRadius + safeDistance / 2;

        float distance = (snakeHeadCenter - (Vector2)snakeHead.transform.position).magnitude;
        // Example: min radius 100 and scale 1 give 130; safeDistance 20 gives base radius 140 and
        // a chase threshold of 190. At distance 250, the snake heads for the enemy head.
        if (distance > _snakeBodyMinCircleRadius + 3 * safeDistance)
        {
            Vector3 nextPosition = enemyHead.headDirection.normalized * Time.deltaTime * enemyHead.lineSpeed * 1f; //预判下一帧
            // Casting the Vector2 back to Vector3 leaves z at 0.
            snakeHead.destination = (Vector3)VectorTool.ToVector2(enemyHead.transform.position + nextPosition);
            return;
        }

        Vector3 directionToSnakeCenter = new Vector3(snakeHeadCenter.x, snakeHeadCenter.y, 0) - snakeHead.transform.position;
        // The sign of the cross product's z picks the rotation direction from which side of the
        // heading the centre lies on. Mathf.Sign returns 1 for zero.
        float clockWise = Mathf.Sign(Vector3.Cross(snakeHead.headDirection, directionToSnakeCenter).z);
        // Converts one frame's travel into degrees of arc on a circle of the base radius.
        float rotationAngle = clockWise * (Time.deltaTime * snakeHead.lineSpeed * 360f) / (2f * Mathf.PI * _snakeBaseRadius);
        // This vector points from the centre out to the snake before it is rotated.
        Vector3 oriDestination = -1f * directionToSnakeCenter;
        oriDestination = Quaternion.Euler(0, 0, rotationAngle) * oriDestination;



        float oriDirectionLength = directionToSnakeCenter.magnitude;
        // Lerp with 0.8 moves 80% of the way to the base radius: at distance 190 with base 140,
        // the new radius is 150.
        float radius = Mathf.Lerp(oriDirectionLength, _snakeBaseRadius, 0.8f);

        snakeHead.destination = (Vector3)snakeHeadCenter + oriDestination.normalized * radius;
    }

    #endregion
}
