// Stand-in for the Unity engine, written for this project: Transform (hierarchy, local and world
// position and scale; no rotation is used) and RectTransform (anchors, pivot, size, offsets).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        [SerializeField]
        internal Vector3 m_LocalPosition;
        [SerializeField]
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public virtual Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public virtual Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        // World position: the parent's, plus the local position scaled by the parent's scale.
        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                {
                    return localPosition;
                }
                return parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                localPosition = Divide(value - parentTransform.position, parentTransform.lossyScale);
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null)
                {
                    return localScale;
                }
                return Vector3.Scale(parentTransform.lossyScale, localScale);
            }
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null)
                {
                    t = t.parentTransform;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException in this stub; Unity
        /// throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        // Moving under another parent can activate or deactivate the object (and move it into or
        // out of a scene), with the messages that go with it.
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform)
            {
                return;
            }
            for (Transform t = newParent; t != null; t = t.parentTransform)
            {
                if (t == this)
                {
                    Debug.LogError("Cannot make a transform the child of itself or of its children.");
                    return;
                }
            }
            GameObject go = gameObject;
            bool wasActive = go.activeInHierarchy;
            int scene = go.SceneHandle;
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            Link(newParent);
            if (newParent == null)
            {
                go.rootScene = scene;
            }
            if (worldPositionStays)
            {
                localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
                position = worldPosition;
            }
            bool nowActive = go.activeInHierarchy;
            if (wasActive && !nowActive)
            {
                Engine.Deactivate(go);
            }
            else if (!wasActive && nowActive)
            {
                Engine.Activate(go);
            }
        }

        // Changes the links only.
        internal void Link(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField]
        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField]
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField]
        private Vector2 m_AnchoredPosition;
        [SerializeField]
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField]
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        // A root canvas (not world space) covers the screen: size = screen / scale factor, centred
        // on the screen, scaled by the scale factor, as Unity drives it.
        private void Drive()
        {
            if (parentTransform != null || gameObject == null)
            {
                return;
            }
            Canvas canvas = gameObject.GetComponent<Canvas>();
            // A Screen Space - Camera canvas is sized and placed here as an overlay, in screen
            // pixels; Unity sizes it to the camera's view and places it in front of that camera.
            if (canvas == null || !canvas.enabled || canvas.renderMode == RenderMode.WorldSpace)
            {
                return;
            }
            float scale = canvas.scaleFactor;
            m_AnchorMin = m_AnchorMax = Vector2.zero;
            m_Pivot = new Vector2(0.5f, 0.5f);
            m_SizeDelta = new Vector2(Screen.width / scale, Screen.height / scale);
            m_AnchoredPosition = new Vector2(Screen.width / 2f, Screen.height / 2f);
            m_LocalScale = new Vector3(scale, scale, scale);
        }

        public Vector2 anchorMin
        {
            get { Drive(); return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { Drive(); return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 pivot
        {
            get { Drive(); return m_Pivot; }
            set { m_Pivot = value; }
        }

        public Vector2 anchoredPosition
        {
            get { Drive(); return m_AnchoredPosition; }
            set { m_AnchoredPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { Drive(); return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        private Rect ParentRect
        {
            get
            {
                RectTransform parentRect = parentTransform as RectTransform;
                return parentRect == null ? new Rect(0, 0, 0, 0) : parentRect.rect;
            }
        }

        private Vector2 Size
        {
            get
            {
                Drive();
                return m_SizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, ParentRect.size);
            }
        }

        // The rectangle in local space, around the pivot.
        public Rect rect
        {
            get
            {
                Vector2 size = Size;
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        // The point of the parent's rectangle that the anchored position is measured from.
        private Vector2 AnchorReference
        {
            get
            {
                Rect parentRect = ParentRect;
                Vector2 anchor = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
                return parentRect.min + Vector2.Scale(anchor, parentRect.size);
            }
        }

        public override Vector3 localPosition
        {
            get
            {
                Drive();
                Vector2 p = AnchorReference + m_AnchoredPosition;
                return new Vector3(p.x, p.y, m_LocalPosition.z);
            }
            set
            {
                Drive();
                m_AnchoredPosition = new Vector2(value.x, value.y) - AnchorReference;
                m_LocalPosition.z = value.z;
            }
        }

        public override Vector3 localScale
        {
            get { Drive(); return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        // Lower left corner relative to the lower left anchor.
        public Vector2 offsetMin
        {
            get { Drive(); return m_AnchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                m_SizeDelta -= offset;
                m_AnchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
            }
        }

        // Upper right corner relative to the upper right anchor.
        public Vector2 offsetMax
        {
            get { Drive(); return m_AnchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                m_SizeDelta += offset;
                m_AnchoredPosition += Vector2.Scale(offset, m_Pivot);
            }
        }

        // The rectangle on the screen (world space of an overlay canvas), for raycasts.
        internal Rect ScreenRect
        {
            get
            {
                Rect local = rect;
                Vector3 scale = lossyScale;
                Vector3 origin = position;
                float x0 = origin.x + local.xMin * scale.x, x1 = origin.x + local.xMax * scale.x;
                float y0 = origin.y + local.yMin * scale.y, y1 = origin.y + local.yMax * scale.y;
                return Rect.MinMaxRect(Mathf.Min(x0, x1), Mathf.Min(y0, y1), Mathf.Max(x0, x1), Mathf.Max(y0, y1));
            }
        }
    }
}
