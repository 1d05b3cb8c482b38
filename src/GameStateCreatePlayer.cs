/*
 * Shows the player-selection dialog and rebuilds its scroll list from ConfigManager's user list,
 * one entry per name in list order. The constructor caches the list's Content transform;
 * RefreshDialog shows the dialog, turns on the hover and button components of its direct children,
 * replaces the list entries and then selects the current player's name. OnExit turns those
 * components off again and hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStateCreatePlayer : FSMGameState
{
    public Transform content;

    public GameStateCreatePlayer()
    {
        stateType = GAMESTATETYPE.GameStateCreatePlayer;
        // Looked up once here, so UIManager and its dialogCreatePlayer must already exist when
        // this state is constructed.
        content = UIManager.Instance.dialogCreatePlayer.transform.Find("CreatePlayer_ScrollView/Viewport/Content");
    }

    public override void OnEnter()
    {
        RefreshDialog();
        SoundManager.Instance.PlayUIDialogPop();
    }

    public override void OnExit()
    {
        UIManager.Instance.uiBlack.SetActive(false);
        UIManager.Instance.dialogCreatePlayer.SetActive(false);
        foreach (Transform child in UIManager.Instance.dialogCreatePlayer.transform)
        {
            // Only children carrying a ButtonHover are toggled, and each of them is expected to
            // have a Button too, since that GetComponent result is used without a check.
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

    public void RefreshDialog()
    {
        UIManager.Instance.uiBlack.SetActive(true);
        UIManager.Instance.dialogCreatePlayer.SetActive(true);
        foreach (Transform child in UIManager.Instance.dialogCreatePlayer.transform)
        {
            if (child.GetComponent<ButtonHover>() != null)
            {
                child.GetComponent<ButtonHover>().enabled = true;
                child.GetComponent<Button>().enabled = true;
            }
        }
      
        foreach (Transform child in content.transform)
        {
            // Destroy only takes effect at the end of the frame, so the old entries are
            // deactivated first to hide them while the new ones are added.
            child.gameObject.SetActive(false);
            GameObject.Destroy(child.gameObject);
        }

        GameObject prefabPlayerName;

        foreach (string playerName in ConfigManager.Instance.userList)
        {
            prefabPlayerName = GameObject.Instantiate(ObjectManager.Instance.prefabUIPlayerName);
            prefabPlayerName.transform.Find("Text").GetComponent<Text>().text = playerName;
            prefabPlayerName.transform.SetParent(content);
        }

        // Runs after the entries exist so the current player's name can be matched among them.
        UIManager.Instance.ListBoxSelect(PlayerManager.Instance.playerName);
    }
}
