// A plain stand-in for the Unity engine that lets the game's scripts run.
// Time, input, cursor, application, log and JSON, set by the run loop and its driver.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape,
        E,
        Alpha0,
        Alpha7,
        Alpha8,
        Alpha9
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    // Set by the driver; keys count as down for one frame.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static void Press(params KeyCode[] pressed) => keys.UnionWith(pressed);
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".local", "share", "unity3d", "Game");

        // A per-user folder, made when asked for.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogException(Exception exception)
        {
            string[] stack = (exception.StackTrace ?? "").Split('\n');
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + " " + stack[0].Trim());
        }
    }

    // Public and [SerializeField] fields, nested [Serializable] classes included.
    public static class JsonUtility
    {
        public static string ToJson(object obj) => Write(obj).ToJsonString();

        public static T FromJson<T>(string json)
        {
            try
            {
                return (T)Read(JsonNode.Parse(json), typeof(T));
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        static bool Nested(Type type) => !type.IsPrimitive && type != typeof(string) && !type.IsArray && !type.IsGenericType && type.IsDefined(typeof(SerializableAttribute), false);

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (Engine.Serialized(f))
                {
                    yield return f;
                }
            }
        }

        static JsonObject Write(object obj)
        {
            JsonObject node = new JsonObject();
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                object value = f.GetValue(obj);
                node[f.Name] = value != null && Nested(f.FieldType) ? Write(value) : JsonSerializer.SerializeToNode(value, f.FieldType);
            }
            return node;
        }

        static object Read(JsonNode node, Type type)
        {
            if (!Nested(type))
            {
                return node.Deserialize(type);
            }
            JsonObject fields = node.AsObject();
            object obj = Activator.CreateInstance(type, true);
            foreach (FieldInfo f in Fields(type))
            {
                if (fields.TryGetPropertyValue(f.Name, out JsonNode value) && value != null)
                {
                    f.SetValue(obj, Read(value, f.FieldType));
                }
            }
            return obj;
        }
    }
}
