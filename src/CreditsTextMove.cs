/*
 * Scrolls the credits text upward at a fixed speed while StartMove has enabled it. Once the text
 * has risen past its own height, it jumps back to its start below the view and repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsTextMove : MonoBehaviour
{
    RectTransform textRectTransform;
    float textHeight;
    bool isMove = false;
    float moveSpeed = 40.0f;

    // Use this for initialization
    void Start()
    {
        textRectTransform = gameObject.GetComponent<RectTransform>();
        UIManager.Instance.LoadCreditsText();

        textRectTransform.anchoredPosition = new Vector2(textRectTransform.anchoredPosition.x, -650.0f);
        textHeight = LayoutUtility.GetPreferredHeight(transform as RectTransform);
    }

    public void StartMove(bool _isMove)
    {
        isMove = _isMove;
    }
    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            float moveValue = moveSpeed * Time.deltaTime;
            textRectTransform.anchoredPosition = new Vector2(textRectTransform.anchoredPosition.x, textRectTransform.anchoredPosition.y + moveValue);

            // The text wraps when its y passes the height measured in Start. For example, with
            // textHeight 2000 it travels from -650 to 2000, which is 2650 units, or about 66
            // seconds at 40 per second.
            if (textRectTransform.anchoredPosition.y - textHeight > 0)
            {
                textRectTransform.anchoredPosition = new Vector2(textRectTransform.anchoredPosition.x, -650.0f);
            }
        }
    }
}
