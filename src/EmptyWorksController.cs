/*
 * Shows or hides the gChild object; other scripts reach it through the Singleton lookup.
 */
using UnityEngine;


public class EmptyWorksController : Singleton<EmptyWorksController>
{
	public GameObject gChild;
	public void Show()
	{
		gChild.SetActive( true );
	}

	public void Hide()
	{
		gChild.SetActive( false );
	}
}
