// Stand-in for the Unity engine, written for this project: Instantiate, and the rule for which
// fields Unity serializes (used by Instantiate and by the asset reader in Resources).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        private static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // The fields Unity would serialize: public or [SerializeField], not [NonSerialized], not
        // static, readonly or const, of a serializable type; base-class fields included.
        internal static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> fields;
            if (fieldCache.TryGetValue(type, out fields))
            {
                return fields;
            }
            fields = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral)
                    {
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
                    {
                        continue;
                    }
                    if (IsSerializable(f.FieldType))
                    {
                        fields.Add(f);
                    }
                }
            }
            fieldCache[type] = fields;
            return fields;
        }

        internal static Type ElementType(Type type)
        {
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        internal static bool IsSerializable(Type type)
        {
            Type element = ElementType(type);
            if (element != null)
            {
                return ElementType(element) == null && IsSerializable(element);
            }
            if (type.IsPrimitive || type == typeof(string) || type.IsEnum || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.IsPointer)
            {
                return false;
            }
            // Library types (Dictionary, LinkedList, ...) are not serialized by Unity.
            string assembly = type.Assembly.GetName().Name;
            if (type.Assembly == typeof(object).Assembly || assembly.StartsWith("System") || assembly.StartsWith("Microsoft"))
            {
                return false;
            }
            return type.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object NewInstance(Type type)
        {
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            Component component = original as Component;
            if (go != null || component != null)
            {
                var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
                GameObject source = go ?? component.gameObject;
                GameObject clone = CloneObjects(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map, 0);
                    }
                }
                clone.name = source.name + "(Clone)";
                // Under a parent the local values are kept; the clone joins the parent's scene,
                // or else the active scene, and wakes up at once if active.
                if (parent != null)
                {
                    clone.transform.SetParent(parent, false);
                }
                else
                {
                    clone.rootScene = Engine.ActiveSceneHandle;
                    if (clone.activeInHierarchy)
                    {
                        Engine.Activate(clone);
                    }
                }
                return go != null ? clone : map[component];
            }
            ScriptableObject asset = original as ScriptableObject;
            if (asset != null)
            {
                ScriptableObject copy = (ScriptableObject)SerializedFields.NewInstance(asset.GetType());
                CopyFields(asset, copy, new Dictionary<Object, Object>(), 0);
                copy.name = asset.name + "(Clone)";
                ScriptableObject.Created(copy);
                return copy;
            }
            // Unity can also instantiate other assets, such as materials or meshes. This stub
            // copies only game objects, components and ScriptableObjects, and throws for anything
            // else.
            throw new NotSupportedException("Instantiate of " + original.GetType().Name + " is not supported here");
        }

        // Makes the objects and components, outside the scenes, without messages.
        private static GameObject CloneObjects(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, source.transform is RectTransform, Engine.NoScene);
            clone.activeSelf = source.activeSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    map[c] = clone.AttachNew(c.GetType());
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CloneObjects(child.gameObject, map).transform.Link(clone.transform);
            }
            return clone;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields.Fields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, depth));
            }
        }

        // References into the copied hierarchy point at the copies; other objects are shared;
        // serializable plain classes and lists are copied.
        private static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            // A null field of a serializable plain class stays null in the clone here. Unity's
            // serializer has no null for such classes and gives the clone a new empty instance of
            // the class.
            if (value == null)
            {
                return null;
            }
            Object unityObject = value as Object;
            if (unityObject != null || value is Object)
            {
                if (Object.IsNull((Object)value))
                {
                    return null;
                }
                Object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : unityObject;
            }
            if (value is string || type.IsPrimitive || type.IsEnum || (type.IsValueType && type.Namespace == "UnityEngine"))
            {
                return value;
            }
            Type element = SerializedFields.ElementType(type);
            if (element != null)
            {
                IList source = (IList)value;
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, source.Count);
                    for (int i = 0; i < source.Count; i++)
                    {
                        array.SetValue(CopyValue(source[i], element, map, depth), i);
                    }
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in source)
                {
                    list.Add(CopyValue(item, element, map, depth));
                }
                return list;
            }
            // Unity stops at a depth of 10 for classes that hold themselves.
            if (depth >= 10)
            {
                return null;
            }
            object copy = SerializedFields.NewInstance(type);
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }
    }
}
