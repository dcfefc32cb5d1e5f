/*
 * Opens the premium popup and logs a first-run interaction on click. At Start it deactivates
 * itself when VIP is already enabled, yet it still adds the listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class PremiumButtonController : MonoBehaviour
{
     void Start()
     {
          if (Singleton<AppManager>.Inst .AppState.IsVIPEnabled)
          {
               gameObject.SetActive (false);
          }

          GetComponent<Button> ().onClick.AddListener (OnButtonClick);
     }

     private void OnButtonClick()
     {
          Singleton<PremiumPopUpController>.Inst.Show();
          Singleton<AnalyticsManager>.Inst .SendFirstRunInteraction ("premium_popup_opened", string.Empty);
     }
}
