/*
 * Sets up the page in Awake from the app state's current page. Its size comes from the outline
 * texture, the region texture's pixels are kept for area lookups, and the paint texture is loaded
 * from the saved PNG or else filled white. A quad of the page's size shows the paint texture. The
 * outline layer is initialised in Start and refreshed in Update when it asks for it. FillArea and
 * GetColor turn a world point into a pixel index through PixelIndex, and the save methods write
 * the paint texture as a PNG and mark the page saved.
 */
using System.IO;
using PaintCraft.Canvas;
using PaintCraft.Canvas.Configs;
using PaintCraft.Utils;
using UnityEngine;

namespace PaintCraft.Controllers
{
    /// <summary>
    /// The page being colored: its outline, its paint areas and the paint layer, which starts from
    /// the saved coloring when there is one. The page is width by height world units, centred on
    /// this object.
    /// </summary>
    public class CanvasController : Singleton<CanvasController>
    {
        [SerializeField]
        private string outlineShaderName = "Custom/TransparentCutoutWithSmoothEdges";

        private ColoringPageConfig page;
        private Texture2D paintTexture;
        /// <summary>
        /// Indexed with paint-texture indices, so the region texture must have Width by Height
        /// pixels like the outline. Pixels with equal RGB form one paint area.
        /// </summary>
        private Color32[] regionPixels;
        private MeshRenderer meshRenderer;

        public int Width { get; private set; }

        public int Height { get; private set; }

        public Texture2D OutlineTexture { get { return page.OutlineTexture; } }

        public Material OutlineMaterial { get { return MaterialCache.GetMaterial(outlineShaderName); } }

        public Texture2D PaintTexture { get { return paintTexture; } }

        public UndoManager UndoManager { get; private set; }

        private void Awake()
        {
            page = Singleton<AppManager>.Inst.AppState.CurrentPage;
            Width = page.OutlineTexture.width;
            Height = page.OutlineTexture.height;
            regionPixels = page.RegionTexture.GetPixels32();
            UndoManager = new UndoManager(this);

            paintTexture = new Texture2D(Width, Height, TextureFormat.RGBA32, false);
            // The check short-circuits, so with no save file nothing is read. A file that
            // LoadImage cannot decode also falls back to plain white.
            if (!File.Exists(page.IconSavePath) || !paintTexture.LoadImage(File.ReadAllBytes(page.IconSavePath)))
            {
                Color32[] white = new Color32[Width * Height];
                for (int i = 0; i < white.Length; i++)
                {
                    white[i] = new Color32(255, 255, 255, 255);
                }
                paintTexture.SetPixels32(white);
                paintTexture.Apply();
            }

            // The quad is Width by Height units, one world unit per pixel, which is the scale
            // PixelIndex relies on.
            gameObject.CreateComponentIfNoExists<MeshFilter>().mesh = MeshUtil.CreatePlaneMesh(Width, Height);
            meshRenderer = gameObject.CreateComponentIfNoExists<MeshRenderer>();
            meshRenderer.material = new Material(Shader.Find("Unlit/Texture"));
            meshRenderer.material.mainTexture = paintTexture;
        }

        /// <summary>
        /// Start runs after the Awake calls, so the paint texture and sizes already exist when the
        /// outline layer reads this canvas.
        /// </summary>
        private void Start()
        {
            Singleton<OutlineLayerController>.Inst.Init(this);
        }

        private void Update()
        {
            if (Singleton<OutlineLayerController>.Inst.needToUpdate)
            {
                Singleton<OutlineLayerController>.Inst.UpdateImmediately();
            }
        }

        public void ShowVisuals(bool show)
        {
            meshRenderer.enabled = show;
            Singleton<OutlineLayerController>.Inst.GetComponent<MeshRenderer>().enabled = show;
        }

        /// <summary>
        /// Gives every pixel of the paint area under the world point the colour; a point off the
        /// page paints nothing.
        /// </summary>
        public void FillArea(Vector2 worldPosition, Color color)
        {
            int index = PixelIndex(worldPosition);
            if (index < 0)
            {
                return;
            }
            // Only RGB is compared below, so region pixels that differ only in alpha count as the
            // same area.
            Color32 area = regionPixels[index];
            Color32 paint = color;
            Color32[] pixels = paintTexture.GetPixels32();
            // Scans the whole page, not just connected pixels: every pixel with the area's region
            // colour is painted, at a cost of Width times Height per fill.
            for (int i = 0; i < pixels.Length; i++)
            {
                if (regionPixels[i].r == area.r && regionPixels[i].g == area.g && regionPixels[i].b == area.b)
                {
                    pixels[i] = paint;
                }
            }
            // Apply uploads the changed pixels; without it the new paint would not be drawn.
            paintTexture.SetPixels32(pixels);
            paintTexture.Apply();
        }

        /// <summary>
        /// The painted colour under the world point, white off the page.
        /// </summary>
        public Color GetColor(Vector2 worldPosition)
        {
            int index = PixelIndex(worldPosition);
            // Reverses the row-major index, so with Width 100, index 250 gives x 50 and y 2.
            return index < 0 ? Color.white : paintTexture.GetPixel(index % Width, index / Width);
        }

        private int PixelIndex(Vector2 worldPosition)
        {
            // The page is centred on this object, so half the size is added. With Width 100 and
            // the object at x 0, world x -50 gives column 0, x 49.9 gives 99, and x 50 gives 100,
            // which is rejected.
            int x = Mathf.FloorToInt(worldPosition.x - transform.position.x + Width / 2f);
            int y = Mathf.FloorToInt(worldPosition.y - transform.position.y + Height / 2f);
            if (x < 0 || y < 0 || x >= Width || y >= Height)
            {
                return -1;
            }
            // Row-major with row 0 at the bottom, matching the quad's UVs where v = 0 is the lower
            // edge.
            return y * Width + x;
        }

        /// <summary>
        /// Writes the coloring where My Works and the page buttons find it, when it has changed.
        /// </summary>
        public void SaveChangesToDiskImmediately()
        {
            // The pageIsSaved flag is only set true here, in WriteColoring, so the write happens
            // only when something else has cleared it since the last save.
            if (!Singleton<ScreenCameraController>.Inst.pageIsSaved)
            {
                WriteColoring();
            }
        }

        public void SaveChangesAndEnableDoneMenu()
        {
            // Writes even when the page is already marked saved.
            WriteColoring();
            Singleton<ColoringPageScreensController>.Inst.ShowDoneMenu();
        }

        private void WriteColoring()
        {
            // Overwrites the file that Awake loads from, so the next opening of this page starts
            // from this coloring.
            File.WriteAllBytes(page.IconSavePath, paintTexture.EncodeToPNG());
            Singleton<ScreenCameraController>.Inst.pageIsSaved = true;
        }
    }
}
