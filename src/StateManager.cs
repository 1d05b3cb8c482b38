using UnityEngine;

/// <summary>
/// Owns the game state machine. At start it initialises the managers in the order they depend on
/// each other, registers every game state and enters the main menu; each frame it runs the
/// current state.
/// </summary>
public class StateManager : UnitySingletonPersistent<StateManager>
{
	// Made with the component, so GetGameStateSystem never returns null, even before Start.
	private FSMGameStateSystem gameStateSystem = new FSMGameStateSystem();

	void Start()
	{
		// Prefabs before the border sprites that GameManager caches from them.
		ObjectManager.Instance.Init();
		GameManager.Instance.Init();
		LevelManager.Instance.Init();
		SoundManager.Instance.Init();
		PlayerManager.Instance.Init();

		gameStateSystem.AddState(new GameStateMainMenu());
		gameStateSystem.AddState(new GameStateCreatePlayer());
		gameStateSystem.AddState(new GameStateEnterName(UIManager.Instance.enterName_Input));
		gameStateSystem.AddState(new GameStateShowVideo());
		gameStateSystem.AddState(new GameStatePlayLevel());
		gameStateSystem.AddState(new GameStatePopMenu());
		gameStateSystem.AddState(new GameStateOption());
		gameStateSystem.AddState(new GameStateHelp());
		gameStateSystem.AddState(new GameStateConfirm());
		gameStateSystem.AddState(new GameStateCredits());
		gameStateSystem.AddState(new GameStateScore());
		gameStateSystem.AddState(new GameStateRetry());
		gameStateSystem.AddState(new GameStateCutSceneSuccess());
		gameStateSystem.AddState(new GameStateCutSceneRetry());
		gameStateSystem.AddState(new GameStateEggLevelEndMessage());
		gameStateSystem.AddState(new GameStateTeamModeEndMessage());
		gameStateSystem.AddState(new GameStateNewFeature());
		gameStateSystem.AddState(new GameStateTimeTrial());
		gameStateSystem.AddState(new GameStateChallenge());
		gameStateSystem.AddState(new GameStateRank());
		gameStateSystem.AddState(new GameStateRanking());
		gameStateSystem.AddState(new GameStateMessage());

		gameStateSystem.ChangeState(GAMESTATETYPE.GameStateMainMenu);
	}

	void Update()
	{
		gameStateSystem.Update();
	}

	public FSMGameStateSystem GetGameStateSystem()
	{
		return gameStateSystem;
	}
}
