using UnityEngine;

namespace PaintCraft.Controllers
{
    /// <summary>
    /// The colour picker of a long press: shows its cursor while on, and gives the picked colour to
    /// the brush and the palettes.
    /// </summary>
    public class ColorPickerController : Singleton<ColorPickerController>
    {
        [SerializeField]
        private GameObject picker;

        /// <summary>
        /// The painted colour under the picker, set by the colour picker brush.
        /// </summary>
        public Color PickedColor;

        public bool PickerIsOn
        {
            get { return picker.activeSelf; }
            set { picker.SetActive(value); }
        }

        /// <summary>
        /// The picked colour goes to the brush; the first palette holding it becomes the picked one,
        /// with that swatch.
        /// </summary>
        public void SetPaletteAndColor()
        {
            Singleton<PalettesScreenController>.Inst.LineConfig.Color.Color = PickedColor;
            Color32 picked = PickedColor;
            foreach (Palette palette in Singleton<PalettesScreenController>.Inst.Palettes)
            {
                // Compared as bytes, since the picked colour was read from the paint texture.
                int colorIndex = palette.PaletteConf.Colors.FindIndex(c => ((Color32)c).Equals(picked));
                if (colorIndex >= 0)
                {
                    palette.PaletteConf.PickedColor = colorIndex;
                    Singleton<PalettesScreenController>.Inst.PickedPalette = palette;
                    return;
                }
            }
        }
    }
}
