// Stand-in for the Unity engine, written for this project: ScrollRect (the content moves under the
// view by dragging, keeps gliding with its velocity, and is placed by the normalized positions;
// 0 = left/bottom edge in view, 1 = right/top) and GridLayoutGroup (places its active children
// in rows from the upper left, once a frame).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's ScrollRect, it handles no scroll-wheel events. Inertia is always on, with a
    /// fixed deceleration rate, where Unity lets both be set.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        // Velocity left after one second of gliding, as Unity's default decelerationRate.
        private const float DecelerationRate = 0.135f;

        [SerializeField]
        private RectTransform m_Content;
        [SerializeField]
        private RectTransform m_Viewport;
        [SerializeField]
        private bool m_Horizontal = true;
        [SerializeField]
        private bool m_Vertical = true;

        private bool dragging;
        private Vector2 pointerStart;
        private Vector3 contentStart;
        private Vector2 velocity;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        private RectTransform ViewRect
        {
            get { return m_Viewport != null ? m_Viewport : (RectTransform)transform; }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                SetNormalized(value.x, 0);
                SetNormalized(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalized(0); }
            set { SetNormalized(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalized(1); }
            set { SetNormalized(value, 1); }
        }

        public void StopMovement()
        {
            velocity = Vector2.zero;
        }

        // Measured on the screen: how far the content's edge has moved past the view's edge, as
        // a fraction of the part of the content that does not fit.
        private float GetNormalized(int axis)
        {
            if (m_Content == null)
            {
                return 0f;
            }
            Rect view = ViewRect.ScreenRect, content = m_Content.ScreenRect;
            float viewMin = axis == 0 ? view.xMin : view.yMin, contentMin = axis == 0 ? content.xMin : content.yMin;
            float hidden = axis == 0 ? content.width - view.width : content.height - view.height;
            if (hidden <= 0f)
            {
                return viewMin > contentMin ? 1f : 0f;
            }
            return (viewMin - contentMin) / hidden;
        }

        private void SetNormalized(float value, int axis)
        {
            if (m_Content == null)
            {
                return;
            }
            Rect view = ViewRect.ScreenRect, content = m_Content.ScreenRect;
            float viewMin = axis == 0 ? view.xMin : view.yMin, contentMin = axis == 0 ? content.xMin : content.yMin;
            float hidden = axis == 0 ? content.width - view.width : content.height - view.height;
            float move = viewMin - value * hidden - contentMin;
            if (Mathf.Abs(move) > 0.001f)
            {
                m_Content.position += axis == 0 ? new Vector3(move, 0f, 0f) : new Vector3(0f, move, 0f);
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            // Any pointer button starts a drag here. Unity's ScrollRect ignores drags made with
            // any button other than the left one.
            if (m_Content == null)
            {
                return;
            }
            dragging = true;
            velocity = Vector2.zero;
            pointerStart = eventData.position;
            contentStart = m_Content.position;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!dragging)
            {
                return;
            }
            Vector3 before = m_Content.position;
            Vector2 moved = eventData.position - pointerStart;
            // An axis moves only when allowed and when the content does not fit the view.
            m_Content.position = new Vector3(
                contentStart.x + (m_Horizontal && Hidden(0) > 0f ? moved.x : 0f),
                contentStart.y + (m_Vertical && Hidden(1) > 0f ? moved.y : 0f),
                contentStart.z);
            // The content is clamped at once, as with Unity's Clamped movement type. Unity's
            // default Elastic type lets the content be pulled past the edges and then springs it
            // back.
            KeepInside();
            Vector3 after = m_Content.position;
            velocity = new Vector2(after.x - before.x, after.y - before.y) / Time.deltaTime;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            dragging = false;
        }

        protected virtual void LateUpdate()
        {
            if (dragging || m_Content == null || velocity == Vector2.zero)
            {
                return;
            }
            m_Content.position += new Vector3(velocity.x, velocity.y, 0f) * Time.deltaTime;
            velocity *= (float)Math.Pow(DecelerationRate, Time.deltaTime);
            if (velocity.magnitude < 1f || KeepInside())
            {
                velocity = Vector2.zero;
            }
        }

        private float Hidden(int axis)
        {
            Rect view = ViewRect.ScreenRect, content = m_Content.ScreenRect;
            return axis == 0 ? content.width - view.width : content.height - view.height;
        }

        // Keeps the normalized positions within 0..1; true when the content had to be stopped.
        private bool KeepInside()
        {
            bool stopped = false;
            for (int axis = 0; axis < 2; axis++)
            {
                float value = GetNormalized(axis);
                if (value < 0f || value > 1f)
                {
                    SetNormalized(Mathf.Clamp01(value), axis);
                    stopped = true;
                }
            }
            return stopped;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField]
        private RectOffset m_Padding = new RectOffset();

        public RectOffset padding
        {
            get { return m_Padding; }
            set { m_Padding = value; }
        }
    }

    /// <summary>
    /// It always lays out as Unity's GridLayoutGroup does with its default settings: start from the
    /// upper-left corner, fill rows first, align to the upper left, and fit as many columns as the
    /// width allows. Unity's startCorner, startAxis, childAlignment and constraint settings have no
    /// counterpart here.
    /// </summary>
    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField]
        private Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField]
        private Vector2 m_Spacing = Vector2.zero;

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        // As many columns as fit the width; each child is anchored to the upper left corner.
        private void LateUpdate()
        {
            Rect area = ((RectTransform)transform).rect;
            float width = area.width - padding.left - padding.right;
            int columns = Math.Max(1, (int)Math.Floor((width + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
            int index = 0;
            foreach (Transform child in transform)
            {
                RectTransform cell = child as RectTransform;
                if (cell == null || !child.gameObject.activeSelf)
                {
                    continue;
                }
                int column = index % columns, row = index / columns;
                cell.anchorMin = new Vector2(0f, 1f);
                cell.anchorMax = new Vector2(0f, 1f);
                cell.sizeDelta = m_CellSize;
                cell.anchoredPosition = new Vector2(
                    padding.left + column * (m_CellSize.x + m_Spacing.x) + cell.pivot.x * m_CellSize.x,
                    -(padding.top + row * (m_CellSize.y + m_Spacing.y) + (1f - cell.pivot.y) * m_CellSize.y));
                index++;
            }
        }
    }
}
