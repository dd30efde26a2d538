// Stand-in for Unity's Application, Screen, Time, Input, Debug and QualitySettings, with the enums,
// structs and attributes the scripts name.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese,
        English,
        French,
        German,
        Japanese,
        Korean,
        ChineseSimplified,
        ChineseTraditional,
    }

    public enum KeyCode
    {
        None,
        Escape,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
    }

    public enum TextureFormat
    {
        RGB24,
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public struct RaycastHit
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }

    public static class Application
    {
        private static string s_DataPath;

        // From the LANG variable (de_DE.UTF-8 is German); English when it names no other language.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                if (lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK"))
                {
                    return SystemLanguage.ChineseTraditional;
                }
                switch (lang.Length >= 2 ? lang.Substring(0, 2) : lang)
                {
                    case "zh": return SystemLanguage.ChineseSimplified;
                    case "de": return SystemLanguage.German;
                    case "fr": return SystemLanguage.French;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                }
                if (path != s_DataPath)
                {
                    Directory.CreateDirectory(path);
                    s_DataPath = path;
                }
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            PlayerLoop.QuitRequested = true;
        }
    }

    /// <summary>
    /// Width and height are fixed at 1280 and 720 in this stub, whatever the window; Unity reports
    /// the current screen or window size.
    /// </summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime
        {
            // A fixed 1/30 of a second every frame in this stub, unlike Unity, which gives the
            // measured duration of the last frame.
            get { return 1f / 30f; }
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        internal static bool s_MouseDown;
        internal static bool s_MouseUp;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// No touches ever in this stub: the count is 0 and touches is empty, where Unity reports
        /// the touches on the device.
        /// </summary>
        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch[] touches
        {
            get { return new Touch[0]; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_KeysDown.Contains(key);
        }

        /// <summary>
        /// Only button 0 is simulated in this stub, so other buttons always give false here and in
        /// GetMouseButtonUp, unlike Unity, which reports them too.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_MouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_MouseUp;
        }

        internal static void EndFrame()
        {
            s_KeysDown.Clear();
            s_MouseDown = false;
            s_MouseUp = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class QualitySettings
    {
        private static int s_Level = 5;

        public static int GetQualityLevel()
        {
            return s_Level;
        }

        public static void SetQualityLevel(int index)
        {
            s_Level = Math.Max(0, Math.Min(5, index));
        }
    }
}
