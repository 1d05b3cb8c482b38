/*
 * Shows the new-feature dialog after a level. It pauses the level, hides the main menu, scales the
 * dialog up from near zero, then plays an unlock effect over the newly earned slot while fading
 * its icon in. The new slot is Feature(currentLevelID - 1); earlier slots appear unlocked at once
 * and later ones stay locked. Update runs two timers in turn: the window timer ends in
 * PopupFinished, which starts the unlock timer, and that timer ends in UnlockFinished, which
 * selects the feature and reveals the navigation buttons. The shared color field lets SetAlpha
 * change opacity alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStateNewFeature : FSMGameState
{
	/// <summary>
	/// Drives the pop-in scale and is started in OnEnter.
	/// </summary>
	private TimedTask2 windowAnimationTimer = new TimedTask2(false, 0.3f);
	/// <summary>
	/// Drives the icon fade and unlock effect and is started by PopupFinished.
	/// </summary>
	private TimedTask2 unlockAnimationTimer = new TimedTask2(false, 2f);
	private Color color = Color.white;
	public GameStateNewFeature()
	{
		stateType = GAMESTATETYPE.GameStateNewFeature;
	}

	public override void OnEnter()
	{
		// 游戏暂停
		LevelManager.Instance.isPaused = true;

		// 主菜单
		UIManager.Instance.dialogMainMenuBackground.SetActive(false);
		UIManager.Instance.dialogMainMenu.SetActive(false);

		UIManager.Instance.uiBackground.SetActive(true);
		UIManager.Instance.uiBlack.SetActive(true);
		UIManager.Instance.dialogNewFeature.SetActive(true);
		ActiveFeatureIcon();

		// 显示窗口动画
		UIManager.Instance.dialogNewFeature.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		// The dialog starts at 0.01 scale, and WindowPopup grows it each frame toward 1.
		windowAnimationTimer.SetActive(true);

		SoundManager.Instance.PlayUIDialogSlide();
	}

	public override void OnExit()
	{
		UIManager.Instance.uiBackground.SetActive(false);
		UIManager.Instance.uiBlack.SetActive(false);
		UIManager.Instance.dialogNewFeature.SetActive(false);
	}

	public override void Update()
	{
		// 窗口显示动画
		if (windowAnimationTimer.GetActive())
		{
			// WindowPopup reads the time before AddTime, so the last frame drawn can be below full
			// size. PopupFinished then snaps the scale to 1.
			WindowPopup();
			windowAnimationTimer.AddTime();
			if (windowAnimationTimer.IsTimeUp())
			{
				windowAnimationTimer.Reset();
				windowAnimationTimer.SetActive(false);

				PopupFinished();
			}
		}

		// 解锁动画
		if (unlockAnimationTimer.GetActive())
		{
			UnlockAnimation();
			unlockAnimationTimer.AddTime();
			if (unlockAnimationTimer.IsTimeUp())
			{
				unlockAnimationTimer.Reset();
				unlockAnimationTimer.SetActive(false);

				UnlockFinished();
			}
		}
	}

	public void WindowPopup()
	{
		// Scale is elapsed time over duration, clamped at 1; for example, 0.15 into the 0.3 window
		// gives 0.5.
		float scale = windowAnimationTimer.GetTime() / windowAnimationTimer.GetDuration();
		if (scale > 1.0f)
		{
			scale = 1.0f;
		}
		UIManager.Instance.dialogNewFeature.transform.localScale = new Vector3(scale, scale, 1f);
	}

	public void PopupFinished()
	{
		UIManager.Instance.dialogNewFeature.transform.localScale = new Vector3(1f, 1f, 1f);

		// The new slot's index is one less than currentLevelID, so level 5 reveals Feature4: its
		// lock is hidden, and its back and a fully transparent icon are shown.
		UIManager.Instance.dialogNewFeature.transform.Find("Feature" + (PlayerManager.Instance.currentLevelID - 1).ToString() + "/Unlock").gameObject.SetActive(false);
		UIManager.Instance.dialogNewFeature.transform.Find("Feature" + (PlayerManager.Instance.currentLevelID - 1).ToString() + "/Back").gameObject.SetActive(true);
		Image icon = UIManager.Instance.dialogNewFeature.transform.Find("Feature" + (PlayerManager.Instance.currentLevelID - 1).ToString() + "/Icon").GetComponent<Image>();
		icon.gameObject.SetActive(true);
		SetAlpha(icon, 0f);

		Animator animatorUnlock = UIManager.Instance.dialogNewFeature.transform.Find("UnlockEffect").GetComponent<Animator>();
		animatorUnlock.gameObject.SetActive(true);
		// The effect is moved onto the new slot before playing from its first frame.
		animatorUnlock.transform.position = UIManager.Instance.dialogNewFeature.transform.Find("Feature" + (PlayerManager.Instance.currentLevelID - 1).ToString()).position;
		animatorUnlock.Play("UnlockEffect", 0, 0f);
		unlockAnimationTimer.SetActive(true);
		SoundManager.Instance.PlayUnlockButtonStart();
	}

	public void UnlockAnimation()
	{
		// Alpha is elapsed time over duration, clamped at 1, so 1 into the 2 duration gives half
		// opacity.
		float alpha = unlockAnimationTimer.GetTime() / unlockAnimationTimer.GetDuration();
		Image icon = UIManager.Instance.dialogNewFeature.transform.Find("Feature" + (PlayerManager.Instance.currentLevelID - 1).ToString() + "/Icon").GetComponent<Image>();
		if (alpha > 1.0f)
		{
			alpha = 1.0f;
		}
		SetAlpha(icon, alpha);
	}

	public void SetAlpha(Image _image, float _alpha)
	{
		// Ignores a null image and any alpha outside 0 to 1. The rgb values are copied from the
		// image, so only the opacity changes.
		if (_image == null)
		{
			return;
		}
		if (_alpha < 0f || _alpha > 1f)
		{
			return;
		}
		color.r = _image.color.r;
		color.g = _image.color.g;
		color.b = _image.color.b;
		color.a = _alpha;
		_image.color = color;
	}

	public void UnlockFinished()
	{
		Animator animatorUnlock = UIManager.Instance.dialogNewFeature.transform.Find("UnlockEffect").GetComponent<Animator>();
		animatorUnlock.gameObject.SetActive(false);
		Image icon = UIManager.Instance.dialogNewFeature.transform.Find("Feature" + (PlayerManager.Instance.currentLevelID - 1).ToString() + "/Icon").GetComponent<Image>();
		icon.gameObject.SetActive(true);
		// Forces full opacity, because the last UnlockAnimation frame may have stopped just short
		// of 1.
		SetAlpha(icon, 1f);

		// 触发左键 直接显示最后一个
		int id = PlayerManager.Instance.currentLevelID - 1;
		UIManager.Instance.ClickFeatureButton(id);
		
		// 显示按钮
		UIManager.Instance.dialogNewFeature.transform.Find("NewFeature_BtnMainMenu").gameObject.SetActive(true);
		UIManager.Instance.dialogNewFeature.transform.Find("NewFeature_BtnNext").gameObject.SetActive(true);
	}

	public void SetFeatureSelected(int _id)
	{
		// Valid ids are 1 to 20, matching the Feature slots; any other id is ignored.
		if (_id < 1 || _id > 20)
		{
			return;
		}
		Transform featureFrame = UIManager.Instance.dialogNewFeature.transform.Find("FeatureFrame");
		featureFrame.gameObject.SetActive(true);
		featureFrame.position = UIManager.Instance.dialogNewFeature.transform.Find("Feature" + _id.ToString()).position;
	}

	public void ActiveFeatureIcon()
	{
		UIManager.Instance.dialogNewFeature.transform.Find("NewFeature_BtnMainMenu").gameObject.SetActive(false);
		UIManager.Instance.dialogNewFeature.transform.Find("NewFeature_BtnNext").gameObject.SetActive(false);
		UIManager.Instance.dialogNewFeature.transform.Find("FeatureFrame").gameObject.SetActive(false);
		UIManager.Instance.dialogNewFeature.transform.Find("UnlockEffect").gameObject.SetActive(false);
		UIManager.Instance.dialogNewFeature.transform.Find("RichBox/Icon").gameObject.SetActive(false);
		// Slots before currentLevelID - 1 show as unlocked, while the new slot and every later one
		// start locked. With currentLevelID 5, Feature1 to Feature3 are unlocked and Feature4
		// waits for the unlock animation.
		for (int i = 1; i <= 20; ++i)
		{
			string name = "Feature" + i.ToString();
			Transform feature = UIManager.Instance.dialogNewFeature.transform.Find(name);
			feature.gameObject.SetActive(true);
			Transform featureUnlock = feature.Find("Unlock");
			Transform featureBack = feature.Find("Back");
			Transform featureIcon = feature.Find("Icon");
			if (i < PlayerManager.Instance.currentLevelID - 1)
			{
				featureUnlock.gameObject.SetActive(false);
				featureBack.gameObject.SetActive(true);
				featureIcon.gameObject.SetActive(true);
			}
			else
			{
				featureUnlock.gameObject.SetActive(true);
				featureBack.gameObject.SetActive(false);
				featureIcon.gameObject.SetActive(false);
			}
		}
	}
}
