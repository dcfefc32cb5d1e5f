/*
 * Asset listing the PaletteConfig assets, exposed as the list itself so callers can change it.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "PaintCraft/PalettesConfigList")]
[System.Serializable]
public class PalettesConfigList : ScriptableObject
{
    [SerializeField]
    private List<PaletteConfig> paletteList;

    public List<PaletteConfig> PaletteList { get { return paletteList; } }

}
