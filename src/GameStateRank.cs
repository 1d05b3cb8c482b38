/*
 * Plays the results table after a run, using the dialog for Time Trial or Challenge chosen in
 * OnEnter. InitForm fills five rows from RankManager and puts the player's name into the row their
 * result earned. Update then drives three chained stages. A 0.3 s timer grows the dialog from 0.01
 * to full size. When it ends, a 1 s count-up of the player's value runs in their row. When that
 * ends, three star timers of 0.5, 1.0 and 1.5 s start together, so the earned stars light one
 * after another.
 */
using UnityEngine;

public class GameStateRank : FSMGameState
{
  /// <summary>
  /// Chosen per mode in OnEnter; every other method draws into whatever dialog this holds.
  /// </summary>
  private GameObject dialogForm = null;
  private TimedTask2 windowAnimationTimer = new TimedTask2(false, 0.3f);
  private TimedTask2 numberChangeTimer = new TimedTask2(false, 1.0f);
  private TimedTask2 star1PopTimer = new TimedTask2(false, 0.5f);
  private TimedTask2 star2PopTimer = new TimedTask2(false, 1.0f);
  private TimedTask2 star3PopTimer = new TimedTask2(false, 1.5f);

  /// <summary>
  /// Zero-based row the player's result lands in. StarPop also compares it against each star number
  /// to decide how many stars light.
  /// </summary>
  private int rankNumber = 0;
  private float playerValue = 0f;
  private int levelID = 0;
  private Color color = Color.white;

  public GameStateRank()
  {
    stateType = GAMESTATETYPE.GameStateRank;
  }

  public override void OnEnter()
  {
    if (PlayerManager.Instance.gameMode == GameMode.TimeTrial)
    {
      dialogForm = UIManager.Instance.dialogTimeTrialRank;
    }
    else if (PlayerManager.Instance.gameMode == GameMode.Challenge)
    {
      dialogForm = UIManager.Instance.dialogChallengeRank;
    }

    LevelManager.Instance.isPaused = true;
    UIManager.Instance.dialogMainMenuBackground.SetActive(false);
    UIManager.Instance.dialogMainMenu.SetActive(false);
    UIManager.Instance.uiBackground.SetActive(true);
    UIManager.Instance.uiBlack.SetActive(true);
    dialogForm.SetActive(true);
    dialogForm.transform.Find("StarEffect").gameObject.SetActive(false);

    InitForm();
  }

  public override void OnExit()
  {
    // Timers still running are stopped, so the next entry starts its animation from the beginning.
    foreach (TimedTask2 timer in new TimedTask2[] { windowAnimationTimer, numberChangeTimer, star1PopTimer, star2PopTimer, star3PopTimer })
    {
      timer.Reset();
      timer.SetActive(false);
    }
    UIManager.Instance.uiBackground.SetActive(false);
    UIManager.Instance.uiBlack.SetActive(false);
    dialogForm.SetActive(false);
  }

  public override void Update()
  {
    // In the normal sequence each stage only activates the next one when it finishes, so only the
    // three star timers ever run side by side.
    if (windowAnimationTimer.GetActive())
    {
      // WindowPopup reads the timer before AddTime in this frame. PopupFinished afterwards snaps
      // the scale to exactly 1.
      WindowPopup();
      windowAnimationTimer.AddTime();

      if (windowAnimationTimer.IsTimeUp())
      {
        windowAnimationTimer.Reset();
        windowAnimationTimer.SetActive(false);

        PopupFinished();
      }
    }

    if (numberChangeTimer.GetActive())
    {
      NumberAdd();
      numberChangeTimer.AddTime();

      if (numberChangeTimer.IsTimeUp())
      {
        numberChangeTimer.Reset();
        numberChangeTimer.SetActive(false);

        NumberAddFinished();
      }
    }

    if (star1PopTimer.GetActive())
    {
      star1PopTimer.AddTime();

      if (star1PopTimer.IsTimeUp())
      {
        star1PopTimer.Reset();
        star1PopTimer.SetActive(false);

        StarPop(1);
      }
    }

    if (star2PopTimer.GetActive())
    {
      star2PopTimer.AddTime();

      if (star2PopTimer.IsTimeUp())
      {
        star2PopTimer.Reset();
        star2PopTimer.SetActive(false);

        StarPop(2);
      }
    }

    if (star3PopTimer.GetActive())
    {
      star3PopTimer.AddTime();

      if (star3PopTimer.IsTimeUp())
      {
        star3PopTimer.Reset();
        star3PopTimer.SetActive(false);

        StarPop(3);
      }
    }
  }

