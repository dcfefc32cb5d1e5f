/*
 * Drives the app from text commands. Start registers a build method for each of the three scenes,
 * loads the splash scene, runs one frame, asks for the main menu and lets the engine run a second.
 * Execute turns each line into a direct button click, a toggle flip, mouse input fed through Input
 * over several frames, or a text dump of the visible UI, and after most commands runs another
 * second so delayed effects have time to happen. Objects are found by name or by the tail of their
 * path, searching only active objects whose x scale is not zero; Show uses the same visibility
 * test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: registers the scenes, loads the splash scene and then the main menu, and
/// turns typed commands into clicks, taps and frames.
/// </summary>
public static class Host
{
    /// <summary>
    /// Time the engine runs after start-up and after each input command, long enough for delays
    /// such as the 0.3 s drawer slide before the next command.
    /// </summary>
    private const float SettleSeconds = 1f;

    public static void Start()
    {
        Engine.RegisterScene(SceneManagerCA.splashSceneName, SplashScene.Build);
        Engine.RegisterScene(SceneManagerCA.mainMenuSceneName, MainMenuScene.Build);
        Engine.RegisterScene(SceneManagerCA.coloringSceneName, ColoringPageScene.Build);
        SceneManager.LoadScene(SceneManagerCA.splashSceneName);
        // One frame lets the splash scene run before the main menu is requested.
        Engine.RunFrame();
        Singleton<SceneManagerCA>.Inst.LoadMainMenu();
        Engine.RunSeconds(SettleSeconds);
    }

    /// <summary>
    /// Runs one command; false once the program should end.
    /// </summary>
    public static bool Execute(string line)
    {
        // Runs of spaces are dropped, so "tap  10   20" gives three words; tabs are not
        // separators.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            // A blank line does nothing and runs no frames.
            return true;
        }
        try
        {
            switch (words[0])
            {
                case "click":
                    Click(Arg(words, line));
                    break;
                case "toggle":
                    Toggle(Arg(words, line));
                    break;
                case "tap":
                    // tap is a hold of zero seconds: down one frame, up the next.
                    Press(Number(words, 1), Number(words, 2), 0);
                    break;
                case "hold":
                    Press(Number(words, 1), Number(words, 2), Number(words, 3));
                    break;
                case "drag":
                    Drag(new Vector2(Number(words, 1), Number(words, 2)), new Vector2(Number(words, 3), Number(words, 4)));
                    break;
                case "scroll":
                    // The pointer goes to the screen centre without being pressed, so the wheel
                    // acts on what lies there, such as the page in the coloring scene.
                    Input.SetMouse(new Vector2(Screen.width / 2f, Screen.height / 2f), false);
                    Input.SetScroll(Number(words, 1));
                    Engine.RunFrame();
                    break;
                case "wait":
                    Engine.RunSeconds(Number(words, 1));
                    break;
                case "show":
                    Console.Write(Show());
                    // show and unknown commands return before the settle at the end, so they run
                    // no frames.
                    return true;
                case "quit":
                    Engine.SendToAll("OnApplicationQuit");
                    // quit broadcasts OnApplicationQuit and skips the settle; false tells the
                    // caller to stop.
                    return false;
                default:
                    Console.WriteLine("Unknown command: " + words[0] + " (click, toggle, tap, hold, drag, scroll, wait, show, quit)");
                    return true;
            }
        }
        catch (ArgumentException e)
        {
            // Missing arguments, bad numbers and names that match nothing print a message and keep
            // the program going; no frames run after them.
            Console.WriteLine(e.Message);
            return true;
        }
        Engine.RunSeconds(SettleSeconds);
        return true;
    }

    private static string Arg(string[] words, string line)
    {
        if (words.Length < 2)
        {
            throw new ArgumentException(words[0] + " needs a name");
        }
        // Everything after the command word is the name, spaces included: "click  My Works " gives
        // "My Works". Trimming the line first keeps words[0] at its start.
        return line.Trim().Substring(words[0].Length).Trim();
    }

    private static float Number(string[] words, int index)
    {
        float value;
        // Invariant culture makes "1.5" parse the same in any locale; a missing or bad word names
        // its place, so "hold 10" fails at place 2.
        if (words.Length <= index || !float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            throw new ArgumentException(words[0] + " needs a number at place " + index);
        }
        return value;
    }

    private static void Click(string name)
    {
        Button button = Find(name).GetComponent<Button>();
        if (button == null || !button.IsInteractable())
        {
            throw new ArgumentException(name + " is no button that can be clicked");
        }
        // onClick is invoked directly, not through a pointer event, so only its listeners run;
        // hidden or non-interactable buttons are refused first.
        button.onClick.Invoke();
    }

    private static void Toggle(string name)
    {
        UnityEngine.UI.Toggle toggle = Find(name).GetComponent<UnityEngine.UI.Toggle>();
        if (toggle == null)
        {
            throw new ArgumentException(name + " is no toggle");
        }
        // Setting isOn flips the toggle and raises its value-changed event, as a tap would.
        toggle.isOn = !toggle.isOn;
    }

    /// <summary>
    /// The mouse goes down at the point, stays down for the time given, then comes up.
    /// </summary>
    private static void Press(float x, float y, float seconds)
    {
        Vector2 point = new Vector2(x, y);
        Input.SetMouse(point, true);
        // The down and the up each get their own frame so they are seen as separate events.
        Engine.RunFrame();
        if (seconds > 0)
        {
            Engine.RunSeconds(seconds);
        }
        Input.SetMouse(point, false);
        Engine.RunFrame();
    }

    private static void Drag(Vector2 from, Vector2 to)
    {
        // Twenty frames of movement: from (0,0) to (100,0) the pointer passes 5, 10, … 100, so it
        // is already at the end point when the button comes up.
        const int steps = 20;
        Input.SetMouse(from, true);
        Engine.RunFrame();
        for (int i = 1; i <= steps; i++)
        {
            Input.SetMouse(Vector2.Lerp(from, to, (float)i / steps), true);
            Engine.RunFrame();
        }
        Input.SetMouse(to, false);
        Engine.RunFrame();
    }

    /// <summary>
    /// The visible object with this name, or this path of names ending in it ("Basic/Select").
    /// </summary>
    public static GameObject Find(string name)
    {
        GameObject found = null;
        foreach (GameObject root in Engine.AllObjects)
        {
            // Once a match is found, ?? skips searching later roots, so the first root in
            // AllObjects order wins.
            found = found ?? Find(root.transform, name);
        }
        if (found == null)
        {
            throw new ArgumentException("Nothing visible is named " + name);
        }
        return found;
    }

    private static GameObject Find(Transform transform, string name)
    {
        // A hidden object hides its whole subtree: its children are never searched.
        if (!Visible(transform))
        {
            return null;
        }
        // Paths start with "/", so "Select" matches any object of that name, "Basic/Select" only
        // one whose parent is Basic, and "elect" matches neither.
        if (Path(transform).EndsWith("/" + name, StringComparison.Ordinal))
        {
            return transform.gameObject;
        }
        // Children are searched in order, depth first, and the first match is returned.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject found = Find(transform.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static string Path(Transform transform)
    {
        // A root's path is "/Root", its child's "/Root/Child".
        return transform == null ? string.Empty : Path(transform.parent) + "/" + transform.name;
    }

    private static bool Visible(Transform transform)
    {
        // Only x scale is tested: lists created at zero scale, such as the main menu's category
        // and page lists, count as hidden until something scales them.
        return transform.gameObject.activeInHierarchy && transform.localScale.x != 0;
    }

    /// <summary>
    /// The active screen: the scene, the screen and pop-up states, each visible object that shows
    /// something, and the labels drawn last frame.
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        AppStateConfig state = Singleton<AppManager>.Inst.AppState;
        // Category and premium are added only when set.
        text.AppendLine("Scene " + SceneManager.GetActiveScene().name + ", screen " + state.CurrentScreen + ", pop-up " + state.CurrentPopUp
            + (state.CurrentCategory != null ? ", category " + state.CurrentCategory.Name : string.Empty)
            + (state.IsVIPEnabled ? ", premium" : string.Empty));
        // Only the coloring scene builds this camera, so the page line appears there alone.
        PaintCraft.Controllers.ScreenCameraController screenCamera = UnityEngine.Object.FindObjectOfType<PaintCraft.Controllers.ScreenCameraController>();
        if (screenCamera != null)
        {
            Vector3 position = screenCamera.transform.position;
            // "0.#" keeps at most one decimal: 12.34 prints as 12.3 and 5 as 5.
            text.AppendLine("Page " + state.CurrentPage.Name + ": view at (" + position.x.ToString("0.#", CultureInfo.InvariantCulture) + ", " + position.y.ToString("0.#", CultureInfo.InvariantCulture)
                + "), size " + screenCamera.Camera.orthographicSize.ToString("0.#", CultureInfo.InvariantCulture) + ", brush colour " + (Color32)screenCamera.LineConfig.Color.Color
                + (screenCamera.pageIsColored ? ", colored" : string.Empty) + (screenCamera.pageIsSaved ? ", saved" : ", not saved"));
        }
        foreach (GameObject root in Engine.AllObjects)
        {
            Show(root.transform, 0, text);
        }
        foreach (string label in Engine.Labels)
        {
            text.AppendLine("label \"" + label + "\"");
        }
        return text.ToString();
    }

    private static void Show(Transform transform, int depth, StringBuilder text)
    {
        if (!Visible(transform))
        {
            return;
        }
        List<string> parts = new List<string>();
        Text label = transform.GetComponent<Text>();
        if (label != null && label.text.Length > 0)
        {
            parts.Add("\"" + label.text + "\"");
        }
        Image image = transform.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null)
        {
            // The size is that of the whole texture, not of the sprite's part of it.
            parts.Add("picture " + image.sprite.texture.width + "x" + image.sprite.texture.height);
        }
        RawImage rawImage = transform.GetComponent<RawImage>();
        if (rawImage != null && rawImage.texture != null)
        {
            parts.Add("picture " + rawImage.texture.width + "x" + rawImage.texture.height);
        }
        if (transform.GetComponent<Button>() != null)
        {
            parts.Add("button");
        }
        UnityEngine.UI.Toggle toggle = transform.GetComponent<UnityEngine.UI.Toggle>();
        if (toggle != null)
        {
            parts.Add(toggle.isOn ? "toggle on" : "toggle off");
        }
        // Objects that show nothing get no line, but depth still counts them, so indentation
        // follows the real hierarchy depth.
        if (parts.Count > 0)
        {
            text.AppendLine(new string(' ', depth * 2) + transform.name + ": " + string.Join(", ", parts));
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), depth + 1, text);
        }
    }
}
