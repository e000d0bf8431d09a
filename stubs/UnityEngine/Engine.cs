// Stand-in for the Unity engine (not the engine itself): the part that loads a scene and runs its
// frames. The host builds the scene in code and calls Load, Frame and Pause; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame moves game time on by exactly FrameTime, unlike Unity, where Time.deltaTime
        /// follows the measured frame time; FixedStep matches Unity's default fixed timestep.
        /// </summary>
        public const float FrameTime = 1f / 60f, FixedStep = 0.02f;

        internal static List<Component> components = new List<Component>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static bool loading;
        static bool _prefabMode;
        static List<GameObject> _built = new List<GameObject>();
        static List<(float at, Action action)> _scheduled = new List<(float, Action)>();
        static long _frames, _fixedSteps;
        static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
            public Invocation(MonoBehaviour owner, string method, float at, float repeat) { this.owner = owner; this.method = method; this.at = at; this.repeat = repeat; }
        }

        /// <summary>The running scene's objects, in creation order (for the host).</summary>
        public static IEnumerable<GameObject> Objects => components.Select(c => c.gameObject).Where(g => !g.destroyed).Distinct().ToList();

        internal static void Register(GameObject go)
        {
            if (_prefabMode) return;
            go.inScene = true;
            if (loading) _built.Add(go);
        }

        /// <summary>Builds objects outside the running scene: no messages until Instantiate copies them in.</summary>
        public static T Prefab<T>(Func<T> build)
        {
            _prefabMode = true;
            try { return build(); } finally { _prefabMode = false; }
        }

        /// <summary>Builds the scene, then gives every active object Awake and OnEnable, in creation order.</summary>
        public static void Load(Action build)
        {
            Unload();
            loading = true;
            build();
            loading = false;
            List<GameObject> built = _built.ToList();
            _built.Clear();
            foreach (GameObject go in built)
            {
                if (go.activeInHierarchy) foreach (Component c in go.components.ToList()) Activate(c);
            }
        }

        /// <summary>Destroys every object of the running scene.</summary>
        public static void Unload()
        {
            // Marks everything destroyed without any OnDisable or OnDestroy call, unlike Unity,
            // which sends both to the scripts of a scene that unloads.
            foreach (Component c in components) { c.destroyed = true; c.gameObject.destroyed = true; }
            components.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            _scheduled.Clear();
            Time.time = _frames = _fixedSteps = 0;
        }

        /// <summary>Runs an action after a delay on game time (the service stand-ins use it).</summary>
        public static void Schedule(float delay, Action action) { _scheduled.Add((Time.time + delay, action)); }

        /// <summary>OnApplicationPause, as a phone sends it when the game goes to the background and back.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Live()) Call(b, "OnApplicationPause", paused);
        }

        static List<MonoBehaviour> Live() => components.OfType<MonoBehaviour>()
            .Where(b => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy).ToList();

        static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour b in Live().Where(b => !b.started))
                {
                    b.started = again = true;
                    Call(b, "Start", null);
                }
            }
        }

        /// <summary>One frame of 1/60 s: fixed steps with physics, Start, Update, invokes, coroutines, OnGUI, then destroys.</summary>
        public static void Frame()
        {
            // Counted in whole frames and steps, so game time does not drift.
            double frameEnd = ++_frames / 60.0;
            float now = (float)frameEnd;
            RunStarts();
            while ((_fixedSteps + 1) * (double)FixedStep <= frameEnd + 1e-9)
            {
                Time.time = (float)(++_fixedSteps * (double)FixedStep);
                Time.deltaTime = FixedStep;
                foreach (MonoBehaviour b in Live().Where(b => b.started)) Call(b, "FixedUpdate", null);
                Physics2D.Simulate(FixedStep);
            }
            Time.time = now;
            Time.deltaTime = FrameTime;
            RunStarts();
            foreach (MonoBehaviour b in Live().Where(b => b.started)) Call(b, "Update", null);
            foreach (Invocation i in invokes.Where(i => Due(i.at)).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (!i.owner.destroyed) Call(i.owner, i.method, null);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && Due(c.resumeAt)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var s in _scheduled.Where(s => Due(s.at)).ToList())
            {
                _scheduled.Remove(s);
                s.action();
            }
            // OnGUI is called once per frame, unlike Unity, which calls it at least twice a frame
            // (layout and repaint) and again for each input event.
            foreach (MonoBehaviour b in Live()) Call(b, "OnGUI", null);
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
        }

        static bool Due(float at) => at <= Time.time + 1e-4f;

        internal static void Step(Coroutine c)
        {
            if (c.done) return;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { c.done = true; return; }
            // Only WaitForSeconds delays; any other yielded value, including a Coroutine, a nested
            // IEnumerator or WaitForEndOfFrame, resumes on the next frame, unlike Unity, which
            // waits for the nested coroutine to finish or for the end of the frame.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + FrameTime / 2;
        }

        static void DestroyNow(Object o)
        {
            // No OnDestroy is sent to the removed scripts, unlike Unity, which calls it after
            // OnDisable.
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Propagate(go, false);
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
                Forget(c);
                c.gameObject.components.Remove(c);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) Forget(c);
            foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour b)
            {
                b.StopAllCoroutines();
                b.CancelInvoke();
            }
        }

        /// <summary>Awake the first time the object is active, then OnEnable when enabled.</summary>
        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour b) || c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabled && c.gameObject.activeInHierarchy && !c.destroyed) Call(b, "OnEnable", null);
        }

        /// <summary>The object became active or inactive in the hierarchy: so did its active children.</summary>
        internal static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToList())
            {
                if (active) Activate(c);
                else if (c is MonoBehaviour b)
                {
                    if (b.awoken && b.enabled) Call(b, "OnDisable", null);
                    b.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) Propagate(child.gameObject, active);
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            return _methods[(type, name)] = found;
        }

        /// <summary>Calls a script's method by name; exceptions are logged and the game goes on, as in the engine.</summary>
        internal static bool Call(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) &&
            (f.DeclaringType.Assembly == typeof(Engine).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField)));

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f)) yield return f;
                }
            }
        }

        /// <summary>As the inspector leaves a new script: strings "", arrays empty, structs filled the same way.</summary>
        internal static void SetSerializedDefaults(object target)
        {
            // List fields and serializable class fields are left as the constructor made them,
            // unlike Unity's inspector, which gives a new script an empty list and a new instance
            // for them.
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                if (t == typeof(string) && f.GetValue(target) == null) f.SetValue(target, "");
                else if (t.IsArray && f.GetValue(target) == null) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsScriptStruct(t))
                {
                    object boxed = f.GetValue(target);
                    SetSerializedDefaults(boxed);
                    f.SetValue(target, boxed);
                }
            }
        }

        static bool IsScriptStruct(Type t) => t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Assembly != typeof(Engine).Assembly;

        /// <summary>
        /// Copies the whole hierarchy into the running scene. References inside it point to the copy;
        /// arrays and structs are copied; everything else stays shared.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                // Lists and serializable class instances stay shared with the original, unlike
                // Unity's Instantiate, which gives the copy its own copies of them.
                foreach (FieldInfo f in Fields(pair.Key.GetType())) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            }
            if (copy.activeInHierarchy && !loading) Propagate(copy, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { layer = source.layer };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                    return copy;
            }
            if (!IsScriptStruct(value.GetType())) return value;
            foreach (FieldInfo f in Fields(value.GetType())) f.SetValue(value, Remap(f.GetValue(value), map));
            return value;
        }
    }
}
