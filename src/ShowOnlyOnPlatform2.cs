/*
 * At Start, keeps the object active only on platformToShow or in the Windows editor, and
 * deactivates it everywhere else.
 */
using UnityEngine;

public class ShowOnlyOnPlatform2 : MonoBehaviour {
	[SerializeField]
	private RuntimePlatform platformToShow;

	void Start () {
		if (Application.platform == platformToShow || Application.platform == RuntimePlatform.WindowsEditor) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);		
		}
	}
}
