/*
 * Runs a snake's escape behaviour. Update counts a tick timer and calls Action each time it
 * elapses (0.3 s unless SetAITick changes it). When the machine has a wander state, Action keeps
 * escaping while a threat is found and IsNeedEscape agrees, and switches to wander otherwise. An
 * avoidance check follows and can hand over to avoidance. Entering may raise the snake's speeds
 * and play the escape sound, and exiting always restores normal speeds.
 */
using UnityEngine;

public class FSMStateEscape : FSMState
{
    private SnakeHead snakeHead;
    TimedTask2 timeAITask = new TimedTask2(true, 0.3f);
	float avoidanceCheckRadius = 150f;
	float escapeEnclosedDegree = 135f;


    public FSMStateEscape(SnakeHead _snakeHead)
	{
		stateType = STATETYPE.StateEscape;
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
	
	public void SetEscapeEnclosedDegree(float _degree)
	{
		escapeEnclosedDegree = _degree;
	}

	public override void OnEnter()
	{
		// Boosts only when the snake is at normal line speed and has more than five body parts. A
		// snake that is already boosted, or short, keeps its speeds and plays no sound.
		if (snakeHead.lineSpeed == ConfigManager.Instance.lineSpeed
		&& snakeHead.bodyList.Count > 5)
		{
			snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
			snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;
			
			SoundManager.Instance.PlaySnakeEscape(snakeHead.transform.position);
		}
	}

	public override void OnExit()
	{
		snakeHead.lineSpeed = ConfigManager.Instance.lineSpeed;
		snakeHead.angleSpeed = ConfigManager.Instance.angleSpeed;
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
			SnakeHead headBigSnake = null;
			if (SensorSystem.CheckEscape(_snakeHead, ref headBigSnake, 3))
			{
				if (SensorSystem.IsNeedEscape(_snakeHead, headBigSnake, escapeEnclosedDegree))
				{
					//go on escape
				}
				else
				{
					fsmSys.ChangeState(STATETYPE.StateWander);	
				}
			}
			else
			{
				fsmSys.ChangeState(STATETYPE.StateWander);	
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
