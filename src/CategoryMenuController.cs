using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gallery: one button per category of the book, built once per scene load.
/// </summary>
public class CategoryMenuController : Singleton<CategoryMenuController> {
    [SerializeField]
    private GameObject buttonPrefab;
    [SerializeField]
    private RectTransform content;
    [SerializeField]
    private ScrollRect scrollRect;
    private List<CategoryButtonController> buttons = new List<CategoryButtonController>();
    private bool created;

    /// <summary>
    /// SceneInit invokes this by name when the main menu opens on the gallery, so the list shows;
    /// other screens leave it to the first Show.
    /// </summary>
    public void Create() {
        content.localScale = Vector3.one;
        if (created) {
            return;
        }
        created = true;
        foreach (ImageCategoryConfig category in Singleton<AppManager>.Inst.CurrentColoringBookConfig.ImageCategoryList) {
            GameObject go = Instantiate(buttonPrefab, content);
            go.transform.localScale = Vector3.one;
            CategoryButtonController button = go.GetComponent<CategoryButtonController>();
            button.LoadCategoryInfo(category);
            buttons.Add(button);
        }
    }

    /// <summary>
    /// The category is the one being left, so the list opens where the user went in; null keeps
    /// the list where it was.
    /// </summary>
    public void Show(ImageCategoryConfig category) {
        Create();
        content.localScale = Vector3.one;
        Singleton<MainMenuController>.Inst.SetTitle("Gallery");
        if (category != null) {
            ScrollTo(category);
        }
    }

    public void Hide() {
        content.localScale = Vector3.zero;
    }

    /// <summary>
    /// The buttons are rows of one height, so the index alone gives the position: the first
    /// button at 1 (the top), the last at 0. A category with no button keeps the position.
    /// </summary>
    private void ScrollTo(ImageCategoryConfig category) {
        int index = buttons.FindIndex(button => button.CategoryToSelect == category);
        if (index < 0) {
            return;
        }
        scrollRect.StopMovement();
        scrollRect.verticalNormalizedPosition = buttons.Count > 1 ? 1f - (float)index / (buttons.Count - 1) : 1f;
    }
}
