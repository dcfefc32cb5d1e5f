// Stand-in for the Unity engine, written for this project: Input, read by the scripts and set by
// the host for the frames it runs (Input.SetMouse, SetTouches and SetScroll are not Unity's).
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Vector3 mouse;
        private static bool mouseHeld;
        private static Touch[] touchList;
        private static float scroll;

        // What this frame sees; the button went down or up when held differs from last frame.
        private static Vector3 frameMouse;
        private static bool frameHeld;
        private static bool lastFrameHeld;

        static Input()
        {
            Reset();
        }

        internal static void Reset()
        {
            mouse = Vector3.zero;
            mouseHeld = false;
            touchList = new Touch[0];
            scroll = 0f;
            frameMouse = Vector3.zero;
            frameHeld = false;
            lastFrameHeld = false;
            simulateMouseWithTouches = true;
        }

        // ---- set by the host ----

        // The pointer for the frames to come: where it is and whether the left button is held.
        public static void SetMouse(Vector2 position, bool held)
        {
            mouse = new Vector3(position.x, position.y, 0f);
            mouseHeld = held;
        }

        // The touches for the frames to come (the host sets their phases frame by frame).
        public static void SetTouches(params Touch[] touches)
        {
            touchList = touches ?? new Touch[0];
        }

        // The wheel turn seen by the next frame only.
        public static void SetScroll(float amount)
        {
            scroll = amount;
        }

        internal static void BeginFrame()
        {
            frameMouse = mouse;
            frameHeld = mouseHeld;
            // With simulateMouseWithTouches the first touch also moves and presses the mouse.
            if (simulateMouseWithTouches && touchList.Length > 0)
            {
                Touch first = touchList[0];
                frameMouse = new Vector3(first.position.x, first.position.y, 0f);
                frameHeld = first.phase != TouchPhase.Ended && first.phase != TouchPhase.Canceled;
            }
        }

        internal static void EndFrame()
        {
            lastFrameHeld = frameHeld;
            scroll = 0f;
        }

        // ---- read by the scripts ----

        public static bool simulateMouseWithTouches { get; set; }

        public static Vector3 mousePosition
        {
            get { return frameMouse; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && frameHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && frameHeld && !lastFrameHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !frameHeld && lastFrameHeld;
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse ScrollWheel" ? scroll : 0f;
        }

        public static int touchCount
        {
            get { return touchList.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])touchList.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return touchList[index];
        }
    }
}
