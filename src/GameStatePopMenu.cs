/*
 * Shows the in-level pause menu as a game state. Entering sets the level's pause flag, shows the
 * dark overlay, the play toolbar and the menu, and turns on the hover and button components of the
 * menu's items. Leaving hides them and turns those components off again. Releasing Escape while
 * the menu is open switches back to the level-play state.
 */
using UnityEngine;

public class GameStatePopMenu : FSMGameState
{
  public GameStatePopMenu()
  {
    stateType = GAMESTATETYPE.GameStatePopMenu;
  }

  public override void OnEnter()
  {
    LevelManager.Instance.isPaused = true;

    UIManager.Instance.uiBlack.SetActive(true);
    UIManager.Instance.dialogPlayLevelToolBar.SetActive(true);
    UIManager.Instance.dialogPopMenu.SetActive(true);

    {
      // Only direct children of the menu are visited. A child without ButtonHover is skipped, so
      // its Button keeps whatever enabled state it had.
      foreach (Transform t in UIManager.Instance.dialogPopMenu.transform)
      {
        if (t.GetComponent<ButtonHover>() == null)
        {
          continue;
        }

        t.GetComponent<ButtonHover>().enabled = true;
        t.GetComponent<UnityEngine.UI.Button>().enabled = true;
      }
    }

    SoundManager.Instance.PlayUIDialogPop();
  }

  public override void OnExit()
  {
    UIManager.Instance.uiBlack.SetActive(false);
    UIManager.Instance.dialogPlayLevelToolBar.SetActive(false);
    UIManager.Instance.dialogPopMenu.SetActive(false);

    {
      foreach (Transform t in UIManager.Instance.dialogPopMenu.transform)
      {
        if (t.GetComponent<ButtonHover>() == null)
        {
          continue;
        }

        t.GetComponent<ButtonHover>().enabled = false;
        t.GetComponent<UnityEngine.UI.Button>().enabled = false;
      }
    }
  }

  public override void Update()
  {
    if (Input.GetKeyUp(KeyCode.Escape))
    {
      fsmSys.ChangeState(GAMESTATETYPE.GameStatePlayLevel);
    }
  }
}
