/*
 * A brush filter that walks a stroke's points backward from the newest until one is already copied
 * to the canvas, setting each base point's rotation to the angle, in degrees plus AngleAdd, of the
 * line to the next later base point.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PaintCraft.Tools.Filters
{
    [NodeInspector.NodeMenuItem("Align/AlignAlongPath")]
    public class AlignAlongPath : FilterWithNextNode {

        public float AngleAdd;
        
        public override bool FilterBody (BrushContext brushLineContext)
		{
			LinkedListNode<Point> lastBasePoint = null;
			LinkedListNode<Point> it = brushLineContext.Points.Last;
            Vector2 pointToPointDelta;
            float lineAngle;
            bool firstAnglePending = true;
            for(;it != null && it.Value.Status != PointStatus.CopiedToCanvas;it = it.Previous)
			{
				// Only base points are rotated, each toward the next later one.
				if(it.Value.IsBasePoint)
				{
					if(lastBasePoint!=null)
					{
						pointToPointDelta = lastBasePoint.Value.Position - it.Value.Position;
						lineAngle = (Mathf.Atan2(pointToPointDelta.y, pointToPointDelta.x) * 180 / Mathf.PI) + AngleAdd;
						it.Value.Rotation = lineAngle;
                        if(firstAnglePending)
						{
							// The newest base point has no later neighbour, so it takes the same
							// angle as the one before it.
							lastBasePoint.Value.Rotation = lineAngle;
							firstAnglePending = false;
						}
					}
					lastBasePoint = it;
				}
			}
			
			return true;
		}
    }
}
