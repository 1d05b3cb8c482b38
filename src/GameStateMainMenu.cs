/*
 * Runs the main menu as a game state. On entry it fades out every scene track, brings in the title
 * music, and shows the menu and its background particles. It also turns the hover buttons back on,
 * fills in the greeting and coin count, and looks up the two unlock-effect animators. Each frame,
 * Update checks a debug key chord and advances two unlock timers. UnlockTimeTrialAnimation or
 * UnlockChallengeAnimation starts a timer; when it runs out, Update calls the matching unlock
 * method, which sets the player flag and saves. OnExit turns the hover buttons off, so the menu
 * only responds while this state is active.
 */
using UnityEngine;
using UnityEngine.UI;

/*
MainMenu状态

此时处于主菜单
*/

public class GameStateMainMenu : FSMGameState
{
	private Animator animatorTimeTrial;
	private bool isUnlockTimeTrial = false;
	/// <summary>
	/// Started by UnlockTimeTrialAnimation. Update advances it each frame and, once it is up,
	/// resets and stops it before UnlockTimeTrialMode runs.
	/// </summary>
	private TimedTask2 animationUnlockTimeTrialTimer = new TimedTask2(false, 1.34f);

	private Animator animatorChallenge;
	private bool isUnlockChallenge = false;
	/// <summary>
	/// Same cycle as the time trial timer, started by UnlockChallengeAnimation and ending in
	/// UnlockChallengeGame.
	/// </summary>
	private TimedTask2 animationUnlockChallengeTimer = new TimedTask2(false, 1.34f);

	public GameStateMainMenu()
	{
		stateType = GAMESTATETYPE.GameStateMainMenu;
	}

	public override void OnEnter()
	{
		// Sound
		SoundManager.Instance.Scene1FadeOut(0.5f);
		SoundManager.Instance.Scene2FadeOut(0.5f);
		SoundManager.Instance.Scene3FadeOut(0.5f);
		SoundManager.Instance.Scene4FadeOut(0.5f);
		SoundManager.Instance.CreditFadeOut(0.5f);
		// The title track is faded in only when it is not already playing, so coming back to the
		// menu while it plays does not restart it.
		if (!SoundManager.Instance.musicTitle.isPlaying)
		{
			SoundManager.Instance.TitleFadeIn(1.5f);
		}

		// UI
		UIManager.Instance.windowPlayLevel.SetActive(false);
		UIManager.Instance.dialogMainMenuToolTip.SetActive(false);

		UIManager.Instance.dialogMainMenu.SetActive(true);
		UIManager.Instance.dialogMainMenuBackground.SetActive(true);

		// 这个要在前后景的显示之后，否则会看不到
		Transform particleBox = UIManager.Instance.dialogMainMenuBackground.transform.Find("ParticleBox");
		foreach (Transform x in particleBox)
		{
			x.gameObject.SetActive(true);
		}

		// OnExit disables ButtonHover and Button on these children, so they must be re-enabled
		// here for the menu to respond. Children without a ButtonHover are left as they are.
		foreach (Transform x in UIManager.Instance.dialogMainMenu.transform)
		{
			if (x.GetComponent<ButtonHover>() != null)
			{
				x.GetComponent<ButtonHover>().enabled = true;
				x.GetComponent<Button>().enabled = true;
			}
		}

		if (ConfigManager.Instance.GetGodMode())
		{
			UIManager.Instance.godModeText.gameObject.SetActive(true);
		}
		else
		{
			UIManager.Instance.godModeText.gameObject.SetActive(false);
		}

		// 设置文字
		if (PlayerManager.Instance.playerName == string.Empty)
		{
			// An empty player name hides the change-player button. Otherwise the button is shown
			// with a welcome line, the name, a newline and the change-user label.
			UIManager.Instance.dialogMainMenu.transform.Find("MainMenu_BtnChangePlayer").gameObject.SetActive(false);
		}
		else
		{
		    UIManager.Instance.dialogMainMenu.transform.Find("MainMenu_BtnChangePlayer").gameObject.SetActive(true);

			UIManager.Instance.MainMenu_ChangePlayerText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-Welcome"] + " " + PlayerManager.Instance.playerName + System.Environment.NewLine 
				                                              + LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonChangeUser"];
		}
		// 设置玩家金币
		UIManager.Instance.MainMenu_PlayerCoinsText.text = PlayerManager.Instance.totalCoins.ToString("N0");

		UIManager.Instance.EnableTimeTrialButton(true);

		UIManager.Instance.EnableChallengeButton(true);

		// The animators are looked up again on every entry. Until the first OnEnter they are null,
		// and the two unlock-animation methods return without doing anything.
		isUnlockTimeTrial = false;
		animatorTimeTrial = UIManager.Instance.dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnTimeTrial/UnlockEffect").GetComponent<Animator>();

		isUnlockChallenge = false;
		animatorChallenge = UIManager.Instance.dialogMainMenu.transform.Find("MenuFramework/MainMenu_BtnChallenge/UnlockEffect").GetComponent<Animator>();
	}

