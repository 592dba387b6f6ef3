// Stands in for the Unity engine: the immediate-mode GUI. Nothing is drawn: each OnGUI pass
// records what it draws (GUIStandIn.Drawn), and each press or text the host gives (GUIStandIn.Press,
// GUIStandIn.Type) is taken by the matching control of a pass, one a pass, in order.
using System.Collections.Generic;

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
        private static string s_nextControlName;

        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get; set; } = new GUISkin();

        public static void Label(Rect position, string text)
        {
            GUIStandIn.Draw(text);
        }

        /// <summary>True in the pass that takes a press of its text.</summary>
        public static bool Button(Rect position, string text)
        {
            GUIStandIn.Draw("[" + text + "]");
            return GUIStandIn.TakePress(text);
        }

        /// <summary>A press of its text flips it.</summary>
        public static bool Toggle(Rect position, bool value, string text)
        {
            GUIStandIn.Draw("[" + (value ? "x" : " ") + "] " + text);
            return GUIStandIn.TakePress(text) ? !value : value;
        }

        /// <summary>One button a text; a press of one selects it.</summary>
        public static int Toolbar(Rect position, int selected, string[] texts)
        {
            List<string> items = new List<string>();
            for (int i = 0; i < texts.Length; i++)
            {
                items.Add(i == selected ? "<" + texts[i] + ">" : texts[i]);
            }
            GUIStandIn.Draw(string.Join(" | ", items));
            for (int i = 0; i < texts.Length; i++)
            {
                if (GUIStandIn.TakePress(texts[i]))
                {
                    return i;
                }
            }
            return selected;
        }

        /// <summary>Names the next control, so that text can be typed into it by that name.</summary>
        public static void SetNextControlName(string name)
        {
            s_nextControlName = name;
        }

        public static string TextField(Rect position, string text)
        {
            string name = s_nextControlName ?? "";
            s_nextControlName = null;
            string typed = GUIStandIn.TakeText(name);
            if (typed != null)
            {
                text = typed;
            }
            GUIStandIn.Draw(name + ": " + text);
            return text;
        }
    }

    /// <summary>
    /// Not a Unity API: the host's input to the GUI and the record of what it drew. Inputs queue
    /// up, one for each OnGUI pass, as Unity gives one event a pass; the player loop opens and
    /// closes each pass.
    /// </summary>
    public static class GUIStandIn
    {
        private class Input
        {
            public string press;
            public string typeName;
            public string typeText;
        }

        private static readonly Queue<Input> s_inputs = new Queue<Input>();
        private static Input s_input;
        private static List<string> s_drawing = new List<string>();
        private static List<string> s_drawn = new List<string>();

        /// <summary>The texts, buttons ("[text]"), toggles and fields the last OnGUI pass drew.</summary>
        public static IList<string> Drawn
        {
            get { return s_drawn; }
        }

        /// <summary>The button, toggle or toolbar item with this text is pressed in its pass.</summary>
        public static void Press(string text)
        {
            s_inputs.Enqueue(new Input { press = text });
        }

        /// <summary>The text field named so (GUI.SetNextControlName) gets this text in its pass.</summary>
        public static void Type(string controlName, string text)
        {
            s_inputs.Enqueue(new Input { typeName = controlName, typeText = text });
        }

        internal static void Draw(string text)
        {
            s_drawing.Add(text);
        }

        internal static bool TakePress(string text)
        {
            if (s_input == null || s_input.press != text)
            {
                return false;
            }
            s_input = null;
            return true;
        }

        internal static string TakeText(string controlName)
        {
            if (s_input == null || s_input.typeName != controlName)
            {
                return null;
            }
            string text = s_input.typeText;
            s_input = null;
            return text;
        }

        internal static void BeginPass()
        {
            s_drawing = new List<string>();
            s_input = s_inputs.Count > 0 ? s_inputs.Dequeue() : null;
        }

        /// <summary>An input no control took in its pass is dropped, with a warning.</summary>
        internal static void EndPass()
        {
            s_drawn = s_drawing;
            if (s_input != null)
            {
                Debug.LogWarning("GUI: nothing drawn to take " + (s_input.press ?? s_input.typeName));
            }
            s_input = null;
        }

        internal static void Reset()
        {
            s_inputs.Clear();
            s_input = null;
            s_drawing = new List<string>();
            s_drawn = new List<string>();
        }
    }
}
