/*
 * Shows the end-of-egg-level message over a black overlay. OnEnter hides the main menu, loads the
 * localized text, turns its {{NewLine}} markers into platform newlines, and passes the text and
 * the animation timer by ref to ShowMessageDialog. While that timer is active, Update calls
 * MessageBoxPop on each tick to grow the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameStateEggLevelEndMessage : FSMGameState
{
    private TimedTask2 messageAnimationTimer = new TimedTask2(false, 0.02f);

    public GameStateEggLevelEndMessage()
    {
        stateType = GAMESTATETYPE.GameStateEggLevelEndMessage;
    }

    public override void OnEnter()
    {
        UIManager.Instance.dialogMainMenu.SetActive(false);
        UIManager.Instance.dialogMainMenuBackground.SetActive(false);
        UIManager.Instance.uiBlack.SetActive(true);

        string content = LanguageManager.Instance.baseLanguageDict["LevelMessage-EggLevelEnd"].Replace("{{NewLine}}", System.Environment.NewLine) + System.Environment.NewLine;
        UIManager.Instance.ShowMessageDialog(ref messageAnimationTimer, content);
    }

    public override void OnExit()
    {
        // Hides the dialog, the background and the overlay that this state showed.
        UIManager.Instance.dialogLevelMessage.SetActive(false);
        UIManager.Instance.uiBackground.SetActive(false);
        UIManager.Instance.uiBlack.SetActive(false);
    }

    public override void Update()
    {
        if (messageAnimationTimer.GetActive())
        {
            messageAnimationTimer.AddTime();
            if (messageAnimationTimer.IsTimeUp())
            {
                messageAnimationTimer.Reset();
                MessageBoxPop();
            }
        }
    }

    /// <summary>
    /// Each tick adds 5 × the timer duration, which is 0.1 at 0.02 s, to both scale axes. Growing
    /// from 0 takes about ten ticks. Once x passes 1, both axes snap to 1 and the timer stops.
    /// </summary>
    public void MessageBoxPop()
    {
        float speed = 5f;
        float change = speed * messageAnimationTimer.GetDuration();
        UIManager.Instance.dialogLevelMessage.transform.localScale = new Vector3(UIManager.Instance.dialogLevelMessage.transform.localScale.x + change, UIManager.Instance.dialogLevelMessage.transform.localScale.y + change, 1f);
        if (UIManager.Instance.dialogLevelMessage.transform.localScale.x > 1f)
        {
            UIManager.Instance.dialogLevelMessage.transform.localScale = new Vector3(1f, 1f, 1f);
            messageAnimationTimer.SetActive(false);
        }
    }
}
