/*
 * Asset holding one palette's name, colors, main color, VIP flag and the image that unlocks it.
 * PickedColor is runtime state that is kept out of the serialized asset, and CurrentlyUnlocked
 * compares the unlocking image with the current page name.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "PaintCraft/PaletteConfig")]
[System.Serializable]
public class PaletteConfig : ScriptableObject
{
    /// <summary>
    /// Inside this class, this private field shadows Object.name, so Name returns the serialized
    /// value and not the asset's own name.
    /// </summary>
    [SerializeField]
    private string name;

    [SerializeField]
    private List<Color> colors;

    [SerializeField]
    private Color mainColor;

    [SerializeField]
    private bool isVIP = false;

    [System.NonSerialized]
    private int pickedColor = 0;

    [SerializeField]
    string unlockedForImage = string.Empty;

    public int PickedColor
    {
        get
        {
            return pickedColor;
        }
        set
        {
            pickedColor = value;
        }
    }

    public string Name { get { return name; } }

    public string UnlockedForImage
    {
        get
        {
            return unlockedForImage;
        }

        set
        {
            unlockedForImage = value;
        }
    }


    public List<Color> Colors { get { return colors; } }

    public Color MainColor { get { return mainColor; } }
    public bool IsVIP { get { return isVIP; } }

    public bool CurrentlyUnlocked
    {
        get
        {
            if (Singleton<AppManager>.Inst.AppState.CurrentPage.Name == unlockedForImage) return true;
            return false;
        }
    }

}
