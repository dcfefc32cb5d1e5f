using System.IO;
using EvdaTro.SVGImporter;
using UnityEngine;

namespace PaintCraft.Canvas.Configs
{
    /// <summary>
    /// A page of the book. Textures are loaded on first use by their resource path and dropped by
    /// CleanTextures; the paint areas are made from the outline.
    /// </summary>
    [CreateAssetMenu(menuName = "PaintCraft/ColoringPageConfig")]
    [System.Serializable]
    public class ColoringPageConfig : ScriptableObject
    {
        [SerializeField]
        private string pageName;

        [SerializeField]
        private string uniqueId;

        [SerializeField]
        private string outlineTexturePath;

        [SerializeField]
        private string iconTexturePath;

        [SerializeField]
        private float lineThickness;

        [SerializeField]
        private bool isVIP;

        [SerializeField]
        private bool isDailyFree;

        /// <summary>
        /// Handed to TextureUtil.CreatePaintRegions with the outline; it only stores the value.
        /// </summary>
        [SerializeField]
        private int regionMaxAlpha = 240;

        [System.NonSerialized]
        private Texture2D outlineTexture;

        [System.NonSerialized]
        private Texture2D iconTexture;

        [System.NonSerialized]
        private Texture2D regionTexture;

        public string Name { get { return pageName; } }

        public string UniqueId { get { return uniqueId; } }

        public float LineThickness { get { return lineThickness; } }

        public bool PageIsVIP { get { return isVIP; } }

        public bool PageIsDailyFree { get { return isDailyFree; } }

        public bool PageIsUnlocked
        {
            get { return Singleton<PlayerPrefsManager>.Inst.LoadUnlockedImageStatus(pageName); }
        }

        public Texture2D OutlineTexture
        {
            get
            {
                if (outlineTexture == null)
                {
                    outlineTexture = Resources.Load<Texture2D>(outlineTexturePath);
                }
                return outlineTexture;
            }
        }

        public Texture2D IconTexture
        {
            get
            {
                if (iconTexture == null)
                {
                    iconTexture = Resources.Load<Texture2D>(iconTexturePath);
                }
                return iconTexture;
            }
        }

        /// <summary>
        /// Each paint area in its own colour, with the outlines given to the nearest area.
        /// </summary>
        public Texture2D RegionTexture
        {
            get
            {
                if (regionTexture == null)
                {
                    regionTexture = TextureUtil.CreatePaintRegions(OutlineTexture, regionMaxAlpha);
                }
                return regionTexture;
            }
        }

        /// <summary>
        /// The saved coloring, named after the page in the folder that My Works lists.
        /// </summary>
        public string IconSavePath
        {
            get { return Path.Combine(MyWorksButtonController.SaveDirectory, pageName + ".png"); }
        }

        public void CleanTextures()
        {
            outlineTexture = null;
            iconTexture = null;
            regionTexture = null;
        }
    }
}
