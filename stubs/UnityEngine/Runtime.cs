// Stand-in for the rest of the Unity engine that the game uses: time, input, logging, the data folder,
// JsonUtility, Resources, scenes, coroutine waits, attributes and the plain components (camera, sprites,
// animator, 2D body and colliders, canvas). There is no screen: nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1, time;
        public static int frameCount;
        /// <summary>
        /// Fixed at 0.02 s times timeScale in this stub. In Unity, deltaTime is the measured time
        /// of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        /// <summary>
        /// Scaled by timeScale and read-only here. Unity's fixedDeltaTime is a settable interval
        /// that timeScale does not change.
        /// </summary>
        public static float fixedDeltaTime => 0.02f * timeScale;
    }

    public enum KeyCode { None, Return, Escape, F, T, Mouse0 }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static HashSet<string> buttons = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetButtonDown(string button) => buttons.Contains(button);
        public static float GetAxisRaw(string axis) => axes.TryGetValue(axis, out var v) ? v : 0;
        public static void Press(KeyCode key) => keys.Add(key);
        public static void Press(string button) => buttons.Add(button);
        public static void SetAxis(string axis, float value) => axes[axis] = value;
    }

    public class Event
    {
        public static Event current = new Event();
        public KeyCode keyCode;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Island");
        public static string persistentDataPath { get => Directory.CreateDirectory(path).FullName; set => path = value; }
    }

    public static class JsonUtility
    {
        class Fields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t) => Engine.Fields(t).Cast<MemberInfo>().ToList();
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization serialization)
            {
                var p = base.CreateProperty(member, serialization);
                p.Readable = p.Writable = true;
                return p;
            }
            protected override JsonObjectContract CreateObjectContract(Type t)
            {
                var c = base.CreateObjectContract(t);
                if (t.GetConstructor(Type.EmptyTypes) == null) c.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(t);
                return c;
            }
        }
        static JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new Fields(), ObjectCreationHandling = ObjectCreationHandling.Replace };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static T FromJson<T>(string json) => (T)Engine.Filled(typeof(T), JsonConvert.DeserializeObject<T>(json, settings));
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(GameObject)) return Engine.prefabs.TryGetValue(path, out var prefab) ? prefab as T : null;
            if (typeof(T) == typeof(TextAsset)) return File.Exists(file + ".json") ? new TextAsset(File.ReadAllText(file + ".json")) { name = Path.GetFileName(path) } as T : null;
            // Only GameObject, TextAsset and Sprite load here. Any other type gives null even if a
            // file exists, and a Sprite carries no pixels.
            return typeof(T) == typeof(Sprite) && File.Exists(file + ".png") ? new Sprite { name = Path.GetFileName(path) } as T : null;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil
    {
        public Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    public abstract class PropertyAttribute : Attribute { }

    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class TextAsset : Object
    {
        public string text;
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public enum CursorMode { Auto }
    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        /// <summary>
        /// Returns the position unchanged, unlike Unity, which projects a world point to pixel
        /// coordinates on screen.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position { get => transform.position; set => transform.position = value; }
        /// <summary>
        /// Moves at once here, whereas Unity applies MovePosition during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    public class Collider2D : Behaviour { }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}
