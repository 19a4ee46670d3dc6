// Stand-in for the Unity player loop (not a Unity type): the live objects, the life cycle calls,
// coroutines and Invoke on a simulated clock, Destroy at the end of the frame, scenes by build index.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameTime = 1f / 30;
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool Quitting;
        internal static readonly List<GameObject> Live = new List<GameObject>();
        internal static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        internal static int ActiveScene = -1;
        private static int _pendingScene = -1;
        private static int _frame;
        private static bool _loading;
        private static readonly List<GameObject> Deferred = new List<GameObject>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<(float due, Action act)> Timers = new List<(float, Action)>();
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        public static void AddScene(string name, Action build) { Scenes.Add((name, build)); }

        /// <summary>Opens a scene at once, as the player does with the first scene.</summary>
        public static void OpenScene(int index)
        {
            foreach (GameObject go in Live.Where(g => g.transform.parent is null && !g.persistent).ToList()) DestroyNow(go);
            ActiveScene = index;
            _loading = true;
            try { Scenes[index].build(); }
            finally { _loading = false; }
            foreach (GameObject go in Deferred.ToList()) Refresh(go);
            Deferred.Clear();
        }

        internal static void LoadScene(int index) { _pendingScene = index; }

        public static int SceneIndex(string name) { return Scenes.FindIndex(s => s.name == name); }

        /// <summary>Destroys every object and forgets every scene, clock and pending call (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in Live.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            Live.Clear();
            Scenes.Clear();
            Coroutines.Clear();
            Timers.Clear();
            Exceptions.Clear();
            ActiveScene = _pendingScene = -1;
            Time.time = 0;
            Quitting = false;
        }

        public static bool Idle
        {
            get
            {
                return _pendingScene < 0 && Timers.Count == 0 && !Animators().Any(a => a.Running)
                    && !Behaviours().Any(b => b.onEnabled && !b.started)
                    && Coroutines.All(c => c.done || (c.wait is Coroutine child && !child.done) || (c.wait is WaitUntil w && !Safe(w.predicate)));
            }
        }

        /// <summary>Runs frames until the game waits for the player, or maxSeconds of game time pass.</summary>
        public static void RunUntilIdle(float maxSeconds = 600)
        {
            float end = Time.time + maxSeconds;
            do { Frame(); } while (!Idle && !Quitting && Time.time < end);
        }

        /// <summary>Runs frames for the given seconds of game time, as a player waiting would.</summary>
        public static void RunFor(float seconds)
        {
            float end = Time.time + seconds;
            while (!Quitting && Time.time < end) Frame();
        }

        public static void Frame()
        {
            _frame++;
            // Each frame advances the clock by the fixed FrameTime, whereas Unity measures
            // deltaTime from the real length of each frame.
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.onEnabled && !b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
                }
            }
            foreach (MonoBehaviour b in Behaviours())
                if (b.onEnabled && b.started && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (Coroutine c in Coroutines.ToList())
                if (!c.done && Ready(c)) Step(c);
            Coroutines.RemoveAll(c => c.done);
            foreach (Animator a in Animators()) a.Tick(FrameTime);
            foreach (var timer in Timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                Timers.Remove(timer);
                Run(timer.act);
            }
            Input.EndFrame();
            if (_pendingScene >= 0)
            {
                int index = _pendingScene;
                _pendingScene = -1;
                OpenScene(index);
            }
        }

        private static IEnumerable<Animator> Animators()
        {
            return Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animator>()).Where(a => a.enabled).ToList();
        }

        internal static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Live.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => !b.destroyed);
        }

        internal static void Schedule(float delay, Action act) { Timers.Add((Time.time + delay, act)); }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            Schedule(t, () => { if (!obj.destroyed) DestroyNow(obj); });
        }

        private static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                foreach (Transform t in go.transform.SelfAndDescendants(true).Reverse().ToList())
                {
                    foreach (Component c in t.gameObject.components.Skip(1).ToList()) DestroyNow(c);
                    t.gameObject.destroyed = true;
                    Live.Remove(t.gameObject);
                }
                return;
            }
            if (obj is MonoBehaviour b)
            {
                if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                StopCoroutines(b);
                if (b.awoken) Call(b, "OnDestroy");
            }
            obj.destroyed = true;
            (obj as Component)?.gameObject.components.Remove((Component)obj);
        }

        /// <summary>Brings the life cycle of every behaviour under root up to date with its active state.</summary>
        internal static void Refresh(GameObject root)
        {
            if (root.isAsset) return;
            if (_loading) { Deferred.Add(root); return; }
            foreach (Transform t in root.transform.SelfAndDescendants(true).ToList())
            {
                foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.destroyed) continue;
                    if (t.gameObject.activeInHierarchy && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    bool on = t.gameObject.activeInHierarchy && b.enabled && !b.destroyed;
                    if (on && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable"); }
                    else if (!on && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                    if (!t.gameObject.activeInHierarchy) StopCoroutines(b);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (Methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return Methods[(type, name)] = m;
        }

        private static object Call(MonoBehaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m == null) return null;
            try { return m.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        private static void Run(Action act)
        {
            try { act(); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (Exception e) { Report(e); }
        }

        private static bool Safe(Func<bool> predicate)
        {
            try { return predicate(); }
            catch (Exception e) { Report(e); return true; }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in Coroutines.Where(c => c.owner == (object)owner)) c.done = true;
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds w: return Time.time >= c.due;
                case WaitUntil w: return Safe(w.predicate);
                case Coroutine child: return child.done;
                default: return _frame > c.frame;
            }
        }

        private static void Step(Coroutine c)
        {
            try
            {
                if (c.owner.destroyed || !c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Report(e); return; }
            c.frame = _frame;
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.due = Time.time + w.seconds;
            if (c.wait is IEnumerator nested) c.wait = StartCoroutine(c.owner, nested);
        }

        /// <summary>Copies each cloned component's serialized fields, pointing references inside the copied tree at the copies.</summary>
        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            // Only localPosition, localScale and sizeDelta of the transform are carried over,
            // whereas Unity's Instantiate copies the whole transform state.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (Component c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>
        /// Copies every public field, plus private fields declared in UnityEngine types. Unity
        /// instead copies public fields and private fields marked SerializeField, and skips fields
        /// marked NonSerialized, so a user type's SerializeField private field is not copied here
        /// and a NonSerialized public one is.
        /// </summary>
        internal static void CopyAllFields(Dictionary<Object, Object> map)
        {
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsInitOnly && (f.IsPublic || (t.Namespace ?? "").StartsWith("UnityEngine")))
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out Object r) ? r : o;
                // Gives the clone a new, empty event. Unity keeps the listeners set in the
                // inspector, though not those added with AddListener.
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Remap(item, map));
                    return copy;
                // Any other reference, such as an instance of a plain serializable class, is
                // shared with the source here, whereas Unity's Instantiate gives the clone its own
                // copy.
                default: return value;
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float due;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    /// <summary>
    /// These are plain writable fields that only Frame and Reset change, whereas Unity's Time.time
    /// and deltaTime are read-only properties set by the engine.
    /// </summary>
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }
}
