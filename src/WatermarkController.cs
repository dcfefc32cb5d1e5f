/*
 * Deactivates its own GameObject at start when the app state reports VIP enabled.
 */
using UnityEngine;

public class WatermarkController : MonoBehaviour {
    // Use this for initialization
    void Start() {
        if (Singleton<AppManager>.Inst.AppState.IsVIPEnabled)
            gameObject.SetActive(false);
    }
}
