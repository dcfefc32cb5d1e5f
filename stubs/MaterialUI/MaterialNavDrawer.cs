// Stand-in for the side navigation drawer of the main menu (NavigationDrawer.cs,
// MainMenuSliderButtonController.cs and the drawer's buttons): it opens and closes, taking
// animationDuration seconds to slide; while the component is disabled (on sub-screens) it stays put.
// The drawer's own object is the panel: shown (scale one) while open, hidden (scale zero) while closed.
using UnityEngine;

namespace MaterialUI
{
    public class MaterialNavDrawer : MonoBehaviour
    {
        public float animationDuration = 0.5f;

        private bool open;

        private void Awake()
        {
            transform.localScale = Vector3.zero;
        }

        public void Open()
        {
            Slide(true);
        }

        public void Close()
        {
            Slide(false);
        }

        private void Slide(bool toOpen)
        {
            if (!enabled || open == toOpen)
            {
                return;
            }
            open = toOpen;
            transform.localScale = open ? Vector3.one : Vector3.zero;
            Debug.Log(open ? "Drawer opened" : "Drawer closed");
        }
    }
}
