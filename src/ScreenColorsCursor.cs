/*
 * Recolors its Image from the page a ScrollRectSnapHelperHorizontal reports: colorOnLowScreen on
 * leftScreenNumber, colorOnHighScreen on the page after it, and on any other page the last color
 * set stays.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ScreenColorsCursor : MonoBehaviour {
    [SerializeField]
    private ScrollRectSnapHelperHorizontal scrollHelper;
    [SerializeField]
    private Color colorOnLowScreen;
    [SerializeField]
    private Color colorOnHighScreen;
    [SerializeField]
    private int leftScreenNumber;
    private Image image;

    private void Start () {
        image = GetComponent<Image>();
    }
	
    private void FixedUpdate () {
        if (scrollHelper.CurrentScreenIndex == leftScreenNumber) {
            image.color = colorOnLowScreen;
        }
        if (scrollHelper.CurrentScreenIndex == leftScreenNumber + 1) {
            image.color = colorOnHighScreen;
        }
    }
}
