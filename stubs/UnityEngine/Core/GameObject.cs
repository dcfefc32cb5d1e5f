// Stand-in for the Unity engine, written for this project: GameObject, which holds a transform and
// components, is active or not, and belongs to a scene (or to none, as a prefab).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private Transform ownTransform;
        private bool activeSelfFlag = true;

        // The scene of a root object (Engine.NoScene for a prefab); children follow their root.
        internal int rootScene;

        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, Engine.ActiveSceneHandle)
        {
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, bool rectTransform, int scene)
        {
            this.name = name;
            rootScene = scene;
            ownTransform = rectTransform ? new RectTransform() : new Transform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
            internal set { activeSelfFlag = value; }
        }

        // Active itself, all its parents too, and in a loaded scene (a prefab never is).
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfFlag)
                {
                    return false;
                }
                Transform parent = ownTransform.parent;
                if (parent == null)
                {
                    return rootScene != Engine.NoScene;
                }
                return parent.gameObject.activeInHierarchy;
            }
        }

        internal int SceneHandle
        {
            get { return ownTransform.root.gameObject.rootScene; }
        }

        public void SetActive(bool value)
        {
            // A destroyed object makes SetActive just return here, unlike Unity, which throws
            // MissingReferenceException.
            if (activeSelfFlag == value || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was && !now)
            {
                Engine.Deactivate(this);
            }
            else if (!was && now)
            {
                Engine.Activate(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adds the components named by [RequireComponent] first, as Unity does. Adding a
        // RectTransform replaces the plain Transform.
        public Component AddComponent(Type type)
        {
            if (destroyed)
            {
                throw new MissingReferenceException("The GameObject has been destroyed but you are still trying to access it.");
            }
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(ownTransform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return ownTransform;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type of each [RequireComponent] is added here, unlike Unity,
                // where the attribute can name up to three types and each missing one is added.
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component component = AttachNew(type);
            Engine.ComponentAdded(component);
            return component;
        }

        // Creates and attaches a component without sending it any message.
        internal Component AttachNew(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.Attach(this);
            components.Add(component);
            return component;
        }

        private void ReplaceTransform(Transform replacement)
        {
            Transform old = ownTransform;
            replacement.Attach(this);
            Transform parent = old.parent;
            if (parent != null)
            {
                parent.children[parent.children.IndexOf(old)] = replacement;
                replacement.parentTransform = parent;
            }
            replacement.localPosition = old.localPosition;
            replacement.localScale = old.localScale;
            foreach (Transform child in old.children)
            {
                child.parentTransform = replacement;
                replacement.children.Add(child);
            }
            old.children.Clear();
            components[components.IndexOf(old)] = replacement;
            ownTransform = replacement;
            old.destroyed = true;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        // Also by base class or interface.
        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component) && !component.destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t != null; t = t.parent)
            {
                Component found = t.gameObject.GetComponent(typeof(T));
                if (found != null)
                {
                    return (T)(object)found;
                }
            }
            return default(T);
        }

        // Active objects in the loaded scenes only; a path "a/b" is matched from a root down.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.ObjectsInScenes())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!name.StartsWith("/") || t.parent == null))
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
