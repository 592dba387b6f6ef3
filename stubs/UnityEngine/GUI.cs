// Stands in for the Unity engine: the immediate-mode GUI. Nothing is drawn.
namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize { get; set; }

        public float lineHeight
        {
            get { return fontSize > 0 ? fontSize : 14f; }
        }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle label { get; set; } = new GUIStyle();
    }

    public class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get; set; } = new GUISkin();

        public static void Label(Rect position, string text)
        {
        }
    }
}
