/*
 * Holds header UI references; SetTitle changes the title text and then refreshes its
 * UILocalizeText so the localized text follows the new string.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : Singleton<MainMenuController>
{
	public GameObject gBackButton;
	public GameObject gMenuButton;
	public Text txtTitle;

	public void SetTitle( string str )
	{
		txtTitle.text = str;
		txtTitle.GetComponent<UILocalizeText>().UpdateTranslation();
	}
}
