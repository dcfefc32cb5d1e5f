using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An entry of the navigation drawer; NavigationDrawer highlights the one for the current screen
/// and sets the others back to normal.
/// </summary>
public class NavigationDrawerListButton : MonoBehaviour {
    [SerializeField]
    private Text text;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Color highlightColor;
    [SerializeField]
    private Color normalColor;

    public void Highlight() {
        text.color = highlightColor;
        icon.color = highlightColor;
    }

    public void Normal() {
        text.color = normalColor;
        icon.color = normalColor;
    }
}
