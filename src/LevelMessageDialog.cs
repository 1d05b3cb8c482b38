/*
 * A message dialog whose height adapts to its TextMeshPro text. Init must run before the other
 * methods, since it finds the child image and text by path. SetActive arms a one-shot 0.01-second
 * timer; when it expires, MessageBoxPop resizes the dialog once and then disarms the timer.
 */
using UnityEngine;
using TMPro;

public class LevelMessageDialog : MonoBehaviour
{
    public RectTransform dialogRectTransform;
    public RectTransform imageMiddleRectTransform;
    public TextMeshProUGUI textMeshPro;

    TimedTask2 waitTimer = new TimedTask2(false, 0.01f);

    public void Init()
    {
        dialogRectTransform = GetComponent<RectTransform>();
        imageMiddleRectTransform = transform.Find("BackgroundMiddle").GetComponent<RectTransform>();
        textMeshPro = transform.Find("BackgroundMiddle/TextMeshPro Text").GetComponent<TextMeshProUGUI>();

    }

    public void SetText(string _str)
    {
        textMeshPro.text = _str;
    }

    public void SetActive(bool _active)
    {
        waitTimer.SetActive(_active);
    }

    // Update is called once per frame
    void Update()
    {
        if (waitTimer.GetActive())
        {
            waitTimer.AddTime();
            if (waitTimer.IsTimeUp())
            {
                waitTimer.Reset();
                MessageBoxPop();
                waitTimer.SetActive(false);
            }
        }
    }
    
    public void MessageBoxPop()
    {
        // The mesh is forced to update so renderedHeight reflects the text most recently set.
        textMeshPro.ForceMeshUpdate();

        float renderHeight = textMeshPro.renderedHeight;
        if(renderHeight < 100)
        {
            renderHeight = 100;
        }
        // For example, a rendered height of 60 is raised to 100, giving a dialog of 231 + 100 +
        // 100 = 431 and a middle image centred at -131 - 50 = -181.
        dialogRectTransform.sizeDelta = new Vector2(dialogRectTransform.sizeDelta.x, 231.0f + renderHeight + 100.0f);
        imageMiddleRectTransform.anchoredPosition = new Vector3(0, -131.0f - renderHeight / 2, 0);
        imageMiddleRectTransform.sizeDelta = new Vector2(imageMiddleRectTransform.sizeDelta.x, renderHeight);
        textMeshPro.rectTransform.sizeDelta = new Vector2(textMeshPro.rectTransform.sizeDelta.x, renderHeight);
    }
}
