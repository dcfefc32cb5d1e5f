// Stand-in for the Unity engine, written for this project: ScriptableObject, a data asset; gets
// Awake and OnEnable when made or loaded, as in Unity.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        internal static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)SerializedFields.NewInstance(type);
            Created(instance);
            return instance;
        }

        internal static void Created(ScriptableObject instance)
        {
            foreach (string message in new[] { "Awake", "OnEnable" })
            {
                var method = Messages.Find(instance.GetType(), message, 0);
                if (method != null)
                {
                    Messages.Call(instance, method, null);
                }
            }
        }
    }
}
