/*
 * Hides the done menu 0.1 s after a click, but only once more than delay seconds have passed since
 * Start; with Start at 10.0 and delay 0.3, a click at 10.1 is ignored.
 */
using PaintCraft.Controllers;
using UnityEngine;
using UnityEngine.UI;

public class DoneMenuBackButtonController : MonoBehaviour
{
    float t = 0f;

    [SerializeField]
    private float delay = 0.3f;

    void Start ()
    {
        GetComponent<Button> ().onClick.AddListener (OnButtonClick);
        t = Time.time;
    }

    private void OnButtonClick()
    {
        Invoke("Execute", 0.1f);
    }

    private void Execute()
    {
        if (Time.time > t + delay)
        {
            Singleton<ColoringPageScreensController>.Inst.HideDoneMenu();
        }
    }
}
