/*
 * Shows the main menu tooltip dialog when the pointer enters this object, but only while the game
 * is in the main menu state. The text comes from the language dictionary, chosen by this
 * GameObject's name. The coin text also plays a hover sound and sends an analytics event with the
 * player's coin total. Pointer exit hides the dialog, again only in the main menu state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Analytics;

public class MainMenuToolTip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Outside the main menu state, hovering does nothing.
        if(StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateMainMenu)
        {
            // The dialog is shown before the name is checked, so a name that matches no branch
            // shows it with whatever text it held before.
            UIManager.Instance.dialogMainMenuToolTip.SetActive(true);

            if (this.gameObject.name == "CoinText")
            {
                UIManager.Instance.MainMenu_ToolTipText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-Coin-ToolTip"];

                // Only the coin text plays a hover sound and reports analytics; the buttons only
                // change the text.
                SoundManager.Instance.PlayUIButtonBubbleHover();

                // [ANALYTIC]
                Analytics.CustomEvent("coinTextHover", new System.Collections.Generic.Dictionary<string, object>
                {
                    { "coins", PlayerManager.Instance.totalCoins}
                });
            }
            else if(this.gameObject.name == "MainMenu_BtnChangePlayer")
            {
                UIManager.Instance.MainMenu_ToolTipText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonChangeUser-ToolTip"];
            }
            else if(this.gameObject.name == "MainMenu_BtnPlayAdventure")
            {
                UIManager.Instance.MainMenu_ToolTipText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonPlay-ToolTip"];
            }
            else if(this.gameObject.name == "MainMenu_BtnTimeTrial")
            {
                UIManager.Instance.MainMenu_ToolTipText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonTimeTrial-ToolTip"];
            }
            else if(this.gameObject.name == "MainMenu_BtnChallenge")
            {
                UIManager.Instance.MainMenu_ToolTipText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonChallenge-ToolTip"];
            }
            else if(this.gameObject.name == "MainMenu_BtnOption")
            {
                UIManager.Instance.MainMenu_ToolTipText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonOptions-ToolTip"];
            }
            else if (this.gameObject.name == "MainMenu_BtnRanking")
            {
                UIManager.Instance.MainMenu_ToolTipText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonRanking-ToolTip"];
            }
            else if (this.gameObject.name == "MainMenu_BtnExit")
            {
                UIManager.Instance.MainMenu_ToolTipText.text = LanguageManager.Instance.baseLanguageDict["MainMenu-ButtonQuit-ToolTip"];
            }

        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // If the state changed while the pointer was over the object, exit leaves the dialog
        // active.
        if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateMainMenu)
        {
            UIManager.Instance.dialogMainMenuToolTip.SetActive(false);
        }
    }
    
}
