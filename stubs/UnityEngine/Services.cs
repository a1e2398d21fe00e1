// Stand-in for Unity's services: Time, Input (fed by the host as a device would), PlayerPrefs kept
// in memory, Application, Debug, WWW (a real HTTP GET) and a plain Android bridge that keeps what
// the scripts put on an intent. What a script ends in is written to Host.Events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.now;
        public static float timeSinceLevelLoad => (float)(Host.now - Host.levelStart);
        /// <summary>At 0, deltaTime, waits, invokes and FixedUpdate stop.</summary>
        public static float timeScale = 1;
    }

    public enum KeyCode { A, F, Space, Escape }

    public sealed class LocationService
    {
        public void Start() => Host.Events.Add("location:start");
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), thisFrame = new HashSet<string>(), lastFrame = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static void BeginFrame() { lastFrame = thisFrame; thisFrame = new HashSet<string>(held); }

        /// <summary>Down and Up are true in the one frame after the change.</summary>
        static bool Down(string k) => thisFrame.Contains(k) && !lastFrame.Contains(k);
        static bool Up(string k) => !thisFrame.Contains(k) && lastFrame.Contains(k);
        public static bool GetKey(KeyCode key) => thisFrame.Contains("key:" + key);
        public static bool GetKeyDown(KeyCode key) => Down("key:" + key);
        public static bool GetKeyUp(KeyCode key) => Up("key:" + key);
        public static bool GetButtonDown(string buttonName) => Down(buttonName);
        public static bool GetButtonUp(string buttonName) => Up(buttonName);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static LocationService location { get; } = new LocationService();
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>0 for a missing key.</summary>
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        /// <summary>At the end of the frame the scene is cleared and the level's builder runs.</summary>
        public static void LoadLevel(string name) => Host.pendingLevel = name;
        public static void OpenURL(string url) => Host.Events.Add("url:" + url);
        public static void Quit() => Host.Events.Add("quit");
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Events.Add("log:" + message);
    }

    /// <summary>A real HTTP GET of its url; `yield return www` waits for it.</summary>
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> fetch;
        public WWW(string url) { fetch = client.GetStringAsync(url); }
        public bool isDone => fetch.IsCompleted;
        public string text => fetch.IsCompletedSuccessfully ? fetch.Result : "";
    }

    /// <summary>Android isn't here: each call is kept on the object, and startActivity is reported.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> calls = new List<string>();
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return (T)(object)this; }
        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity") Host.Events.Add("intent:" + className + " " + args[0]);
        }
        /// <summary>A static field reads as its own name; an object field as a new object of that name.</summary>
        public T GetStatic<T>(string fieldName) =>
            typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(fieldName);
        public T CallStatic<T>(string methodName, params object[] args)
        {
            var result = new AndroidJavaObject(className);
            result.Call(methodName, args);
            return (T)(object)result;
        }
        public override string ToString() => className + "[" + string.Join(" ", calls) + "]";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
