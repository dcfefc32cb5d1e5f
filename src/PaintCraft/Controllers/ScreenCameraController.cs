/*
 * Turns single touches, mouse clicks, two-finger pinches and scroll-wheel motion on the coloring
 * screen into brush lines on the canvas. Each open line is a BrushContext stored under a line id
 * in a shared dictionary. Every frame, Update runs the pinch, touch and scroll handlers. They move
 * coloringState between idle, coloring, panning, inertia and color picking, and set the brush on
 * the shared LineConfig before calling BeginLine, ContinueLine and EndLine. A tap ends as a bucket
 * fill, a long press as a color pick, and a drag as a magnifier line that keeps gliding after
 * release; a fill also records an undo snapshot whose before-state was captured when the first
 * line opened on an empty dictionary.
 */
using PaintCraft.Canvas;
using PaintCraft.Tools;
using PaintCraft.Utils;

    using System;
using System.Collections;
using System.Collections.Generic;
using Fabric.Crashlytics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

namespace PaintCraft.Controllers
{
    /// <summary>
    /// Unity adds a Camera to the object if it lacks one, and Start reads it into the Camera
    /// property.
    /// </summary>
    [RequireComponent (typeof(Camera))]
    public class ScreenCameraController : Singleton<ScreenCameraController>
    {
        /// <summary>
        /// FinishColoring sets this and clears pageIsSaved after every fill; nothing in this class
        /// resets either flag.
        /// </summary>
        public bool pageIsColored;
        public bool pageIsSaved = true;
        /// <summary>
        /// FinishColoring puts the bucket brush into LineConfig for a tap, while pans, pinches and
        /// scrolls use MagnifierTool and a long press uses ColorPickerTool.
        /// </summary>
        public Brush BucketTool;
                
        public Brush MagnifierTool;
        public Brush ColorPickerTool;

        /// <summary>
        /// Pixels of pointer movement, summed since the press, after which a press still in
        /// Coloring becomes a pan. With 5, three frames moving 2 px each sum to 6 and start
        /// panning.
        /// </summary>
        [TooltipAttribute ("Slide threshold when it recognize as slide")]
        public float moveThreshold = 5f;

        /// <summary>
        /// Multiplies the last frame's finger motion to place the inertia target. A release at
        /// (100,100) with the previous point at (96,100) gives a target of (140,100).
        /// </summary>
        [SerializeField]
        private float paningInertiaDist = 10f;

        /// <summary>
        /// Scales Time.deltaTime before it is added to the lerp factor each frame. At 2 and 60 fps
        /// the factor grows by about 0.033 a frame and reaches 1 after about 30 frames; there Lerp
        /// clamps and returns the target, so the glide has ended by then.
        /// </summary>
        [SerializeField]
        private float paningInertiaSpeed = 2f;

        public enum ColoringState
        {
            Coloring,
            IdleState,
            Paning,
            ColorPickering,
            Inertia,
            Zoom
        }

        /// <summary>
        /// One shared config whose Brush is swapped before each BeginLine, so the brush set at that
        /// moment is the one handed to the new BrushContext.
        /// </summary>
        public LineConfig LineConfig;

        public Camera Camera { get; private set; }

        public CanvasController Canvas;

        /// <summary>
        /// Open lines by id; this class only uses id 0. BeginLine adds an entry and EndLine removes
        /// it. An empty dictionary means no line is in progress, which decides when the undo
        /// before-state is captured.
        /// </summary>
        private Dictionary<int, BrushContext> contextByLineId = new Dictionary<int, BrushContext> ();

        public Dictionary<int, BrushContext> ContextByLineId
        {
            get
            {
                return contextByLineId;
            }

        }

        /// <summary>
        /// The buffer attached to the camera in Start. ClearCommandBuffer empties it after each
        /// rendered frame, so commands added to it last one frame.
        /// </summary>
        public CommandBuffer CommandBuffer
        {
            get
            {
                return commandBuffer;
            }
        }

