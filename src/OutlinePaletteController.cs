/*
 * Shows this object's Image only for light colors: a grayscale below greyThreshold hides it, so at
 * 0.4 pure red (about 0.30) hides it and white (1.0) shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutlinePaletteController : MonoBehaviour
{
    [SerializeField]
    private Image img;

    [SerializeField]
    private float greyThreshold = 0.4f;


    // Use this for initialization
    void Start()
    {
        UpdateOutline();
    }

    public void UpdateOutline()
    {
        if (!img)
        {
            img = GetComponent<Image>();
        }

        // The tested color comes from img, which may be another object's Image, but the Image
        // toggled is always this object's own.
        if (img.color.grayscale < greyThreshold)
        {
            GetComponent<Image>().enabled = false;
        }
        else
        {
            GetComponent<Image>().enabled = true;
        }
    }



}
