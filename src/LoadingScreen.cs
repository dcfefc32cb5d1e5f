using UnityEngine;

/// <summary>
/// Overlay shown while something slow runs. The overlay is a separate object, so this component
/// stays active and the singleton can still be found while the overlay is hidden.
/// </summary>
public class LoadingScreen : Singleton<LoadingScreen> {
    [SerializeField]
    private GameObject overlay;

    public void Show() {
        overlay.SetActive(true);
    }

    public void Hide() {
        overlay.SetActive(false);
    }
}
