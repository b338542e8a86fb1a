// Stand-in for the Unity engine's run loop: scenes loaded by name, the lifecycle messages, frames and
// fixed steps on scaled time, Invoke, Destroy, Instantiate, SendMessage and trigger contacts.
// The start (example/) and the tests drive the game through this class.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FRAME = 0.02f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<string> keys = new HashSet<string>();
        internal static double time;

        private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static List<KeyValuePair<GameObject, GameObject>> contacts = new List<KeyValuePair<GameObject, GameObject>>();
        private static List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static bool building, inFrame;
        private static string pendingLoad;
        private static float fixedSteps;

        public static bool quit;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>
        /// Destroys what DontDestroyOnLoad did not keep, builds the scene, then wakes its active
        /// components in creation order. Asked for during a frame, it happens when the frame ends.
        /// </summary>
        public static void LoadScene(string name)
        {
            if (inFrame) { pendingLoad = name; return; }
            if (!scenes.ContainsKey(name)) { Debug.LogError("no scene named " + name); return; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) Destroy(go);
            contacts.Clear();
            Application.loadedLevelName = name;
            int first = objects.Count;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first).ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Wake(c);
        }

        /// <summary>Takes an object built for a scene out of it, as a prefab for Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform) Prefab(child.gameObject);
            return go;
        }

        /// <summary>One frame of 0.02 s: fixed steps on scaled time, Update, animations, due Invokes.</summary>
        public static void Step()
        {
            inFrame = true;
            try
            {
                StartAll();
                fixedSteps += Time.timeScale;
                // A frame here always lasts 0.02 s, unlike Unity's real frame time, so the time
                // scale alone sets the fixed-step count. At 1 there is one per frame. At 0.5 there
                // is one every second frame, since 0.5 and then 1.0 passes 0.999. At 0 there are
                // none.
                while (fixedSteps > 0.999f)
                {
                    fixedSteps -= 1f;
                    Time.deltaTime = Time.fixedDeltaTime;
                    Each("FixedUpdate");
                    foreach (KeyValuePair<GameObject, GameObject> pair in contacts.ToArray())
                    {
                        Contact(pair.Key, pair.Value, "Stay");
                        Contact(pair.Value, pair.Key, "Stay");
                    }
                }
                Time.deltaTime = FRAME * Time.timeScale;
                time += FRAME * (double)Time.timeScale;
                Each("Update");
                foreach (GameObject go in objects.ToArray())
                    foreach (Component c in go.components.ToArray())
                        if (c is Behaviour b && b.enabled && !c.destroyed && go.activeInHierarchy && !(c is MonoBehaviour)) c.Tick();
                foreach (Tuple<MonoBehaviour, string, double> due in invokes.ToArray())
                    if (due.Item3 <= time + 1e-6)
                    {
                        invokes.Remove(due);
                        Call(due.Item1, due.Item2);
                    }
            }
            finally { inFrame = false; }
            if (pendingLoad != null)
            {
                string next = pendingLoad;
                pendingLoad = null;
                LoadScene(next);
            }
        }

        /// <summary>The first active object with this name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>Sends a message to every component of the object (a button, slider or animation event).</summary>
        public static void Send(GameObject go, string method, object value = null)
        {
            StartAll();
            foreach (Component c in go.components.ToArray())
                if (value == null) Call(c, method); else Call(c, method, value);
        }

        public static void SetKey(string key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }

        /// <summary>A and B start to overlap: each side gets OnTriggerEnter2D / OnTriggerEnter.</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            StartAll();
            contacts.Add(new KeyValuePair<GameObject, GameObject>(a, b));
            Contact(a, b, "Enter");
            Contact(b, a, "Enter");
        }

        public static void Part(GameObject a, GameObject b)
        {
            if (contacts.RemoveAll(p => p.Key == a && p.Value == b || p.Key == b && p.Value == a) == 0) return;
            Contact(a, b, "Exit");
            Contact(b, a, "Exit");
        }

        /// <summary>Every active object by its path, with its position and its components' visible state.</summary>
        public static void Show()
        {
            Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                string path = go.name;
                for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
                string line = path + " " + go.transform.position;
                foreach (Component c in go.components)
                    if (c.Show() != null) line += ", " + c.Show();
                Console.WriteLine(line);
            }
        }

        /// <summary>
        /// Trigger messages go out whenever both objects carry a collider of the same kind, and
        /// only for pairs given to Touch. Unlike Unity, neither collider has to be a trigger and no
        /// Rigidbody is needed.
        /// </summary>
        static void Contact(GameObject a, GameObject b, string phase)
        {
            if (!a || !b || !a.activeInHierarchy || !b.activeInHierarchy) return;
            Collider2D other2D = b.GetComponent<Collider2D>();
            if (other2D != null && a.GetComponent<Collider2D>() != null) Send(a, "OnTrigger" + phase + "2D", other2D);
            Collider other = b.GetComponent<Collider>();
            if (other != null && a.GetComponent<Collider>() != null) Send(a, "OnTrigger" + phase, other);
        }

        static void StartAll()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray()) Started(c);
        }

        static bool Started(Component c)
        {
            if (!(c is MonoBehaviour b) || !b.enabled || c.destroyed || !c.go.activeInHierarchy) return false;
            if (!c.started)
            {
                c.started = true;
                Call(c, "Start");
            }
            return !c.destroyed;
        }

        static void Each(string message)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (Started(c)) Call(c, message);
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(Tuple.Create(target, method, time + delay));
        }

        /// <summary>
        /// Calls a message method found by name up the class hierarchy, private ones included; the
        /// most derived one is called once. An exception is logged and the engine goes on.
        /// </summary>
        internal static void Call(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return;
            string key = c.GetType().FullName + "." + name + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == args.Length && method == null) method = m;
                methods[key] = method;
            }
            try { method?.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + c.GetType().Name + "." + name); }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(r.type) == null) AddComponent(go, r.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (!building && !go.prefab && go.activeInHierarchy) Wake(c);
            return c;
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled) Enable(b, true);
        }

        internal static void Enable(Behaviour b, bool on)
        {
            Call(b, on ? "OnEnable" : "OnDisable");
            if (on) b.Enabled();
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelf == value) return;
            bool was = go.activeInHierarchy;
            go.activeSelf = value;
            if (!building && !go.prefab && was != go.activeInHierarchy) Activate(go, value);
        }

        static void Activate(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
                if (on) Wake(c);
                else if (c is Behaviour b && b.enabled && c.awoken) Enable(b, false);
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Activate(child.gameObject, on);
        }

        /// <summary>
        /// Destruction happens at once here: OnDisable and OnDestroy run and the object leaves the
        /// list during the call. Unity's Object.Destroy waits until after the current Update loop.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) Destroy(child.gameObject);
                foreach (Component c in go.components.ToArray()) Remove(c, go.activeInHierarchy);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
                contacts.RemoveAll(p => p.Key == go || p.Value == go);
            }
            else
            {
                Component c = (Component)obj;
                Remove(c, c.go.activeInHierarchy);
                c.go.components.Remove(c);
            }
        }

        static void Remove(Component c, bool active)
        {
            if (c.awoken && active && c is Behaviour b && b.enabled) Call(c, "OnDisable");
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            invokes.RemoveAll(i => i.Item1 == c);
        }

        /// <summary>
        /// Clones the whole hierarchy with its components' field values; references inside the
        /// hierarchy point at the clones. The clone keeps the original's active flag.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(original, map);
            clone.name += "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(Transform) && pair.Key is Component; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        if (value is Object o && map.ContainsKey(o)) value = map[o];
                        f.SetValue(pair.Value, value);
                    }
            if (!building && clone.activeInHierarchy) Activate(clone, true);
            return clone;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(original.name);
            clone.tag = original.tag;
            clone.activeSelf = original.activeSelf;
            clone.transform.localScale = original.transform.localScale;
            clone.transform.rotation = original.transform.rotation;
            map[original] = clone;
            map[original.transform] = clone.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.parent = clone.transform;
                childClone.transform.position = child.position - original.transform.position;
            }
            return clone;
        }
    }
}
