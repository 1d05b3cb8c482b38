/*
 * A list entry that, when clicked, highlights itself and switches the player to the name shown in
 * its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItem : MonoBehaviour
{
    private Image image;
    private Button button;
    private Text textComponent;
    private string itemText = string.Empty;
    private Color color = Color.black;

    // Use this for initialization
    void Start()
    {
        image = GetComponent<Image>();
        button = GetComponent<Button>();
        textComponent = transform.Find("Text").GetComponent<Text>();
        button.onClick.AddListener(OnListItemClick);

        // The label is read once here, so later changes to the text do not change which player a
        // click selects.
        itemText = textComponent.text;
    }

    public void OnListItemClick()
    {
        Select();
        PlayerManager.Instance.ChangePlayerTo(itemText);
    }

    /// <summary>
    /// Colors for every list item are reset first, then this one is highlighted. The components are
    /// fetched here if missing, so Select also works when called before Start has run.
    /// </summary>
    public void Select()
    {
        UIManager.Instance.ResetListBoxColor();
        if (image == null)
        {
            image = GetComponent<Image>();
        }
        image.color = new Color32(99, 53, 51, 255);

        if (textComponent == null)
        {
            textComponent = transform.Find("Text").GetComponent<Text>();
        }
        textComponent.color = new Color32(255, 178, 115, 255);

    }
}
