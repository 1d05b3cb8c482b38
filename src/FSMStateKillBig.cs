/*
 * Steers a snake toward a much larger snake. Entry switches to high speeds when the body has more
 * than five parts, and exit restores normal ones. Each AI tick, Action rechecks a target with
 * CheckKillBig using killBigBodyRatio and falls back to eating or wandering when none qualifies.
 * Escape and then avoidance checks can then override that choice. Avoidance here uses a 40-unit
 * radius and passes revengeSnakeHead.
 */
using UnityEngine;

public class FSMStateKillBig : FSMState
{
    private SnakeHead snakeHead;
	/// <summary>
	/// Filled by SetBigSnake, which callers invoke on fsmSys.CurrentState right after ChangeState
	/// into this state.
	/// </summary>
	private SnakeHead snakeHeadBig; //the snake which need to be approach.
    TimedTask2 aiTaskTimer = new TimedTask2(true, 0.3f);
	float avoidanceCheckRadius = 40f;
	float escapeEnclosedDegree = 135f;
	float killBigBodyRatio = 3.5f;


    public FSMStateKillBig(SnakeHead _snakeHead)
	{
		stateType = STATETYPE.StateKillBig;
		snakeHead = _snakeHead;
		snakeHeadBig = null;
	}

	public void SetAITick(float _second)
	{
		aiTaskTimer.SetDuration(_second);
	}
	
	public void SetBigSnake(SnakeHead _snakeHead)
	{
		snakeHeadBig = _snakeHead;
	}

	public void SetAvoidanceCheckRadius(float _checkRadius)
	{
		avoidanceCheckRadius = _checkRadius;
	}
	
	public void SetEscapeEnclosedDegree(float _degree)
	{
		escapeEnclosedDegree = _degree;
	}
	
	public void SetKillBigBodyRatio(float _ratio)
	{
		killBigBodyRatio = _ratio;
	}

	public override void OnEnter()
	{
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
    }

    public void Action(SnakeHead _snakeHead)
	{
		//kill big
		if (fsmSys.HasState(STATETYPE.StateKillBig))
		{
			SnakeHead headBigSnake = null;
			if (SensorSystem.CheckKillBig(_snakeHead, ref headBigSnake, killBigBodyRatio))
			{
				// The target's head position is read again every tick, so the chase follows the
				// moving head. The chosen snake is stored again because CheckKillBig may return a
				// different one.
				_snakeHead.destination = headBigSnake.transform.position;
				(fsmSys.CurrentState as FSMStateKillBig).SetBigSnake(headBigSnake);
			}
			else
			{
				// Eating is preferred over wandering only when this snake's machine has a to-eat
				// state.
				if (fsmSys.HasState(STATETYPE.StateToEat))
				{
					fsmSys.ChangeState(STATETYPE.StateToEat);
				}
				else
				{
					fsmSys.ChangeState(STATETYPE.StateWander);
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
			if (SensorSystem.CheckAvoidance(_snakeHead, null, ref vecAvoidance, avoidanceCheckRadius, _snakeHead.revengeSnakeHead))
			{
				_snakeHead.destination = _snakeHead.transform.position + vecAvoidance;
				fsmSys.ChangeState(STATETYPE.StateAvoidance);
			}
		}
	}
}
