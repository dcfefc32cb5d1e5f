/*
 * Wipes every PlayerPrefs key in Awake, each time this object loads.
 */
using UnityEngine;

public class PlayerSavedDataDelete : MonoBehaviour {
	void Awake(){
		PlayerPrefs.DeleteAll ();
	}
}
