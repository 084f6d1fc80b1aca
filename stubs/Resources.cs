// Stand-in for Unity's asset and storage services: Resources, ScriptableObject, JsonUtility,
// PlayerPrefs (in memory), Debug and Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// A ScriptableObject asset is read once from Resources/&lt;path&gt;.json beside the program.
    /// Prefabs are engine assets: the host hands them over with AddAsset.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>For the host: takes a prefab out of the scene and keeps it as an asset.</summary>
        public static void AddAsset(string path, GameObject prefab)
        {
            foreach (var go in prefab.GetComponentsInChildren<Transform>(true))
                PlayerLoop.objects.Remove(go.gameObject);
            assets[path] = prefab;
        }

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(root, path + ".json");
            if (!assets.ContainsKey(path) && typeof(ScriptableObject).IsAssignableFrom(typeof(T)) && File.Exists(file))
            {
                var asset = (Object)JsonUtility.FromJson(File.ReadAllText(file), typeof(T));
                asset.name = Path.GetFileName(path);
                assets[path] = asset;
            }
            return assets.TryGetValue(path, out var found) ? found as T : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(root, path);
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json") : new string[0];
            foreach (var file in files)
                Load<T>(path + "/" + Path.GetFileNameWithoutExtension(file));
            return assets.Where(a => a.Key.StartsWith(path + "/")).OrderBy(a => a.Key, StringComparer.Ordinal)
                .Select(a => a.Value).OfType<T>().ToArray();
        }

        internal static void Reset() { assets.Clear(); }
    }

    /// <summary>Public fields only, as JsonUtility serializes them; enums as numbers.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Private [SerializeField] fields are skipped here, whereas Unity's JsonUtility writes and
        /// reads them.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        foreach (var property in info.Properties.Where(p => p.AttributeProvider is PropertyInfo).ToList())
                            info.Properties.Remove(property);
                    }
                }
            }
        };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        /// <summary>
        /// Any type is accepted, ScriptableObjects included. Unity's FromJson rejects types derived
        /// from UnityEngine.Object.
        /// </summary>
        public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, options); }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>
        /// The value is fixed here, not taken from the player settings as in Unity.
        /// </summary>
        public static string version { get { return "1.0"; } }
    }
}