	public override void OnExit()
	{
		UIManager.Instance.dialogMainMenuToolTip.SetActive(false);

		foreach (Transform x in UIManager.Instance.dialogMainMenu.transform)
		{
			if (x.GetComponent<ButtonHover>() != null)
			{
				x.GetComponent<ButtonHover>().enabled = false;
				x.GetComponent<Button>().enabled = false;
			}
		}
	}

	public override void Update()
	{
		ProcessInput();

		// An unlock animation ends with its unlock, which is saved at once.
		if (animationUnlockTimeTrialTimer.GetActive())
		{
			animationUnlockTimeTrialTimer.AddTime();
			if (animationUnlockTimeTrialTimer.IsTimeUp())
			{
				animationUnlockTimeTrialTimer.Reset();
				animationUnlockTimeTrialTimer.SetActive(false);
				UnlockTimeTrialMode();
			}
		}

		if (animationUnlockChallengeTimer.GetActive())
		{
			animationUnlockChallengeTimer.AddTime();
			if (animationUnlockChallengeTimer.IsTimeUp())
			{
				animationUnlockChallengeTimer.Reset();
				animationUnlockChallengeTimer.SetActive(false);
				UnlockChallengeGame();
			}
		}
	}

	// TimeTrial
	public void UnlockTimeTrialAnimation()
	{
		// Returns early when OnEnter has not yet cached the animator.
		if (animatorTimeTrial == null)
		{
			return;
		}
		animatorTimeTrial.gameObject.SetActive(true);
		animatorTimeTrial.Play("UnlockEffect", 0, 0f);
		animationUnlockTimeTrialTimer.SetActive(true);
		SoundManager.Instance.PlayUnlockButtonStart();
	}

	/// <summary>
	/// Called from Update when the timer expires. It uses the animator cached in OnEnter, hides the
	/// effect, sets the unlock flag, refreshes the button and saves the player data.
	/// </summary>
	public void UnlockTimeTrialMode()
	{
		animatorTimeTrial.gameObject.SetActive(false);
		PlayerManager.Instance.timeTrialUnlock = true;
		UIManager.Instance.EnableTimeTrialButton(true);
		PlayerManager.Instance.SavePlayerData();
		SoundManager.Instance.PlayUnlockTeamMode();
	}

	// Challenge
	public void UnlockChallengeAnimation()
	{
		if (animatorChallenge == null)
		{
			return;
		}
		animatorChallenge.gameObject.SetActive(true);
		animatorChallenge.Play("UnlockEffect", 0, 0f);
		animationUnlockChallengeTimer.SetActive(true);
		SoundManager.Instance.PlayUnlockButtonStart();
	}

	/// <summary>
	/// Challenge counterpart of UnlockTimeTrialMode, reached the same way from Update, with its own
	/// flag and sound.
	/// </summary>
	public void UnlockChallengeGame()
	{
		animatorChallenge.gameObject.SetActive(false);
		PlayerManager.Instance.challengeModeUnlock = true;
		UIManager.Instance.EnableChallengeButton(true);
		PlayerManager.Instance.SavePlayerData();
		SoundManager.Instance.PlayUIButtonEggPop();
	}

	// input
	public void ProcessInput()
	{
		// The chord needs Control and Alt held on the same side of the keyboard. A key-down on J
		// then flips god mode, and the label and both mode buttons follow: switching off passes
		// false to both button enablers, switching on passes true.
		if ((Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt)) 
		 || (Input.GetKey(KeyCode.RightControl) && Input.GetKey(KeyCode.RightAlt)))
		{
			if (Input.GetKeyDown(KeyCode.J))
			{
				if (ConfigManager.Instance.GetGodMode())
				{
					ConfigManager.Instance.SetGodMode(false);
					UIManager.Instance.godModeText.gameObject.SetActive(false);

					UIManager.Instance.EnableTimeTrialButton(false);

					UIManager.Instance.EnableChallengeButton(false);
				}
				else
				{
					ConfigManager.Instance.SetGodMode(true);
					UIManager.Instance.godModeText.gameObject.SetActive(true);

					UIManager.Instance.EnableTimeTrialButton(true);

					UIManager.Instance.EnableChallengeButton(true);
				}
			}
		}
	}
}
