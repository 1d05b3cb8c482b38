/*
 * Keeps the snake near a chest. Each AI tick, Action asks SensorSystem for a guard offset. If one
 * is found, it moves the destination to the head position plus that offset and calls ChangeState
 * to guard again; otherwise it falls back to wander. The avoidance check runs last, so when it
 * hits it overrides both the destination and the state.
 */
using UnityEngine;

public class FSMStateGuard : FSMState
{
    private SnakeHead snakeHead;
    TimedTask2 aiTaskTimer = new TimedTask2(true, 0.3f);
	float avoidanceCheckRadius = 150f;


    public FSMStateGuard(SnakeHead _snakeHead)
	{
		stateType = STATETYPE.StateGuard;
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
		//guard
		if (fsmSys.HasState(STATETYPE.StateGuard))
		{
			Vector3 vecGuard = Vector3.zero;
			// The offset is relative, so it is added to the current head position rather than used
			// as a point.
			if (SensorSystem.CheckGuardChest(_snakeHead, ref vecGuard))
			{
				_snakeHead.destination = _snakeHead.transform.position + vecGuard;
				fsmSys.ChangeState(STATETYPE.StateGuard);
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
