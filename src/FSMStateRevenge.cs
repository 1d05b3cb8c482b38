/*
 * Drives a revenge chase with two timers. An AI tick retargets via CheckRevenge within 640 units,
 * and a give-up timer (10 s by default) is armed on every entry. When the give-up timer ends,
 * GiveUp moves to wander and starts a cooldown of rechargeTime seconds. Other states check
 * IsRechargeOK before entering revenge again. Losing the target, escape or avoidance end the chase
 * without starting the cooldown.
 */
using UnityEngine;

public class FSMStateRevenge : FSMState
{
    private SnakeHead snakeHead;
	/// <summary>
	/// Seconds left on the cooldown, where 0 means revenge may start; the field's default of 0
	/// allows the first revenge at once.
	/// </summary>
	float rechargeTick;
    TimedTask2 aiTaskTimer = new TimedTask2(true, 0.3f);
	TimedTask2 timeTaskGiveUp = new TimedTask2(false, 10f);
	float avoidanceCheckRadius = 80f;
	float escapeEnclosedDegree = 135f;
	float rechargeTime = 15f;


    public FSMStateRevenge(SnakeHead _snakeHead)
    {
        stateType = STATETYPE.StateRevenge;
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
	
	public void SetEscapeEnclosedDegree(float _degree)
	{
		escapeEnclosedDegree = _degree;
	}

	public void SetGiveUpTime(float _second)
	{
		timeTaskGiveUp.SetDuration(_second);
	}

	public void ActiveGiveUp()
	{
		timeTaskGiveUp.SetActive(true);
	}
	
	public void SetRechargeTime(float _second)
	{
		rechargeTime = _second;
	}
	
	public void Recharging()
	{
		// The count falls only when Recharging is called, by one frame's Time.deltaTime each call.
		// The clamp matters because IsRechargeOK tests for exactly 0: for example 0.01 minus 0.016
		// would leave -0.006, which never counts down again and blocks revenge from then on.
		if (rechargeTick > 0f)
		{
			rechargeTick -= Time.deltaTime;
			if (rechargeTick < 0f)
			{
				rechargeTick = 0f;
			}
		}
	}

	public bool IsRechargeOK()
	{
		if (rechargeTick == 0f)
		{
			return true;
		}
		return false;
	}

	public override void OnEnter()
	{
		// Revenge can end by losing the target, escape or avoidance with time left on the give-up
		// timer, so it starts from 0 at each entry.
		timeTaskGiveUp.Reset();
		ActiveGiveUp();
		
		if (snakeHead.bodyList.Count > 5)
		{
			snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
			snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;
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
				Action(_snakeHead);
			}
		}
		
		if (timeTaskGiveUp.GetActive())
		{
			timeTaskGiveUp.AddTime();
			if (timeTaskGiveUp.IsTimeUp())
			{
				timeTaskGiveUp.Reset();
				// Disarmed so the timer stops counting until the next OnEnter arms it again.
				timeTaskGiveUp.SetActive(false);

				GiveUp();
			}
		}
    }
	
	public void GiveUp()
	{
		//change state to wander
		if (fsmSys.HasState(STATETYPE.StateWander))
		{
			fsmSys.ChangeState(STATETYPE.StateWander);

			// The cooldown starts only when the switch to wander actually happens.
			rechargeTick = rechargeTime;
		}
	}

    public void Action(SnakeHead _snakeHead)
	{
		if (fsmSys.HasState(STATETYPE.StateWander))
		{
			Vector3 vecRevenge = Vector3.zero;
			if (SensorSystem.CheckRevenge(_snakeHead, ref vecRevenge, 640f))
			{
				_snakeHead.destination = vecRevenge;
			}
			else
			{
				fsmSys.ChangeState(STATETYPE.StateWander);	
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
			if (SensorSystem.CheckAvoidance(_snakeHead, null, ref vecAvoidance, avoidanceCheckRadius, _snakeHead.revengeSnakeHead))
			{
				_snakeHead.destination = _snakeHead.transform.position + vecAvoidance;
				fsmSys.ChangeState(STATETYPE.StateAvoidance);
			}
		}
	}
}
