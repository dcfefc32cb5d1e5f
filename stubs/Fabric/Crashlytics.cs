// Stand-in for the crash reporter that AD.cs and ScreenCameraController.cs log caught errors to:
// the message is printed.
using UnityEngine;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void Log(string message)
        {
            Debug.Log("Crash log: " + message);
        }
    }
}
