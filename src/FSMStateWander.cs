/*
 * Makes the snake drift forward with a small left-right zigzag. On each AI tick it scans for
 * reasons to leave: food, approach, a much bigger snake, assist attack, large food, power-ups,
 * revenge, escape, a chest to guard and obstacles. Each scan runs only when the machine has that
 * state. All scans run in order even after one has changed state, so later matches replace earlier
 * ones. As in the to-eat state, speed boosting needs isHighSpeed and the play-level game state.
 */
using UnityEngine;

public class FSMStateWander : FSMState
{
    private SnakeHead snakeHead;
	bool isHighSpeed;
	/// <summary>
	/// Flips on each Action so the heading nudge alternates sides and the path stays roughly
	/// straight.
	/// </summary>
	int sign = 1;
    TimedTask2 timeAITask = new TimedTask2(true, 0.3f);
	float competeEatView = 100f;
	float avoidanceCheckRadius = 150f;
	float powerUpSnakeView = 300f;
	float escapeEnclosedDegree = 135f;
	float killBigBodyRatio = 3.5f;
	float approachDistance = 120f;

    public FSMStateWander(SnakeHead _snakeHead)
    {
        stateType = STATETYPE.StateWander;
		snakeHead = _snakeHead;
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

	public void SetHighSpeed(bool _isHighSpeed)
	{
		isHighSpeed = _isHighSpeed;
	}
	
	public void SetPowerUpSnakeView(float _view)
	{
		powerUpSnakeView = _view;
	}
	
	public void SetEscapeEnclosedDegree(float _degree)
	{
		escapeEnclosedDegree = _degree;
	}

	public void SetKillBigBodyRatio(float _ratio)
	{
		killBigBodyRatio = _ratio;
	}

	public void SetApproachDistance(float _distance)
	{
		approachDistance = _distance;
	}

	public override void OnEnter()
	{
		if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel
		&& isHighSpeed)
		{
			if (snakeHead.bodyList.Count > 5)
			{
				snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
				snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;
			}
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
        if (sign == 1)
		{
			sign = -1;
		}
		else
		{
			sign = 1;
		}
		// Uses the current frame's Time.deltaTime, not the tick length. With deltaTime 0.016 and
		// angleSpeed 100, the turn is 0.016 × 100 × 9 = 14.4 degrees, and the next tick turns to
		// the other side.
		float deltaAngle = sign * Time.deltaTime * _snakeHead.angleSpeed * 9f; 
		// The point 120 units ahead along headDirection, rotated about the z axis by deltaAngle;
		// any later check below may overwrite it.
		_snakeHead.destination = _snakeHead.transform.position + Quaternion.Euler(0f, 0f, deltaAngle) * _snakeHead.headDirection * 120f;

		//to eat food
		if (fsmSys.HasState(STATETYPE.StateToEat))
		{
			Vector3 vecFood = Vector3.zero;
			// The wander point is replaced by the food position only when food is found.
			if (SensorSystem.LookForFood(_snakeHead, ref vecFood))
			{
				_snakeHead.destination = vecFood;
				fsmSys.ChangeState(STATETYPE.StateToEat);
			}
		}
		
		//approach
		if (fsmSys.HasState(STATETYPE.StateApproach))
		{
			Vector3 vecApproach = Vector3.zero;
			if (SensorSystem.CheckApproach(_snakeHead, ref vecApproach, approachDistance))
			{
				fsmSys.ChangeState(STATETYPE.StateApproach);
			}
		}
		
		//kill big
		if (fsmSys.HasState(STATETYPE.StateKillBig))
		{
			SnakeHead headBigSnake = null;
			if (SensorSystem.CheckKillBig(_snakeHead, ref headBigSnake, killBigBodyRatio))
			{
				// ChangeState precedes the cast so CurrentState is the new state when the target
				// is handed over; assist attack and power-up pursuit below follow the same order.
				fsmSys.ChangeState(STATETYPE.StateKillBig);
				(fsmSys.CurrentState as FSMStateKillBig).SetBigSnake(headBigSnake);
			}
		}
		
		//assist attack
		if (fsmSys.HasState(STATETYPE.StateAssistAttack))
		{
			SnakeHead headAssist = null;
			SnakeHead headEnemy = null;
			if (SensorSystem.CheckAssistAttack(_snakeHead, ref headAssist, ref headEnemy))
			{
				fsmSys.ChangeState(STATETYPE.StateAssistAttack);
				(fsmSys.CurrentState as FSMStateAssistAttack).SetAssist(headAssist, headEnemy);
			}
		}

		//compete eat
		if (fsmSys.HasState(STATETYPE.StateCompeteEat))
		{
			Vector3 vecCompeteFood = Vector3.zero;
			if (SensorSystem.LookForLargeFood(_snakeHead, ref vecCompeteFood, competeEatView))
			{
				_snakeHead.destination = vecCompeteFood;
				fsmSys.ChangeState(STATETYPE.StateCompeteEat);
			}
		}

		//go and chase power up snake
		if (fsmSys.HasState(STATETYPE.StatePursuitPowerUps))
		{
			PowerUps powerUp = null;
			if (SensorSystem.LookForPowerUps(_snakeHead, ref powerUp, powerUpSnakeView))
			{
				// Waits more than 7 s after the last power-up give-up; for example, a stamp at 50
				// s allows chasing from just after 57 s.
				if (Time.time - fsmSys.powerUpGiveUpTime > 7f)
				{
					fsmSys.ChangeState(STATETYPE.StatePursuitPowerUps);
					(fsmSys.CurrentState as FSMStatePursuitPowerUps).SetPowerUp(powerUp);
				}
			}
		}

		//revenge
		if (fsmSys.HasState(STATETYPE.StateRevenge))
		{
			Vector3 vecRevengeFood = Vector3.zero;
			if (SensorSystem.CheckRevenge(_snakeHead, ref vecRevengeFood, 640f))
			{
				FSMState state = fsmSys.GetState(STATETYPE.StateRevenge);
				// The revenge state is fetched by type because it is not current yet, and its
				// cooldown must be over before entering.
				if ((state as FSMStateRevenge).IsRechargeOK())
				{
					_snakeHead.destination = vecRevengeFood;
					fsmSys.ChangeState(STATETYPE.StateRevenge);
				}
			}
		}

		//escape
		if (fsmSys.HasState(STATETYPE.StateEscape))
		{
			SnakeHead headBigSnake = null;
			// The && short-circuits, so IsNeedEscape runs only when CheckEscape has found a snake.
			if (SensorSystem.CheckEscape(_snakeHead, ref headBigSnake, 3)
			&& SensorSystem.IsNeedEscape(_snakeHead, headBigSnake, escapeEnclosedDegree))
			{
				fsmSys.ChangeState(STATETYPE.StateEscape);
			}
		}

		//guard
		if (fsmSys.HasState(STATETYPE.StateGuard))
		{
			Vector3 vecGuard = Vector3.zero;
			if (SensorSystem.CheckGuardChest(_snakeHead, ref vecGuard))
			{
				_snakeHead.destination = _snakeHead.transform.position + vecGuard;
				fsmSys.ChangeState(STATETYPE.StateGuard);
			}	
		}
		
		//avoidance
		if (fsmSys.HasState(STATETYPE.StateAvoidance))
		{
			Vector3 vecAvoidance = Vector3.zero;
			// Runs last so an obstacle overrides every earlier destination and state choice made
			// in this tick.
			if (SensorSystem.CheckAvoidance(_snakeHead, null, ref vecAvoidance, avoidanceCheckRadius, null))
			{
				_snakeHead.destination = _snakeHead.transform.position + vecAvoidance;
				fsmSys.ChangeState(STATETYPE.StateAvoidance);
			}
		}
    }
}
