// Stand-in for the Unity engine: immediate-mode GUI. Nothing is drawn; each call of the frame is
// recorded so that a host can show the screen, and a button answers a press released inside it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public struct Entry
        {
            public string kind, text, style;
            public Rect rect;
            public override string ToString() => kind + " " + rect + " \"" + text + "\" " + style;
        }

        // The calls of the last frame's OnGUI.
        public static readonly List<Entry> record = new List<Entry>();
        static bool used;

        internal static void BeginFrame()
        {
            record.Clear();
            used = false;
        }

        static void Add(string kind, Rect rect, string text, GUIStyle style) =>
            record.Add(new Entry { kind = kind, rect = rect, text = text, style = style?.name });

        static Vector2 ToGui(Vector2 p) => new Vector2(p.x, Screen.height - p.y);

        // True on the frame a press that began inside the rect is released inside it; the first
        // such button of the frame takes the click.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Add("Button", position, text, style);
            if (used || !Input.released || !position.Contains(ToGui(Input.pressPoint)) || !position.Contains(ToGui(Input.mousePosition))) return false;
            used = true;
            return true;
        }

        public static void Label(Rect position, string text, GUIStyle style) => Add("Label", position, text, style);
        public static void Box(Rect position, string text, GUIStyle style) => Add("Box", position, text, style);
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public TextAnchor alignment;
        public Vector2 contentOffset;
        public GUIStyleState normal = new GUIStyleState();
        public FontStyle fontStyle;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}
