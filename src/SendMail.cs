/*
 * Opens the device mail client with a mailto link when the attached Button is clicked.
 */
using UnityEngine;

public class SendMail : MonoBehaviour {
	void Start () {
		GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			OnButtonClick();
		});
	}

	void OnButtonClick(){
		EmailUs ();
	}

	public void EmailUs(){
		string email = "support@studio.example";
		string subject = MyEscapeURL(string.Empty);
		string body = string.Empty;
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	string MyEscapeURL (string url)
	{
		// EscapeURL turns spaces into +, which mailto does not read as a space, so they become
		// %20.
		return WWW.EscapeURL(url).Replace("+","%20");
	}
}
