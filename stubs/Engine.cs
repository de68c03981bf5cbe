// Stand-in for the Unity engine's player loop: the objects of the scene, Awake/OnEnable/Start,
// the frame (FixedUpdate, Update, invokes, coroutines, LateUpdate, OnGUI, end of frame, destroys),
// Instantiate and scene loading. The host (example/) builds scenes and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int suspended;
        static bool sceneRequested;

        /// <summary>
        /// Every frame advances the game clock by exactly 1/60 s in this stub, whatever real time
        /// it takes. In Unity, a frame's length follows the real time the frame took.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        /// <summary>Builds the scene; SceneManager.LoadScene runs it again.</summary>
        public static Action SceneBuilder;
        /// <summary>Where what leaves the game is printed, one line each.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();

        /// <summary>A copy of the scene's objects, safe to change the scene while walking it.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>The scene's objects themselves, for the stand-in's own lookups that change nothing.</summary>
        internal static IReadOnlyList<GameObject> Live { get { return objects; } }

        public static void Print(string line) { Output(line); }

        /// <summary>A fresh start of the player: nothing of a previous run is left.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                MarkDestroyed(go);
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            HeldKeys.Clear();
            sceneRequested = false;
            suspended = 0;
            Time.Reset();
            // Each reset reseeds the random generator with 1, so every run draws the same
            // sequence. Unity seeds its generator differently at each launch.
            UnityEngine.Random.InitState(1);
            PlayerPrefs.Forget();
            AudioListener.volume = 1f;
            GUI.labels.Clear();
            RenderTexture.active = null;
            Heyzap.AdUnit.ResetAll();
        }

        /// <summary>Loads the scene now: every object not kept over loads goes, the builder makes
        /// the new ones, then they wake.</summary>
        public static void LoadScene()
        {
            sceneRequested = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad)
                    DestroyNow(go);
            suspended++;
            SceneBuilder();
            suspended--;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    Refresh(go);
        }

        internal static void RequestScene() { sceneRequested = true; }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            if (sceneRequested)
                LoadScene();
            Time.Advance(FrameTime);
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
                if (!b.started && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    object r = Call(b, "Start", null);
                    if (r is IEnumerator e)
                        StartCoroutine(b, e, null);
                }
            // Here FixedUpdate runs exactly once per frame while timeScale is above zero. Unity
            // runs it zero or more times per frame, once for each fixed timestep that has elapsed
            // (0.02 s by default).
            if (Time.timeScale > 0)
                Run(live, "FixedUpdate");
            Run(live, "Update");
            RunInvokes();
            RunCoroutines(false);
            Run(live, "LateUpdate");
            GUI.labels.Clear();
            Run(live, "OnGUI");
            RunCoroutines(true);
            RunDestroys();
        }

        static List<MonoBehaviour> Behaviours()
        {
            // An object whose Destroy is already due neither starts nor updates.
            HashSet<GameObject> doomed = new HashSet<GameObject>();
            foreach (var d in destroys)
                if (d.Key is GameObject g && d.Value <= Time.time + 1e-5f)
                    doomed.Add(g);
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy && !doomed.Contains(go))
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb)
                            list.Add(mb);
            return list;
        }

        static void Run(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour b in live)
                if (b.started && b.isActiveAndEnabled && !b.destroyed && Find(b.GetType(), message) != null)
                    Call(b, message, null);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m))
                return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (candidate.Name == name)
                    {
                        m = candidate;
                        break;
                    }
            methods[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a method by name, private ones too, as the engine's messages do.</summary>
        public static object Call(MonoBehaviour target, string name, object[] args)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
                return null;
            if (m.GetParameters().Length == 0)
                args = null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static bool Matches(GameObject go, string name)
        {
            if (go.name == name)
                return true;
            int slash = name.LastIndexOf('/');
            if (slash < 0 || go.name != name.Substring(slash + 1) || go.transform.parent == null)
                return false;
            return Matches(go.transform.parent.gameObject, name.Substring(0, slash));
        }

        /// <summary>Delivers Awake/OnEnable or OnDisable to an object and its children whose
        /// active state has changed.</summary>
        internal static void Refresh(GameObject go)
        {
            if (suspended > 0 || go.destroyed)
                return;
            bool now = go.activeInHierarchy;
            if (now)
            {
                // Newly active, or given a component while active: whatever has not woken wakes.
                go.wasActive = true;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake", null);
                    }
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && b.enabled && !b.enabledState && go.activeInHierarchy)
                    {
                        b.enabledState = true;
                        if (b is MonoBehaviour mb)
                            Call(mb, "OnEnable", null);
                    }
            }
            else if (go.wasActive)
            {
                go.wasActive = false;
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && b.enabledState)
                    {
                        b.enabledState = false;
                        if (b is MonoBehaviour mb)
                            Call(mb, "OnDisable", null);
                    }
                coroutines.RemoveAll(co => co.owner.gameObject == go);
            }
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (suspended > 0 || b.owner == null || !b.owner.activeInHierarchy || !b.owner.wasActive)
                return;
            if (b.enabled && !b.enabledState)
            {
                b.enabledState = true;
                if (b is MonoBehaviour mb)
                    Call(mb, "OnEnable", null);
            }
            else if (!b.enabled && b.enabledState)
            {
                b.enabledState = false;
                if (b is MonoBehaviour mb)
                    Call(mb, "OnDisable", null);
            }
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null)
                go.transform.root.gameObject.keepOnLoad = true;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null)
                return;
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
                if (d.Value <= Time.time + 1e-5f)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
            {
                go.activeSelfValue = false;
                Refresh(go);
                foreach (GameObject g in Subtree(go))
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour mb && mb.awoken)
                            Call(mb, "OnDestroy", null);
                go.transform.Detach();
                MarkDestroyed(go);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c is Behaviour b && b.enabledState)
                {
                    b.enabledState = false;
                    if (b is MonoBehaviour mb)
                        Call(mb, "OnDisable", null);
                }
                c.owner.components.Remove(c);
                c.destroyed = true;
                invokes.RemoveAll(i => i.target == (object)c);
                coroutines.RemoveAll(co => co.owner == (object)c);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    invokes.RemoveAll(i => i.target == (object)c);
                    coroutines.RemoveAll(co => co.owner == (object)c);
                }
            }
        }

        static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform t in list[i].transform.children)
                    list.Add(t.gameObject);
            return list;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Exists(i => i.target == (object)target && i.method == method);
        }

        static void RunInvokes()
        {
            while (true)
            {
                Invocation next = null;
                foreach (Invocation i in invokes)
                    if (i.due <= Time.time + 1e-5f && (next == null || i.due < next.due))
                        next = i;
                if (next == null)
                    return;
                if (next.repeat > 0)
                    next.due += next.repeat;
                else
                    invokes.Remove(next);
                if (!next.target.destroyed)
                    Call(next.target, next.method, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { owner = owner, methodName = name };
            // An inactive owner or a null routine gives back a coroutine already marked done, and
            // nothing is reported. Unity reports an error when a coroutine is started on an
            // inactive object.
            if (routine == null || !owner.gameObject.activeInHierarchy)
            {
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null)
                return;
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner && (name == null || co.methodName == name))
                    StopCoroutine(co);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co) || co.endOfFrame != endOfFrame)
                    continue;
                if (co.waitFor != null && !co.waitFor.done)
                    continue;
                if (co.waitUntil > Time.time + 1e-5f)
                    continue;
                Step(co);
            }
        }

        static void Step(Coroutine co)
        {
            co.endOfFrame = false;
            co.waitFor = null;
            co.waitUntil = 0;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds w)
                    co.waitUntil = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame)
                    co.endOfFrame = true;
                else if (y is Coroutine other)
                    co.waitFor = other;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        /// <summary>Instantiate: a copy of the object with its children and components, field
        /// values copied and references inside the copy pointed at the copy, then woken.</summary>
        internal static Object Clone(Object original, Transform parent, bool placed, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>();
            suspended++;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            if (placed)
            {
                copy.transform.SetParent(parent, false);
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            else if (parent != null)
                copy.transform.SetParent(parent, false);
            suspended--;
            Refresh(copy);
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelfValue = source.activeSelfValue;
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (source.transform is RectTransform rt)
            {
                copy.components.Remove(copy.transform);
                copy.transform = new RectTransform { rect = rt.rect };
                copy.transform.owner = copy;
                copy.components.Insert(0, copy.transform);
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType());
                    n.owner = copy;
                    copy.components.Add(n);
                    map[c] = n;
                }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            // Every instance field is copied as it stands, including private fields that are not
            // serialized. Arrays and lists end up shared with the original unless they are
            // themselves part of the copied tree. Unity's Instantiate copies only serialized
            // fields and gives serialized arrays and lists copies of their own; other fields keep
            // the values their initializers give.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v != null && map.TryGetValue(v, out object mapped))
                        v = mapped;
                    f.SetValue(to, v);
                }
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
        }
    }
}