        public bool ZoomOnMouseScroll;
        
        /// <summary>
        /// Values saved under the old field name CameraBounds still load into this field.
        /// </summary>
        [FormerlySerializedAs("CameraBounds")]
        public CameraSizeHandler CameraSize;

        private ColoringState coloringState = ColoringState.IdleState;

        public float orthoZoomSpeed = 2f;

        public float noReactTimeout = 0.05f;

        private bool inPinch = false;

        private float moveEndedTime;
        public bool blackened;
        private CommandBuffer commandBuffer;

        private void Start ()
        {
            if (Canvas == null) {
                Debug.LogError ("you have to provide link to the Canvas for this component", gameObject);
            }

            // CameraSize.Init below needs the camera, so this lookup must come first.
            Camera = GetComponent<Camera> ();
            if (Camera == null) {
                Debug.Log ("you have to add camera component to this object", gameObject);
            }

            CameraSize.Init(Camera, Canvas);
            
            LineConfig.Brush = MagnifierTool;
            
            // ClearCommandBuffer first uses this buffer after a WaitForEndOfFrame, and Start has
            // run by then.
            commandBuffer = new CommandBuffer();
            commandBuffer.name = gameObject.name;
            
            Camera.AddCommandBuffer(CameraEvent.AfterEverything, commandBuffer);
        }

        /// <summary>
        /// Kept between frames so that, once a pinch ends, EndLine can use the midpoint from the
        /// last two-finger frame.
        /// </summary>
        private Touch touchZero;
        private Touch touchOne;
        /// <summary>
        /// On desktop this touch is built from the mouse, so its phase and position carry over
        /// between frames until HandleTouch overwrites them.
        /// </summary>
        private Touch touch = new Touch ();

        /// <summary>
        /// Input is handled only on the coloring screen while neither the Premium nor the Reset
        /// popup is open. Any exception is logged and the current action is cancelled, so the state
        /// returns to idle instead of staying mid-line.
        /// </summary>
        private void Update ()
        {
            try
            {
                if (AppManager.Inst.AppState.CurrentPopUp != AppStateConfig.PopUp.Premium &&
                    AppManager.Inst.AppState.CurrentPopUp != AppStateConfig.PopUp.Reset &&
                    AppManager.Inst.AppState.CurrentScreen == AppStateConfig.AppScreen.Coloring)
                {
                    // Runs before HandleTouch, which returns early on mobile when two or more
                    // fingers are down, so the pinch handles that input alone.
                    HandleZoomOnPinch ();
                    HandleTouch ();
                    HandleZoomOnScroll ();
                    CameraSize.LateUpdate ();
                }
            }
            catch (Exception ex)
            {
                Crashlytics.Log (ex.Message);
                Debug.LogError (ex.Message);
                CancelCurrentAction ();
            }
        }

        private Vector3 pos;

        void OnEnable()
        {
            // Started by name so that OnDisable can stop the same coroutine by that name.
            StartCoroutine("ClearCommandBuffer");
        }

        void OnDisable()
        {
            MaterialCache.CleanCache();
            StopCoroutine("ClearCommandBuffer");
        }

        IEnumerator ClearCommandBuffer()
        {
            while (true)
            {
                // Resumes after the frame has rendered, so the buffer is emptied only after the
                // camera has run its commands.
                yield return new WaitForEndOfFrame();
                
                try
                {
                    commandBuffer.Clear();
                }
                catch
                {
                    
                }
            }
        }

