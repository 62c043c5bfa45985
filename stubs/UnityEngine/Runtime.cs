// Stand-in for Unity's runtime services: Time (game time advanced by EngineHost's frame loop),
// Application, Screen, Input, Camera, Debug (to standard output), PlayerPrefs (kept in a JSON file)
// and AndroidJNI (a stand-in device's static fields). Device settings come from EngineHost.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string version { get { return EngineHost.AppVersion; } }
        public static NetworkReachability internetReachability { get { return EngineHost.Reachability; } }

        public static void Quit() { EngineHost.QuitRequested = true; }

        /// <summary>
        /// Only prints the URL in this stub; Unity hands it to the device to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[device] opens " + url); }
    }

    public static class Screen
    {
        public static int width { get { return EngineHost.ScreenWidth; } }
        public static int height { get { return EngineHost.ScreenHeight; } }
        public static float dpi { get { return EngineHost.Dpi; } }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return EngineHost.KeysDown.Contains(key); }
    }

    /// <summary>An orthographic camera looking along +z.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Takes the first active, enabled camera found, whatever its tag; Unity's Camera.main
        /// returns only a camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var go in EngineHost.AllObjects())
                {
                    var camera = go.GetComponent<Camera>();
                    if (camera != null && camera.isActiveAndEnabled) return camera;
                }
                return null;
            }
        }

        float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel, c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / UnitsPerPixel + Screen.width / 2f, (position.y - c.y) / UnitsPerPixel + Screen.height / 2f, position.z - c.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    /// <summary>Kept in memory and written to EngineHost.PrefsPath on Save, as a device keeps them.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null) Load();
                return s_Values;
            }
        }

        internal static void Load()
        {
            s_Values = new Dictionary<string, object>();
            if (!File.Exists(EngineHost.PrefsPath)) return;
            using (var doc = JsonDocument.Parse(File.ReadAllText(EngineHost.PrefsPath)))
            {
                foreach (var p in doc.RootElement.EnumerateObject())
                {
                    if (p.Value.ValueKind == JsonValueKind.String) s_Values[p.Name] = p.Value.GetString();
                    else if (p.Value.TryGetInt32(out int i)) s_Values[p.Name] = i;
                    else s_Values[p.Name] = (float)p.Value.GetDouble();
                }
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return Values.TryGetValue(key, out v) && !(v is string) ? Convert.ToSingle(v) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(EngineHost.PrefsPath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(EngineHost.PrefsPath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }
    }

    /// <summary>The stand-in device answers static field reads of the classes it knows.</summary>
    public static class AndroidJNI
    {
        static readonly List<string> s_Handles = new List<string>();

        static Dictionary<string, int> Fields
        {
            get { return new Dictionary<string, int> { { "android.os.Build$VERSION.SDK_INT", EngineHost.AndroidSdkLevel } }; }
        }

        static IntPtr Handle(string key)
        {
            if (!s_Handles.Contains(key)) s_Handles.Add(key);
            return new IntPtr(s_Handles.IndexOf(key) + 1);
        }

        static string Key(IntPtr handle)
        {
            int i = handle.ToInt32() - 1;
            return i >= 0 && i < s_Handles.Count ? s_Handles[i] : null;
        }

        public static IntPtr FindClass(string name)
        {
            foreach (var key in Fields.Keys)
                if (key.StartsWith(name + ".")) return Handle(name);
            return IntPtr.Zero;
        }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
        {
            string key = Key(clazz) + "." + name;
            return Fields.ContainsKey(key) ? Handle(key) : IntPtr.Zero;
        }

        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
        {
            string key = Key(fieldID);
            return key != null && Fields.ContainsKey(key) ? Fields[key] : 0;
        }
    }
}
