namespace PaintCraft.Tools.Filters
{
    /// <summary>
    /// Reads the painted colour under the line's last point for the colour picker.
    /// </summary>
    [NodeInspector.NodeMenuItem("Paint/ColorPick")]
    public class ColorPickFilter : FilterWithNextNode
    {
        public override bool FilterBody(BrushContext brushLineContext)
        {
            Point point = brushLineContext.Points.Last.Value;
            PaintCraft.Controllers.ColorPickerController.Inst.PickedColor = brushLineContext.Canvas.GetColor(point.Position);
            point.Status = PointStatus.CopiedToCanvas;
            return true;
        }
    }
}
