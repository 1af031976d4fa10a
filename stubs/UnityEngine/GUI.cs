// Stand-in for the Unity engine: the immediate-mode GUI. Nothing is rendered; each draw is
// recorded in Engine.drawn with the part of the screen it shows on.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode
    {
        StretchToFill
    }

    /// <summary>
    /// One thing drawn: a box, label, button or texture with its text (a texture's name) and the
    /// visible part of its screen rect.
    /// </summary>
    public record GUIDraw(string kind, string text, Rect rect);

    public class GUIContent
    {
        internal readonly string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public class GUIStyle
    {
        public static readonly GUIStyle none = new GUIStyle();

        /// <summary>
        /// An estimate from the text's length: 7 pixels a character, one line high.
        /// </summary>
        public Vector2 CalcSize(GUIContent content)
        {
            return new Vector2(7 * content.text.Length, 20);
        }
    }

    public static class GUI
    {
        /// <summary>
        /// The screen rects of the open groups, innermost last.
        /// </summary>
        internal static readonly List<Rect> groups = new List<Rect>();

        public static GUISkin skin { get; set; }
        public static Color contentColor { get; set; }

        public static void Box(Rect position, string text)
        {
            Draw("box", text, position);
        }

        public static void Label(Rect position, string text)
        {
            Draw("label", text, position);
        }

        /// <summary>
        /// True when the host's click for this frame falls inside the button.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            Rect r = Draw("button", text, position);
            return Engine.click is Vector2 c && c.x >= r.x && c.x < r.x + r.width && c.y >= r.y && c.y < r.y + r.height;
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            Draw("texture", image.name, position);
        }

        public static void BeginGroup(Rect position)
        {
            groups.Add(OnScreen(position));
        }

        public static void EndGroup()
        {
            groups.RemoveAt(groups.Count - 1);
        }

        static Rect OnScreen(Rect r)
        {
            if (groups.Count > 0)
            {
                Rect group = groups[groups.Count - 1];
                r.x += group.x;
                r.y += group.y;
            }
            return r;
        }

        static Rect Draw(string kind, string text, Rect position)
        {
            Rect r = OnScreen(position);
            foreach (Rect group in groups)
            {
                float left = Mathf.Max(r.x, group.x), top = Mathf.Max(r.y, group.y);
                r.width = Mathf.Max(0, Mathf.Min(r.x + r.width, group.x + group.width) - left);
                r.height = Mathf.Max(0, Mathf.Min(r.y + r.height, group.y + group.height) - top);
                r.x = left;
                r.y = top;
            }
            Engine.drawn.Add(new GUIDraw(kind, text, r));
            return r;
        }
    }
}
