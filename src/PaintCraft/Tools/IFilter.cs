using UnityEngine;

namespace PaintCraft.Tools
{
    /// <summary>
    /// A node of a brush's filter graph, kept as an asset.
    /// </summary>
    public abstract class IFilter : ScriptableObject
    {
        public abstract void Apply(BrushContext brushLineContext);
    }
}
