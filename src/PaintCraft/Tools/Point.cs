using UnityEngine;

namespace PaintCraft.Tools
{
    public class Point
    {
        public Vector2 Position;
        public Vector2 ScreenPosition;
        public float Rotation;
        /// <summary>
        /// A point that the input gave, through which the line's path runs.
        /// </summary>
        public bool IsBasePoint;
        public PointStatus Status = PointStatus.ReadyToApply;
    }
}
