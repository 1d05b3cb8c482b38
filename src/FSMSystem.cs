/*
 * Holds a snake head's states in a list, at most one per state type, and tracks one of them as
 * current. The first state added becomes current without its OnEnter being called. ChangeState
 * then runs OnExit on the old state and OnEnter on the new one. Each Update runs the current state
 * with the given snake head, then recharges the attack and revenge states if they are present.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// FSM类,用来向外提供状态接口
/// </summary>
public class FSMSystem
{
    //存储状态列表
    public List<FSMState> states;

    //当前状态的类型枚举
    public STATETYPE CurrentStateType;

    //当前状态
    public FSMState CurrentState;

    //记录道具生效的时间,避免多个道具同时生效的冲突
    public float powerUpGiveUpTime = Time.time;

    //状态机构造函数，初始化存储状态的链表
    public FSMSystem()
    {
        states = new List<FSMState>();
    }

    //添加状态
    public void AddState(FSMState _state)
    {
        // With an empty list there is nothing to clash with, so the first state skips the
        // duplicate check and becomes current directly.
        if (states.Count == 0)
        {
            states.Add(_state);
            _state.fsmSys = this;
            CurrentState = _state;
            CurrentStateType = _state.StateType;
            return;
        }

        foreach (FSMState state in states)
        {
            if (state.StateType == _state.StateType)
            {
                Debug.LogError("FSM ERROR: Impossible to add state " + _state.StateType + " because state has already been added");
                return;
            }
        }
        // Each added state gets a back-reference to this machine.
        _state.fsmSys = this;
        states.Add(_state);
    }

    //删除状态
    public void DeleteState(STATETYPE _stateType)
    {
        if (_stateType == STATETYPE.NullStateType)
        {
            Debug.LogError("FSM ERROR: NullStateID is not allowed for a real state");
            return;
        }

        //转入存储的方式删除状态
        foreach (FSMState state in states)
        {
            if (state.StateType == _stateType)
            {
                // Returning right after Remove ends the enumeration, which would otherwise throw
                // because the list has changed.
                states.Remove(state);
                return;
            }
        }
        Debug.LogError("FSM ERROR: Impossible to delete state " + _stateType +
                       ". It was not on the list of states");
    }

    //清空所有状态
    public void ClearAllState()
    {
        states.Clear();
    }

    //根据状态类型改变当前状态
    public void ChangeState(STATETYPE _stateType)
    {
        foreach (FSMState state in states)
        {
            if (state.StateType == _stateType)
            {
                // OnExit runs before the swap, so the old state finishes before the new one
                // enters. Asking for the current type exits and re-enters it. An unknown type
                // leaves the current state untouched.
                CurrentState.OnExit();
                CurrentStateType = _stateType;
                CurrentState = state;
                CurrentState.OnEnter();
                return;
            }
        }
        Debug.LogError(_stateType.ToString() + " does not exist.");
    }

    //判断是否存在指定状态
    public bool HasState(STATETYPE _stateType)
    {
        foreach (FSMState state in states)
        {
            if (state.StateType == _stateType)
            {
                return true;
            }
        }
        return false;
    }

    //获取指定的状态
    public FSMState GetState(STATETYPE _stateType)
    {
        foreach (FSMState state in states)
        {
            if (state.StateType == _stateType)
            {
                return state;
            }
        }
        return null;
    }

    public void Update(SnakeHead _snakeHead)
    {
        //执行当前状态
        CurrentState.Update(_snakeHead);


        //为攻击道具和报复道具充值
        FSMState state = GetState(STATETYPE.StateAttack);
        // Recharging happens every frame whether or not these states are current. The casts rely
        // on these types being registered only as FSMStateAttack and FSMStateRevenge.
        if (state != null) ((FSMStateAttack)state).Recharging();

        state = GetState(STATETYPE.StateRevenge);
        if (state != null) ((FSMStateRevenge)state).Recharging();
    }
}
