// Engine stand-in: the UI components, events, event system, text mesh components and analytics
// that the game calls. Texts hold their text; rendered sizes are computed plainly from it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        internal override void OnAdded()
        {
            if (current == null)
                current = this;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        public virtual void SetNativeSize() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public override void SetNativeSize()
        {
            if (sprite != null)
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = string.Empty;
        public Font font;
        public FontStyle fontStyle;
    }

    public class Selectable : MonoBehaviour
    {
        public void Select()
        {
            if (EventSystem.current != null)
                EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable
    {
        public Button.ButtonClickedEvent onClick = new Button.ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent { }
    }

    public class Slider : Selectable
    {
        float current;

        public float value
        {
            get { return current; }
            // Clamps to 0..1 and raises no event, whereas Unity's Slider clamps to its minValue
            // and maxValue and invokes onValueChanged.
            set { current = Mathf.Clamp01(value); }
        }
    }

    public class Toggle : Selectable
    {
        /// <summary>
        /// A plain field, so setting it raises nothing, whereas Unity's Toggle.isOn invokes
        /// onValueChanged when it changes.
        /// </summary>
        public bool isOn;
    }

    public class InputField : Selectable
    {
        public string text = string.Empty;
        bool activate;

        /// <summary>The field takes the focus in the next frame, selecting itself again.</summary>
        public void ActivateInputField()
        {
            activate = true;
        }

        void LateUpdate()
        {
            if (activate)
                Select();
            activate = false;
        }
    }

    public static class LayoutUtility
    {
        /// <summary>The height that the text on the object needs, at one line per 40 units.</summary>
        public static float GetPreferredHeight(RectTransform rect)
        {
            Text text = (Text)rect.gameObject.FindComponent(typeof(Text));
            TMPro.TMP_Text tmp = (TMPro.TMP_Text)rect.gameObject.FindComponent(typeof(TMPro.TMP_Text));
            string content = text != null ? text.text : tmp != null ? tmp.text : string.Empty;
            return TMPro.TMP_Text.LineCount(content) * 40f;
        }
    }
}

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2 }

    public class TMP_FontAsset : Object { }

    public class TMP_Text : MaskableGraphic
    {
        public string text = string.Empty;
        public TMP_FontAsset font;
        public Material fontSharedMaterial;
        public FontStyles fontStyle;

        internal static int LineCount(string content)
        {
            return string.IsNullOrEmpty(content) ? 0 : content.Split('\n').Length;
        }

        /// <summary>Width at 20 units a character of the longest line.</summary>
        public float renderedWidth
        {
            get { return string.IsNullOrEmpty(text) ? 0f : text.Split('\n').Max(line => line.Length) * 20f; }
        }

        /// <summary>Height at 40 units a line.</summary>
        public float renderedHeight
        {
            get { return LineCount(text) * 40f; }
        }

        /// <summary>
        /// Does nothing here, whereas in TextMeshPro it rebuilds the text mesh and its text info.
        /// </summary>
        public void ForceMeshUpdate() { }
    }

    public class TextMeshProUGUI : TMP_Text { }
}

namespace UnityEngine.Analytics
{
    using System.Collections.Generic;

    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, new Dictionary<string, object>());
        }

        /// <summary>Prints the event as one line with its name and values.</summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            EngineLoop.Log.WriteLine("Analytics: " + customEventName + string.Concat(eventData.Select(p => " " + p.Key + "=" + p.Value)));
            // Always Ok here, whereas Unity's Analytics can return other results, such as
            // NotInitialized.
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Present so that the namespace exists; nothing in the game uses it.</summary>
    public static class NetworkTransport { }
}
