/*
 * Makes a palette swatch that, when its toggle turns on, sets the shared line color to its Color,
 * saves its colorNumber as the palette's picked color and logs a "palette_picked" event. Awake
 * gets the line config and hooks the toggle, and Start paints the swatch image.
 */
using System.Collections.Generic;
using PaintCraft.Tools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PaintCraft.Demo.ColoringBook
{
	public class BrushColorToggleController : MonoBehaviour
	{
		[SerializeField] private int colorNumber;
		[SerializeField] private Palette parentPalette;
		public Color Color;

		[SerializeField] private Image img;

		private LineConfig lineConfig;
		private Toggle toggle;
		
		private string ColorName;

		private void Awake()
		{
			lineConfig = Singleton<PalettesScreenController>.Inst.LineConfig;
			ColorName = name;
			// Without a Toggle the swatch only shows its color.
			if (GetComponent<Toggle>())
			{
				toggle = GetComponent<Toggle>();
				toggle.onValueChanged.AddListener(OnValueChanged);
			}
		}

		private void Start()
		{
			UpdateColor();
		}

		private void OnValueChanged(bool enabled)
		{
			// Ignores switch-offs and re-picking the current color, so neither the event nor the
			// writes repeat.
			if (lineConfig.Color.Color == Color || enabled == false)
				return;
			var ev = "palette_picked";
			var param = new Dictionary<string, object>();
			param.Add("palette", parentPalette.PaletteConf.Name);
			param.Add("color", name);
			AnalyticsWrapper.CustomEvent(ev, param);
			lineConfig.Color.Color = Color;
			parentPalette.PaletteConf.PickedColor = colorNumber;
		}

		public void UpdateColor()
		{
			img.color = Color;
		}
	}
}
