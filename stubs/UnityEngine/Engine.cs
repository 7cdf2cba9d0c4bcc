// A plain stand-in for the Unity engine that lets the game's scripts run.
// The engine's part, driven by the start and by tests: the run loop, messages, coroutines,
// cloning and trigger contacts. It draws, sounds and animates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        const float FixedStep = 0.02f;
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool building;
        static float fixedTime;
        internal static double clock;
        static HashSet<long> touching = new HashSet<long>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Set by Application.Quit; the run loop stops.
        public static bool quit { get; internal set; }

        // Every object of the loaded scenes, active or not.
        public static GameObject[] Objects => objects.ToArray();

        public static void Run(float seconds)
        {
            int frames = (int)MathF.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !quit; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            // Each frame lasts exactly 1/60 second of game time, scaled by Time.timeScale, unlike
            // Unity, which measures the real time between frames.
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += (double)FrameTime * Time.timeScale;
            Time.time = (float)clock;
            List<MonoBehaviour> live = Live(false);
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }

            fixedTime += Time.deltaTime;
            while (fixedTime >= FixedStep)
            {
                fixedTime -= FixedStep;
                foreach (MonoBehaviour mb in Live(false))
                {
                    if (mb.started && Runs(mb))
                    {
                        // Time.time and Time.deltaTime keep their frame values during FixedUpdate
                        // here, while Unity gives the fixed step's time and 0.02 there.
                        Send(mb, "FixedUpdate");
                    }
                }
                Triggers();
            }

            foreach (MonoBehaviour mb in live)
            {
                if (mb.started && Runs(mb))
                {
                    Send(mb, "Update");
                }
            }

            foreach (MonoBehaviour mb in Live(true))
            {
                foreach (Coroutine c in mb.routines.ToArray())
                {
                    if (!c.stopped && Due(c) && !Step(mb, c))
                    {
                        mb.routines.Remove(c);
                    }
                }
                foreach (Coroutine c in mb.invokes.ToArray())
                {
                    if (Due(c))
                    {
                        c.resumeAt += c.rate;
                        Send(mb, c.method);
                    }
                }
            }

            foreach (Object o in pendingDestroy.ToArray())
            {
                DestroyNow(o);
            }
            pendingDestroy.Clear();
            Input.keys.Clear();
        }

        // Ends every object, kept ones too, and sets time and input back, for a new run.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parentTransform == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            pendingDestroy.Clear();
            touching.Clear();
            fixedTime = 0;
            quit = false;
            clock = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.keys.Clear();
            Input.mousePosition = default;
            Cursor.visible = true;
        }

        internal static void LoadScene(Action build)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parentTransform == null && !go.kept)
                {
                    DestroyNow(go);
                }
            }
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parentTransform == null)
                {
                    Sync(go);
                }
            }
        }

        // Time is kept in double, so that a wait of whole frames ends on its frame.
        static bool Due(Coroutine c) => clock >= c.resumeAt - 1e-6;

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabledFlag && mb.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Live(bool disabledToo)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is MonoBehaviour mb && (disabledToo || mb.enabledFlag))
                        {
                            list.Add(mb);
                        }
                    }
                }
            }
            return list;
        }

        internal static GameObject FindActive(Predicate<GameObject> match)
        {
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy && match(go))
                {
                    return go;
                }
            }
            return null;
        }

        // Awake once when first active, then OnEnable or OnDisable on each change.
        internal static void Sync(GameObject go)
        {
            if (building)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    SyncBehaviour(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Sync(child.gameObject);
            }
        }

        internal static void SyncBehaviour(MonoBehaviour mb)
        {
            if (building || mb.destroyed)
            {
                return;
            }
            if (mb.gameObject.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            bool on = mb.gameObject.activeInHierarchy && mb.enabledFlag;
            if (on && !mb.notified)
            {
                mb.notified = true;
                Send(mb, "OnEnable");
            }
            else if (!on && mb.notified)
            {
                mb.notified = false;
                Send(mb, "OnDisable");
            }
            if (!mb.gameObject.activeInHierarchy)
            {
                mb.StopAllCoroutines();
            }
        }

        // Runs a coroutine to its next yield; false once it has ended.
        internal static bool Step(MonoBehaviour mb, Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            // Only WaitForSeconds is told apart: any other yielded value, a nested coroutine or
            // IEnumerator included, resumes after half a frame of scaled time, while Unity waits
            // for a nested coroutine to finish; with Time.timeScale below 0.5 a plain yield waits
            // more than one frame and at 0 it never resumes, where Unity resumes after one frame
            // whatever the scale.
            c.resumeAt = clock + (c.routine.Current is WaitForSeconds w ? w.seconds : FrameTime / 2);
            return !c.stopped;
        }

        // The most derived method of that name, private ones and those of base classes included.
        static MethodInfo Message(Type type, string name)
        {
            if (!messages.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Declared))
                    {
                        if (m.Name == name)
                        {
                            found = m;
                        }
                    }
                }
                messages[(type, name)] = found;
            }
            return found;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Message(mb.GetType(), name);
            if (m != null && m.GetParameters().Length == args.Length)
            {
                Invoke(mb, m, args);
            }
        }

        internal static void SendMessage(GameObject go, string name, object[] args)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && Message(mb.GetType(), name) is MethodInfo m && m.GetParameters().Length == args.Length)
                {
                    received = true;
                    object[] values = (object[])args.Clone();
                    ParameterInfo[] parameters = m.GetParameters();
                    for (int i = 0; i < values.Length; i++)
                    {
                        if (values[i] is IConvertible && !parameters[i].ParameterType.IsInstanceOfType(values[i]) && typeof(IConvertible).IsAssignableFrom(parameters[i].ParameterType))
                        {
                            values[i] = Convert.ChangeType(values[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
                        }
                    }
                    if (Invoke(mb, m, values) is IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            if (!received)
            {
                // This is logged as a plain message, where Unity logs an error by default.
                Debug.Log("SendMessage " + name + " has no receiver!");
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c);
                }
                go.destroyed = true;
                go.transform.Attach(null);
                objects.Remove(go);
                return;
            }
            // OnDisable is sent but OnDestroy never is, unlike Unity, which sends OnDestroy to
            // each destroyed MonoBehaviour that was awake.
            if (o is MonoBehaviour mb)
            {
                if (mb.notified)
                {
                    mb.notified = false;
                    Send(mb, "OnDisable");
                }
                mb.StopAllCoroutines();
            }
            o.destroyed = true;
            if (o is Component component && !(o is Transform))
            {
                component.gameObject.components.Remove(component);
            }
        }

        // After each fixed step, pairs of colliders that begin to overlap get OnTriggerEnter.
        static void Triggers()
        {
            List<BoxCollider> colliders = new List<BoxCollider>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is BoxCollider box && box.enabledFlag)
                        {
                            colliders.Add(box);
                        }
                    }
                }
            }
            Vector3[] centres = colliders.ConvertAll(c => c.transform.position).ToArray();
            HashSet<long> now = new HashSet<long>();
            List<(BoxCollider, BoxCollider)> entering = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector3 d = centres[i] - centres[j];
                    Vector3 reach = (colliders[i].size + colliders[j].size) / 2;
                    // Any two enabled BoxColliders touch when their boxes, centred on the
                    // transform's position and never rotated, overlap on every axis; Unity also
                    // needs one of them to be a trigger and a Rigidbody on one, and it turns the
                    // boxes with their objects.
                    if (MathF.Abs(d.x) < reach.x && MathF.Abs(d.y) < reach.y && MathF.Abs(d.z) < reach.z)
                    {
                        long key = Math.Min(colliders[i].id, colliders[j].id) * (1L << 32) + Math.Max(colliders[i].id, colliders[j].id);
                        now.Add(key);
                        if (!touching.Contains(key))
                        {
                            entering.Add((colliders[i], colliders[j]));
                        }
                    }
                }
            }
            // Only entering is reported: no OnTriggerStay or OnTriggerExit is sent, unlike Unity.
            touching = now;
            foreach ((BoxCollider a, BoxCollider b) in entering)
            {
                Touch(a, b);
                Touch(b, a);
            }
        }

        static void Touch(BoxCollider self, BoxCollider other)
        {
            if (!self.destroyed && self.enabledFlag && self.gameObject.activeInHierarchy)
            {
                foreach (Component c in self.gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        Send(mb, "OnTriggerEnter", other);
                    }
                }
            }
        }

        // A copy of the whole hierarchy; serialized fields are copied, and references inside it
        // point at the copy's own objects.
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.Attach(parent);
            building = wasBuilding;
            Sync(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component made = (Component)Activator.CreateInstance(c.GetType());
                made.gameObject = copy;
                if (c is Transform)
                {
                    copy.components[0] = copy.transform = (Transform)made;
                }
                else
                {
                    copy.components.Add(made);
                }
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            }
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (Serialized(f))
                    {
                        f.SetValue(target, CopyValue(f.GetValue(source), map));
                    }
                }
            }
        }

        internal static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mine) ? mine : o;
            }
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
