// Stand-in for the Unity player loop. Not a Unity API: the host uses it to register scenes,
// prefabs and animator controllers, to build objects and to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> doomed = new List<KeyValuePair<float, Object>>();
        static int building;
        static string pendingScene;
        static AsyncOperation pendingAsync;

        /// <summary>Fixed length of one frame in seconds, before Time.timeScale.</summary>
        public static float FrameStep = 0.02f;
        internal static IEnumerable<GameObject> Scene { get { return scene.Where(g => !g.destroyed && !g.IsAsset).ToList(); } }
        public static IEnumerable<GameObject> Roots { get { return Scene.Where(g => g.transform.parent == null); } }

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>Runs build with no script running, then wakes what it made, as a scene load does.</summary>
        public static void Build(Action build)
        {
            int first = scene.Count;
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) WakeUp(scene.Skip(first).ToList());
        }

        /// <summary>Makes a prefab: it and what is put under it leave the scene, and none of their
        /// scripts run.</summary>
        public static GameObject MakeAsset(GameObject go)
        {
            go.asset = true;
            return go;
        }

        internal static void Created(GameObject go) { scene.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b && building == 0 && c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            Call(b, "Awake", null);
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
        }

        static void WakeUp(List<GameObject> made)
        {
            foreach (GameObject go in made)
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                    if (go.activeInHierarchy) Wake(b);
        }

        internal static List<Behaviour> ActiveBehaviours(GameObject go)
        {
            return go.GetComponentsInChildren<Behaviour>(true).Where(b => b.gameObject.activeInHierarchy).ToList();
        }

        internal static void ActivationChanged(GameObject go, List<Behaviour> before)
        {
            if (building > 0 || go.IsAsset) return;
            List<Behaviour> after = ActiveBehaviours(go);
            foreach (Behaviour b in before.Except(after))
            {
                if (b.awoken && b.enabled) Call(b, "OnDisable", null);
                StopCoroutines(b as MonoBehaviour);
            }
            foreach (Behaviour b in after.Except(before))
            {
                if (!b.awoken) Wake(b);
                else if (b.enabled) Call(b, "OnEnable", null);
            }
        }

        /// <summary>Calls a script message by name with or without its one argument; returns what it returns.</summary>
        public static object Call(Component target, string method, object arg)
        {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != method) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length > 1) continue;
                    try { return m.Invoke(target, ps.Length == 0 ? null : new[] { arg }); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
                }
            }
            return null;
        }

        // ---- instantiate ----
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            finally { building--; }
            if (building == 0) WakeUp(copy.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList());
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.selfActive = source.selfActive;
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform st = source.transform, ct = copy.transform;
            ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component cc = copy.AddComponent(c.GetType());
                map[c] = cc;
            }
            foreach (Transform child in st.children.ToList())
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.SetParent(ct, false);
            }
            return copy;
        }

        /// <summary>Copies what Unity serializes: public and [SerializeField] fields. References into
        /// the copied tree point at the copies; arrays, lists and [Serializable] classes are copied.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            // Unlike Unity, which skips [NonSerialized] public fields and fields of types it
            // cannot serialize, such as a Dictionary, this copies every public or [SerializeField]
            // field that is not readonly, so the clone shares the same dictionary object as the
            // original.
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(CopyValue(e, map));
                return copy;
            }
            // A null field of a [Serializable] class stays null in the copy, whereas a Unity clone
            // gets a new instance of that class in such a field.
            if (v != null && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Assembly != typeof(object).Assembly)
            {
                object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, CopyValue(f.GetValue(v), map));
                return copy;
            }
            return v;
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            doomed.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.SetParent(null, false);
                go.destroyed = true;
                scene.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.awoken && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
                    if (b.awoken) Call(b, "OnDestroy", null);
                    StopCoroutines(b as MonoBehaviour);
                }
                c.destroyed = true;
                // Destroying a Transform here marks it destroyed but leaves it first in the list,
                // so the object's transform then compares equal to null; Unity refuses to destroy
                // a Transform and logs an error instead.
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            if (owner == null) return;
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner)) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingOn = y;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object y = co.waitingOn;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (y is WaitForSeconds) return Time.time >= co.waitUntil - 1e-6f;
            // The frame waits for a reply in flight, as if the network answered within the frame.
            if (y is WWW www) { www.Wait(); return true; }
            if (y is AsyncOperation op) return op.isDone;
            if (y is Coroutine other) return other.done;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && !co.owner.destroyed && Ready(co, endOfFrame)) Advance(co);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        // ---- frames and scenes ----
        public static void Frame()
        {
            // deltaTime is always FrameStep times timeScale here, not the measured frame time that
            // Unity reports.
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            List<Behaviour> live = Scene.SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (Behaviour b in live)
                if (!b.started && b.awoken && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
                {
                    b.started = true;
                    if (Call(b, "Start", null) is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine);
                }
            // Only Start and Update are sent each frame; unlike Unity, which also sends
            // FixedUpdate, LateUpdate and OnGUI, this stub never calls those messages.
            foreach (Behaviour b in live)
                if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed && !(b is Animator))
                    Call(b, "Update", null);
            // Animators step after the scripts' Update, as Unity evaluates them.
            foreach (Animator anim in live.OfType<Animator>())
                if (anim.enabled && anim.gameObject.activeInHierarchy && !anim.destroyed) anim.Tick(Time.deltaTime);
            // Coroutines resume after the animators have stepped; in Unity, coroutines waiting on
            // null or WaitForSeconds resume after Update and before the internal animation update.
            RunCoroutines(false);
            RunCoroutines(true);
            foreach (KeyValuePair<float, Object> d in doomed.Where(d => d.Key <= Time.time + 1e-6f).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.Value);
            }
            Input.EndFrame();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
                if (pendingAsync != null) { pendingAsync.isDone = true; pendingAsync = null; }
            }
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames; i++) Frame();
        }

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            if (!builders.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            pendingScene = name;
            pendingAsync = op;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
        public static void LoadNow(string name)
        {
            foreach (GameObject go in Roots.Where(g => !g.keep).ToList()) DestroyNow(go);
            doomed.RemoveAll(d => d.Value.destroyed);
            Application.loadedLevelName = name;
            Build(builders[name]);
        }

        /// <summary>Forgets every object, scene, coroutine and pending load (between tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots.ToList()) DestroyNow(go);
            scene.Clear(); builders.Clear(); coroutines.Clear(); doomed.Clear();
            pendingScene = null; pendingAsync = null; building = 0;
            Resources.Clear();
            Time.timeScale = 1; Time.time = 0;
            Application.loadedLevelName = "";
            Input.Release();
        }
    }
}
