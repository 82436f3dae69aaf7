// Stand-in for the Unity engine: time, input, saved preferences, the application and the screen,
// resources, logging, maths and the attributes that the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    /// <summary>
    /// Holds only seven keys, unlike Unity's full set, so a key command with any other name fails
    /// to parse.
    /// </summary>
    public enum KeyCode { W, S, Escape, F1, F2, F3, F4 }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Runner.keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            // Checks the same set as GetKey, unlike Unity, where GetKeyDown is true only in the
            // frame the key is first pressed.
            return Runner.keys.Contains(key);
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory, a line a key.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                return prefs ??= File.Exists(FileName)
                    ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
        }

        static string Get(string key, string defaultValue)
        {
            return Prefs.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.Parse(Get(key, defaultValue.ToString()));
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return float.Parse(Get(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value.ToString();
        }

        public static void SetFloat(string key, float value)
        {
            Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static NetworkReachability? reachability;
        public static bool runInBackground;

        /// <summary>Read from the machine's network interfaces unless a test sets it.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                return reachability ?? (NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            }
            set { reachability = value; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            // Only sets a flag that Program's loop checks, unlike Unity, where the player shuts
            // down.
            Runner.Quit = true;
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Resources
    {
        /// <summary>The TextAsset at Resources/path.* in the output folder, or null.</summary>
        public static Object Load(string path)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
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

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 one = new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>
    /// Does nothing with the type, unlike Unity, which adds the required component when the script
    /// is added.
    /// </summary>
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
