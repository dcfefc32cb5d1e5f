using System.Collections.Generic;
using PaintCraft.Canvas.Configs;
using UnityEngine;

/// <summary>
/// A category of the book; the gallery, my works, daily free and new images lists are categories
/// too, whose pages are filled while the app runs.
/// </summary>
[CreateAssetMenu(menuName = "PaintCraft/ImageCategoryConfig")]
[System.Serializable]
public class ImageCategoryConfig : ScriptableObject
{
    [SerializeField]
    private string categoryName;

    [SerializeField]
    private Color color;

    [SerializeField]
    private ColoringPageConfig categoryPage;

    [SerializeField]
    private List<ColoringPageConfig> pageConfigList = new List<ColoringPageConfig>();

    public string Name { get { return categoryName; } }

    public Color Color { get { return color; } }

    public ColoringPageConfig CategoryPage { get { return categoryPage; } }

    public List<ColoringPageConfig> PageConfigList
    {
        get { return pageConfigList; }
        set { pageConfigList = value; }
    }
}
