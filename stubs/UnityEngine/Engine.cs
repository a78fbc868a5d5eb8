// Stand-in for the Unity engine's player loop: scenes, prefabs, Instantiate, the serializer's defaults,
// coroutines, messages and 2D triggers. The host (example/) registers the scenes and prefabs, feeds the
// input and calls Step() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public float until; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static string sceneName = "", sceneToLoad;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static List<Routine> routines = new List<Routine>();
        static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();
        static List<(Collider2D, Collider2D, bool)> contacts = new List<(Collider2D, Collider2D, bool)>();
        static bool building;
        public static List<Action> inputs = new List<Action>();
        internal static event Action frameStarted, fixedUpdated;

        public static void Scene(string name, Action build) => scenes[name] = build;
        public static void Prefab(string path, GameObject template)
        {
            foreach (var go in Tree(template)) objects.Remove(go);
            prefabs[path] = template;
        }
        public static void Touch(Collider2D a, Collider2D b, bool begin) => contacts.Add((a, b, begin));

        /// <summary>
        /// Unity may run FixedUpdate several times or not at all in a frame, and it also calls
        /// LateUpdate, OnEnable and OnDisable. This loop runs FixedUpdate once per frame while
        /// timeScale is above zero and never calls those three.
        /// </summary>
        public static void Step()
        {
            Time.frameCount++;
            frameStarted?.Invoke();
            Time.time += Time.deltaTime;
            AwakeAll(Live());
            foreach (var b in Scripts()) if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                fixedUpdated?.Invoke();
                foreach (var (a, b, begin) in contacts.ToArray())
                {
                    // Triggers fire here for any pair passed to Touch; Unity raises them only for
                    // real overlaps involving a trigger collider and a Rigidbody2D.
                    if (begin) { touching.Add((a, b)); Trigger(a, b, "OnTriggerEnter2D"); }
                    else if (touching.Remove((a, b)) | touching.Remove((b, a))) Trigger(a, b, "OnTriggerExit2D");
                }
                contacts.Clear();
                foreach (var (a, b) in touching.ToArray()) Trigger(a, b, "OnTriggerStay2D");
            }
            foreach (var input in inputs.ToArray()) Safe(input);
            inputs.Clear();
            Each("Update");
            foreach (var r in routines.ToArray())
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (Ready(r) && !Advance(r)) routines.Remove(r);
            Event.current = new Event { keyCode = Input.keys.FirstOrDefault() };
            Each("OnGUI");
            var queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var obj in queue)
                if (obj is GameObject go)
                {
                    go.transform.parentTransform?.children.Remove(go.transform);
                    foreach (var part in Tree(go)) Remove(part);
                }
                else obj.destroyed = true;
            if (sceneToLoad != null) Load();
            Input.keys.Clear();
            Input.buttons.Clear();
        }

        static void Load()
        {
            touching.Clear(); contacts.Clear(); routines.Clear(); destroyQueue.Clear();
            foreach (var go in objects.ToArray()) Remove(go);
            sceneName = sceneToLoad;
            sceneToLoad = null;
            building = true;
            scenes[sceneName]();
            building = false;
            AwakeAll(Live());
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var (a, b) in touching.ToArray())
                if (ReferenceEquals(a.gameObject, go) || ReferenceEquals(b.gameObject, go))
                {
                    touching.Remove((a, b));
                    var other = ReferenceEquals(a.gameObject, go) ? b : a;
                    Send(other.gameObject, "OnTriggerExit2D", ReferenceEquals(other, a) ? b : a);
                }
            foreach (var c in go.components.OfType<MonoBehaviour>().ToArray()) if (c.awoken) Call(c, "OnDestroy");
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static GameObject[] Live() => objects.Where(go => go.activeInHierarchy).ToArray();
        static MonoBehaviour[] Scripts() => Live().SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
        static void Each(string method) { foreach (var b in Scripts()) if (b.started && Runs(b)) Call(b, method); }
        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        static void AwakeAll(IEnumerable<GameObject> gameObjects)
        {
            foreach (var go in gameObjects) foreach (var c in go.components.ToArray()) Awake(c);
        }

        static void Awake(Component c)
        {
            if (c.awoken || c is Transform) return;
            c.awoken = true;
            Fill(c);
            if (c is MonoBehaviour) Call(c, "Awake");
        }

        static void Trigger(Collider2D a, Collider2D b, string message)
        {
            if (!a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) return;
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
        }

        internal static void Send(GameObject go, string method, params object[] args)
        {
            if (!go) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) if (Runs(b)) Call(b, method, args);
        }

        internal static object Call(Component target, string method, params object[] args)
        {
            var key = (target.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var m))
                for (var t = key.Item1; t != null && m == null; t = t.BaseType)
                    methods[key] = m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        internal static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e is TargetInvocationException ? e.InnerException : e); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            if (steps != null && Advance(r)) routines.Add(r);
        }

        /// <summary>
        /// Only WaitForSeconds and WaitUntil hold a coroutine back here. Any other yielded value,
        /// including another coroutine, resumes it on the next frame, whereas Unity waits for a
        /// yielded coroutine to finish.
        /// </summary>
        static bool Ready(Routine r) =>
            r.steps.Current is WaitForSeconds ? Time.time >= r.until : !(r.steps.Current is WaitUntil w) || w.predicate();

        static bool Advance(Routine r)
        {
            try { if (!r.steps.MoveNext()) return false; }
            catch (Exception e) { Debug.LogError(e); return false; }
            if (r.steps.Current is WaitForSeconds w) r.until = Time.time + w.seconds;
            return true;
        }

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = parent ? source.transform.localPosition : source.transform.position;
            if (parent) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
            foreach (var (from, to) in map.ToArray())
                if (from is Component c && !(c is Transform))
                {
                    foreach (var f in Fields(c.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
                    if (to is Behaviour b) b.enabled = ((Behaviour)c).enabled;
                }
            if (!building) AwakeAll(Tree(copy).Where(g => g.activeInHierarchy));
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = source.tag };
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.rotation = source.transform.rotation;
            foreach (var c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.owner = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var child in source.transform.children)
            {
                var part = Clone(child.gameObject, map);
                part.transform.parentTransform = go.transform;
                go.transform.children.Add(part.transform);
            }
            return go;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: case string _: return value;
                case Object o: return map.TryGetValue(o, out var clone) ? clone : o;
                // Delegates in copied fields are retargeted to the clone here; Unity does not
                // serialize delegate fields or runtime listeners, so its Instantiate leaves them
                // out.
                case Delegate d:
                    return d.Target is Object t && map.TryGetValue(t, out var target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Copy(a.GetValue(i), map), i);
                    return array;
                case IList l:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var e in l) list.Add(Copy(e, map));
                    return list;
            }
            if (!IsData(value.GetType())) return value;
            var copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
            foreach (var f in Fields(value.GetType())) f.SetValue(copy, Copy(f.GetValue(value), map));
            return copy;
        }

        // The serialized fields: public or [SerializeField], as Unity's serializer takes them.
        internal static IEnumerable<FieldInfo> Fields(Type t) =>
            t == null || t == typeof(Component) || t == typeof(Object) ? Enumerable.Empty<FieldInfo>()
            : Fields(t.BaseType).Concat(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized));

        static bool IsData(Type t) =>
            t == typeof(string) || t.IsClass && t != typeof(object) && (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsArray
            && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IList).IsAssignableFrom(t);

        // What Unity's serializer leaves in a field: no null strings, arrays, lists or [Serializable] classes.
        internal static void Fill(object target)
        {
            foreach (var f in Fields(target.GetType())) f.SetValue(target, Filled(f.FieldType, f.GetValue(target)));
        }

        internal static object Filled(Type t, object value)
        {
            if (value == null)
                value = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                    : t == typeof(string) ? ""
                    : IsData(t) || t.IsGenericType && typeof(IList).IsAssignableFrom(t)
                        ? (t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t))
                    : null;
            if (value is Array a && IsData(t.GetElementType()))
                for (int i = 0; i < a.Length; i++) a.SetValue(Filled(t.GetElementType(), a.GetValue(i)), i);
            else if (value is IList l && t.IsGenericType && IsData(t.GetGenericArguments()[0]))
                for (int i = 0; i < l.Count; i++) l[i] = Filled(t.GetGenericArguments()[0], l[i]);
            else if (value != null && IsData(t) && t != typeof(string)) Fill(value);
            return value;
        }
    }
}
