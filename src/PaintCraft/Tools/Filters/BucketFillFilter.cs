using UnityEngine;

namespace PaintCraft.Tools.Filters
{
    /// <summary>
    /// Fills the paint area under the line's last point with the line colour when the line ends.
    /// </summary>
    [NodeInspector.NodeMenuItem("Paint/BucketFill")]
    public class BucketFillFilter : FilterWithNextNode
    {
        public override bool FilterBody(BrushContext brushLineContext)
        {
            if (!brushLineContext.IsLastPoint)
            {
                return true;
            }
            Point point = brushLineContext.Points.Last.Value;
            brushLineContext.Canvas.FillArea(point.Position, brushLineContext.LineConfig.Color.Color);
            point.Status = PointStatus.CopiedToCanvas;
            return true;
        }
    }
}
