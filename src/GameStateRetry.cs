/*
 * Shows the retry dialog. Entering shows the overlay and dialog, sets its texts, sizes the window
 * around the rendered message height and starts a stepped grow animation. Update waits for a 0.02
 * s timer on each step, and WindowPopup adds 9 × 0.02 = 0.18 to the scale per step. Once the scale
 * passes 1, WindowPopup clamps it, stops the timer and plays the fail sound.
 */
using UnityEngine;

public class GameStateRetry : FSMGameState
{
  private TimedTask2 windowAnimationTimer = new TimedTask2(false, 0.02f);

  public GameStateRetry()
  {
    stateType = GAMESTATETYPE.GameStateRetry;
  }

  public override void OnEnter()
  {
    UIManager.Instance.uiBlack.SetActive(true);
    UIManager.Instance.dialogRetry.SetActive(true);
    UIManager.Instance.dialogRetry.transform.localScale = new Vector3(0.01f, 0.01f, 1);

    UIManager.Instance.ChangeRetryLanguage();

    RectTransform tr = UIManager.Instance.dialogRetry.GetComponent<RectTransform>();
    RectTransform rec = UIManager.Instance.dialogRetry.transform.Find("BackgroundMiddle").GetComponent<RectTransform>();
    // ForceMeshUpdate makes TextMeshPro lay out the message just set by ChangeRetryLanguage, so
    // renderedHeight matches the current text.
    UIManager.Instance.Retry_MessageText.ForceMeshUpdate();
    float messageHeight = UIManager.Instance.Retry_MessageText.renderedHeight;

    // The message area is at least 100 units tall, and the window adds 280 for its fixed parts. A
    // 60-unit message gives 100 and a window height of 380; a 150-unit message gives 430.
    if (messageHeight < 100f)
    {
      messageHeight = 100f;
    }

    tr.sizeDelta = new Vector2(tr.sizeDelta.x, 280 + messageHeight);

    rec.anchoredPosition = new Vector3(0f, -100f, 0);
    rec.sizeDelta = new Vector2(rec.sizeDelta.x, messageHeight);
    UIManager.Instance.Retry_MessageText.rectTransform.sizeDelta = new Vector2(UIManager.Instance.Retry_MessageText.rectTransform.sizeDelta.x, messageHeight);

    windowAnimationTimer.SetActive(true);

    SoundManager.Instance.PlayUIDialogSlide();
  }

  public override void OnExit()
  {
    UIManager.Instance.uiBlack.SetActive(false);
    UIManager.Instance.dialogRetry.SetActive(false);
  }

  public override void Update()
  {
    if (windowAnimationTimer.GetActive())
    {
      windowAnimationTimer.AddTime();

      if (windowAnimationTimer.IsTimeUp())
      {
        // The timer is only reset here, not stopped, so it keeps firing every 0.02 s until
        // WindowPopup turns it off.
        windowAnimationTimer.Reset();
        WindowPopup();
      }
    }
  }

  public void WindowPopup()
  {
    float speed = 9f;
    float animationSpeed = speed * windowAnimationTimer.GetDuration();

    UIManager.Instance.dialogRetry.transform.localScale = new Vector3(
      UIManager.Instance.dialogRetry.transform.localScale.x + animationSpeed,
      UIManager.Instance.dialogRetry.transform.localScale.y + animationSpeed,
      1);

    // From 0.01 the scale goes 0.19, 0.37, 0.55, 0.73, 0.91, 1.09, so the sixth step passes 1 and
    // is clamped.
    if (UIManager.Instance.dialogRetry.transform.localScale.x > 1f)
    {
      UIManager.Instance.dialogRetry.transform.localScale = new Vector3(1f, 1f, 1);
      windowAnimationTimer.SetActive(false);
      SoundManager.Instance.PlayUIRetryFail();
    }
  }

  public void RefreshScoreData()
  {
    float timeLeftNum = PlayerManager.Instance.currentLeftTime;
    float lengthNum = PlayerManager.Instance.currentPlayerLength;
    int frogNum = PlayerManager.Instance.currentMouthUp +
                  PlayerManager.Instance.currentSpeedUp +
                  PlayerManager.Instance.currentGrowUp;
    int candyNum = PlayerManager.Instance.currentCandy;
    int killNum = PlayerManager.Instance.currentKill + PlayerManager.Instance.currentKillBoss;

    // Weights: 6 per second left, 3 per length unit, 10 per combined MouthUp, SpeedUp and GrowUp
    // count, 1 per candy and 15 per kill, with fractions truncated. For example, 12.5 s left gives
    // (int)75.0 = 75.
    int timeLeftScore = (int)(timeLeftNum * 6.0f);
    int distanceScore = (int)(lengthNum * 3.0f);
    int gachaponScore = frogNum * 10;
    int candyScore = candyNum * 1;
    int predatorScore = killNum * 15;
    int totalScore = timeLeftScore + distanceScore + gachaponScore + candyScore + predatorScore;
  }
}
