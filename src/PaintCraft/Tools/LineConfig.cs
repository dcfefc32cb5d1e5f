using UnityEngine;

namespace PaintCraft.Tools
{
    /// <summary>
    /// The brush and colour of the lines that the screen camera draws.
    /// </summary>
    [System.Serializable]
    public class LineConfig
    {
        public Brush Brush;
        public LineColor Color = new LineColor();

        [System.Serializable]
        public class LineColor
        {
            public Color Color = UnityEngine.Color.black;
        }
    }
}
