/*
 * Base for the host tests. The constructor points the app's data path at a fresh temporary folder,
 * resets the engine and the test store, and clears the store controllers that IAPManager and
 * Purchaser hold in statics. Dispose resets the engine again and deletes the folder. xUnit makes a
 * new instance for each test, so this runs around every test, and parallel runs are turned off
 * because the engine and these statics are shared.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh engine, store and data folder, and acts through the start's commands.
/// </summary>
public abstract class HostTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "coloring-tests", Guid.NewGuid().ToString("N"));

    protected HostTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        Environment.SetEnvironmentVariable("DELETE_SAVED_DATA", null);
        Engine.Reset();
        TestStore.Reset();
        // IAPManager and Purchaser keep the store's controller in statics, as a program that runs once may.
        foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
        {
            typeof(IAPManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(Purchaser).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }

    protected static AppStateConfig State
    {
        get { return Singleton<AppManager>.Inst.AppState; }
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }

    protected static void Restart()
    {
        // Prefs are saved before the reset so that values set in the test reach the restarted app.
        PlayerPrefs.Save();
        Engine.Reset();
        Host.Start();
    }

    protected static T Component<T>(string name) where T : Component
    {
        return Host.Find(name).GetComponent<T>();
    }

    protected static bool Visible(string name)
    {
        try
        {
            // A name that is not found counts as not visible, whether Find returns null or throws
            // ArgumentException.
            return Host.Find(name) != null;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }
}
