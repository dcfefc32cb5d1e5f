/*
 * Hooks the attached Button so every click asks the AD singleton to show a rewarded video.
 */
using UnityEngine;
using UnityEngine.UI;

public class ADButtonController : MonoBehaviour 
{
    void Start ()
    {
        GetComponent<Button> ().onClick.AddListener (OnButtonClick);
    }

    private void OnButtonClick() 
    {
        Singleton<AD>.Inst.ShowRewardedVideo ();
    }
}
