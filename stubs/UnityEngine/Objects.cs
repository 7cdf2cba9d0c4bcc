// A plain stand-in for the Unity engine that lets the game's scripts run.
// Objects, components and transforms; Engine.cs runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Engine.Clone(original, parent);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.pendingDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; internal set; }
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => !destroyed && activeFlag && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeFlag != value)
            {
                activeFlag = value;
                Engine.Sync(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T match && !c.destroyed)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            if (c is Transform t)
            {
                // A RectTransform takes the place of the plain one.
                t.localPosition = transform.localPosition;
                t.localRotation = transform.localRotation;
                t.Attach(transform.parentTransform);
                transform.Attach(null);
                foreach (Transform child in transform.children.ToArray())
                {
                    child.Attach(t);
                }
                components[0] = t;
                transform = t;
                return c;
            }
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.SyncBehaviour(mb);
            }
            return c;
        }

        /// <summary>
        /// This matches the whole name only, so a path with slashes finds nothing here, while Unity
        /// searches by path.
        /// </summary>
        public static GameObject Find(string name) => Engine.FindActive(go => go.name == name);
        /// <summary>
        /// A tag that is not defined gives null here, and an empty array in FindGameObjectsWithTag,
        /// where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.FindActive(go => go.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, Array.Empty<object>());
        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, new[] { value });
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                enabledFlag = value;
                if (this is MonoBehaviour mb)
                {
                    Engine.SyncBehaviour(mb);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, notified;
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        internal readonly List<Coroutine> invokes = new List<Coroutine>();

        // Runs to the first yield at once.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because " + name + " is inactive");
                return null;
            }
            Coroutine c = new Coroutine { routine = routine };
            if (Engine.Step(this, c))
            {
                routines.Add(c);
            }
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines)
            {
                c.stopped = true;
            }
            routines.Clear();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Coroutine { method = methodName, resumeAt = Engine.clock + time, rate = repeatRate });
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal string method;
        internal double resumeAt;
        internal float rate;
        internal bool stopped;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Position and rotation are world values; children follow their parent.
    public class Transform : Component
    {
        [SerializeField] internal Vector3 localPosition;
        [SerializeField] internal Quaternion localRotation = Quaternion.identity;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;

        public Vector3 position
        {
            // No scale is kept, so the world position combines only the parent's position and
            // rotation, where Unity also applies the parent's scale.
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : parentTransform.rotation.Inverse() * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value;
        }

        // Keeps the world position and rotation, as the engine does.
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            Attach(newParent);
            position = p;
            rotation = r;
        }

        // Keeps the local values under the new parent.
        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// This is a plain field with no link to position, unlike Unity, where it moves the
        /// transform.
        /// </summary>
        public Vector2 anchoredPosition;
    }
}
