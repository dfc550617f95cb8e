// Stand-in for UnityEngine.UI (Text, Image, Button, Slider, CanvasScaler) and the immediate-mode
// GUI (GUI, GUIStyle, TextAnchor). GUI.Button answers true when the player program clicks that label.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(1024, 768);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }

        /// <summary>A copy whose listeners on copied objects call the copies, as Instantiate does.</summary>
        internal UnityEvent Copy(System.Func<object, object> remap)
        {
            var copy = new UnityEvent();
            foreach (var l in listeners)
                copy.listeners.Add(l.Target is Object ? (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), remap(l.Target), l.Method) : l);
            return copy;
        }
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, MiddleCenter, LowerRight }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin { public GUIStyle button = new GUIStyle(); }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        /// <summary>
        /// Draws nothing. It is true only when Engine.GuiClick matches this label after trimming,
        /// and that click is then cleared so only one button answers it. Unity's button answers the
        /// mouse instead.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            if (Engine.GuiClick == null || Engine.GuiClick.Trim() != text.Trim()) return false;
            Engine.GuiClick = null;
            return true;
        }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
    }
}
