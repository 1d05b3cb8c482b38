using UnityEngine;
using UnityEngine.UI;

public class FeatureButton : MonoBehaviour
{
    private bool enabled = true;

    // Use this for initialization
    void Start () {
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ButtonClick);
	}

    //Method to set showcase button enable or disable
    public void SetEnable(bool _enable)
    {
        enabled = _enable;
    }
	
    //Method called when the showcase button is clicked.
	public void ButtonClick()
    {
        if (!enabled)
            return;

        // The level number is the text after the first seven characters of the object's name. A
        // shorter or non-numeric name throws.
        int currentLevel = System.Convert.ToInt32(name.Substring(7, name.Length - 7));

        // Only levels below the player's current level open a showcase.
        if (currentLevel >= PlayerManager.Instance.currentLevelID)
            return;

        UIManager.Instance.ClickFeatureButton(currentLevel);

    }
}
