using UnityEngine;

namespace PaintCraft.Tools
{
    public class Point
    {
        public Vector2 Position;
        public Vector2 ScreenPosition;
        public float Rotation;
        /// <summary>
        /// The point where the line began.
        /// </summary>
        public bool IsBasePoint;
        public PointStatus Status = PointStatus.ReadyToApply;
    }
}