  public void WindowPopup()
  {
    // Scale is the elapsed fraction, capped at 1. For example, 0.15 s of 0.3 s gives 0.5, so the
    // dialog is drawn at half size.
    float windowScale = windowAnimationTimer.GetTime() / windowAnimationTimer.GetDuration();

    if (windowScale > 1f)
    {
      windowScale = 1f;
    }

    dialogForm.transform.localScale = new Vector3(windowScale, windowScale, 1);
  }

  public void PopupFinished()
  {
    dialogForm.transform.localScale = new Vector3(1f, 1f, 1f);
    numberChangeTimer.SetActive(true);
    SoundManager.Instance.PlayUIRankWrite();
  }

  public void NumberAdd()
  {
    // The fraction can pass 1 on the last frame, but Mathf.Lerp clamps it, so the shown value
    // never exceeds playerValue. Example: playerValue 90 at 0.5 s of 1.0 s gives 45.
    float timeLerpValue = numberChangeTimer.GetTime() / numberChangeTimer.GetDuration();
    float valueLerp = Mathf.Lerp(0f, playerValue, timeLerpValue);
    // CeilToInt shows 44.2 as 45. In Adventure and Challenge the next step replaces this with the
    // SecondsToMin text of the unrounded value.
    string t = Mathf.CeilToInt(valueLerp).ToString();

    if (PlayerManager.Instance.gameMode == GameMode.Adventure ||
        PlayerManager.Instance.gameMode == GameMode.Challenge)
    {
      t = UIManager.Instance.SecondsToMin(valueLerp);
    }

    // The row path is one-based while rankNumber is zero-based, so rank 0 writes into
    // "Rank1/PlayerValue".
    dialogForm.transform.Find("Rank" + (rankNumber + 1).ToString() + "/PlayerValue").GetComponent<UnityEngine.UI.Text>().text = t;
  }

  public void NumberAddFinished()
  {
    // The final text comes from playerValue itself, so it shows the exact result rather than the
    // last interpolated frame.
    string t = playerValue.ToString();

    if (PlayerManager.Instance.gameMode == GameMode.Adventure ||
        PlayerManager.Instance.gameMode == GameMode.Challenge)
    {
      t = UIManager.Instance.SecondsToMin(playerValue);
    }

    dialogForm.transform.Find("Rank" + (rankNumber + 1).ToString() + "/PlayerValue").GetComponent<UnityEngine.UI.Text>().text = t;
    // All three star timers start at once. Their durations of 0.5, 1.0 and 1.5 s spread the stars
    // half a second apart.
    star1PopTimer.SetActive(true);
    star2PopTimer.SetActive(true);
    star3PopTimer.SetActive(true);
  }

  public void StarPop(int _starID)
  {
    // Stars earned: rank 0 lights stars 1 to 3, rank 1 lights stars 1 and 2, rank 2 lights star 1
    // only, and rank 3 or lower lights none. For example, rank 1 with star 3 gives 1 > 3 - 3, so
    // it returns.
    if (rankNumber < 0)
    {
      return;
    }

    if (rankNumber > 3 - _starID)
    {
      return;
    }

    dialogForm.transform.Find("Rank" + (rankNumber + 1).ToString() + "/Star" + _starID.ToString() + "Gray").gameObject.SetActive(false);
    Transform starYellow = dialogForm.transform.Find("Rank" + (rankNumber + 1).ToString() + "/Star" + _starID.ToString() + "Yellow");
    starYellow.gameObject.SetActive(true);
    // There is a single StarEffect object. It is moved onto each star as that star turns yellow,
    // and its clip restarts from time 0 there.
    Animator starEffectAnimator = dialogForm.transform.Find("StarEffect").GetComponent<Animator>();
    starEffectAnimator.gameObject.SetActive(true);
    starEffectAnimator.transform.position = starYellow.transform.position;
    starEffectAnimator.Play("StarPopEffect", 0, 0.0f);
    SoundManager.Instance.PlayUnlockButtonStart();
  }

