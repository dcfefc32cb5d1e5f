// Stand-in for the Unity engine, written for this project: the player loop, scenes, messages,
// Invoke and coroutines.
//
// Engine is NOT part of Unity's API. It is the driver that a host program (or a test) uses to play
// the engine's part: register scene builders, run frames, send application messages, list the
// objects, make prefabs, and put everything back to a clean state.
//
//   Engine.RegisterScene(string name, Action build)  the builder makes the scene's GameObjects;
//                                                    Awake/OnEnable are held back until it returns,
//                                                    as when Unity loads a scene file, then sent in
//                                                    the order the objects were made
//   Engine.RunFrame() / RunFrames(int) / RunSeconds(float)
//   Engine.SendToAll(string message, params object[] args)   e.g. "OnApplicationPause", true
//   Engine.AllObjects      root objects of the active scene and of DontDestroyOnLoad
//   Engine.Labels          the GUI.Label texts drawn in the last frame
//   Engine.AddPersistentListener(UnityEventBase, Object target, string method[, argument])
//                          wires a button as the editor does, so Instantiate carries it over
//   Engine.MakePrefab(GameObject)   takes a built object out of the scenes: it gets no messages
//                                   and FindObjectOfType does not see it; Instantiate it
//   Engine.Reset()         destroys everything (prefabs and DontDestroyOnLoad objects too), clears
//                          the caches of Resources and PlayerPrefs, time, input and settings
// Input for the frames to come: Input.SetMouse, Input.SetTouches, Input.SetScroll.
// Settings: Application.platform, Application.systemLanguage, Screen.SetResolution.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int NoScene = 0;
        internal const int DontDestroyScene = -1;
        internal const double FrameTime = 1.0 / 60.0;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<PendingLoad> pendingLoads = new List<PendingLoad>();
        private static List<string> labels = new List<string>();
        private static List<string> labelsDrawing;

        private static int activeScene;
        private static int nextScene;
        private static int holdMessages;
        private static bool inFrame;

        internal static int frameCount;
        internal static double time;

        private class InvokeEntry
        {
            public MonoBehaviour target;
            public MethodInfo method;
            public double due;
        }

        private class PendingLoad
        {
            public string name;
            public AsyncOperation operation;
            public int frame;
        }

        static Engine()
        {
            Reset();
        }

        // ---- the driver ----

        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static IReadOnlyList<GameObject> AllObjects
        {
            get
            {
                var roots = new List<GameObject>();
                foreach (GameObject go in objects)
                {
                    if (go.transform.parent == null && (go.rootScene == activeScene || go.rootScene == DontDestroyScene))
                    {
                        roots.Add(go);
                    }
                }
                return roots;
            }
        }

        public static IReadOnlyList<string> Labels
        {
            get { return labels; }
        }

        public static GameObject MakePrefab(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                Deactivate(go);
            }
            go.transform.Link(null);
            go.rootScene = NoScene;
            return go;
        }

        // Wires an event as the editor does (a persistent call): Instantiate copies it, pointing at
        // the clone when the target is inside the copied objects. The method is found by name when
        // the event fires; argument, when given (bool, int, float, string or Object), is passed to it.
        public static void AddPersistentListener(UnityEventBase unityEvent, Object target, string methodName, object argument = null)
        {
            unityEvent.AddPersistentCall(target, methodName, argument);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-6));
        }

        public static void RunFrame()
        {
            if (inFrame)
            {
                throw new InvalidOperationException("RunFrame called from inside a frame");
            }
            inFrame = true;
            try
            {
                frameCount++;
                // Each frame advances the clock by exactly FrameTime, so frame 3 is at 0.05 s,
                // unlike Unity, where the step follows how long each real frame took.
                time = frameCount * FrameTime;
                FlushDestroy();
                foreach (PendingLoad load in pendingLoads.ToArray())
                {
                    if (load.operation != null && load.frame <= frameCount)
                    {
                        pendingLoads.Remove(load);
                        LoadNow(load.name);
                        load.operation.isDone = true;
                    }
                }
                Input.BeginFrame();

                foreach (Behaviour b in LiveBehaviours())
                {
                    if (!b.started && b.enabledState && !b.destroyed)
                    {
                        b.started = true;
                        MethodInfo start = Messages.Find(b.GetType(), "Start", 0);
                        if (start != null && typeof(IEnumerator).IsAssignableFrom(start.ReturnType) && b is MonoBehaviour)
                        {
                            IEnumerator routine = Messages.Call(b, start, null) as IEnumerator;
                            if (routine != null)
                            {
                                StartCoroutine((MonoBehaviour)b, routine, null);
                            }
                        }
                        else if (start != null)
                        {
                            Messages.Call(b, start, null);
                        }
                    }
                }
                SendToStarted("Update");
                ResumeCoroutines(false);
                RunInvokes();
                SendToStarted("LateUpdate");
                // FixedUpdate is sent exactly once per frame, after LateUpdate, unlike Unity,
                // which runs it on its own fixed timestep before Update, zero or more times in a
                // frame.
                SendToStarted("FixedUpdate");
                FlushDestroy();

                labelsDrawing = new List<string>();
                // OnGUI is sent once per frame here, unlike Unity, which calls it once per GUI
                // event, so at least once for layout and once for repaint.
                SendToStarted("OnGUI");
                labels = labelsDrawing;
                labelsDrawing = null;

                ResumeCoroutines(true);
                FlushDestroy();
                foreach (PendingLoad load in pendingLoads.ToArray())
                {
                    if (load.operation == null)
                    {
                        pendingLoads.Remove(load);
                        LoadNow(load.name);
                    }
                }
                Input.EndFrame();
            }
            finally
            {
                inFrame = false;
            }
        }

        public static void SendToAll(string message, params object[] args)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c.awoken && !c.destroyed)
                    {
                        Messages.Send(c, message, args);
                    }
                }
            }
            // Unity writes the preferences when the application quits.
            if (message == "OnApplicationQuit")
            {
                PlayerPrefs.Save();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            foreach (Coroutine co in coroutines)
            {
                co.done = true;
            }
            coroutines.Clear();
            pendingLoads.Clear();
            labels = new List<string>();
            labelsDrawing = null;
            sceneNames.Clear();
            sceneNames[DontDestroyScene] = "DontDestroyOnLoad";
            nextScene = 1;
            activeScene = nextScene++;
            sceneNames[activeScene] = string.Empty;
            holdMessages = 0;
            inFrame = false;
            frameCount = 0;
            time = 0;
            Input.Reset();
            Application.Reset();
            Screen.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            EventSystems.EventSystem.Reset();
        }

        // ---- objects ----

        internal static int ActiveSceneHandle
        {
            get { return activeScene; }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> ObjectsInScenes()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.SceneHandle != NoScene)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<GameObject> RootsOf(int scene)
        {
            foreach (GameObject go in objects)
            {
                if (go.transform.parent == null && go.rootScene == scene)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool activeOnly)
        {
            foreach (GameObject go in ObjectsInScenes())
            {
                if (activeOnly && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static string SceneName(int handle)
        {
            string name;
            return sceneNames.TryGetValue(handle, out name) ? name : null;
        }

        // ---- activation and messages ----

        internal static void ComponentAdded(Component c)
        {
            if (holdMessages == 0 && c.gameObject.activeInHierarchy)
            {
                Wake(c);
            }
        }

        // Awake once, then OnEnable if enabled.
        private static void Wake(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Messages.Send(c, "Awake");
            }
            Behaviour b = c as Behaviour;
            if (b != null && !b.destroyed && b.enabled && !b.enabledState && b.gameObject.activeInHierarchy)
            {
                b.enabledState = true;
                Messages.Send(b, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (holdMessages > 0)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (go.activeInHierarchy && child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        // OnDisable, and the coroutines of the object stop (as in Unity; Invoke goes on).
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.enabledState)
                {
                    b.enabledState = false;
                    Messages.Send(b, "OnDisable");
                }
                if (c is MonoBehaviour)
                {
                    StopCoroutines((MonoBehaviour)c, null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (holdMessages > 0 || !b.awoken || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (b.enabled && !b.enabledState)
            {
                b.enabledState = true;
                Messages.Send(b, "OnEnable");
            }
            else if (!b.enabled && b.enabledState)
            {
                b.enabledState = false;
                Messages.Send(b, "OnDisable");
            }
        }

        private static List<Behaviour> LiveBehaviours()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.enabledState)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        private static void SendToStarted(string message)
        {
            foreach (Behaviour b in LiveBehaviours())
            {
                if (b.started && b.enabledState && !b.destroyed)
                {
                    Messages.Send(b, message);
                }
            }
        }

        internal static void AddLabel(string text)
        {
            if (labelsDrawing != null)
            {
                labelsDrawing.Add(text);
            }
        }

        // ---- destroying ----

        internal static void QueueDestroy(Object obj)
        {
            if (!pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        private static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj, true);
            }
        }

        internal static void DestroyNow(Object obj, bool messages)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject each in all)
                {
                    foreach (Component c in each.components.ToArray())
                    {
                        if (c.awoken && !c.destroyed)
                        {
                            Messages.Send(c, "OnDestroy");
                        }
                    }
                }
                go.transform.Link(null);
                foreach (GameObject each in all)
                {
                    Forget(each);
                }
            }
            else if (component != null)
            {
                Behaviour b = component as Behaviour;
                if (b != null && b.enabledState)
                {
                    b.enabledState = false;
                    Messages.Send(b, "OnDisable");
                }
                if (component.awoken)
                {
                    Messages.Send(component, "OnDestroy");
                }
                component.gameObject.components.Remove(component);
                ForgetComponent(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, all);
            }
        }

        private static void Forget(GameObject go)
        {
            foreach (Component c in go.components)
            {
                ForgetComponent(c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void ForgetComponent(Component c)
        {
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb, null);
                CancelInvokes(mb);
            }
        }

        // ---- scenes ----

        internal static AsyncOperation RequestLoad(string name, bool async)
        {
            if (!builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            if (async)
            {
                var operation = new AsyncOperation();
                // An async load here always completes at the start of the next frame, which sets
                // isDone, unlike Unity, whose AsyncOperation also has progress, priority,
                // allowSceneActivation and a completed event.
                pendingLoads.Add(new PendingLoad { name = name, operation = operation, frame = frameCount + 1 });
                return operation;
            }
            // Inside a frame the load takes place at its end; between frames at once.
            if (inFrame)
            {
                pendingLoads.Add(new PendingLoad { name = name });
            }
            else
            {
                LoadNow(name);
            }
            return null;
        }

        private static void LoadNow(string name)
        {
            foreach (GameObject go in new List<GameObject>(RootsOf(activeScene)))
            {
                DestroyNow(go, true);
            }
            activeScene = nextScene++;
            sceneNames[activeScene] = name;
            holdMessages++;
            try
            {
                builders[name]();
            }
            catch (Exception e)
            {
                Debug.LogError("Building scene '" + name + "' failed: " + e);
            }
            finally
            {
                holdMessages--;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && go.activeInHierarchy)
                {
                    Activate(go);
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string methodName, float delay)
        {
            MethodInfo method = Messages.Find(target.GetType(), methodName, 0);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { target = target, method = method, due = time + delay });
        }

        internal static void CancelInvokes(MonoBehaviour target)
        {
            invokes.RemoveAll(e => ReferenceEquals(e.target, target));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (entry.due > time + 1e-6 || !invokes.Contains(entry))
                {
                    continue;
                }
                invokes.Remove(entry);
                if (!entry.target.destroyed)
                {
                    Messages.Call(entry.target, entry.method, null);
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!", owner);
                return null;
            }
            var co = new Coroutine(owner, routine, name);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, owner) && (name == null || co.methodName == name))
                {
                    co.done = true;
                }
            }
        }

        // Runs the coroutine up to its next yield and notes what it waits for.
        private static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.owner);
                    co.done = true;
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator)
                {
                    co.stack.Push((IEnumerator)yielded);
                    continue;
                }
                co.resumeFrame = frameCount + 1;
                co.resumeTime = 0;
                co.endOfFrame = false;
                co.waitFor = yielded as Coroutine;
                co.waitOperation = yielded as AsyncOperation;
                if (yielded is WaitForSeconds)
                {
                    co.resumeTime = time + ((WaitForSeconds)yielded).seconds;
                }
                else if (yielded is WaitForEndOfFrame)
                {
                    co.endOfFrame = true;
                    co.resumeFrame = inFrame ? frameCount : frameCount + 1;
                }
                return;
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.endOfFrame != endOfFrame || frameCount < co.resumeFrame)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (time + 1e-6 < co.resumeTime || (co.waitFor != null && !co.waitFor.done)
                    || (co.waitOperation != null && !co.waitOperation.isDone))
                {
                    continue;
                }
                Step(co);
            }
            coroutines.RemoveAll(co => co.done);
        }
    }
}
