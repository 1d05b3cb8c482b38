/*
 * Shows a hover tooltip for a toolbar item once the pointer has stayed still over it.
 * OnPointerEnter records the pointer position and switches on waitTimer. Update advances the timer
 * and calls ProcessToolTip each time it runs out. ProcessToolTip compares the current pointer
 * position with the recorded one and either creates the pooled tooltip or removes it.
 * OnPointerExit switches the timer off and returns any shown tooltip to the pool, so at most one
 * tooltip object is held in ego.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class BarToolTip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Interval the pointer must rest before a tooltip appears; it is restored whenever a shown
    /// tooltip is hidden by movement.
    /// </summary>
    private float delayTime = 0.05f;
    private TimedTask2 waitTimer = new TimedTask2(false, 0.02f);
    /// <summary>
    /// Pointer position seen at the last check; ProcessToolTip compares the current position
    /// against it, and it is zero while the pointer is outside.
    /// </summary>
    private Vector3 mousePosition = Vector3.zero;
    private bool showingToolTip;
    /// <summary>
    /// Pooled tooltip object currently on screen, or null when none is shown; PushToolTip returns
    /// it to the pool and clears this field.
    /// </summary>
    private ExtendGameObject ego;
    
    
    private void Start()
    {
                
    }
    private void Update()
    {
        //WaitTimer
        if (waitTimer.GetActive())
        {
            waitTimer.AddTime();
            if (waitTimer.IsTimeUp())
            {
                // The timer is reset but not deactivated, so while the pointer stays over the item
                // the check repeats every interval.
                waitTimer.Reset();
                ProcessToolTip();
            }
        }
    }
    
    // Events ==============================================================================
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Recording the entry position lets the first check after delayTime tell whether the
        // pointer has moved since it entered.
        mousePosition = Input.mousePosition;
        waitTimer.SetActive(true);
        waitTimer.SetDuration(delayTime);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Zeroing the state means the next enter starts a fresh rest check rather than reusing a
        // stale position.
        mousePosition = Vector3.zero;
        showingToolTip = false;
        waitTimer.SetActive(false);
        waitTimer.SetDuration(0.02f);
        // Removes a tooltip that is already showing; when only the wait was running, ego is null
        // and nothing happens.
        PushToolTip();
    }
    public void ProcessToolTip()
    {
        Vector3 currentMousePosition = Input.mousePosition;
        if(!showingToolTip)
        {
            // Example: the pointer enters at (300,20) and is still at (300,20) after 0.05s, so the
            // tooltip appears; if it had moved to (310,20), that position is stored and the test
            // repeats after another interval.
            if(mousePosition == currentMousePosition)
            {
                showingToolTip = true;
                // While the tooltip shows, the position is checked every 0.02s, so movement hides
                // it quickly.
                waitTimer.SetDuration(0.02f);
                CreateToolTip();
                SoundManager.Instance.PlayUIToolBarPop();
            }
            else
            {
                mousePosition = currentMousePosition;
            }
        }
        else if(showingToolTip)
        {
            // Any movement hides the tooltip and restores the longer delay, so the pointer has to
            // rest again before it reappears.
            if(mousePosition != currentMousePosition)
            {
                showingToolTip = false;
                waitTimer.SetDuration(delayTime);
                mousePosition = currentMousePosition;
                PushToolTip();
            }
        }
    }
    public void PushToolTip()
    {
        if(ego != null)
        {
            ObjectManager.Instance.PushObjectToPool(ego);
            ego = null;
        }
    }
    public void CreateToolTip()
    {
        // get Object
        ego = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTBARTOOLTIP);
        ego.gameObject.SetActive(true);
        ego.transform.SetParent(UIManager.Instance.dialogPlayLevelToolBar.transform);

        // create the text and attach it into the ToolBar
        TextMeshProUGUI toolTipText = (TextMeshProUGUI)ego.mainBehaviour;
        toolTipText.font = UIManager.Instance.fontTMProDefault;
        toolTipText.text = GetTextByName(this.gameObject.name);
        // Rebuilds the text mesh now so that renderedWidth below measures the new text and not the
        // previous contents.
        toolTipText.ForceMeshUpdate();

        // Adjust the toolTip Box according to the length of the text
        float width = toolTipText.renderedWidth + 50f;
        if(width < 200f)
        {
            width = 200;
        }
        RectTransform egoRect = ego.GetComponent<RectTransform>();
        egoRect.sizeDelta = new Vector2(width, 25);
        
        // Determine the position of the box
        float xPosition = mousePosition.x - width / 2;
        if(xPosition < 5f)
        {
            xPosition = 5;
        }
        if(xPosition + width > Screen.width)
        {
            xPosition = Screen.width - width;
        }
        // The box sits at a fixed y of -40 below its parent anchor, whatever the pointer height.
        egoRect.anchoredPosition = new Vector2(xPosition, -40);
    }
    /// <summary>
    /// Maps the GameObject's name to a language key; any name not listed returns an empty string,
    /// so the tooltip shows no text.
    /// </summary>
    public string GetTextByName(string _name)
    {
        string s = string.Empty;

        switch (_name)
        {
            case "ClockToolTip":
                s = LanguageManager.Instance.baseLanguageDict["ToolBarToolTip-Clock"];
                break;
            case "PointsToolTip":
                s = LanguageManager.Instance.baseLanguageDict["ToolBarToolTip-Points"];
                break;
            case "LengthToolTip":
                s = LanguageManager.Instance.baseLanguageDict["ToolBarToolTip-Length"];
                break;
            case "CoinToolTip":
                s = LanguageManager.Instance.baseLanguageDict["ToolBarToolTip-Coin"];
                break;
            case "KilledToolTip":
                s = LanguageManager.Instance.baseLanguageDict["ToolBarToolTip-Killed"];
                break;
            case "ChestToolTip":
                s = LanguageManager.Instance.baseLanguageDict["ToolBarToolTip-Chest"];
                break;
            case "RankToolTip":
                s = LanguageManager.Instance.baseLanguageDict["ToolBarToolTip-Rank"];
                break;
            case "DiamondToolTip":
                s = LanguageManager.Instance.baseLanguageDict["ToolBarToolTip-Diamond"];
                break;
            case "BossToolTip":
                s = LanguageManager.Instance.baseLanguageDict["ToolBarToolTip-Boss"];
                break;

            default: break;
        }

        return s;
    }
    
}
