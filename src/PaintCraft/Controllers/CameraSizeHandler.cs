using UnityEngine;

namespace PaintCraft.Controllers
{
    /// <summary>
    /// Keeps the camera's zoom between the whole page and a close-up, and its centre on the page.
    /// </summary>
    [System.Serializable]
    public class CameraSizeHandler
    {
        /// <summary>
        /// The closest zoom shows this part of the whole page's view.
        /// </summary>
        public float MaxZoom = 4f;

        private Camera camera;
        private CanvasController canvas;

        public float MaxOrthoSize { get; private set; }

        public float MinOrthoSize { get; private set; }

        /// <summary>
        /// Starts on the whole page, centred.
        /// </summary>
        public void Init(Camera camera, CanvasController canvas)
        {
            this.camera = camera;
            this.canvas = canvas;
            UpdateSizeBounds();
            camera.orthographicSize = MaxOrthoSize;
            Vector3 page = canvas.transform.position;
            camera.transform.position = new Vector3(page.x, page.y, camera.transform.position.z);
        }

        public void SetCameraNewOrthoSize(float size)
        {
            camera.orthographicSize = Mathf.Clamp(size, MinOrthoSize, MaxOrthoSize);
        }

        /// <summary>
        /// Moves the camera back so the centre of the view stays on the page.
        /// </summary>
        public void CheckBounds()
        {
            Vector3 page = canvas.transform.position;
            Vector3 position = camera.transform.position;
            camera.transform.position = new Vector3(
                Mathf.Clamp(position.x, page.x - canvas.Width / 2f, page.x + canvas.Width / 2f),
                Mathf.Clamp(position.y, page.y - canvas.Height / 2f, page.y + canvas.Height / 2f),
                position.z);
        }

        /// <summary>
        /// The zoom bounds follow the camera's aspect, which changes with the screen; the view is
        /// kept on the page after each move.
        /// </summary>
        public void LateUpdate()
        {
            UpdateSizeBounds();
            SetCameraNewOrthoSize(camera.orthographicSize);
            CheckBounds();
        }

        private void UpdateSizeBounds()
        {
            MaxOrthoSize = Mathf.Max(canvas.Height / 2f, canvas.Width / 2f / camera.aspect);
            MinOrthoSize = MaxOrthoSize / MaxZoom;
        }
    }
}
