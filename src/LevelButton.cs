/*
 * A level-select button that hooks its own Button click on start and loads a hand cursor from
 * Resources. Hovering shows that cursor and plays a hover sound, and leaving restores the default
 * cursor. A click reads the level number from the object's name, records it in PlayerManager for
 * the current game mode, switches the game state to level play and opens that level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler  {

    //The cursor
    public Texture2D cursorHand ;
    private bool enabled = true;

    // Use this for initialization
    void Start () {
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ButtonClick);
        cursorHand=Resources.Load("HandCursor") as Texture2D;
    }

    //Method to set button enable or disable
    public void SetEnable( bool _enable)
    {
        enabled = _enable;
    }

    //Method called when mouse over the button
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!enabled)
            return;
        // The hotspot (10, 4) is the pixel offset from the texture's top-left corner that acts as
        // the click point.
        Cursor.SetCursor(cursorHand, new Vector2(10, 4), CursorMode.Auto);
        SoundManager.Instance.PlayUIButtonBubbleHover();
    }

    //Method called when mouse is not over the button
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!enabled)
            return;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    //Method called when the level button is clicked
    public void ButtonClick()
    {
        if (!enabled)
            return;

        // The name must be five characters followed by digits: a name of five letters then "12"
        // gives Substring(5, 2) = "12", so level 12. A non-numeric suffix makes Convert.ToInt32
        // throw.
        int currentLevel = System.Convert.ToInt32(name.Substring(5, name.Length - 5));
        if (currentLevel >= 11)
        {
            // Only TimeTrial and Challenge keep a mode-specific ID; every mode sets
            // currentLevelID.
            if (PlayerManager.Instance.gameMode == GameMode.TimeTrial)
                PlayerManager.Instance.currentTimeTrialLevelID = currentLevel;
            else if (PlayerManager.Instance.gameMode == GameMode.Challenge)
                PlayerManager.Instance.currentChallengeLevelID = currentLevel;
            PlayerManager.Instance.currentLevelID = currentLevel;
            // OpenLevel is called on the state that ChangeState has just made current.
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
            (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }
        else
        {
            if (PlayerManager.Instance.gameMode == GameMode.TimeTrial)
                PlayerManager.Instance.currentTimeTrialLevelID = currentLevel;
            else if (PlayerManager.Instance.gameMode == GameMode.Challenge)
                PlayerManager.Instance.currentChallengeLevelID = currentLevel;
            PlayerManager.Instance.currentLevelID = currentLevel;
            StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
            (StateManager.Instance.GetGameStateSystem().CurrentState as GameStatePlayLevel).OpenLevel();
        }

        // Clears UI focus from this button and restores the default cursor once the level is
        // opening.
        EventSystem.current.SetSelectedGameObject(null);
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }
}
