/*
 * Handles a done-menu button: it shows the loading screen and, 0.1 s later, loads the main menu
 * with false as the argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoneMenuGoMainMenuButtonController : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnButtonClick);   
    }

	private void OnButtonClick () 
    {
        Singleton<LoadingScreen>.Inst.Show();

        Invoke("ExecuteAfterYield", 0.1f);
    }

    private void ExecuteAfterYield()
    {
        Singleton<SceneManagerCA>.Inst.LoadMainMenu(false);
    }
}
