using UnityEngine;

public class DisableSimulateMouseAsTouch : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Global setting: touches stop raising simulated mouse input for every script.
		Input.simulateMouseWithTouches = false;
	}
}
