// Stand-in for the system share sheet used by ShareController.cs: it takes the finished picture
// and the text, prints what is shared, and on the next frame sets called, as the sheet reports
// back once it has been dealt with.
using System.Collections;
using UnityEngine;

public class UniShare : MonoBehaviour
{
    public bool called;

    public void ShareImage(Texture2D image, string text)
    {
        string picture = image == null ? "no picture" : "a " + image.width + "x" + image.height + " picture";
        Debug.Log("Share: \"" + text + "\" with " + picture);
        StartCoroutine(ReportDone());
    }

    private IEnumerator ReportDone()
    {
        yield return null;
        called = true;
    }
}
