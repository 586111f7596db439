// Stand-in for Unity's Application, Debug, PlayerPrefs, Resources, Screen and Ping, the enums the
// code names and the inspector attributes (which carry no behaviour here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum HideFlags { None = 0, HideInHierarchy = 1 }
    public enum KeyCode { None, Escape, Space, Q, S, D, F, H }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// Setting this has no effect in this stub, where each frame is a fixed simulated step; in
        /// Unity it caps the frame rate.
        /// </summary>
        public static int targetFrameRate = -1;
        public static bool isPlaying { get { return true; } }

        // The data folder comes from the GARLAVIO_DATA setting, or a folder in the user's local data.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GARLAVIO_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "garlavio");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static NetworkReachability internetReachability
        {
            // Any available network interface reads as a local network here, so carrier data is
            // never reported, unlike Unity on a phone using mobile data.
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        // Ends the host's run; prefs are written as Unity writes them on quit.
        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineHost.QuitRequested = true;
        }

        internal static void Log(string message, string stack, LogType type)
        {
            Console.WriteLine((type == LogType.Log ? "  log: " : "  " + type.ToString().ToLowerInvariant() + ": ") + message);
            logMessageReceived?.Invoke(message, stack, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message + "", Environment.StackTrace, LogType.Log); }
        /// <summary>
        /// The context object is ignored here; in the Unity editor it lets the logged message
        /// select that object.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Application.Log(message + "", Environment.StackTrace, LogType.Warning); }
        public static void LogError(object message) { Application.Log(message + "", Environment.StackTrace, LogType.Error); }
        public static void LogException(Exception exception)
        {
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }
        /// <summary>
        /// Draws nothing in this stub; Unity draws the ray in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // Kept in PlayerPrefs.json under persistentDataPath, written on Save and on quit.
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue, JsonValueKind kind)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == kind ? e.Deserialize<T>() : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue, JsonValueKind.Number); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue, JsonValueKind.String); }
        public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void SetFloat(string key, float value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }

    // Loads a ScriptableObject from Resources/<name>.json beside the program; a Sprite is a name and
    // loads as a blank placeholder.
    public static class Resources
    {
        public static T Load<T>(string name) where T : Object
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json");
            // Only ScriptableObject assets load here; any other type, such as a Sprite or a
            // prefab, gives null, where Unity would load it from Resources.
            if (!File.Exists(path) || !typeof(ScriptableObject).IsAssignableFrom(typeof(T))) return null;
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path))) Fill(asset, doc.RootElement);
            return asset;
        }

        static void Fill(object target, JsonElement json)
        {
            foreach (JsonProperty p in json.EnumerateObject())
            {
                FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) f.SetValue(target, Read(f.FieldType, p.Value));
            }
        }

        static object Read(Type type, JsonElement json)
        {
            if (type == typeof(Sprite)) return json.ValueKind == JsonValueKind.String ? Sprite.Placeholder(json.GetString()) : null;
            if (type.IsArray)
            {
                var items = json.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Read(type.GetElementType(), items[i]), i);
                return array;
            }
            if (type.IsClass && type != typeof(string))
            {
                object o = Activator.CreateInstance(type, true);
                Fill(o, json);
                return o;
            }
            return json.Deserialize(type);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values in this stub, which any code may overwrite; in Unity these report the
        /// device's screen and cannot be set.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 420f;
    }

    // Pings this machine only: the host comes from the GARLAVIO_PING_HOST setting (default
    // 127.0.0.1), never from the address the code names.
    public sealed class Ping
    {
        volatile bool done;
        public bool isDone { get { return done; } }

        public Ping(string address)
        {
            string host = Environment.GetEnvironmentVariable("GARLAVIO_PING_HOST");
            new System.Net.NetworkInformation.Ping().SendPingAsync(string.IsNullOrEmpty(host) ? "127.0.0.1" : host, 1000).ContinueWith(t =>
                done = t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion && t.Result.Status == IPStatus.Success);
        }
    }

    [AttributeUsage(AttributeTargets.All)] public class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class ExecuteInEditMode : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type[] types;
        public RequireComponent(Type type) { types = new[] { type }; }
        public RequireComponent(Type type, Type type2) { types = new[] { type, type2 }; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
