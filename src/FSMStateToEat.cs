/*
 * Moves the snake toward food found by LookForFood. Each AI tick it also runs a fixed list of
 * checks that can switch it to another state: approach, kill big, assist attack, attack, compete
 * eat, power-up pursuit, revenge, escape, guard and avoidance. A check runs only when this snake's
 * machine has that state. Every check still runs after an earlier one has changed state, so a
 * match later in the list replaces an earlier one. Speed changes on entry and exit apply only
 * while the game is in the play-level state.
 */
using UnityEngine;

public class FSMStateToEat : FSMState
{
    private SnakeHead snakeHead;
	/// <summary>
	/// Set through SetHighSpeed; when false, entry keeps the current speeds.
	/// </summary>
	bool isHighSpeed;
    TimedTask2 timeAITask = new TimedTask2(true, 0.3f);
	float competeEatView = 100f;
	float avoidanceCheckRadius = 150f;
	float powerUpSnakeView = 300f;
	float attackBodyRatio = 1.3f;
	float killBigBodyRatio = 3.5f;
	float escapeEnclosedDegree = 135f;
	float approachDistance = 120f;

    public FSMStateToEat(SnakeHead _snakeHead)
    {
        stateType = STATETYPE.StateToEat;
        snakeHead = _snakeHead;
    }
	
	public void SetAITick(float _second)
	{
		timeAITask.SetDuration(_second);
	}

	public void SetAvoidanceCheckRadius(float _checkRadius)
	{
		avoidanceCheckRadius = _checkRadius;
	}
	
	public void SetCompeteEatView(float _view)
	{
		competeEatView = _view;
	}
	
	public void SetHighSpeed(bool _isHighSpeed)
	{
		isHighSpeed = _isHighSpeed;
	}

	public void SetPowerUpSnakeView(float _view)
	{
		powerUpSnakeView = _view;
	}
	
	public void SetAttackBodyRatio(float _ratio)
	{
		attackBodyRatio = _ratio;
	}
	
	public void SetKillBigBodyRatio(float _ratio)
	{
		killBigBodyRatio = _ratio;
	}
	
	public void SetEscapeEnclosedDegree(float _degree)
	{
		escapeEnclosedDegree = _degree;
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
		// Restores normal speeds only during play-level, so speeds raised on entry stay as they
		// are if the game state has changed by the time of exit.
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
		//wander
		if (fsmSys.HasState(STATETYPE.StateWander))
		{
			Vector3 vecFood = Vector3.zero;
			if (SensorSystem.LookForFood(_snakeHead, ref vecFood))
			{
				_snakeHead.destination = vecFood;
			}
			else
			{
				fsmSys.ChangeState(STATETYPE.StateWander);	
			}
		}
		
		//approach
		if (fsmSys.HasState(STATETYPE.StateApproach))
		{
			Vector3 vecApproach = Vector3.zero;
			// Unlike most checks, approach leaves the destination as the food step set it.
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
				// ChangeState comes first so that CurrentState is the new kill-big state when
				// SetBigSnake is called on it. Assist attack, attack and power-up pursuit below
				// keep the same order.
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
		
		//attack
		if (fsmSys.HasState(STATETYPE.StateAttack))
		{
			SnakeHead headEnemy = null;
			if (SensorSystem.CheckAttack(fsmSys, _snakeHead, ref headEnemy, attackBodyRatio))
			{
				FSMState state = fsmSys.GetState(STATETYPE.StateAttack);
				// Attack is entered only when that state's own cooldown reports ready, read from
				// the registered instance rather than the current one.
				if ((state as FSMStateAttack).IsRechargeOK())
				{
					fsmSys.ChangeState(STATETYPE.StateAttack);
					(fsmSys.CurrentState as FSMStateAttack).SetEnemy(headEnemy);
				}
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
				// Power-up chasing waits more than 7 s after the last GiveUp stamp; for example, a
				// give-up at 100 s blocks it until after 107 s.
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
				// Same revenge cooldown gate as in the other states, and the destination moves
				// only when revenge is actually entered.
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
				// Guard and avoidance return offsets from the head, so each is added to its
				// position. Avoidance, as the last check, wins over every earlier change.
				_snakeHead.destination = _snakeHead.transform.position + vecGuard;
				fsmSys.ChangeState(STATETYPE.StateGuard);
			}
		}
		
		//avoidance
		if (fsmSys.HasState(STATETYPE.StateAvoidance))
		{
			Vector3 vecAvoidance = Vector3.zero;
			if (SensorSystem.CheckAvoidance(_snakeHead, null, ref vecAvoidance, avoidanceCheckRadius, null))
			{
				_snakeHead.destination = _snakeHead.transform.position + vecAvoidance;
				fsmSys.ChangeState(STATETYPE.StateAvoidance);
			}
		}
    }
}
