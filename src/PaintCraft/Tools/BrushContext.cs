/*
 * Holds the state of one line for a brush's filter chain: the canvas, line config and input
 * handler it was built with, and the points added as input arrives. ApplyFilters records whether
 * this is the final point, then runs the brush's start filter with this context. ResetBrushContext
 * clears the points between lines.
 */
using System.Collections.Generic;
using PaintCraft.Controllers;
using UnityEngine;

namespace PaintCraft.Tools
{
    /// <summary>
    /// One line being drawn: its points, and what its brush's filters work on.
    /// </summary>
    public class BrushContext
    {
        public CanvasController Canvas { get; private set; }
        public LineConfig LineConfig { get; private set; }
        public ScreenCameraController SourceInputHandler { get; private set; }
        public LinkedList<Point> Points { get; private set; }
        /// <summary>
        /// True while the filters run for the point that ends the line.
        /// </summary>
        public bool IsLastPoint { get; private set; }

        public BrushContext(CanvasController canvas, LineConfig lineConfig, ScreenCameraController sourceInputHandler)
        {
            Canvas = canvas;
            LineConfig = lineConfig;
            SourceInputHandler = sourceInputHandler;
            Points = new LinkedList<Point>();
        }

        public void ResetBrushContext()
        {
            Points.Clear();
            IsLastPoint = false;
        }

        public void AddPoint(Vector2 worldPosition, Vector2 screenPosition)
        {
            Point point = new Point();
            point.Position = worldPosition;
            point.ScreenPosition = screenPosition;
            point.IsBasePoint = true;
            Points.AddLast(point);
        }

        public void ApplyFilters(bool lastPoint)
        {
            // Set before any filter runs, so filters that act only at the end of a line see this
            // call's value. With no brush or no start filter, nothing runs but the flag still
            // changes.
            IsLastPoint = lastPoint;
            if (LineConfig.Brush != null && LineConfig.Brush.StartFilter != null)
            {
                LineConfig.Brush.StartFilter.Apply(this);
            }
        }
    }
}
