// Stand-in for the Unity engine, written for this project: the event system. It finds the UI
// graphics under a screen point (RaycastAll) and, as Unity's input module does, turns the mouse
// (or the first touch) into clicks and drags for the objects under the pointer.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is dropped and only position and delta exist; Unity's
        /// PointerEventData also keeps the event system, the button, the press and drag targets,
        /// the click count and the current raycast.
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    /// <summary>
    /// Holds only the hit object; Unity's RaycastResult also carries the raycaster module,
    /// distance, depth, sorting data and screen position.
    /// </summary>
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : UIBehaviour
    {
        // A drag starts once the pointer has moved this far from the press.
        private const float DragThreshold = 10f;

        private static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        private bool pointerHeld;
        private bool pressing;
        private bool dragging;
        private GameObject clickTarget;
        private GameObject dragTarget;
        private Vector2 pressPosition;
        private Vector2 lastPosition;

        internal static void Reset()
        {
            enabledSystems.Clear();
        }

        // The last enabled event system.
        public static EventSystem current
        {
            // Unity's current is the first enabled event system in its list, not the last.
            get { return enabledSystems.Count == 0 ? null : enabledSystems[enabledSystems.Count - 1]; }
        }

        private void OnEnable()
        {
            enabledSystems.Add(this);
        }

        private void OnDisable()
        {
            enabledSystems.Remove(this);
        }

        public bool IsPointerOverGameObject()
        {
            var results = new List<RaycastResult>();
            // This runs a new raycast at the mouse position on every call and ignores touches;
            // Unity answers from the pointer state its input module kept.
            RaycastAll(new PointerEventData(this) { position = Input.mousePosition }, results);
            return results.Count > 0;
        }

        // The active graphics with raycastTarget under the point, the one drawn on top first.
        // A graphic needs an enabled Canvas above it; a RectMask2D above it cuts it to its rect.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            Vector2 point = eventData.position;
            var hits = new List<Graphic>();
            // Unlike Unity, no GraphicRaycaster is needed, and Mask components, CanvasGroup
            // settings and alpha hit thresholds are not checked.
            foreach (Object found in Engine.FindObjects(typeof(Graphic), true))
            {
                Graphic graphic = (Graphic)found;
                if (graphic.isActiveAndEnabled && graphic.raycastTarget && HitsAt(graphic, point))
                {
                    hits.Add(graphic);
                }
            }
            Dictionary<GameObject, int> order = DrawOrder();
            hits.Sort((a, b) =>
            {
                int bySorting = SortingOrder(b).CompareTo(SortingOrder(a));
                return bySorting != 0 ? bySorting : Place(order, b).CompareTo(Place(order, a));
            });
            foreach (Graphic graphic in hits)
            {
                raycastResults.Add(new RaycastResult { gameObject = graphic.gameObject });
            }
        }

        private static int Place(Dictionary<GameObject, int> order, Graphic graphic)
        {
            int place;
            return order.TryGetValue(graphic.gameObject, out place) ? place : -1;
        }

        private static bool HitsAt(Graphic graphic, Vector2 point)
        {
            if (!graphic.rectTransform.ScreenRect.Contains(point))
            {
                return false;
            }
            bool underCanvas = false;
            for (Transform t = graphic.transform; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                underCanvas |= canvas != null && canvas.enabled;
                RectMask2D mask = t.GetComponent<RectMask2D>();
                if (mask != null && mask.isActiveAndEnabled && t != graphic.transform
                    && !((RectTransform)mask.transform).ScreenRect.Contains(point))
                {
                    return false;
                }
            }
            return underCanvas;
        }

        private static int SortingOrder(Graphic graphic)
        {
            Canvas top = null;
            for (Transform t = graphic.transform; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null)
                {
                    top = canvas;
                }
            }
            // The order comes from the outermost canvas, so a nested canvas that overrides sorting
            // takes its root's order here, unlike Unity.
            return top == null ? 0 : top.sortingOrder;
        }

        // Later in the hierarchy (depth first) is drawn later, so on top.
        private static Dictionary<GameObject, int> DrawOrder()
        {
            var order = new Dictionary<GameObject, int>();
            var stack = new Stack<Transform>();
            var roots = new List<GameObject>(Engine.AllObjects);
            for (int i = roots.Count - 1; i >= 0; i--)
            {
                stack.Push(roots[i].transform);
            }
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                order[t.gameObject] = order.Count;
                for (int i = t.childCount - 1; i >= 0; i--)
                {
                    stack.Push(t.GetChild(i));
                }
            }
            return order;
        }

        // ---- the input module ----

        private void Update()
        {
            // Only click and drag events are sent; Unity's standalone module also sends enter,
            // exit, down, up, scroll, drop and initialize-drag events.
            if (current != this)
            {
                return;
            }
            // The first touch when there is one, else the mouse (left button).
            Vector2 position = Input.mousePosition;
            bool held = Input.GetMouseButton(0);
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                position = touch.position;
                held = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
            }
            bool down = held && !pointerHeld, up = !held && pointerHeld;
            pointerHeld = held;
            var data = new PointerEventData(this) { position = position, delta = position - lastPosition };
            if (down)
            {
                GameObject hit = TopHit(position);
                clickTarget = Handler<IPointerClickHandler>(hit);
                dragTarget = Handler<IBeginDragHandler>(hit) ?? Handler<IDragHandler>(hit);
                pressPosition = position;
                lastPosition = position;
                pressing = true;
                dragging = false;
            }
            else if (held && pressing)
            {
                if (!dragging && dragTarget != null && (position - pressPosition).magnitude >= DragThreshold)
                {
                    dragging = true;
                    Execute<IBeginDragHandler>(dragTarget, h => h.OnBeginDrag(data));
                }
                if (dragging && position != lastPosition && dragTarget != null)
                {
                    Execute<IDragHandler>(dragTarget, h => h.OnDrag(data));
                }
                lastPosition = position;
            }
            else if (up && pressing)
            {
                pressing = false;
                if (dragging)
                {
                    dragging = false;
                    if (dragTarget != null)
                    {
                        Execute<IEndDragHandler>(dragTarget, h => h.OnEndDrag(data));
                    }
                }
                else if (clickTarget != null && Handler<IPointerClickHandler>(TopHit(position)) == clickTarget)
                {
                    Execute<IPointerClickHandler>(clickTarget, h => h.OnPointerClick(data));
                }
            }
        }

        private GameObject TopHit(Vector2 position)
        {
            var results = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = position }, results);
            return results.Count > 0 ? results[0].gameObject : null;
        }

        // The object itself or the nearest parent with an enabled component that takes the event.
        private static GameObject Handler<T>(GameObject go) where T : class
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.components)
                {
                    if (c is T && c is Behaviour && ((Behaviour)c).isActiveAndEnabled)
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        private static void Execute<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is T && c is Behaviour && ((Behaviour)c).isActiveAndEnabled)
                {
                    try
                    {
                        call(c as T);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e, c);
                    }
                }
            }
        }
    }
}
