/*
 * Drives FSMGameStateSystem directly with RecordingState, which appends every enter and exit to a
 * shared list and runs an optional action from Update. The tests check four things: a change exits
 * the old state before entering the new one, a change to the current state re-enters it, a state
 * can switch states from its own Update through fsmSys, and a duplicate state or unknown type
 * leaves everything unchanged.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class StateMachineTests
{
    /// <summary>
    /// Logs into a list owned by the test, so the order of calls across all states shows in one
    /// place.
    /// </summary>
    class RecordingState : FSMGameState
    {
        readonly List<string> log;
        public Action onUpdate;

        public RecordingState(GAMESTATETYPE type, List<string> log)
        {
            // The system finds and changes states by this stateType.
            stateType = type;
            this.log = log;
        }

        public override void OnEnter() { log.Add("enter " + stateType); }
        public override void OnExit() { log.Add("exit " + stateType); }
        /// <summary>
        /// A null onUpdate makes Update do nothing.
        /// </summary>
        public override void Update() { if (onUpdate != null) onUpdate(); }
    }

    [Fact]
    public void ChangeStateExitsTheCurrentStateAndEntersTheNextEvenWhenItIsTheSame()
    {
        List<string> log = new List<string>();
        FSMGameStateSystem system = new FSMGameStateSystem();
        system.AddState(new RecordingState(GAMESTATETYPE.GameStateMainMenu, log));
        system.AddState(new RecordingState(GAMESTATETYPE.GameStatePlayLevel, log));
        // Adding states does not enter any of them.
        Assert.Equal(GAMESTATETYPE.NullStateType, system.CurrentStateType);
        Assert.Null(system.CurrentState);

        system.ChangeState(GAMESTATETYPE.GameStateMainMenu);
        system.ChangeState(GAMESTATETYPE.GameStatePlayLevel);
        // Changing to the current state still exits and re-enters it, which gives the last two log
        // entries.
        system.ChangeState(GAMESTATETYPE.GameStatePlayLevel);

        Assert.Equal(new[] { "enter GameStateMainMenu", "exit GameStateMainMenu", "enter GameStatePlayLevel",
                             "exit GameStatePlayLevel", "enter GameStatePlayLevel" }, log);
        Assert.Equal(GAMESTATETYPE.GameStatePlayLevel, system.CurrentStateType);
        Assert.Same(system.GetState(GAMESTATETYPE.GameStatePlayLevel), system.CurrentState);
    }

    [Fact]
    public void AStateChangesTheStateFromItsOwnUpdate()
    {
        List<string> log = new List<string>();
        FSMGameStateSystem system = new FSMGameStateSystem();
        RecordingState popMenu = new RecordingState(GAMESTATETYPE.GameStatePopMenu, log);
        system.AddState(popMenu);
        system.AddState(new RecordingState(GAMESTATETYPE.GameStatePlayLevel, log));
        // The state reaches its system through fsmSys, which only AddState can have set here.
        popMenu.onUpdate = () => popMenu.fsmSys.ChangeState(GAMESTATETYPE.GameStatePlayLevel);
        system.ChangeState(GAMESTATETYPE.GameStatePopMenu);

        system.Update();

        Assert.Equal(GAMESTATETYPE.GameStatePlayLevel, system.CurrentStateType);
        Assert.Equal("enter GameStatePlayLevel", log[log.Count - 1]);
    }

    [Fact]
    public void ADuplicateStateAndAnUnknownTypeAreRefused()
    {
        List<string> log = new List<string>();
        FSMGameStateSystem system = new FSMGameStateSystem();
        RecordingState first = new RecordingState(GAMESTATETYPE.GameStateMainMenu, log);
        system.AddState(first);
        // The second state with the same type is refused, leaving one state.
        system.AddState(new RecordingState(GAMESTATETYPE.GameStateMainMenu, log));
        system.ChangeState(GAMESTATETYPE.GameStateMainMenu);

        // Credits was never added, so this change is ignored and the current state stays.
        system.ChangeState(GAMESTATETYPE.GameStateCredits);

        Assert.Single(system.states);
        Assert.Same(first, system.CurrentState);
        Assert.Null(system.GetState(GAMESTATETYPE.GameStateCredits));
        // Neither refused call logs an exit or an enter.
        Assert.Equal(new[] { "enter GameStateMainMenu" }, log);
    }
}
