// Stand-in for the editor attributes on the painting filters (PaintCraft/Tools/Filters) and
// Brush.cs: the filter's place in the editor's menu and the brush's filter graph. Nothing reads
// them at run time.
using System;

namespace NodeInspector
{
    [AttributeUsage(AttributeTargets.Class)]
    public class NodeMenuItemAttribute : Attribute
    {
        public readonly string MenuPath;

        public NodeMenuItemAttribute(string menuPath)
        {
            MenuPath = menuPath;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class GraphAttribute : Attribute
    {
        public readonly string StartNodeFieldName;

        public GraphAttribute(string startNodeFieldName)
        {
            StartNodeFieldName = startNodeFieldName;
        }
    }
}
