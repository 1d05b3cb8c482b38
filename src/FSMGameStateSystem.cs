using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's state machine, the twin of FSMSystem for GAMESTATETYPE and FSMGameState. Until the
/// first state is entered there is no current state and the type is NullStateType.
/// </summary>
public class FSMGameStateSystem
{
    //存储状态列表
    public List<FSMGameState> states;

    //当前状态的类型枚举
    public GAMESTATETYPE CurrentStateType = GAMESTATETYPE.NullStateType;

    //当前状态
    public FSMGameState CurrentState;

    public FSMGameStateSystem()
    {
        states = new List<FSMGameState>();
    }

    //添加状态
    public void AddState(FSMGameState _state)
    {
        foreach (FSMGameState state in states)
        {
            // State types are unique in the list; a duplicate is logged and ignored.
            if (state.StateType == _state.StateType)
            {
                Debug.LogError("FSM ERROR: Impossible to add state " + _state.StateType + " because state has already been added");
                return;
            }
        }
        _state.fsmSys = this;
        states.Add(_state);
    }

    //根据状态类型改变当前状态
    public void ChangeState(GAMESTATETYPE _stateType)
    {
        FSMGameState state = GetState(_stateType);
        if (state == null)
        {
            Debug.LogError(_stateType.ToString() + " does not exist.");
            return;
        }
        // The change is synchronous: callers read CurrentState on the next line. Changing to the
        // current type exits and re-enters it.
        if (CurrentState != null)
        {
            CurrentState.OnExit();
        }
        CurrentStateType = _stateType;
        CurrentState = state;
        CurrentState.OnEnter();
    }

    //获取指定的状态
    public FSMGameState GetState(GAMESTATETYPE _stateType)
    {
        foreach (FSMGameState state in states)
        {
            if (state.StateType == _stateType)
            {
                return state;
            }
        }
        return null;
    }

    public void Update()
    {
        //执行当前状态
        if (CurrentState != null)
        {
            CurrentState.Update();
        }
    }
}
