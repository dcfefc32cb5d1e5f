// Stand-in for the Unity engine, written for this project: scenes. A scene is built by the builder
// the host registered for its name (Engine.RegisterScene); loading one destroys the objects of the
// active scene except those kept with DontDestroyOnLoad.

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly int handle;

        internal Scene(int handle)
        {
            this.handle = handle;
        }

        public string name
        {
            get { return Engine.SceneName(handle); }
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene(Engine.ActiveSceneHandle);
        }

        // Called inside a frame, the load takes place at the end of that frame (between frames, at
        // once), as Unity loads a scene in the next frame.
        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName, false);
        }

        // The scene is loaded at the start of the next frame.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.RequestLoad(sceneName, true);
        }
    }
}
