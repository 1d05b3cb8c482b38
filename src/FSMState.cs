/*
 * Abstract base for snake AI states: each subclass sets stateType and overrides Update, with
 * optional OnEnter and OnExit hooks.
 */
using UnityEngine;

public abstract class FSMState
{
    public FSMSystem fsmSys;
    protected STATETYPE stateType;

    protected FSMState()
    {
    }

	public STATETYPE StateType
    {
        get { return stateType; }
    }

    public virtual void OnEnter() {}
    public virtual void OnExit() {}
    public abstract void Update(SnakeHead _snakeHead);
}
