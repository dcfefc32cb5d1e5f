/*
 * Opens the navigation drawer on click, but ignores clicks until delay seconds after Start; Start
 * overwrites the 0.3 initializer of t with the current time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuSliderButtonController : MonoBehaviour
{
     public MaterialUI.MaterialNavDrawer drawer;

     [SerializeField]
     private float delay;
     float t = 0.3f;

     void Start ()
     {
          GetComponent<Button> ().onClick.AddListener (OnButtonClick);
          t = Time.time;
     }

     private void OnButtonClick()
     {
          if (Time.time > t + delay)
          {
               drawer.Open ();
          }
     }
}
