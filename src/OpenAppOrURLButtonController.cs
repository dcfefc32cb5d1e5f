/*
 * Wires the attached Button so a click tries to open a platform-specific app link and, unless the
 * game pauses within the delay, opens the web link instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class OpenAppOrURLButtonController : MonoBehaviour {
    [SerializeField]
    private string appAndroidUrl;
    
    [SerializeField]
    private string appAmazonUrl;
    
    [SerializeField]
    private string appIOSUrl;

    [SerializeField]
    private string webUrl;
    [SerializeField]
    private float delay = 0.5f;

    private bool appIsRunned = false;

    void Start() {
        GetComponent<Button>().onClick.AddListener(()=> {
            OnButtonClick();
        });
    }
    IEnumerator CheckAppIsRunned() {
        yield return new WaitForSeconds(delay);
        if(!appIsRunned) {
            try {
                Application.OpenURL(webUrl);
            } catch {}
        }
    }
    void OnButtonClick() {
        // Cancels a fallback still pending from an earlier click, so each click restarts the delay
        // and opens at most one web link.
        StopAllCoroutines();
        appIsRunned = false;
        Singleton<AnalyticsManager>.Inst.SendFirstRunInteraction("social_link_opened", string.Empty);
        try {
            StartCoroutine(CheckAppIsRunned());
            OpenAppURLPlatformDependent();
        } catch {
        }
    }
    /// <summary>
    /// Only a pause sets the flag; resuming never clears it, and the next click resets it.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            appIsRunned = true;
        }
    }

    private void OpenAppURLPlatformDependent()
    {
        // On other platforms, or an Android store other than these two, nothing opens here and the
        // web link follows after the delay.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Singleton<AppManager>.Inst.AppState.TargetAndroidStore == AndroidStore.GooglePlay)
            {
                Application.OpenURL(appAndroidUrl);
            }
            else if (Singleton<AppManager>.Inst.AppState.TargetAndroidStore == AndroidStore.AmazonAppStore)
            {
                Application.OpenURL(appAmazonUrl);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(appIOSUrl);
        }
    }
}
