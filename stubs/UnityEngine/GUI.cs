// Stand-in for the Unity engine, written for this project: immediate-mode GUI labels. Nothing is
// drawn; the texts drawn in a frame's OnGUI are kept as Engine.Labels.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        private readonly GUIStyleState normalState = new GUIStyleState();

        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }

        public GUIStyleState normal
        {
            get { return normalState; }
        }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Engine.AddLabel(text);
        }
    }
}
