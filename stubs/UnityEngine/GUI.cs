// Stand-in for the Unity engine's immediate-mode GUI and its types: a plain replacement that
// draws nothing. It keeps what each frame's screen shows, in drawing order, so that the host can
// print it, and a button answers the mouse button going up inside it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static bool enabled = true;
        public static int depth;

        // What the frame's screen shows: the texts of labels, boxes and buttons, and the names of
        // named textures, the last two with the point where they are drawn (text@x,y).
        public static readonly List<string> texts = new List<string>();
        internal static readonly List<Rect> groups = new List<Rect>();
        internal static bool clickUsed;

        public static void DrawTexture(Rect position, Texture image)
        {
            if (image && !string.IsNullOrEmpty(image.name))
                Show(image.name, position);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (!string.IsNullOrEmpty(text))
                texts.Add(text);
        }

        public static void Box(Rect position, string text)
        {
            if (!string.IsNullOrEmpty(text))
                texts.Add(text);
        }

        // A button without text shows its style's name.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            string shown = string.IsNullOrEmpty(text) ? style.name : text;
            if (!string.IsNullOrEmpty(shown))
                Show(shown, position);
            return Clicked(position);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            DrawTexture(position, image);
            return Clicked(position);
        }

        public static void BeginGroup(Rect position)
        {
            groups.Add(position);
        }

        public static void EndGroup()
        {
            groups.RemoveAt(groups.Count - 1);
        }

        static Vector2 Offset()
        {
            Vector2 offset = new Vector2(0, 0);
            foreach (Rect group in groups)
            {
                offset.x += group.x;
                offset.y += group.y;
            }
            return offset;
        }

        static void Show(string text, Rect position)
        {
            Vector2 offset = Offset();
            texts.Add(text + "@" + (int)(position.x + offset.x) + "," + (int)(position.y + offset.y));
        }

        // True on the frame the mouse button goes up inside the rect; the first button that takes
        // the click uses it up.
        static bool Clicked(Rect position)
        {
            if (!enabled || clickUsed || !Input.GetMouseButtonUp(0))
                return false;
            Vector2 offset = Offset();
            Vector2 point = new Vector2(Input.mousePosition.x - offset.x, Screen.height - Input.mousePosition.y - offset.y);
            clickUsed = position.Contains(point);
            return clickUsed;
        }
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
        public FontStyle fontStyle;
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle[] customStyles;
    }

    public class GUIContent
    {
        public Texture image;
    }

    public enum FontStyle
    {
        Normal
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        // The min edges are inside, the max edges are not.
        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }
}
