// Stands in for the Unity engine's player loop and scene host (the part of Unity that runs around the game's code):
// frame tick, MonoBehaviour lifecycle, coroutines, Invoke, SendMessage, Destroy, scenes, Instantiate and the
// inspector links a scene would have held. The player and tests drive it through this class.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        // Scene builders by scene name (filled by the player).
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        // "TypeName.fieldName" -> length given to a null inspector array field when the component is added.
        public static Dictionary<string, int> arrayLengths = new Dictionary<string, int>();
        // Whether WebCamTexture.devices lists a camera.
        public static bool hasCamera;
        // What GUI.Label/GUI.Box drew during RunOnGUI.
        public static List<string> guiText = new List<string>();
        // Set by Application.Quit.
        public static bool quitRequested;
        // Exceptions thrown by game code that the engine called (Unity logs them and goes on).
        public static readonly List<Exception> errors = new List<Exception>();

        internal static readonly object sync = new object();
        internal static double now;
        internal static string sceneName = "";
        [ThreadStatic] internal static GameObject constructing;
        [ThreadStatic] static int linkDepth;
        static bool inEndOfFrame;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<AsyncOperation> sceneOps = new List<AsyncOperation>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> methods = new ConcurrentDictionary<(Type, string), MethodInfo>();

        class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public MethodInfo method;
            public double at, repeat;
        }

        // ---------------------------------------------------------------- public API

        public static void Post(Action work)
        {
            posted.Enqueue(work);
        }

        public static void PressKey(KeyCode key)
        {
            lock (sync)
                keysNext.Add(key);
        }

        public static GameObject[] Roots()
        {
            lock (sync)
                return roots.FindAll(r => !r.destroyed).ToArray();
        }

        public static void SetDataFolder(string dir)
        {
            Application.setFolder(dir);
            PlayerPrefs.load();
        }

        public static void RunOnGUI()
        {
            guiText.Clear();
            foreach (MonoBehaviour b in snapshotBehaviours())
                if (b.running && !b.destroyed)
                    message(b, "OnGUI");
        }

        public static void Reset()
        {
            foreach (GameObject r in Roots())
                destroyNow(r);
            lock (sync)
            {
                roots.Clear();
                behaviours.Clear();
                coroutines.Clear();
                invocations.Clear();
                destroys.Clear();
                sceneOps.Clear();
                keysNext.Clear();
                keysDown.Clear();
            }
            while (posted.TryDequeue(out _)) { }
            Resources.clear();
            guiText.Clear();
            lock (errors)
                errors.Clear();
            now = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            sceneName = "";
            quitRequested = false;
            hasCamera = false;
        }

        // Advances time by `seconds` and runs one frame.
        public static void Tick(float seconds)
        {
            // A frame here runs posted work, scene loads, Start, Update, Invoke calls, coroutines,
            // LateUpdate, end-of-frame coroutines and due destroys; nothing like Unity's
            // FixedUpdate or physics step is run.
            Time.frameCount++;
            Time.deltaTime = seconds;
            now += seconds;
            lock (sync)
            {
                keysDown = keysNext;
                keysNext = new HashSet<KeyCode>();
            }
            while (posted.TryDequeue(out Action work))
                safe(work);
            stepSceneOps();

            MonoBehaviour[] bs = snapshotBehaviours();
            foreach (MonoBehaviour b in bs)
                if (b.running && !b.started && !b.destroyed)
                {
                    b.started = true;
                    if (message(b, "Start") is IEnumerator routine)
                        startCoroutine(b, routine, null);
                }
            foreach (MonoBehaviour b in bs)
                if (b.running && b.started && !b.destroyed)
                    message(b, "Update");
            runInvocations();
            runCoroutines();
            foreach (MonoBehaviour b in snapshotBehaviours())
                if (b.running && b.started && !b.destroyed)
                    message(b, "LateUpdate");
            inEndOfFrame = true;
            try
            {
                runCoroutines();
            }
            finally
            {
                inEndOfFrame = false;
            }
            runDestroys();
            lock (sync)
                keysDown = new HashSet<KeyCode>();
        }

        // ---------------------------------------------------------------- objects and hierarchy

        internal static Component create(GameObject go, Type type)
        {
            GameObject prev = constructing;
            constructing = go;
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                constructing = prev;
            }
        }

        internal static void addRoot(GameObject go)
        {
            lock (sync)
                roots.Add(go);
        }

        internal static Component[] componentsOf(GameObject go)
        {
            lock (sync)
                return go.components.ToArray();
        }

        static List<MonoBehaviour> behavioursOf(GameObject go)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            lock (sync)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b)
                        list.Add(b);
            return list;
        }

        static MonoBehaviour[] snapshotBehaviours()
        {
            lock (sync)
                return behaviours.ToArray();
        }

        // The object and all its descendants, parents first.
        internal static List<GameObject> subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            lock (sync)
                addSubtree(go.transform, list);
            return list;
        }

        static void addSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.children)
                addSubtree(c, list);
        }

        internal static Component findComponent(GameObject go, Type type)
        {
            lock (sync)
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        return c;
            return null;
        }

        internal static bool canAdd(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour)
                && type != typeof(Transform)
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        internal static Component addComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform))
                return go.transform;
            if (!canAdd(type))
            {
                Debug.LogError("AddComponent: " + type + " can't be added to " + go.name);
                return null;
            }
            Component c = attach(go, create(go, type));
            link(c);
            if (c is MonoBehaviour b && go.activeInHierarchy)
                enable(b);
            return c;
        }

        static Component attach(GameObject go, Component c)
        {
            lock (sync)
            {
                go.components.Add(c);
                if (c is MonoBehaviour b)
                    behaviours.Add(b);
            }
            return c;
        }

        // Scene-less inspector links: a null public or [SerializeField] field of a GameObject/Component type gets a
        // child named after the field carrying that type; a null array field gets Host.arrayLengths elements.
        static void link(Component c)
        {
            if (linkDepth > 4)
                return;
            linkDepth++;
            try
            {
                Type own = c.GetType();
                for (Type t = own; t != null && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(HideInInspector), false))
                            continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                            continue;
                        if (f.GetValue(c) != null)
                            continue;
                        Type ft = f.FieldType;
                        if (ft.IsArray)
                        {
                            Type et = ft.GetElementType();
                            if (!linkable(et, own))
                                continue;
                            if (!arrayLengths.TryGetValue(own.Name + "." + f.Name, out int n) && !arrayLengths.TryGetValue(t.Name + "." + f.Name, out n))
                                continue;
                            Array arr = Array.CreateInstance(et, n);
                            for (int i = 0; i < n; i++)
                                arr.SetValue(linkTo(c.transform, f.Name + i, et), i);
                            f.SetValue(c, arr);
                        }
                        else if (linkable(ft, own))
                        {
                            f.SetValue(c, linkTo(c.transform, f.Name, ft));
                        }
                    }
            }
            finally
            {
                linkDepth--;
            }
        }

        static bool linkable(Type t, Type owner)
        {
            return t == typeof(GameObject) || t == typeof(Transform) || (canAdd(t) && !t.IsAssignableFrom(owner));
        }

        static object linkTo(Transform parent, string name, Type type)
        {
            Transform child = parent.Find(name);
            if (type == typeof(GameObject))
                return child.gameObject;
            return child.gameObject.GetComponent(type);
        }

        internal static Transform newChild(Transform parent, string name)
        {
            GameObject go = new GameObject(name);
            go.layer = parent.gameObject.layer;
            setParent(go.transform, parent, false);
            return go.transform;
        }

        internal static void setParent(Transform t, Transform p, bool worldPositionStays)
        {
            if (t.parentT == p)
                return;
            Vector3 world = t.position;
            changeActive(t.gameObject, () =>
            {
                lock (sync)
                {
                    if (t.parentT != null)
                        t.parentT.children.Remove(t);
                    else
                        roots.Remove(t.gameObject);
                    t.parentT = p;
                    if (p != null)
                        p.children.Add(t);
                    else if (!t.gameObject.isAsset)
                        roots.Add(t.gameObject);
                }
            });
            if (worldPositionStays)
                t.position = world;
        }

        // GameObject.Find: the first name is looked for among the roots, then anywhere; missing objects are created.
        internal static GameObject find(string path)
        {
            // Unlike Unity's GameObject.Find, which returns only active objects and null when
            // nothing matches, inactive objects are found here too and a new object is made for a
            // missing first name.
            string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return null;
            GameObject first = null;
            foreach (GameObject r in Roots())
                if (r.name == parts[0])
                {
                    first = r;
                    break;
                }
            if (first == null && !path.StartsWith("/"))
            {
                lock (sync)
                {
                    Queue<Transform> queue = new Queue<Transform>();
                    foreach (GameObject r in roots)
                        queue.Enqueue(r.transform);
                    while (first == null && queue.Count > 0)
                    {
                        foreach (Transform c in queue.Dequeue().children)
                        {
                            if (c.gameObject.name == parts[0])
                            {
                                first = c.gameObject;
                                break;
                            }
                            queue.Enqueue(c);
                        }
                    }
                }
            }
            if (first == null)
                first = new GameObject(parts[0]);
            Transform t = first.transform;
            for (int i = 1; i < parts.Length; i++)
                t = t.Find(parts[i]);
            return t.gameObject;
        }

        // ---------------------------------------------------------------- activation

        internal static void setActive(GameObject go, bool value)
        {
            if (go.selfActive == value)
                return;
            changeActive(go, () => go.selfActive = value);
        }

        // Runs a change and then Awake/OnEnable or OnDisable on the objects whose activeInHierarchy it changed.
        static void changeActive(GameObject go, Action change)
        {
            List<GameObject> sub = subtree(go);
            bool[] before = new bool[sub.Count];
            for (int i = 0; i < sub.Count; i++)
                before[i] = sub[i].activeInHierarchy;
            change();
            for (int i = 0; i < sub.Count; i++)
            {
                bool after = sub[i].activeInHierarchy;
                if (after == before[i])
                    continue;
                foreach (MonoBehaviour b in behavioursOf(sub[i]))
                {
                    if (after)
                    {
                        enable(b);
                    }
                    else
                    {
                        disable(b);
                        stopCoroutines(b, c => true);
                    }
                }
            }
        }

        static void enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                message(b, "Awake");
            }
            if (!b.destroyed && !b.running && b.enabled && b.gameObject.activeInHierarchy)
            {
                b.running = true;
                message(b, "OnEnable");
            }
        }

        static void disable(MonoBehaviour b)
        {
            if (b.running)
            {
                b.running = false;
                message(b, "OnDisable");
            }
        }

        internal static void enabledChanged(MonoBehaviour b)
        {
            if (!b.enabled)
                disable(b);
            else if (b.awoken && b.gameObject != null && b.gameObject.activeInHierarchy)
                enable(b);
        }

        // ---------------------------------------------------------------- destroy

        internal static void destroyLater(Object o, float t)
        {
            if ((object)o == null)
                return;
            lock (sync)
                destroys.Add(new KeyValuePair<Object, double>(o, now + t));
        }

        static void runDestroys()
        {
            List<Object> due = new List<Object>();
            lock (sync)
            {
                destroys.RemoveAll(d =>
                {
                    if (d.Value > now)
                        return false;
                    due.Add(d.Key);
                    return true;
                });
            }
            foreach (Object o in due)
                destroyNow(o);
        }

        internal static void destroyNow(Object o)
        {
            if ((object)o == null || o.destroyed)
                return;
            if (o is GameObject go)
            {
                List<GameObject> sub = subtree(go);
                foreach (GameObject g in sub)
                    foreach (MonoBehaviour b in behavioursOf(g))
                        disable(b);
                foreach (GameObject g in sub)
                    foreach (MonoBehaviour b in behavioursOf(g))
                        if (b.awoken)
                            message(b, "OnDestroy");
                lock (sync)
                {
                    Transform p = go.transform.parentT;
                    if (p != null)
                        p.children.Remove(go.transform);
                    else
                        roots.Remove(go);
                    foreach (GameObject g in sub)
                    {
                        g.destroyed = true;
                        foreach (Component c in g.components)
                        {
                            c.destroyed = true;
                            if (c is MonoBehaviour b)
                                behaviours.Remove(b);
                        }
                    }
                }
            }
            else if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    disable(b);
                    if (b.awoken)
                        message(b, "OnDestroy");
                }
                lock (sync)
                {
                    c.gameObject?.components.Remove(c);
                    c.destroyed = true;
                    if (c is MonoBehaviour mb)
                        behaviours.Remove(mb);
                }
            }
            else
            {
                o.destroyed = true;
            }
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object clone(Object original, Transform parent)
        {
            if ((object)original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object o = original.copy();
                o.name = original.name + "(Clone)";
                return o;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = copyTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                {
                    copyFields(c, (Component)pair.Value, map);
                    if (c is Behaviour b)
                        ((Behaviour)pair.Value).enabled = b.enabled;
                }
            if (parent != null)
                setParent(root.transform, parent, false);
            foreach (GameObject g in subtree(root))
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour b in behavioursOf(g))
                        enable(b);
            return original is Component ? (Object)map[original] : root;
        }

        static GameObject copyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name);
            g.selfActive = src.selfActive;
            g.layer = src.layer;
            Transform st = src.transform, gt = g.transform;
            gt.localPosition = st.localPosition;
            gt.localEulerAngles = st.localEulerAngles;
            gt.localScale = st.localScale;
            map[src] = g;
            map[st] = gt;
            foreach (Component c in componentsOf(src))
                if (!(c is Transform))
                    map[c] = attach(g, create(g, c.GetType()));
            Transform[] kids;
            lock (sync)
                kids = st.children.ToArray();
            foreach (Transform k in kids)
            {
                GameObject gc = copyTree(k.gameObject, map);
                lock (sync)
                {
                    roots.Remove(gc);
                    gc.transform.parentT = gt;
                    gt.children.Add(gc.transform);
                }
            }
            return g;
        }

        // Copies what Unity would serialize: public and [SerializeField] fields (all fields of the stand-ins'
        // own types), remapping references to objects inside the cloned tree.
        static void copyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    if (t.Assembly != typeof(Host).Assembly && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                        continue;
                    f.SetValue(dst, remap(f.GetValue(src), map));
                }
        }

        static object remap(object v, Dictionary<object, object> map)
        {
            if (v == null)
                return null;
            if (v is Object o)
                return map.TryGetValue(o, out object r) ? r : v;
            if (v is Array a)
            {
                Array c = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < c.Length; i++)
                        c.SetValue(remap(a.GetValue(i), map), i);
                return c;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList c = (IList)Activator.CreateInstance(vt);
                foreach (object x in (IList)v)
                    c.Add(remap(x, map));
                return c;
            }
            // Any other reference value, such as a plain class instance, is passed through, so
            // original and clone share it, while Unity's Instantiate gives the clone its own copy
            // of a serialized [Serializable] class field.
            return v;
        }

        // ---------------------------------------------------------------- scenes

        internal static void loadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            // The old scene's roots are destroyed and the builder runs within this call, whereas
            // Unity's SceneManager.LoadScene finishes loading in the next frame.
            foreach (GameObject r in Roots())
                if (!r.keep)
                    destroyNow(r);
            sceneName = name;
            build();
        }

        internal static AsyncOperation loadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            op.scene = name;
            lock (sync)
                sceneOps.Add(op);
            return op;
        }

        // A scene loads in one frame (progress 0.9), then activates once allowSceneActivation is true.
        static void stepSceneOps()
        {
            AsyncOperation[] ops;
            lock (sync)
                ops = sceneOps.ToArray();
            foreach (AsyncOperation op in ops)
            {
                if (op.prog < 0.9f)
                {
                    op.prog = 0.9f;
                }
                else if (op.allowSceneActivation)
                {
                    lock (sync)
                        sceneOps.Remove(op);
                    loadScene(op.scene);
                    op.finish();
                }
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null)
                return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
            c.stack.Push(routine);
            lock (sync)
                coroutines.Add(c);
            step(c);
            return c;
        }

        internal static void stopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            lock (sync)
            {
                coroutines.RemoveAll(c =>
                {
                    if (c.owner != (object)owner || !match(c))
                        return false;
                    c.done = true;
                    return true;
                });
            }
        }

        static void finish(Coroutine c)
        {
            c.done = true;
            lock (sync)
                coroutines.Remove(c);
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested, its caller waits for it.
        static void step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    report(e);
                    finish(c);
                    return;
                }
                if (c.done)
                    return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        finish(c);
                        // a caller waiting on this coroutine goes on at once, as in Unity
                        Coroutine[] waiting;
                        lock (sync)
                            waiting = coroutines.FindAll(x => x.wait == c).ToArray();
                        foreach (Coroutine x in waiting)
                            step(x);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = y;
                c.waitFrame = Time.frameCount;
                c.waitInEndOfFrame = inEndOfFrame;
                if (y is WaitForSeconds w)
                    c.resumeAt = now + w.seconds;
                return;
            }
        }

        static bool ready(Coroutine c)
        {
            object y = c.wait;
            if (y is WaitForEndOfFrame)
                return inEndOfFrame && (Time.frameCount > c.waitFrame || !c.waitInEndOfFrame);
            if (inEndOfFrame || Time.frameCount <= c.waitFrame)
                return false;
            if (y is WaitForSeconds)
                return now >= c.resumeAt;
            if (y is Coroutine inner)
                return inner.done;
            if (y is CustomYieldInstruction custom)
                return !custom.keepWaiting;
            if (y is AsyncOperation op)
                return op.isDone;
            return true;
        }

        static void runCoroutines()
        {
            Coroutine[] list;
            lock (sync)
                list = coroutines.ToArray();
            foreach (Coroutine c in list)
            {
                if (c.done)
                    continue;
                if (!c.owner || c.owner.gameObject == null)
                {
                    finish(c);
                    continue;
                }
                if (ready(c))
                    step(c);
            }
        }

        // ---------------------------------------------------------------- Invoke, SendMessage

        internal static void invoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            MethodInfo m = method(owner.GetType(), name);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            lock (sync)
                invocations.Add(new Invocation { owner = owner, name = name, method = m, at = now + time, repeat = repeat });
        }

        internal static void cancelInvoke(MonoBehaviour owner, string name)
        {
            lock (sync)
                invocations.RemoveAll(i => i.owner == (object)owner && (name == null || i.name == name));
        }

        internal static bool isInvoking(MonoBehaviour owner, string name)
        {
            lock (sync)
                return invocations.Exists(i => i.owner == (object)owner && (name == null || i.name == name));
        }

        // Due invocations run in time order; a repeating one catches up on every period the tick passed.
        static void runInvocations()
        {
            for (int guard = 0; guard < 100000; guard++)
            {
                Invocation next = null;
                lock (sync)
                {
                    invocations.RemoveAll(i => !i.owner);
                    foreach (Invocation i in invocations)
                        if (i.at <= now && (next == null || i.at < next.at))
                            next = i;
                    if (next == null)
                        return;
                    if (next.repeat > 0)
                        next.at += next.repeat;
                    else
                        invocations.Remove(next);
                }
                run(next.owner, next.method, null);
            }
        }

        internal static object callByName(MonoBehaviour b, string name, object value, bool hasValue)
        {
            MethodInfo m = hasValue ? method1(b.GetType(), name, value) : method(b.GetType(), name);
            return m == null ? null : run(b, m, hasValue ? new[] { value } : null);
        }

        internal static void sendMessage(GameObject go, string name, object value, bool hasValue)
        {
            if (!go.activeInHierarchy)
                return;
            bool received = false;
            foreach (MonoBehaviour b in behavioursOf(go))
            {
                MethodInfo m = hasValue ? method1(b.GetType(), name, value) : null;
                if (m != null)
                {
                    run(b, m, new[] { value });
                    received = true;
                }
                else if ((m = method(b.GetType(), name)) != null)
                {
                    run(b, m, null);
                    received = true;
                }
            }
            if (!received)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // A parameterless method by name, private ones and those of base classes too.
        static MethodInfo method(Type type, string name)
        {
            return methods.GetOrAdd((type, name), key => findMethod(key.Item1, key.Item2, p => p.Length == 0));
        }

        static MethodInfo method1(Type type, string name, object value)
        {
            return findMethod(type, name, p => p.Length == 1
                && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value)));
        }

        static MethodInfo findMethod(Type type, string name, Func<ParameterInfo[], bool> fits)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.ContainsGenericParameters && fits(m.GetParameters()))
                        return m;
            return null;
        }

        static object message(MonoBehaviour b, string name)
        {
            MethodInfo m = method(b.GetType(), name);
            return m == null ? null : run(b, m, null);
        }

        static object run(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                report(e.InnerException ?? e);
                return null;
            }
        }

        static void safe(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                report(e);
            }
        }

        static void report(Exception e)
        {
            lock (errors)
                errors.Add(e);
            Application.log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
        }
    }
}