        /// <summary>
        /// Scroll input is scaled by 100 and subtracted from the ortho size, so a scroll value of
        /// 0.1 shrinks the size by 10 and zooms in. A magnifier line stays open at touch.position
        /// while scrolling continues, and the first frame without scroll closes it through
        /// FinishPaningAndInertia.
        /// </summary>
        private void HandleZoomOnScroll ()
        {
            if (ZoomOnMouseScroll) {
                if (Camera.pixelRect.Contains (Input.mousePosition)) {
                    var zoom = Input.GetAxis ("Mouse ScrollWheel") * 100f;

                    if (zoom != 0) {
                        CameraSize.SetCameraNewOrthoSize (Camera.orthographicSize - zoom);
                                                
                        if (!started)
                        {
                            coloringState = ColoringState.Paning;
                            LineConfig.Brush = MagnifierTool;
                            BeginLine (LineConfig, 0, touch.position, true);
                            started = true;
                        }
                        else
                        {
                            ContinueLine(0, touch.position);
                        }
                    } else {
                        if (started)
                        {
                            FinishPaningAndInertia ();
                            started = false;
                        }
                    }
                }
            }
        }

        private bool started;
        private bool zoomStarted;
        private bool HandleZoomOnPinch ()
        {
            if (Input.touchCount == 2) {
                touchZero = Input.GetTouch (0);
                touchOne = Input.GetTouch (1);

                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                var prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                var touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

                // With fingers 200 px apart last frame and 180 now, the difference is 20; at
                // orthoZoomSpeed 2 the size grows by 40.
                var deltaMagDifference = prevTouchDeltaMag - touchDeltaMag;

                // Fingers moving closer give a positive difference, so the ortho size grows by
                // orthoZoomSpeed a pixel and the view zooms out. Spreading them zooms in.
                CameraSize.SetCameraNewOrthoSize (Camera.orthographicSize + deltaMagDifference * orthoZoomSpeed);
                
                if (!zoomStarted)
                {
                    // On the first pinch frame, any single-finger action is cancelled, such as a
                    // pan started by the first finger. The magnifier line then opens at the
                    // midpoint between the fingers.
                    CancelCurrentAction ();
                    LineConfig.Brush = MagnifierTool;
                    BeginLine(LineConfig, 0, (touchZero.position + touchOne.position) / 2f, true);
                    zoomStarted = true;
                }
                else
                {
                    ContinueLine(0, (touchZero.position + touchOne.position) / 2f);
                }
                
                CameraSize.CheckBounds();
                return true;
            }
            
            // This runs on the first frame with fewer than two touches, closing the line at the
            // midpoint stored from the previous frame.
            if (zoomStarted)
            {
                EndLine(0, (touchZero.position + touchOne.position) / 2f);
                zoomStarted = false;
                CameraSize.CheckBounds();
            }
            
            return false;
        }

        private Vector2 previousTouchPos = Vector2.zero;
        private Vector2 desiredInertiaPos = Vector2.zero;
        private Vector2 currentInertiaPos = Vector2.zero;
        private float pressTime;
        private float deltaSumPosition;
        private float inertiaTime;

        public ColoringState CurrentColoringState
        {
            get
            {
                return coloringState;
            }
        }

        public Touch CurrentTouch
        {
            get
            {
                return touch;
            }
        }

        private void CompleteCurrentAction ()
        {
            switch (coloringState) {
                case ColoringState.Paning:
                case ColoringState.Inertia:
                    FinishPaningAndInertia ();
                    break;
                case ColoringState.Coloring:
                    FinishColoring ();
                    break;
                case ColoringState.ColorPickering:
                    FinishColorPickering ();
                    break;
            }
        }

        /// <summary>
        /// Returns to idle without finishing: a pending tap is dropped with no fill, a pick is
        /// hidden without applying its color, and pan or inertia lines close at their last point.
        /// Coloring has no open line to end, because the bucket line opens only inside
        /// FinishColoring. Idle has no case here.
        /// </summary>
        private void CancelCurrentAction ()
        {
            switch (coloringState) {
                case ColoringState.Paning:
                    EndLine (0, touch.position);
                    coloringState = ColoringState.IdleState;
                    break;
                case ColoringState.Inertia:
                    EndLine (0, currentInertiaPos);
                    coloringState = ColoringState.IdleState;
                    break;
                case ColoringState.Coloring:
                    coloringState = ColoringState.IdleState;
                    break;
                case ColoringState.ColorPickering:
                    ColorPickerController.Inst.PickerIsOn = false;
                    coloringState = ColoringState.IdleState;
                    break;
            }
        }

