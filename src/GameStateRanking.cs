using UnityEngine;

/// <summary>
/// Leaderboard dialog that scales open over 0.3s and starts on the adventure tab.
/// </summary>
public class GameStateRanking : FSMGameState
{
  private TimedTask2 windowAnimationTimer = new TimedTask2(false, 0.3f);
  private Color color = Color.white;

  public GameStateRanking()
  {
    stateType = GAMESTATETYPE.GameStateRanking;
  }

  public override void OnEnter()
  {
    UnitySingletonPersistent<LevelManager>.Instance.isPaused = true;
    UnitySingletonPersistent<UIManager>.Instance.dialogMainMenuBackground.SetActive(false);
    UnitySingletonPersistent<UIManager>.Instance.dialogMainMenu.SetActive(false);
    UnitySingletonPersistent<UIManager>.Instance.uiBackground.SetActive(true);
    UnitySingletonPersistent<UIManager>.Instance.uiBlack.SetActive(true);
    UnitySingletonPersistent<UIManager>.Instance.dialogRanking.SetActive(true);

    InitForm();
  }

  public override void OnExit()
  {
    UnitySingletonPersistent<UIManager>.Instance.uiBackground.SetActive(false);
    UnitySingletonPersistent<UIManager>.Instance.uiBlack.SetActive(false);
    UnitySingletonPersistent<UIManager>.Instance.dialogRanking.SetActive(false);
  }

  public override void Update()
  {
    if (windowAnimationTimer.GetActive())
    {
      WindowPopup();
      windowAnimationTimer.AddTime();

      if (windowAnimationTimer.IsTimeUp())
      {
        windowAnimationTimer.Reset();
        windowAnimationTimer.SetActive(false);

        PopupFinished();
      }
    }
  }

  public void WindowPopup()
  {
    // Scale runs from 0 to 1 with elapsed time, clamped so an overshooting last frame stays at
    // full size.
    float windowScale = windowAnimationTimer.GetTime() / windowAnimationTimer.GetDuration();

    if (windowScale > 1f)
    {
      windowScale = 1f;
    }

    UnitySingletonPersistent<UIManager>.Instance.dialogRanking.transform.localScale = new Vector3(windowScale, windowScale, 1);
  }

  public void PopupFinished()
  {
    // Forces exact full size once the timer ends.
    UnitySingletonPersistent<UIManager>.Instance.dialogRanking.transform.localScale = new Vector3(1f, 1f, 1f);
  }

  public void InitForm()
  {
    // Labels are set before the page and data are chosen so the first shown frame is already
    // localized.
    ChangeLanguage();
    UnitySingletonPersistent<UIManager>.Instance.DialogRanking_ShowPage("page1");
    UnitySingletonPersistent<UIManager>.Instance.DialogRanking_SetData("adventure");
    UnitySingletonPersistent<UIManager>.Instance.DialogRanking_Select("Ranking_BtnAdventure");
    // The dialog is shrunk after its content is set so WindowPopup grows it from almost zero.
    UnitySingletonPersistent<UIManager>.Instance.dialogRanking.transform.localScale = new Vector3(0.01f, 0.01f, 1);
    windowAnimationTimer.SetActive(true);
    UnitySingletonPersistent<SoundManager>.Instance.PlayUIDialogSlide();
  }

  public void ChangeLanguage()
  {
    // Each key is read with the dictionary indexer, so a key missing from baseLanguageDict throws.
    UnitySingletonPersistent<UIManager>.Instance.dialogRanking.transform.Find("HeadLine/HeadLine_Text").GetComponent<UnityEngine.UI.Text>().text = UnitySingletonPersistent<LanguageManager>.Instance.baseLanguageDict["Ranking-TitleText"];
    UnitySingletonPersistent<UIManager>.Instance.dialogRanking.transform.Find("Ranking_BtnAdventure/Text").GetComponent<TMPro.TextMeshProUGUI>().text = UnitySingletonPersistent<LanguageManager>.Instance.baseLanguageDict["Ranking-ButtonAdventure"];
    UnitySingletonPersistent<UIManager>.Instance.dialogRanking.transform.Find("Ranking_BtnTimeTrial/Text").GetComponent<TMPro.TextMeshProUGUI>().text = UnitySingletonPersistent<LanguageManager>.Instance.baseLanguageDict["Ranking-ButtonTimeTrial"];
    UnitySingletonPersistent<UIManager>.Instance.dialogRanking.transform.Find("Ranking_BtnChallenge/Text").GetComponent<TMPro.TextMeshProUGUI>().text = UnitySingletonPersistent<LanguageManager>.Instance.baseLanguageDict["Ranking-ButtonChallenge"];
    UnitySingletonPersistent<UIManager>.Instance.dialogRanking.transform.Find("Ranking_BtnPersonal/Text").GetComponent<TMPro.TextMeshProUGUI>().text = UnitySingletonPersistent<LanguageManager>.Instance.baseLanguageDict["Ranking-ButtonPersonal"];
  }
}
