/*
 * Shares the finished artwork's texture through UniShare when its Button is clicked, covering the
 * wait with the loading screen. Update hides the loading screen once uniShare.called is set, then
 * clears that flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShareController : MonoBehaviour {
    public UniShare uniShare;
    public DoneMenuController doneMenuController;

    private void Start () {
        GetComponent<Button>().onClick.AddListener(ShareImage);
    }

    private void ShareImage() {
        StopAllCoroutines();
        StartCoroutine(DoShareImage());
    }

    private IEnumerator DoShareImage() {
        Singleton<LoadingScreen>.Inst.Show();
        // Waiting one frame lets the loading screen render before the share call starts.
        yield return null;
        uniShare.ShareImage(doneMenuController.regions.sprite.texture, "Created with #colorflowapp @samplestudio http://share.example/colorflowapp");
    }

    private void Update() {
        if (uniShare.called) {
            Singleton<LoadingScreen>.Inst.Hide();
            uniShare.called = false;
        }
    }
}
