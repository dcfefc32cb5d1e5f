/*
 * Returns the object's component of type T and adds one only when none exists, so repeated calls
 * never add duplicates.
 */
using UnityEngine;

namespace PaintCraft.Utils
{
    public static class GameObjectExtensions
    {
        public static T CreateComponentIfNoExists<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }
    }
}