  public void InitForm()
  {
    if (PlayerManager.Instance.gameMode == GameMode.Adventure)
    {
      playerValue = PlayerManager.Instance.currentSpendTime;
      // Adventure stores the level ID minus one, while the other two modes use their stored ID
      // unchanged.
      levelID = PlayerManager.Instance.singleLevelID - 1;
    }
    else if (PlayerManager.Instance.gameMode == GameMode.TimeTrial)
    {
      playerValue = PlayerManager.Instance.currentCandyPoints;
      levelID = PlayerManager.Instance.currentTimeTrialLevelID;
    }
    else if (PlayerManager.Instance.gameMode == GameMode.Challenge)
    {
      playerValue = PlayerManager.Instance.currentSpendTime;
      levelID = PlayerManager.Instance.currentChallengeLevelID;
    }

    // A rank is only queried for level IDs 1 to 20. Otherwise rankNumber keeps its earlier value,
    // which starts at 0.
    if (levelID > 0 && levelID < 21)
    {
      rankNumber = RankManager.Instance.GetRankNumber(PlayerManager.Instance.gameMode, levelID, PlayerManager.Instance.playerName, playerValue);
    }

    // Exactly five rows are filled, with index 0 to 4 mapped to "Rank1" to "Rank5". Each shows
    // stored entry i with the stars SetRankStar gives that position.
    for (int i = 0; i < 5; i++)
    {
      RankData rData = RankManager.Instance.GetRankData(PlayerManager.Instance.gameMode, levelID, i);
      Transform rank = dialogForm.transform.Find("Rank" + (i + 1).ToString());

      string t = rData.playerValue.ToString();

      if (PlayerManager.Instance.gameMode == GameMode.Adventure ||
        PlayerManager.Instance.gameMode == GameMode.Challenge)
      {
        t = UIManager.Instance.SecondsToMin(rData.playerValue);
      }

      rank.Find("PlayerName").GetComponent<UnityEngine.UI.Text>().text = rData.playerName;
      rank.Find("PlayerValue").GetComponent<UnityEngine.UI.Text>().text = t;
      

      SetRankStar(rank, i);

      if (i == rankNumber)
      {
        // set display values; a result that stayed off the board shows in the last row
        rank.Find("PlayerName").GetComponent<UnityEngine.UI.Text>().text = PlayerManager.Instance.playerName;
        // The player's row starts at "0" with all stars gray, since index 4 falls into
        // SetRankStar's last branch. The count-up and star pops then fill it in.
        rank.Find("PlayerValue").GetComponent<UnityEngine.UI.Text>().text = "0";
        SetRankStar(rank, 4);
      }
    }

    // The dialog starts almost invisible, and WindowPopup grows it from there once the timer is
    // active.
    dialogForm.transform.localScale = new Vector3(0.01f, 0.01f, 1);
    windowAnimationTimer.SetActive(true);
    SoundManager.Instance.PlayUIDialogSlide();
  }

  /// <summary>
  /// Gives a row the stars of its position. Index 0 shows three yellow, 1 shows two, 2 shows one,
  /// and any other index, including the 4 used for the player's row, shows all gray.
  /// </summary>
  private void SetRankStar(Transform _rank, int _rankID)
  {
    if (_rankID == 0)
    {
      _rank.Find("Star1Gray").gameObject.SetActive(false);
      _rank.Find("Star1Yellow").gameObject.SetActive(true);
      _rank.Find("Star2Gray").gameObject.SetActive(false);
      _rank.Find("Star2Yellow").gameObject.SetActive(true);
      _rank.Find("Star3Gray").gameObject.SetActive(false);
      _rank.Find("Star3Yellow").gameObject.SetActive(true);
    }
    else if (_rankID == 1)
    {
      _rank.Find("Star1Gray").gameObject.SetActive(false);
      _rank.Find("Star1Yellow").gameObject.SetActive(true);
      _rank.Find("Star2Gray").gameObject.SetActive(false);
      _rank.Find("Star2Yellow").gameObject.SetActive(true);
      _rank.Find("Star3Gray").gameObject.SetActive(true);
      _rank.Find("Star3Yellow").gameObject.SetActive(false);
    }
    else if (_rankID == 2)
    {
      _rank.Find("Star1Gray").gameObject.SetActive(false);
      _rank.Find("Star1Yellow").gameObject.SetActive(true);
      _rank.Find("Star2Gray").gameObject.SetActive(true);
      _rank.Find("Star2Yellow").gameObject.SetActive(false);
      _rank.Find("Star3Gray").gameObject.SetActive(true);
      _rank.Find("Star3Yellow").gameObject.SetActive(false);
    }
    else
    {
      _rank.Find("Star1Gray").gameObject.SetActive(true);
      _rank.Find("Star1Yellow").gameObject.SetActive(false);
      _rank.Find("Star2Gray").gameObject.SetActive(true);
      _rank.Find("Star2Yellow").gameObject.SetActive(false);
      _rank.Find("Star3Gray").gameObject.SetActive(true);
      _rank.Find("Star3Yellow").gameObject.SetActive(false);
    }
  }
}
