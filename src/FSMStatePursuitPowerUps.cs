/*
 * Chases a power-up handed over through SetPowerUp, for at most powerUpGiveUpTime seconds counted
 * from OnEnter. Each AI tick first drops the chase when the power-up's game object has been
 * deactivated. Action then either steers to the power-up or gives up, after which revenge, escape
 * and avoidance checks may take over. GiveUp stamps fsmSys.powerUpGiveUpTime, which the wander and
 * to-eat states read so they wait before chasing again.
 */
using UnityEngine;

public class FSMStatePursuitPowerUps : FSMState
{
    private SnakeHead snakeHead;
	private PowerUps powerUp;
	private float startPursuitTime; //chase the magic ball time.
	TimedTask2 aiTaskTimer = new TimedTask2(true, 0.3f);
	float avoidanceCheckRadius = 150f;
	float powerUpGiveUpTime = 5f;	//5 seconds
	float escapeEnclosedDegree = 135f;

    public FSMStatePursuitPowerUps(SnakeHead _snakeHead)
	{
		stateType = STATETYPE.StatePursuitPowerUps;
		snakeHead = _snakeHead;
	}

	public void SetAITick(float _second)
	{
		aiTaskTimer.SetDuration(_second);
	}

	public void SetAvoidanceCheckRadius(float _checkRadius)
	{
		avoidanceCheckRadius = _checkRadius;
	}
	
	public void SetPowerUpGiveUpTime(float _seconds)
	{
		powerUpGiveUpTime = _seconds;
	}

	public void SetEscapeEnclosedDegree(float _degree)
	{
		escapeEnclosedDegree = _degree;
	}
	
	public override void OnEnter()
	{
		if (snakeHead.bodyList.Count > 5)
		{
			snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
			snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;
		}

		// Timing restarts at each entry, so every new pursuit gets the full give-up window.
		startPursuitTime = Time.time;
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
				
				// Runs before Action so a vanished power-up sends the snake to wander. Action
				// still runs afterwards with powerUp null, which skips the chase step.
				CheckPowerUp();
				Action(_snakeHead); 
			}
		}
    }

	public void CheckPowerUp()
	{
		if (!powerUp.gameObject.activeSelf)
		{
			powerUp = null;
			
			fsmSys.ChangeState(STATETYPE.StateWander);
		}
	}

    public void Action(SnakeHead _snakeHead)
	{
		//give up after chasing too long
		if (Time.time - startPursuitTime > powerUpGiveUpTime)
		{
			if (fsmSys.HasState(STATETYPE.StateWander))
			{
				GiveUp();
			}
		}
		//chase the power up
		else if (powerUp != null)
		{
			snakeHead.destination = powerUp.transform.position;
		}
		
		//revenge
		if (fsmSys.HasState(STATETYPE.StateRevenge))
		{
			Vector3 vecRevengeFood = Vector3.zero;
			if (SensorSystem.CheckRevenge(_snakeHead, ref vecRevengeFood, 640f))
			{
				FSMState state = fsmSys.GetState(STATETYPE.StateRevenge);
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

	public void SetPowerUp(PowerUps _powerUp)
	{
		powerUp = _powerUp;
	}

	public void GiveUp()
    {
        //remember the timestamp for this event
        fsmSys.powerUpGiveUpTime = Time.time;
        powerUp = null;
        fsmSys.ChangeState(STATETYPE.StateWander);
    }
}
