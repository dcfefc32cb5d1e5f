/*
 * Acts as a category tile in the main menu. LoadCategoryInfo stores the category and fills the
 * icon, colors and label. A click makes it the current category, logs analytics, swaps the menu
 * button for a back button, and replaces the category list with the subcategory list.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryButtonController : MonoBehaviour
{
    [SerializeField]
    private ImageCategoryConfig categoryToSelect;

    [SerializeField]
    private Image image;

    [SerializeField] 
    private Image frameImage;

    [SerializeField] 
    private Image nameFrame;

    [SerializeField]
    private Text text;

    [SerializeField]
    private Button button;

    public GameObject Content
    {
        get { return frameImage.gameObject; }
    }

    public ImageCategoryConfig CategoryToSelect
    {
        get { return categoryToSelect; }
    }

    void Start()
    {
        button.onClick.AddListener (OnButtonClick);
    }

    private void OnButtonClick()
    {
        Singleton<AppManager>.Inst.AppState.CurrentCategory = categoryToSelect;
        Singleton<AnalyticsManager>.Inst.SendFirstRunInteraction ("category_picked", categoryToSelect.Name);

        AnalyticsWrapper.CustomEvent("category_picked", new System.Collections.Generic.Dictionary<string, object>{
            { "category", categoryToSelect.Name }
        });

        // The title is lowercased and then only its first character is capitalized, so "SEA
        // ANIMALS" becomes "Sea animals".
        Singleton<MainMenuController>.Inst.SetTitle ( UppercaseFirst(categoryToSelect.Name.ToLower() ) );
        Singleton<MainMenuController>.Inst.gBackButton.SetActive (true);
        Singleton<MainMenuController>.Inst.gMenuButton.SetActive (false);

        Singleton<CategoryMenuController>.Inst.Hide ();
        Singleton<EmptyWorksController>.Inst.Hide ();
        Singleton<SubCategoryMenuController>.Inst.Show ();
    }

    public void LoadCategoryInfo(ImageCategoryConfig cc)
    {
        categoryToSelect = cc;
        UpdateCategoryInfo ();
    }

    public void UpdateCategoryInfo()
    {
        gameObject.name = categoryToSelect.Name;
        // Creates a new sprite on each call, covering the whole icon texture, pivoted at the
        // center, at 200 pixels per unit.
        image.sprite = Sprite.Create (
            categoryToSelect.CategoryPage.IconTexture, 
            new Rect (0, 0, categoryToSelect.CategoryPage.IconTexture.width, categoryToSelect.CategoryPage.IconTexture.height), 
            new Vector2 (0.5f, 0.5f), 200);
        nameFrame.color = categoryToSelect.Color;
        frameImage.color = categoryToSelect.Color;
        text.color = categoryToSelect.Color;
        text.text = categoryToSelect.Name;
    }
    
    void OnDisable()
    {
        // Releases the category page's textures whenever the tile is disabled, so categoryToSelect
        // must already be assigned by then.
        categoryToSelect.CategoryPage.CleanTextures ();
    }

    /// <summary>
    /// Null or empty input returns an empty string; otherwise only the first character is
    /// uppercased and the rest is kept as it is.
    /// </summary>
    private string UppercaseFirst(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return string.Empty;
        }
        char[] a = s.ToCharArray();
        a[0] = char.ToUpper(a[0]);
        return new string(a);
    }
}
