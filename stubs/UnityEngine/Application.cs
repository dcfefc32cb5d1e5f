// Stand-in for the Unity engine, written for this project: Application, Screen, Time, SystemInfo,
// Debug and WWW.EscapeURL. The platform, language and screen size are settings the host (or a
// test) may change; Engine.Reset puts them back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        static Application()
        {
            Reset();
        }

        internal static void Reset()
        {
            platform = RuntimePlatform.LinuxPlayer;
            systemLanguage = SystemLanguage.English;
            targetFrameRate = -1;
        }

        public static RuntimePlatform platform { get; set; }

        public static SystemLanguage systemLanguage { get; set; }

        public static int targetFrameRate { get; set; }

        public static string version
        {
            // Unity returns the version set for the project, but this stub always gives 1.0.
            get { return "1.0"; }
        }

        public static string identifier
        {
            get { return "com.example.coloringbook"; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        // The folder in PERSISTENT_DATA_PATH (read each time), else one under the user's local
        // application data; made when missing.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), identifier);
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The system would open the address; here it is printed.
        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("OpenURL: " + url);
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        private static int screenWidth;
        private static int screenHeight;

        static Screen()
        {
            Reset();
        }

        internal static void Reset()
        {
            screenWidth = 1080;
            screenHeight = 1920;
            fullScreen = true;
        }

        public static int width
        {
            get { return screenWidth; }
        }

        public static int height
        {
            get { return screenHeight; }
        }

        public static float dpi
        {
            // Unity reports the device's dots per inch, or 0 when it can't tell; this stub always
            // gives 160.
            get { return 160f; }
        }

        public static bool fullScreen { get; set; }

        // The display shows the screen at its size.
        public static Resolution currentResolution
        {
            get { return new Resolution { width = screenWidth, height = screenHeight }; }
        }

        /// <summary>
        /// Unity applies a resolution change only after the current frame ends, but here width,
        /// height and fullScreen change at once.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            screenWidth = width;
            screenHeight = height;
            fullScreen = fullscreen;
        }
    }

    // Simulated: every frame is 1/60 s, so runs repeat.
    public static class Time
    {
        public static float time
        {
            get { return (float)Engine.time; }
        }

        public static float deltaTime
        {
            get { return (float)Engine.FrameTime; }
        }

        public static int frameCount
        {
            get { return Engine.frameCount; }
        }
    }

    public static class SystemInfo
    {
        // Stable for a machine: derived from its name.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, null);
        }

        public static void Log(object message, Object context)
        {
            Write(message, context);
        }

        public static void LogWarning(object message)
        {
            // Unity leaves the message text as it is and records its type in the log; this stub
            // writes the type in front of the text instead.
            Write("Warning: " + message, null);
        }

        public static void LogWarning(object message, Object context)
        {
            Write("Warning: " + message, context);
        }

        public static void LogError(object message)
        {
            Write("Error: " + message, null);
        }

        public static void LogError(object message, Object context)
        {
            Write("Error: " + message, context);
        }

        public static void LogException(Exception exception, Object context)
        {
            // The engine's own reflection frames say nothing to the reader: left out.
            var lines = new List<string>();
            foreach (string line in exception.ToString().Split('\n'))
            {
                if (!line.TrimStart().StartsWith("at System.Reflection."))
                {
                    lines.Add(line.TrimEnd('\r'));
                }
            }
            Write("Exception: " + string.Join(Environment.NewLine, lines), context);
        }

        private static void Write(object message, Object context)
        {
            string text = message == null ? "Null" : message.ToString();
            if (!Object.IsNull(context))
            {
                // Unity uses the context only to point at the object in the editor, not in the
                // message; here the object's name is added to the printed text.
                text += " (" + context.name + ")";
            }
            Console.Out.WriteLine(text);
        }
    }

    public static class WWW
    {
        // Form encoding: a space becomes '+', other reserved characters %XX of their UTF-8 bytes.
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }
}
