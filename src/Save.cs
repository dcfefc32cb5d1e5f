/*
 * Saves and loads objects as binary files under Application.persistentDataPath with
 * BinaryFormatter, and defines PalettesSave, a saved list of palette names plus an unlocked image
 * name. LoadData installs SaveBinder, which accepts only primitives, strings, types from this
 * assembly, and arrays or List<> of those. Any other type in the file throws during
 * deserialization, and the catch turns that into default(T), just as for a missing or corrupted
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class Save
{
    public static string palettesSaveName = "palettes.save";

    public static void SaveData<T>(T save, string saveName) where T : new()
    {
        BinaryFormatter bf = new BinaryFormatter();

        // File.Create replaces any existing file of the same name, so each save overwrites the
        // previous one.
        FileStream file = File.Create(Application.persistentDataPath + "/" + saveName);

        bf.Serialize(file, save);

        file.Close();

        Debug.Log(saveName + " Saved!");
    }


    public static T LoadData<T>(string saveName)
    {
        if (File.Exists(Application.persistentDataPath + "/" + saveName))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/" + saveName, FileMode.Open);

            try
            {
                T save = (T)bf.Deserialize(file);

                file.Close();

                Debug.Log(saveName + " Loaded!");

                return save;
            }
            catch
            {
                // If the file is corrupted, it'll fail to deserialize

                file.Close();

                Debug.Log(saveName + " Loading Error!");

                // A null result for a reference type therefore covers a missing, corrupt or
                // rejected file alike.
                return default(T);
            }
        }
        else
        {
            Debug.Log(saveName + " can't be loaded. File doesn't exist!");
            return default(T);
        }
    }

    sealed class SaveBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The type is resolved from its assembly-qualified name, and a name that cannot be
            // resolved gives null and is rejected like a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName);

            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed: " + typeName);
            }

            return type;
        }

        static bool IsAllowed(Type type)
        {
            // Checked recursively: PaletteSave[] passes through its element type and
            // List<PaletteSave> through its argument, while Dictionary<string, int> fails because
            // List<> is the only generic definition accepted.
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }

            if (type.IsGenericType)
            {
                if (type.GetGenericTypeDefinition() != typeof(List<>))
                {
                    return false;
                }

                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                    {
                        return false;
                    }
                }

                return true;
            }

            return type.IsPrimitive || type == typeof(string) || type.Assembly == typeof(Save).Assembly;
        }
    }
}


[System.Serializable]
public class PalettesSave
{
    string unlockedForImage = string.Empty;

    public string UnlockedForImage
    {
        get
        {
            return unlockedForImage;
        }
        set
        {
            unlockedForImage = value;
        }
    }

    [System.Serializable]
    public class PaletteSave
    {
        string paletteName;
        public PaletteSave(string name)
        {
            paletteName = name;
        }

        public string PaletteName { get { return paletteName; } }
    }

    List<PaletteSave> paletteList = new List<PaletteSave>();

    public List<PaletteSave> PaletteList { get { return paletteList; } }

}
