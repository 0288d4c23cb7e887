// Stand-in for the Unity player loop. Not a Unity API: the host program registers its scene
// builders here and steps frames. One frame is 1/60 s of game time (times Time.timeScale): fixed
// steps of 0.02 s (FixedUpdate, then physics), Update, coroutines, invokes, LateUpdate, then the
// frame's destroys. Messages are found by name by reflection, public or not; an exception thrown
// by a message, a coroutine or an invoke is logged as an error and counted, and the frame goes on.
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
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool loading;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
        static double fixedClock;

        public static int ErrorCount { get; private set; }
        public static bool QuitRequested { get; internal set; }
        internal static string SceneName { get; private set; } = string.Empty;

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Runs frames for that much game time at the normal time scale.
        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            double dt = FrameTime * Time.timeScale;
            Time.current += dt;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && b.awoken && b.isActiveAndEnabled && !IsDying(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            while (fixedClock + Time.fixedDeltaTime <= Time.current + 1e-9)
            {
                fixedClock += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Resume(r => r.wait is WaitForFixedUpdate);
            }
            Time.deltaTime = (float)dt;
            Send("Update");
            // Any other yielded value, such as a nested IEnumerator, only resumes after Update of
            // the next frame; Unity runs a nested IEnumerator to its end first, and resumes
            // WaitForEndOfFrame within the same frame.
            Resume(r => r.wait == null ? Time.frameCount >= r.frame
                : r.wait is WaitForSeconds ? Time.current >= r.until
                : r.wait is WWW ? ((WWW)r.wait).isDone
                : !(r.wait is WaitForFixedUpdate) && Time.frameCount >= r.frame);
            RunInvokes();
            Send("LateUpdate");
            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
            {
                if (d.Value <= Time.current + 1e-9)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        // Clears everything the engine holds, for a fresh start in the same process (tests).
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            Physics.contacts.Clear();
            fixedClock = 0;
            Time.current = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.deltaTime = FrameTime;
            ErrorCount = 0;
            QuitRequested = false;
            SceneName = string.Empty;
            PlayerPrefs.Reload();
        }

        internal static void CountError()
        {
            ErrorCount++;
        }

        /// <summary>
        /// The scene is built within this call, and the old root objects are destroyed before it
        /// returns; Unity's SceneManager.LoadScene finishes loading only in the next frame.
        /// </summary>
        internal static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.persistent)
                {
                    DestroyNow(go);
                }
            }
            SceneName = name;
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                WakeObject(go);
            }
        }

        // ---- lifecycle ----

        static bool IsDying(Component c)
        {
            return c.destroyed || c.dying || c.gameObject.destroyed || c.gameObject.dying;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    Call(b, message);
                }
            }
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.destroyed || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (!b.live && b.isActiveAndEnabled)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
        }

        static void WakeObject(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                Wake(c);
            }
        }

        // Sends a message to every behaviour of an active object; true when one of them has it.
        internal static bool Message(GameObject go, string name, params object[] args)
        {
            bool received = false;
            if (!go.destroyed && go.activeInHierarchy)
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    received |= !b.destroyed && Call(b, name, args);
                }
            }
            return received;
        }

        static void WakeTree(GameObject go)
        {
            foreach (GameObject g in Tree(go).ToArray())
            {
                WakeObject(g);
            }
        }

        static void Disable(MonoBehaviour b)
        {
            if (b.live)
            {
                b.live = false;
                Call(b, "OnDisable");
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject g in Tree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (loading || go.activeInHierarchy == wasActive)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                WakeTree(go);
                return;
            }
            foreach (GameObject g in Tree(go).ToArray())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    Disable(b);
                    StopRoutines(b);
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || loading || !b.awoken)
            {
                return;
            }
            if (b.isActiveAndEnabled)
            {
                Wake(b);
            }
            else
            {
                Disable(b);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            obj.dying |= delay <= 0f;
            destroys.Add(new KeyValuePair<Object, double>(obj, Time.current + delay));
        }

        /// <summary>
        /// No OnDestroy message is sent to anything destroyed here, only OnDisable to behaviours
        /// that were live; Unity also sends OnDestroy to behaviours of objects that had been
        /// active.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour)
                {
                    Disable((MonoBehaviour)c);
                    Forget((MonoBehaviour)c);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject[] tree = Tree(go).ToArray();
            foreach (GameObject g in tree)
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    Disable(b);
                }
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour)
                    {
                        Forget((MonoBehaviour)c);
                    }
                }
            }
        }

        static void Forget(MonoBehaviour b)
        {
            behaviours.Remove(b);
            StopRoutines(b);
            CancelInvokes(b, null);
        }

        // Calls a message by name (public or not) with the arguments it takes; true when found.
        internal static bool Call(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo[] found;
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(target.GetType(), name);
            if (!methods.TryGetValue(key, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && list.All(o => o.GetBaseDefinition() != m.GetBaseDefinition())));
                }
                found = list.ToArray();
                methods[key] = found;
            }
            MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == args.Length)
                ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (method == null)
            {
                return false;
            }
            try
            {
                object result = method.Invoke(target, method.GetParameters().Length == 0 ? new object[0] : args);
                if (result is IEnumerator && target.isActiveAndEnabled)
                {
                    StartRoutine(target, (IEnumerator)result, null);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        // ---- coroutines ----

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public object wait;
            public int frame;
            public double until;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            Routine r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Step(r);
            // The returned Coroutine is not tied to the routine, so yielding it does not wait for
            // the routine to end as it would in Unity.
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current;
            r.frame = Time.frameCount + 1;
            WaitForSeconds w = r.wait as WaitForSeconds;
            if (w != null)
            {
                r.until = Time.current + w.seconds;
            }
        }

        static void Resume(Func<Routine, bool> ready)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r))
                {
                    continue;
                }
                if (IsDying(r.owner) || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (ready(r))
                {
                    Step(r);
                }
            }
        }

        internal static void StopRoutines(MonoBehaviour owner, string name = null)
        {
            routines.RemoveAll(r => r.owner == (object)owner && (name == null || r.name == name));
        }

        // ---- invokes ----

        class InvokeCall
        {
            public MonoBehaviour target;
            public string method;
            public double at;
            public float repeat;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeCall { target = target, method = method, at = Time.current + delay, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeCall i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.at > Time.current + 1e-9)
                {
                    continue;
                }
                if (i.repeat > 0f)
                {
                    i.at += i.repeat;
                }
                else
                {
                    invokes.Remove(i);
                }
                if (IsDying(i.target))
                {
                    invokes.Remove(i);
                    continue;
                }
                if (!Call(i.target, i.method))
                {
                    Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                }
            }
        }

        // ---- Instantiate ----

        // Copies the whole hierarchy: every component of the same type with all its fields, and
        // every reference to an object inside the copied hierarchy pointed at the copy.
        internal static Object Clone(Object original, bool wake = true)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> copied = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyObject(source, null, map, copied);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in copied)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            if (wake)
            {
                WakeClone(copy);
            }
            return (Object)map[original];
        }

        internal static void WakeClone(GameObject copy)
        {
            if (!loading)
            {
                WakeTree(copy);
            }
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> copied)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.SetParentRaw(parent);
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Type type = c.GetType();
                Component n = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? (Component)Activator.CreateInstance(type, true)
                    : (Component)RuntimeHelpers.GetUninitializedObject(type);
                copy.Attach(n);
                map[c] = n;
                copied.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in source.transform.children)
            {
                CopyObject(child.gameObject, copy.transform, map, copied);
            }
            return copy;
        }

        /// <summary>
        /// Every instance field is copied, private and non-serialized ones too, where Unity's
        /// Instantiate copies only serialized fields and leaves the rest at their initial values.
        /// </summary>
        static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
        {
            Behaviour b = source as Behaviour;
            if (b != null)
            {
                ((Behaviour)copy).enabled = b.enabled;
            }
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(copy, Remap(f.GetValue(source), map));
                }
            }
        }

        /// <summary>
        /// Values outside the copied hierarchy that are neither arrays nor generic lists, such as
        /// plain class instances or dictionaries, are shared with the original rather than
        /// duplicated; Unity deep-copies serializable class fields through its serializer and gives
        /// unserialized ones fresh initial values.
        /// </summary>
        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null)
            {
                return null;
            }
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++)
                {
                    result.SetValue(Remap(result.GetValue(i), map), i);
                }
                return result;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    result.Add(Remap(item, map));
                }
                return result;
            }
            return value;
        }
    }
}
