namespace PaintCraft.Tools
{
    /// <summary>
    /// Runs its own body, then hands the line on to the next node unless the body returned false.
    /// </summary>
    public abstract class FilterWithNextNode : IFilter
    {
        public IFilter NextNode;

        public abstract bool FilterBody(BrushContext brushLineContext);

        public override void Apply(BrushContext brushLineContext)
        {
            if (FilterBody(brushLineContext) && NextNode != null)
            {
                NextNode.Apply(brushLineContext);
            }
        }
    }
}
