/*
 * Shows a name-entry dialog over a black overlay. OnEnter enables the ButtonHover and Button
 * components on the dialog's direct children that have a ButtonHover, clears the input field,
 * focuses it and plays a pop sound. OnExit hides the dialog and disables those same components
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStateEnterName : FSMGameState
{
    /// <summary>
    /// Supplied at construction and reused on every entry.
    /// </summary>
    public InputField enterNameInput;

    public GameStateEnterName(InputField _enterNameInput)
    {
        stateType = GAMESTATETYPE.GameStateEnterName;
        enterNameInput = _enterNameInput;
    }

    public override void OnEnter()
    {
        UIManager.Instance.uiBlack.SetActive(true);
        UIManager.Instance.dialogEnterName.SetActive(true);

        // Only direct children are scanned, so nested buttons are not touched.
        foreach (Transform child in UIManager.Instance.dialogEnterName.transform)
        {
            if (child.GetComponent<ButtonHover>() != null)
            {
                child.GetComponent<ButtonHover>().enabled = true;
                child.GetComponent<Button>().enabled = true;
            }
        }

        // The text is cleared on every entry, so a name typed on an earlier visit does not carry
        // over.
        enterNameInput.text = string.Empty;
        // Select followed by ActivateInputField puts the caret in the field, so typing goes
        // straight into it.
        enterNameInput.Select();
        enterNameInput.ActivateInputField();

        SoundManager.Instance.PlayUIDialogPop();
    }

    public override void OnExit()
    {
        UIManager.Instance.uiBlack.SetActive(false);
        UIManager.Instance.dialogEnterName.SetActive(false);

        foreach (Transform child in UIManager.Instance.dialogEnterName.transform)
        {
            if (child.GetComponent<ButtonHover>() != null)
            {
                child.GetComponent<ButtonHover>().enabled = false;
                child.GetComponent<Button>().enabled = false;
            }
        }
    }

    public override void Update()
    {
    }
}
