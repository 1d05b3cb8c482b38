/*
 * Base for game states: a state type, its owning system, optional enter/exit hooks and a required
 * Update.
 */
using UnityEngine;

public abstract class FSMGameState
{
	public FSMGameStateSystem fsmSys;
	protected GAMESTATETYPE stateType;
	
	protected FSMGameState()
	{
	}
	
	public GAMESTATETYPE StateType
	{
		get{ return stateType;}
	}
	
	public virtual void OnEnter()
	{
	}
	
	public virtual void OnExit()
	{
	}
	
	public abstract void Update();
}
