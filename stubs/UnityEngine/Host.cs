// Not Unity's API: the host side of the engine stand-in, used only by the start (example/) and the tests. It holds the
// build list and scene builder, runs frames on simulated time and hands in input; Unity itself does this part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static List<string> scenes = new List<string>();
        public static Action<string> sceneBuilder;
        public static float step = 0.02f;
        public static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string dataPath = ".";
        public static Quaternion gyroAttitude = Quaternion.identity;
        public static Touch[] nextTouches;
        public static bool quitRequested;
        public static int screenWidth = 640, screenHeight = 960;
        public static List<GameObject> objects = new List<GameObject>();

        internal class Invocation { public MonoBehaviour owner; public string method; public float time, rate; }
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static string pendingLoad, loadedLevelName = "";
        internal static int loadedLevel;
        internal static Touch[] touches = new Touch[0];
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static int building;

        /// <summary>Destroys every object, kept ones too, and starts time and the messenger afresh.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            asyncLoads.Clear();
            pendingLoad = null;
            loadedLevelName = "";
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            quitRequested = false;
            nextTouches = null;
            touches = new Touch[0];
            global::Messenger.Cleanup();
        }

        /// <summary>Objects made inside get Awake and OnEnable once make returns, as in a scene load.</summary>
        public static void Build(Action make)
        {
            building++;
            try { make(); }
            finally { building--; }
            if (building == 0) foreach (GameObject go in objects.ToArray()) Awaken(go);
        }

        /// <summary>Marks an object and its children as an asset: no messages, never found, copies are scene objects.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject o in Tree(go))
            {
                o.asset = true;
                objects.Remove(o);
            }
            return go;
        }

        public static void Boot()
        {
            Reset();
            Load(scenes[0]);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0 && !quitRequested; i--) Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.realtimeSinceStartup += step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            touches = nextTouches ?? new Touch[0];
            nextTouches = null;
            for (bool again = true; again; )
            {
                again = false;
                foreach (Component c in Running(false))
                {
                    c.started = again = true;
                    Call(c, "Start", null);
                }
            }
            // FixedUpdate runs exactly once per frame here and is skipped while timeScale is 0,
            // whereas Unity runs it zero or more times a frame, once for each fixed time step that
            // has passed.
            if (Time.timeScale > 0) Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!coroutines.Contains(co) || !Ready(co)) continue;
                Step(co);
                if (co.done) coroutines.Remove(co);
            }
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.time) continue;
                if (i.rate < 0) invokes.Remove(i);
                else i.time += Math.Max(i.rate, step);
                Call(i.owner, i.method, null);
            }
            Broadcast("LateUpdate");
            EndOfFrame();
        }

        /// <summary>Sends a message to every active object, e.g. OnApplicationPause(true) or OnApplicationQuit.</summary>
        public static void SendToAll(string message, object arg = null)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy && c.awoken && !c.destroyed) Call(c, message, arg);
            }
        }

        static List<Component> Running(bool started)
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components) if (c.enabledCalled && c.started == started && !c.destroyed) list.Add(c);
            }
            return list;
        }

        static void Broadcast(string message)
        {
            foreach (Component c in Running(true)) if (c.enabledCalled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, message, null);
        }

        static void EndOfFrame()
        {
            for (bool again = true; again; )
            {
                again = false;
                foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                {
                    if (d.Value > Time.time) continue;
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                    again = true;
                }
            }
            List<string> loads = new List<string>();
            if (pendingLoad != null) loads.Add(pendingLoad);
            pendingLoad = null;
            foreach (AsyncOperation op in asyncLoads.ToArray())
            {
                // Every async load gains a quarter per frame and finishes on the fourth frame
                // whatever the scene, while Unity's progress follows the real loading work.
                op.progress = Math.Min(1f, op.progress + 0.25f);
                if (op.progress < 1) continue;
                op.isDone = true;
                asyncLoads.Remove(op);
                loads.Add(op.scene);
            }
            foreach (string scene in loads) Load(scene);
        }

        internal static void Load(string name)
        {
            int index = scenes.IndexOf(name);
            if (index < 0)
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null && !go.kept) DestroyNow(go);
            loadedLevelName = name;
            loadedLevel = index;
            Build(() => { if (sceneBuilder != null) sceneBuilder(name); });
            SendToAll("OnLevelWasLoaded", index);
        }

        internal static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++) foreach (Transform t in list[i].transform.children) list.Add(t.gameObject);
            return list;
        }

        internal static List<GameObject> ActiveIn(GameObject go) { return Tree(go).FindAll(o => o.activeInHierarchy); }

        /// <summary>After an activity change: OnDisable where the tree went inactive, Awake/OnEnable where it came active.</summary>
        internal static void Refresh(GameObject go, List<GameObject> before)
        {
            foreach (GameObject o in Tree(go)) if (before.Contains(o) && !o.activeInHierarchy) Deactivate(o);
            foreach (GameObject o in Tree(go)) if (!before.Contains(o)) Awaken(o);
        }

        internal static void Awaken(GameObject go)
        {
            if (building > 0 || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (!c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake", null);
                }
                if (!go.activeInHierarchy) return;
                Behaviour b = c as Behaviour;
                if (b != null && b.enabled && !c.enabledCalled && !c.destroyed)
                {
                    c.enabledCalled = true;
                    Call(c, "OnEnable", null);
                }
            }
        }

        internal static void Disable(Component c)
        {
            c.enabledCalled = false;
            Call(c, "OnDisable", null);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c.enabledCalled) Disable(c);
            Stop(c => c.gameObject == go);
        }

        static void Stop(Predicate<Component> of)
        {
            coroutines.RemoveAll(co => of(co.owner));
            invokes.RemoveAll(i => of(i.owner));
        }

        internal static void DestroyLater(Object o, float t) { destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        /// <summary>
        /// Only GameObjects and non-Transform components are torn down; a Transform or any other
        /// Object is just flagged destroyed, whereas Unity refuses to destroy a Transform component
        /// and logs an error.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            GameObject go = o as GameObject;
            Component component = o as Component;
            if (go != null)
            {
                List<GameObject> tree = Tree(go), active = ActiveIn(go);
                foreach (GameObject x in tree) if (active.Contains(x)) Deactivate(x);
                foreach (GameObject x in tree) foreach (Component c in x.components.ToArray()) if (c.awoken && !c.destroyed) Call(c, "OnDestroy", null);
                foreach (GameObject x in tree)
                {
                    x.destroyed = true;
                    foreach (Component c in x.components) c.destroyed = true;
                    objects.Remove(x);
                }
                Stop(c => c.destroyed);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (component != null && !(component is Transform))
            {
                if (component.enabledCalled) Disable(component);
                if (component.awoken) Call(component, "OnDestroy", null);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                Stop(c => c == component);
            }
            else o.destroyed = true;
        }

        /// <summary>Calls a message by name at any access; a one-parameter method gets value. Errors are logged, as Unity does.</summary>
        internal static bool Call(Component c, string name, object value)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
                if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static object Invoke(MonoBehaviour c, string name, object value)
        {
            MethodInfo m = Find(c.GetType(), name);
            return m == null ? null : m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
        }

        static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> known;
            if (!methods.TryGetValue(type, out known)) methods[type] = known = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (known.TryGetValue(name, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
                }
            }
            return known[name] = found;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, rate = rate });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { owner = owner, name = name };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            if (co.wait is WaitForSeconds) return Time.time >= co.readyTime;
            if (co.wait is AsyncOperation) return ((AsyncOperation)co.wait).isDone;
            if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
            // Any other yielded value, null included, resumes on the next frame after Update,
            // while Unity resumes WaitForEndOfFrame later in the same frame and WaitForFixedUpdate
            // after the next FixedUpdate.
            return Time.frameCount >= co.readyFrame;
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator)
                {
                    co.stack.Push((IEnumerator)top.Current);
                    continue;
                }
                co.wait = top.Current;
                co.readyFrame = Time.frameCount + 1;
                if (co.wait is WaitForSeconds) co.readyTime = Time.time + ((WaitForSeconds)co.wait).seconds;
                return;
            }
            co.done = true;
        }

        /// <summary>Copies a GameObject tree with its components' serialized fields; references inside point at the copies.</summary>
        internal static Object Clone(Object original, Tuple<Vector3, Quaternion> place)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            building++;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                }
            }
            finally { building--; }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = place == null ? source.transform.position : place.Item1;
            copy.transform.localRotation = place == null ? source.transform.rotation : place.Item2;
            if (building == 0) foreach (GameObject go in Tree(copy)) Awaken(go);
            return original is Component ? map[original] : copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            map[source] = go;
            map[source.transform] = go.transform;
            go.active = source.active;
            go.layer = source.layer;
            go.tag = source.tag;
            if (parent != null) go.transform.Attach(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.owner = go;
                go.components.Add(n);
                map[c] = n;
                if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
            }
            foreach (Transform child in source.transform.children.ToArray()) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                    object value;
                    if (CopyValue(f.GetValue(source), f.FieldType, map, out value)) f.SetValue(target, value);
                }
            }
        }

        /// <summary>A value as Unity serializes it: objects by reference (remapped), plain data by value.</summary>
        static bool CopyValue(object value, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            // Any struct is copied here and a null field stays null, while Unity serializes only
            // its own structs and those marked Serializable, and fills a null field of a
            // Serializable class with a new instance.
            if (value == null || type.IsValueType || type == typeof(string)) return true;
            Object o = value as Object;
            if (o != null)
            {
                Object mapped;
                if (map.TryGetValue(o, out mapped)) result = mapped;
                return true;
            }
            // Arrays and lists nested inside one another are copied at every level here, while
            // Unity's serializer skips jagged arrays and lists of lists.
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList source = (IList)value;
                IList list = type.IsArray ? Array.CreateInstance(element, source.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < source.Count; i++)
                {
                    object item;
                    if (!CopyValue(source[i], element, map, out item)) return false;
                    if (type.IsArray) list[i] = item;
                    else list.Add(item);
                }
                result = list;
                return true;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                result = Activator.CreateInstance(type, true);
                CopyFields(value, result, map);
                return true;
            }
            return false;
        }
    }
}
