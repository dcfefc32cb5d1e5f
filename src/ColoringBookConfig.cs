using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "PaintCraft/ColoringBookConfig")]
[System.Serializable]
public class ColoringBookConfig : ScriptableObject
{
    [SerializeField]
    private List<ImageCategoryConfig> imageCategoryList;

    [SerializeField]
    private float defaultLineThickness;

    public List<ImageCategoryConfig> ImageCategoryList { get { return imageCategoryList; } }

    public float DefaultLineThickness { get { return defaultLineThickness; } }
}
