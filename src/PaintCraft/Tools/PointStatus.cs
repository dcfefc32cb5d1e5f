/*
 * Point states; filters mark a point CopiedToCanvas once they have used it.
 */
namespace PaintCraft.Tools
{
    public enum PointStatus
    {
        ReadyToApply,
        CopiedToCanvas
    }
}
