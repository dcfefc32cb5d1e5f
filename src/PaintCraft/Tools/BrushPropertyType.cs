/*
 * Declares an enum that has no members, so none of its values has a name.
 */
namespace PaintCraft.Tools
{
    public enum BrushPropertyType
    {
    }
}
