/*
 * Builds the version label for this object's Text on Start, such as "version 1.2 (45)" on Android
 * or iOS, while other platforms get empty parentheses: "version 1.2 ()".
 */
using UnityEngine;
using UnityEngine.UI;

public class AppVersionController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GetComponent<Text>().text = "version " + Application.version + " (";

        if (Application.platform == RuntimePlatform.Android)
        {
            GetComponent<Text>().text += Singleton<AppManager>.Inst.AppState.androidBundleVersion;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GetComponent<Text>().text += Singleton<AppManager>.Inst.AppState.iosBuildVersion;
        }

        GetComponent<Text>().text += ")";
    }



}
