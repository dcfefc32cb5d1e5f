/*
 * Pans the camera by the world distance between the line's last two screen points, opposite to the
 * drag, so the page follows the finger.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PaintCraft.Tools.Filters
{
    /// <summary>
    /// Moves the camera by the last step of the line, so the page follows the finger.
    /// </summary>
    [NodeInspector.NodeMenuItem("Camera/Pan")]
    public class CameraPanFilter : FilterWithNextNode
    {
        public override bool FilterBody(BrushContext brushLineContext)
        {
            LinkedListNode<Point> last = brushLineContext.Points.Last;
            // A line with a single point has no step yet, so the camera stays where it is.
            if (last == null || last.Previous == null)
            {
                return true;
            }
            Camera camera = brushLineContext.SourceInputHandler.Camera;
            Vector3 from = camera.ScreenToWorldPoint(last.Previous.Value.ScreenPosition);
            Vector3 to = camera.ScreenToWorldPoint(last.Value.ScreenPosition);
            Vector3 position = camera.transform.position;
            // Both points were converted before the move. Dragging right by one unit gives from.x
            // minus to.x equal to -1, so the camera moves left.
            camera.transform.position = new Vector3(position.x + from.x - to.x, position.y + from.y - to.y, position.z);
            last.Previous.Value.Status = PointStatus.CopiedToCanvas;
            return true;
        }
    }
}
