/*
 * Opens the confirm dialog over a black overlay and resizes the dialog, its middle background and
 * its message text to the rendered height of the current message, then plays the dialog sound.
 * OnExit only hides the overlay and dialog; the sizes set here remain until the next entry
 * recomputes them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameStateConfirm : FSMGameState
{
    public GameStateConfirm()
    {
        stateType = GAMESTATETYPE.GameStateConfirm;
    }

    public override void OnEnter()
    {
        UIManager.Instance.uiBlack.SetActive(true);
        UIManager.Instance.dialogConfirm.SetActive(true);
        // Clearing the selection stops a control from the previous screen from staying selected
        // while the dialog is open.
        EventSystem.current.SetSelectedGameObject(null);
        RectTransform dialogRectTransform = UIManager.Instance.dialogConfirm.GetComponent<RectTransform>();
        RectTransform middleRectTransform = UIManager.Instance.dialogConfirm.transform.Find("BackgroundMiddle").GetComponent<RectTransform>();
        // The text mesh is rebuilt first so that renderedHeight reflects the message now set, not
        // an earlier layout.
        UIManager.Instance.Confirm_MessageText.ForceMeshUpdate();
        float messageHeight = UIManager.Instance.Confirm_MessageText.renderedHeight;

        if (messageHeight < 50)
            messageHeight = 50;

        // Dialog height is a fixed 255 plus the message height, e.g. a message rendered 120 high
        // gives 375, and one rendered 30 high is raised to 50, giving 305.
        dialogRectTransform.sizeDelta = new Vector2(dialogRectTransform.sizeDelta.x, 255 + messageHeight);
        middleRectTransform.anchoredPosition = new Vector3(0, -97, 0);
        middleRectTransform.sizeDelta = new Vector2(middleRectTransform.sizeDelta.x, messageHeight);
        UIManager.Instance.Confirm_MessageText.rectTransform.sizeDelta = new Vector2(UIManager.Instance.Confirm_MessageText.rectTransform.sizeDelta.x, messageHeight);
        SoundManager.Instance.PlayUIDialogConfirm();
    }

    public override void OnExit()
    {
        UIManager.Instance.uiBlack.SetActive(false);
        UIManager.Instance.dialogConfirm.SetActive(false);
    }

    public override void Update()
    {
    }
}
