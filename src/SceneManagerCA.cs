/*
 * Loads the app's scenes by fixed names: the main menu synchronously or asynchronously, the
 * coloring page always asynchronously, or the active scene again by its name. The returned async
 * operations are dropped, so callers cannot track loading progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagerCA : Singleton<SceneManagerCA>
{

    public string ColoringSceneName
    {
        get
        {
            return coloringSceneName;
        }
    }

    public string MainMenuSceneName
    {
        get
        {
            return mainMenuSceneName;
        }
    }

    public const string splashSceneName = "Splash";
    public const string mainMenuSceneName = "MainMenu";
    public const string coloringSceneName = "ColoringPage";


    public void LoadMainMenu(bool async = false)
    {
        if (async)
        {
            SceneManager.LoadSceneAsync(mainMenuSceneName);
        }
        else
        {
            SceneManager.LoadScene(mainMenuSceneName);
        }
    }

    public void ReloadScene()
    {
        // Reloads the active scene synchronously by name, so the objects in that scene are created
        // anew.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }


    public void LoadColoringPage()
    {
        SceneManager.LoadSceneAsync(coloringSceneName);
    }
}