        public bool firstUndo = true;
        
        /// <summary>
        /// Runs on release of a press that neither moved past moveThreshold nor lasted past the
        /// pick duration.
        /// </summary>
        private void FinishColoring ()
        {
            // A fill is a one-point bucket line begun and ended at the tap. If BeginLine rejects
            // the point (over UI or outside the view), nothing is painted or recorded.
            LineConfig.Brush = BucketTool;
            BeginLine (LineConfig, 0, touch.position, true);
            if (!ContextByLineId.ContainsKey (0))
            {
                coloringState = ColoringState.IdleState;
                return;
            }
            EndLine (0, touch.position);
            
            pageIsColored = true;
            this.pageIsSaved = false;
            NotificationManager.Inst.FirstImageWasColored = true;
            firstUndo = true;

            // After EndLine removes id 0, the count is zero unless another id is open. The
            // snapshot captured when this bucket line began is then completed and pushed to the
            // undo history.
            if (ContextByLineId.Count == 0)
            {
                MakeSnapshot();

            }

            coloringState = ColoringState.IdleState;
        }

        /// <summary>
        /// Hides the picker and applies the picked palette and color before closing the picker line
        /// at the release point; no undo snapshot is recorded here.
        /// </summary>
        private void FinishColorPickering ()
        {
            ColorPickerController.Inst.PickerIsOn = false;
            ColorPickerController.Inst.SetPaletteAndColor ();
            EndLine (0, touch.position);

            coloringState = ColoringState.IdleState;
        }

        /// <summary>
        /// Used both by an interrupted glide and by the end of a scroll zoom. The line closes at
        /// currentInertiaPos, then the camera bounds are checked.
        /// </summary>
        private void FinishPaningAndInertia ()
        {
            EndLine (0, currentInertiaPos);
            CameraSize.CheckBounds ();

            ColorPickerController.Inst.PickerIsOn = false;

            coloringState = ColoringState.IdleState;
        }

        /// <summary>
        /// On mobile only exactly one touch drives this: no touch means Canceled, and two or more
        /// return at once. Elsewhere, mouse button state maps onto touch phases. Canceled also
        /// means no button activity, and each such frame advances the inertia glide.
        /// </summary>
        private void HandleTouch ()
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                if (Input.touchCount == 1) {
                    touch = Input.touches [0];
                } else if (Input.touchCount == 0) {
                    touch.phase = TouchPhase.Canceled;
                } else {
                    return;
                }
            } else {
                touch.phase = TouchPhase.Canceled;
                if (Input.GetMouseButtonDown (0)) {
                    touch.phase = TouchPhase.Began;
                } else if (Input.GetMouseButton (0)) {
                    touch.phase = TouchPhase.Stationary;
                    // Computed before position is updated, so this is the previous point minus the
                    // current mouse point; only its magnitude is used below.
                    touch.deltaPosition = touch.position - new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
                } else if (Input.GetMouseButtonUp (0)) {
                    touch.phase = TouchPhase.Ended;
                }
                touch.position = Input.mousePosition;
            }
            
            // Input.touches is empty with a mouse, so on desktop this area check always passes.
            if (!IsPointerInColoringArea ()) {
                CancelCurrentAction ();
                return;
            }

