/*
 * Opens the ranking browser. Entering pauses the level, hides the main menu, shows the background,
 * overlay and ranking dialog, then fills the localized labels. It opens the first page with
 * Adventure data, highlights the Adventure button and starts a 0.3 s grow animation. Update scales
 * the dialog by the elapsed fraction each frame until the timer ends, after which PopupFinished
 * fixes it at full size. Leaving hides the background, overlay and dialog.
 */
using UnityEngine;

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
    LevelManager.Instance.isPaused = true;
    UIManager.Instance.dialogMainMenuBackground.SetActive(false);
    UIManager.Instance.dialogMainMenu.SetActive(false);
    UIManager.Instance.uiBackground.SetActive(true);
    UIManager.Instance.uiBlack.SetActive(true);
    UIManager.Instance.dialogRanking.SetActive(true);

    InitForm();
  }

  public override void OnExit()
  {
    UIManager.Instance.uiBackground.SetActive(false);
    UIManager.Instance.uiBlack.SetActive(false);
    UIManager.Instance.dialogRanking.SetActive(false);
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
    // Scale is the elapsed fraction, capped at 1. For example, 0.1 s of 0.3 s gives one third
    // scale.
    float windowScale = windowAnimationTimer.GetTime() / windowAnimationTimer.GetDuration();

    if (windowScale > 1f)
    {
      windowScale = 1f;
    }

    UIManager.Instance.dialogRanking.transform.localScale = new Vector3(windowScale, windowScale, 1);
  }

  public void PopupFinished()
  {
    UIManager.Instance.dialogRanking.transform.localScale = new Vector3(1f, 1f, 1f);
  }

  public void InitForm()
  {
    ChangeLanguage();
    UIManager.Instance.DialogRanking_ShowPage("page1");
    UIManager.Instance.DialogRanking_SetData("adventure");
    UIManager.Instance.DialogRanking_Select("Ranking_BtnAdventure");
    // The shrink to 0.01 comes after the page and data are set, right before the grow timer
    // starts.
    UIManager.Instance.dialogRanking.transform.localScale = new Vector3(0.01f, 0.01f, 1);
    windowAnimationTimer.SetActive(true);
    SoundManager.Instance.PlayUIDialogSlide();
  }

  public void ChangeLanguage()
  {
    // Each label uses the dictionary indexer, which throws if its key is missing from
    // baseLanguageDict. The title is a legacy UI Text, while the four button labels are
    // TextMeshPro.
    UIManager.Instance.dialogRanking.transform.Find("HeadLine/HeadLine_Text").GetComponent<UnityEngine.UI.Text>().text = LanguageManager.Instance.baseLanguageDict["Ranking-TitleText"];
    UIManager.Instance.dialogRanking.transform.Find("Ranking_BtnAdventure/Text").GetComponent<TMPro.TextMeshProUGUI>().text = LanguageManager.Instance.baseLanguageDict["Ranking-ButtonAdventure"];
    UIManager.Instance.dialogRanking.transform.Find("Ranking_BtnTimeTrial/Text").GetComponent<TMPro.TextMeshProUGUI>().text = LanguageManager.Instance.baseLanguageDict["Ranking-ButtonTimeTrial"];
    UIManager.Instance.dialogRanking.transform.Find("Ranking_BtnChallenge/Text").GetComponent<TMPro.TextMeshProUGUI>().text = LanguageManager.Instance.baseLanguageDict["Ranking-ButtonChallenge"];
    UIManager.Instance.dialogRanking.transform.Find("Ranking_BtnPersonal/Text").GetComponent<TMPro.TextMeshProUGUI>().text = LanguageManager.Instance.baseLanguageDict["Ranking-ButtonPersonal"];
  }
}
