// Stand-in for the Unity engine's static services that the scripts call: Time, Input, Screen, PlayerPrefs,
// Debug, Application, SystemInfo, and the WWW request with its form (a real HTTP POST).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        internal static double now; // scaled seconds since the start
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Escape }

    // What the host feeds in for one frame.
    public static class Input
    {
        static KeyCode released;
        static bool mouseDown;
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyUp(KeyCode key) => key != KeyCode.None && key == released;
        /// <summary>
        /// Unity throws ArgumentException for a key name it does not know; here such a name gives
        /// false.
        /// </summary>
        public static bool GetKeyUp(string name) => Enum.TryParse(name, true, out KeyCode key) && GetKeyUp(key);
        /// <summary>
        /// Unity also reports buttons 1 and 2; here only button 0 can be down.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        internal static void Set(Touch[] frameTouches, bool press, Vector2 at, KeyCode key)
        {
            touches = frameTouches;
            mouseDown = press;
            if (press) mousePosition = new Vector3(at.x, at.y, 0);
            released = key;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480 here, where Unity reports the real screen size.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    // Kept in the file that PLAYER_PREFS_FILE names (else PlayerPrefs.txt here), one key=value a line; read at
    // first use, written by Save and when the program ends.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds only ints, unlike Unity's PlayerPrefs, which also stores floats and strings.
        /// </summary>
        static Dictionary<string, int> values;
        static string file;

        static PlayerPrefs() => AppDomain.CurrentDomain.ProcessExit += (_, _) => Save();

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                file = Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") ?? "PlayerPrefs.txt";
                return values = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save()
        {
            if (values != null) File.WriteAllLines(file, values.Select(v => $"{v.Key}={v.Value}"));
        }

        internal static void Forget() => values = null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) => Engine.nextScene = name;
        /// <summary>
        /// Only prints the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
        public static void Quit() => Engine.quitting = true;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Read("/etc/machine-id") ?? Environment.MachineName;
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => Read("/sys/class/dmi/id/product_name") ?? RuntimeInformation.OSArchitecture.ToString();
        public static string operatingSystem => RuntimeInformation.OSDescription;
        static string Read(string path) => File.Exists(path) ? File.ReadAllText(path).Trim() : null;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new();
        public void AddField(string fieldName, string value) => fields.Add(new(fieldName, value));
    }

    // Posts the form at once; a coroutine that yields it resumes when the answer or the error is in.
    // HttpClient takes the standard proxy variables (http_proxy).
    public class WWW
    {
        static readonly HttpClient client = new();
        internal readonly Task request;
        public string error { get; private set; }
        public string data { get; private set; }

        public WWW(string url, WWWForm form) => request = Post(url, form);

        async Task Post(string url, WWWForm form)
        {
            try
            {
                var response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                data = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = $"{(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
