/*
 * Shows the options dialog over a black backdrop. On entry it loads the sound and music sliders
 * and the full-screen toggle from the stored config values; on exit it hides both the dialog and
 * the backdrop.
 */
using UnityEngine;

public class GameStateOption : FSMGameState
{
	public GameStateOption()
	{
		stateType = GAMESTATETYPE.GameStateOption;
	}

	public override void OnEnter()
	{
		UIManager.Instance.uiBlack.SetActive(true);
		UIManager.Instance.dialogOption.SetActive(true);
		UIManager.Instance.sliderSound.value = ConfigManager.Instance.soundVolume;
		UIManager.Instance.sliderMusic.value = ConfigManager.Instance.musicVolume;
		UIManager.Instance.toggleIsFullScreen.isOn = ConfigManager.Instance.isFullScreen;

		SoundManager.Instance.PlayUIDialogPop();
	}

	public override void OnExit()
	{
		UIManager.Instance.uiBlack.SetActive(false);
		UIManager.Instance.dialogOption.SetActive(false);
	}

	public override void Update()
	{
	}
}