            switch (touch.phase) {
                case TouchPhase.Began:
                    // Any earlier action, such as a running glide, is cancelled. No line opens
                    // yet: tap, pan or pick is decided by later frames.
                    CancelCurrentAction ();

                    deltaSumPosition = 0;
                    pressTime = Time.time;
                    coloringState = ColoringState.Coloring;

                    break;
                case TouchPhase.Stationary:
                case TouchPhase.Moved:
                    deltaSumPosition += touch.deltaPosition.magnitude;

                    switch (coloringState) {
                        case ColoringState.Coloring:
                            // The pick test comes first. If ColorPickDuration is 0.5 s and the
                            // pointer has moved less than moveThreshold by then, a pick starts;
                            // once a pan has begun the state leaves Coloring and a pick is no
                            // longer possible.
                            if (Time.time > pressTime + AppManager.Inst.AppState.ColorPickDuration) {
                                LineConfig.Brush = ColorPickerTool;
                                BeginLine (LineConfig, 0, touch.position, true);
                                ColorPickerController.Inst.PickerIsOn = true;

                                coloringState = ColoringState.ColorPickering;
                            }
                            else if (deltaSumPosition > moveThreshold) {
                                coloringState = ColoringState.Paning;
                                LineConfig.Brush = MagnifierTool;
                                BeginLine (LineConfig, 0, touch.position, true);

                                previousTouchPos = touch.position;
                            }
                            
                            break;
                        case ColoringState.Paning:
                            ContinueLine (0, touch.position);
                            previousTouchPos = touch.position;
                            break;
                        case ColoringState.ColorPickering:
                            // Over UI or outside the view the picker is hidden, but the line stays
                            // open, and it resumes when the pointer comes back.
                            if (IsPointerOverUIObject() || !Camera.pixelRect.Contains(touch.position)) {
                                ColorPickerController.Inst.PickerIsOn = false;
                            } else {
                                ColorPickerController.Inst.PickerIsOn = true;
                                ContinueLine (0, touch.position);
                            }
                            break;
                        // Movement while idle, for example after a cancel, starts a pan at once.
                        case ColoringState.IdleState:
                            coloringState = ColoringState.Paning;
                            LineConfig.Brush = MagnifierTool;
                            BeginLine (LineConfig, 0, touch.position, true);
                            previousTouchPos = touch.position;
                            break;
                    }
                    
                    break;
                case TouchPhase.Ended:
                    switch (coloringState) {
                        case ColoringState.Coloring:
                            FinishColoring ();
                            break;
                        case ColoringState.Paning:
                            // Release switches to Inertia without ending the line; later Canceled
                            // frames carry it toward this target.
                            desiredInertiaPos = touch.position + (touch.position - previousTouchPos) * paningInertiaDist;
                            currentInertiaPos = touch.position;

                            inertiaTime = 0;

                            coloringState = ColoringState.Inertia;

                            break;
                        case ColoringState.ColorPickering:
                            FinishColorPickering ();
                            break;
                    }
                    break;
                case TouchPhase.Canceled:
                    switch (coloringState) {
                        case ColoringState.Inertia:
                            inertiaTime += Time.deltaTime * paningInertiaSpeed;
                            // Lerping from the current point with a growing factor slows the glide
                            // as it nears the target.
                            currentInertiaPos = Vector2.Lerp (currentInertiaPos, desiredInertiaPos, inertiaTime);
                            if (currentInertiaPos == desiredInertiaPos) {
                                EndLine (0, currentInertiaPos);
                                coloringState = ColoringState.IdleState;
                            } else {
                                ContinueLine (0, currentInertiaPos);
                            }
                            break;
                        default:
                            CancelCurrentAction ();
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Any raycast hit at the mouse position counts as being over UI, and this uses
        /// Input.mousePosition rather than the touch position. If an exception occurs it is logged
        /// and the result is false.
        /// </summary>
        private bool IsPointerOverUIObject ()
        {
            try
            {
                PointerEventData eventDataCurrentPosition = new PointerEventData (EventSystem.current);
                eventDataCurrentPosition.position = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
                List<RaycastResult> results = new List<RaycastResult> ();
                EventSystem.current.RaycastAll (eventDataCurrentPosition, results);
                return results.Count > 0;
            }
            catch (Exception ex)
            {
                Crashlytics.Log (ex.Message);

            return false;
            }
        }

        private bool IsPointerInColoringArea ()
        {
            if (Input.touches.Length == 1) {
                if (!Camera.pixelRect.Contains (touch.position)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An unknown id does nothing. The final point is added and filters run with true, unlike
        /// the false used by BeginLine and ContinueLine, then the entry is removed so the next
        /// BeginLine starts fresh.
        /// </summary>
        public void EndLine (int lineId, Vector2 touchScreenPosition)
        {
            if (!contextByLineId.ContainsKey (lineId)) {
                return;
            }

            var brushContext = contextByLineId [lineId];
            AddNewPointToBrushContext (touchScreenPosition, brushContext);

            brushContext.ApplyFilters (true);
            contextByLineId.Remove (lineId);
        }

        public void ContinueLine (int lineId, Vector2 touchScreenPosition)
        {
            if (!contextByLineId.ContainsKey (lineId)) {
                return;
            }

            var brushContext = contextByLineId [lineId];
            AddNewPointToBrushContext (touchScreenPosition, brushContext);

            brushContext.ApplyFilters (false);
        }

        /// <summary>
        /// This public overload passes false, so the camera-rect and UI checks are skipped.
        /// </summary>
        public void BeginLine (LineConfig lineConfig, int lineId, Vector2 touchScreenPosition)
        {
            BeginLine (lineConfig, lineId, touchScreenPosition, false);
        }

        /// <summary>
        /// A rejected start returns without adding an entry, so callers such as FinishColoring
        /// check ContainsKey to see whether the line opened. A line already open under the same id
        /// is ended at the new point first. The undo before-state is captured only when no line is
        /// open.
        /// </summary>
        private void BeginLine (LineConfig lineConfig, int lineId, Vector2 touchScreenPosition, bool screen_input)
        {
            if (EventSystem.current == null) {
                return;
            }

            if (screen_input) {
                if (!Camera.pixelRect.Contains (touchScreenPosition) || EventSystem.current.IsPointerOverGameObject ()) {
                    return;
                }    
            }
            
            if (ContextByLineId.ContainsKey (lineId)) {
                EndLine (lineId, touchScreenPosition);
            }

            BrushContext brushContext = new BrushContext (Canvas, lineConfig, this);

            if (ContextByLineId.Count == 0)
            {
                this.StoreStateBeforeSnapshot();
            }
            
            ContextByLineId.Add (lineId, brushContext);
            
            brushContext.ResetBrushContext ();
            AddNewPointToBrushContext (touchScreenPosition, brushContext);
            brushContext.ApplyFilters (false);
        }

        /// <summary>
        /// Z is set to the camera's own z before conversion; for an orthographic camera the world x
        /// and y do not depend on it. Both the world and screen points reach the brush context.
        /// </summary>
        private void AddNewPointToBrushContext (Vector2 position, BrushContext brushContext)
        {
            var screenPoint = (Vector3)position;
            screenPoint.z = transform.position.z;

            var worldPoint = Camera.ScreenToWorldPoint (screenPoint);
            brushContext.AddPoint ((Vector2)worldPoint, (Vector2)screenPoint);
        }
        
        /// <summary>
        /// Holds the before-state captured by StoreStateBeforeSnapshot until MakeSnapshot completes
        /// and records it; each new capture replaces it.
        /// </summary>
        SnapshotCommand snapCommand;
        
        public void StoreStateBeforeSnapshot()
        {
            snapCommand = new SnapshotCommand(Canvas.UndoManager);
            snapCommand.BeforeCommand();
        }
        
        private void MakeSnapshot()
        {
            // Null until the first line has begun, so in that case nothing is added to the
            // history.
            if (snapCommand != null)
            {
                snapCommand.AfterCommand ();
                Canvas.UndoManager.AddNewCommandToHistory (snapCommand);
            }
        }
    }
}
