// Stand-in for the Unity player loop: the scene registry, frames of simulated time, the lifecycle messages,
// coroutines and invokes, destruction and the plain physics step. A host program drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation { internal MonoBehaviour owner; internal string method; internal float due; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<long> contacts = new HashSet<long>();
        static object pendingLevel;
        static float fixedAccumulator;
        internal static bool building;

        public static string LoadedLevelName { get; private set; }
        /// <summary>Set once the game asks to quit (Application.Quit).</summary>
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

        /// <summary>Marks an object built by a scene as a prefab: kept out of the scene, only cloned.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            roots.Remove(go);
            return go;
        }

        /// <summary>Loads a registered scene at once, as the player does at launch.</summary>
        public static void LoadScene(object level)
        {
            int index = level is int ? (int)level : scenes.First(s => s.Value.Key == (string)level).Key;
            foreach (GameObject go in roots.ToArray()) if (!go.kept) Destroy(go);
            var before = new HashSet<GameObject>(roots);
            LoadedLevelName = scenes[index].Key;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            foreach (GameObject go in roots.ToArray()) if (!before.Contains(go) && go.activeInHierarchy) Activate(go);
        }

        internal static void RequestLoad(object level) { pendingLevel = level; }

        public static void RunFrames(int frames) { for (int i = 0; i < frames && !QuitRequested; i++) Frame(); }
        public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds * 60f - 1e-3f)); }

        public static void Frame()
        {
            Time.Advance();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }

            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Call(b, "FixedUpdate");
                PhysicsStep(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }

            foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Call(b, "Update");

            foreach (Invocation i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (!Object.Dead(i.owner)) Call(i.owner, i.method);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.endOfFrame && c.lastFrame != Time.frameCount && (c.waitOn == null || c.waitOn.done) && c.waitUntil <= Time.time) Advance(c);
            foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Call(b, "LateUpdate");
            foreach (Coroutine c in coroutines.ToList()) if (c.endOfFrame) Advance(c);
            Input.EndFrame();

            if (pendingLevel != null)
            {
                object level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        /// <summary>Sends the pause and quit messages, as the player does when the app closes, and saves PlayerPrefs.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationPause", true);
            foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        /// <summary>What the renderer would draw: the active Texts of the scene, with their object names, in hierarchy order.</summary>
        public static IEnumerable<UI.Text> ActiveTexts()
        {
            foreach (GameObject go in AllObjects())
                if (Shown(go)) foreach (Component c in go.components) if (c is UI.Text t && t.enabled && !t.destroyed) yield return t;
        }

        /// <summary>Drawn: active, and not scaled to nothing.</summary>
        public static bool Shown(GameObject go)
        {
            Vector3 s = go.transform.lossyScale;
            return go.activeInHierarchy && Math.Abs(s.x) >= 1e-3f && Math.Abs(s.y) >= 1e-3f;
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in AllObjects())
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is MonoBehaviour m && !m.destroyed) list.Add(m);
            return list;
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.awoken && b.enabledValue && b.gameObject.activeInHierarchy; }

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.FullName + "." + name + "/" + argc;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            methods[key] = found;
            return found;
        }

        internal static void Call(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return;
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator e) StartCoroutine((MonoBehaviour)c, e, null);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c.Enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        static List<Component> ActiveSubtree(GameObject go)
        {
            var list = new List<Component>();
            list.AddRange(go.components);
            foreach (Transform child in go.transform.children) if (child.gameObject.activeSelfValue) list.AddRange(ActiveSubtree(child.gameObject));
            return list;
        }

        internal static void Activate(GameObject go)
        {
            if (building) return;
            foreach (Component c in ActiveSubtree(go)) if (c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Deactivate(GameObject go)
        {
            if (building) return;
            foreach (Component c in ActiveSubtree(go))
            {
                if (c.awoken && c.Enabled) Call(c, "OnDisable");
                if (c is MonoBehaviour m) StopCoroutines(m, x => true);
            }
        }

        /// <summary>
        /// The object is torn down within this call, with OnDestroy sent and the object detached at
        /// once, whereas Unity's Object.Destroy takes effect only after the current Update loop.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (Object.Dead(o)) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                var c = o as Component;
                if (c != null)
                {
                    if (c.awoken && c.Enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
                    if (c.awoken) Call(c, "OnDestroy");
                    c.gameObject.components.Remove(c);
                    if (c is MonoBehaviour m) StopCoroutines(m, x => true);
                }
                o.destroyed = true;
                return;
            }
            if (go.activeInHierarchy) Deactivate(go);
            var all = new List<Component>();
            var stack = new Stack<GameObject>();
            stack.Push(go);
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop();
                all.AddRange(g.components);
                foreach (Transform child in g.transform.children) stack.Push(child.gameObject);
            }
            foreach (Component c in all) if (c.awoken) Call(c, "OnDestroy");
            foreach (Component c in all)
            {
                c.destroyed = true;
                c.gameObject.destroyed = true;
                if (c is MonoBehaviour m) { StopCoroutines(m, x => true); invokes.RemoveAll(i => i.owner == m); }
            }
            Transform t = go.transform;
            if (t.parentValue != null) t.parentValue.children.Remove(t); else roots.Remove(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, root = routine, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            c.endOfFrame = false;
            c.waitOn = null;
            c.waitUntil = -1f;
            while (!c.done)
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || c.stack.Count == 0) break;
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); break; }
                if (!moved) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                // A yield of null, or of any type not tested here, resumes on the next frame after
                // Update, so Unity's WaitForFixedUpdate, which resumes after the physics step, is
                // not imitated.
                if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) c.endOfFrame = true;
                else if (y is Coroutine other) c.waitOn = other;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        /// <summary>
        /// Bodies move by gravity and their velocity only and pass through one another: no
        /// collision response is applied, and only Enter messages are sent, never the Stay or Exit
        /// ones Unity sends.
        /// </summary>
        static void PhysicsStep(float dt)
        {
            var colliders = new List<Collider>();
            foreach (GameObject go in AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody rb && !rb.isKinematic)
                    {
                        if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * dt;
                        rb.transform.position += rb.velocity * dt;
                    }
                    if (c is Collider col && col.enabled) colliders.Add(col);
                }
            }
            var bounds = colliders.ToDictionary(c => c, c => c.WorldBounds());
            var now = new HashSet<long>();
            var events = new List<KeyValuePair<Collider, Collider>>();
            foreach (Collider a in colliders)
            {
                Rigidbody ra = a.attachedRigidbody;
                if (ra == null) continue;
                foreach (Collider b in colliders)
                {
                    if (a == b || b.attachedRigidbody == ra) continue;
                    int x = a.GetInstanceID(), y = b.GetInstanceID();
                    long key = ((long)Math.Min(x, y) << 32) | (uint)Math.Max(x, y);
                    if (now.Contains(key) || !Collider.Overlap(bounds[a], bounds[b])) continue;
                    now.Add(key);
                    if (!contacts.Contains(key)) events.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            }
            contacts = now;
            foreach (var e in events)
            {
                if (e.Key.destroyed || e.Value.destroyed) continue;
                // Pairs are reported whether or not either body is kinematic, while Unity sends no
                // collision messages for a kinematic body against another kinematic body or a
                // static collider, only trigger ones.
                bool trigger = e.Key.isTrigger || e.Value.isTrigger;
                Send(e.Key, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)e.Value : new Collision(e.Value));
                if (!e.Value.destroyed && !e.Key.destroyed) Send(e.Value, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)e.Key : new Collision(e.Key));
            }
        }

        static void Send(Collider self, string message, object other)
        {
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (GameObject go in targets)
                foreach (Component c in go.components.ToArray()) if (!go.destroyed) Call(c, message, other);
        }
    }
}
