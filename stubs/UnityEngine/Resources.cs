// Stand-in for the Unity engine, written for this project: Resources.Load reads the assets from the
// Resources folder beside the binaries (JSON for ScriptableObjects, PNG/JPG for textures, text
// files for TextAsset), and JsonUtility reads JSON into plain serializable classes.
//
// A JSON asset holds the serialized fields by name (private [SerializeField] ones and those of
// base classes too); a field that refers to another asset holds that asset's resource path; the
// member "m_Script" names the asset's class (full name) when it is not the type asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        // The same path (and kind) gives the same instance, as in Unity.
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>
        /// Unity's Resources has no such member. Clearing the cache makes later loads build new
        /// instances instead of returning the earlier ones.
        /// </summary>
        internal static void Reset()
        {
            cache.Clear();
        }

        private static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            path = path.Replace('\\', '/');
            string kind = type == typeof(TextAsset) ? "text" : type == typeof(Sprite) ? "sprite"
                : typeof(Texture).IsAssignableFrom(type) ? "texture" : "asset";
            string key = kind + ":" + path;
            Object cached;
            if (cache.TryGetValue(key, out cached) && cached != null)
            {
                return type.IsInstanceOfType(cached) ? cached : null;
            }
            Object loaded = null;
            switch (kind)
            {
                case "text":
                    loaded = LoadText(path);
                    break;
                case "sprite":
                    Texture2D texture = (Texture2D)Load(path, typeof(Texture2D));
                    if (texture != null)
                    {
                        // The sprite always covers the whole texture, with a centred pivot and 100
                        // pixels per unit. Unity takes the sprite's rectangle, pivot and pixels
                        // per unit from the texture's import settings instead.
                        loaded = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
                        loaded.name = texture.name;
                    }
                    break;
                case "texture":
                    loaded = LoadTexture(path);
                    break;
                default:
                    string json = Path.Combine(Folder, path + ".json");
                    if (File.Exists(json))
                    {
                        return LoadAsset(path, json, type, key);
                    }
                    // When the type asked for is Object, only a texture is tried after the JSON
                    // asset, so a text file at that path gives null here. Unity's Resources.Load
                    // with type Object returns whatever asset is at the path.
                    if (type == typeof(Object))
                    {
                        return Load(path, typeof(Texture2D));
                    }
                    break;
            }
            if (loaded != null)
            {
                cache[key] = loaded;
            }
            return loaded != null && type.IsInstanceOfType(loaded) ? loaded : null;
        }

        /// <summary>
        /// Nothing is unloaded and the cache keeps every asset. Unity starts an operation that
        /// unloads the assets nothing refers to any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }

        private static TextAsset LoadText(string path)
        {
            foreach (string extension in new[] { ".txt", ".json", ".csv", ".xml", ".bytes" })
            {
                string file = Path.Combine(Folder, path + extension);
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }

        private static Texture2D LoadTexture(string path)
        {
            foreach (string extension in new[] { ".png", ".jpg", ".jpeg" })
            {
                string file = Path.Combine(Folder, path + extension);
                if (File.Exists(file))
                {
                    var texture = new Texture2D(2, 2);
                    if (!texture.LoadImage(File.ReadAllBytes(file)))
                    {
                        Debug.LogError("Resources: cannot decode " + file);
                        return null;
                    }
                    texture.name = Path.GetFileName(path);
                    return texture;
                }
            }
            return null;
        }

        private static Object LoadAsset(string path, string file, Type type, string key)
        {
            using (JsonDocument document = JsonReader.Parse(File.ReadAllText(file)))
            {
                JsonElement root = document.RootElement;
                if (root.ValueKind != JsonValueKind.Object)
                {
                    Debug.LogError("Resources: " + file + " does not hold a JSON object");
                    return null;
                }
                Type actual = type;
                JsonElement script;
                if (root.TryGetProperty("m_Script", out script) && script.ValueKind == JsonValueKind.String)
                {
                    actual = FindType(script.GetString());
                    if (actual == null)
                    {
                        Debug.LogError("Resources: the class '" + script.GetString() + "' of " + path + " is not found");
                        return null;
                    }
                }
                if (!typeof(ScriptableObject).IsAssignableFrom(actual) || actual.IsAbstract)
                {
                    Debug.LogError("Resources: " + path + " needs an \"m_Script\" naming a ScriptableObject class (asked for " + type.Name + ")");
                    return null;
                }
                if (!type.IsAssignableFrom(actual))
                {
                    return null;
                }
                var asset = (ScriptableObject)SerializedFields.NewInstance(actual);
                asset.name = Path.GetFileName(path);
                // Cached before its fields are read, so assets that refer to each other work.
                cache[key] = asset;
                JsonReader.Fill(asset, root, true);
                ScriptableObject.Created(asset);
                return asset;
            }
        }

        private static Type FindType(string fullName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type found = assembly.GetType(fullName);
                if (found != null)
                {
                    return found;
                }
            }
            return Type.GetType(fullName);
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] content;

        internal TextAsset(byte[] content)
        {
            this.content = content;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(content); }
        }
    }

    public static class JsonUtility
    {
        // Public and [SerializeField] fields of a plain serializable class or struct; a bad JSON
        // text throws an ArgumentException, as in Unity.
        public static T FromJson<T>(string json)
        {
            if (typeof(Object).IsAssignableFrom(typeof(T)))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + typeof(T).Name + ".'");
            }
            if (string.IsNullOrEmpty(json))
            {
                if (typeof(T).IsValueType)
                {
                    throw new ArgumentException("JSON parse error: The document is empty.");
                }
                return default(T);
            }
            JsonDocument document;
            try
            {
                document = JsonReader.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            using (document)
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new ArgumentException("JSON must represent an object type.");
                }
                object result = SerializedFields.NewInstance(typeof(T));
                JsonReader.Fill(result, document.RootElement, false);
                return (T)result;
            }
        }
    }

    internal static class JsonReader
    {
        internal static JsonDocument Parse(string json)
        {
            return JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
        }

        // Sets the serialized fields found in the JSON object (by name, or by a former name).
        internal static void Fill(object target, JsonElement json, bool assets)
        {
            foreach (FieldInfo field in SerializedFields.Fields(target.GetType()))
            {
                JsonElement value;
                bool found = json.TryGetProperty(field.Name, out value);
                if (!found)
                {
                    foreach (FormerlySerializedAsAttribute former in field.GetCustomAttributes<FormerlySerializedAsAttribute>())
                    {
                        if (json.TryGetProperty(former.oldName, out value))
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (found)
                {
                    field.SetValue(target, Read(value, field.FieldType, assets));
                }
            }
        }

        private static object Read(JsonElement json, Type type, bool assets)
        {
            if (json.ValueKind == JsonValueKind.Null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string))
            {
                return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
            }
            if (type == typeof(bool))
            {
                return json.ValueKind == JsonValueKind.Number ? json.GetDouble() != 0 : json.GetBoolean();
            }
            if (type.IsEnum)
            {
                if (json.ValueKind == JsonValueKind.String)
                {
                    return Enum.Parse(type, json.GetString(), true);
                }
                return Enum.ToObject(type, json.GetInt64());
            }
            if (type.IsPrimitive)
            {
                if (type == typeof(float) || type == typeof(double))
                {
                    return Convert.ChangeType(json.GetDouble(), type);
                }
                long whole;
                return Convert.ChangeType(json.TryGetInt64(out whole) ? whole : (long)json.GetDouble(), type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                // An asset is named by its resource path; JsonUtility does not read objects.
                if (!assets || json.ValueKind != JsonValueKind.String)
                {
                    return null;
                }
                Object loaded = Resources.Load(json.GetString(), type);
                if (loaded == null)
                {
                    Debug.LogError("Resources: no " + type.Name + " at '" + json.GetString() + "'");
                }
                return loaded;
            }
            Type element = SerializedFields.ElementType(type);
            if (element != null)
            {
                var items = new List<object>();
                if (json.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in json.EnumerateArray())
                    {
                        items.Add(Read(item, element, assets));
                    }
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        array.SetValue(items[i], i);
                    }
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            // A colour without "a" is opaque.
            object instance = type == typeof(Color) ? new Color(0, 0, 0, 1) : SerializedFields.NewInstance(type);
            if (json.ValueKind == JsonValueKind.Object)
            {
                Fill(instance, json, assets);
            }
            return instance;
        }
    }
}
