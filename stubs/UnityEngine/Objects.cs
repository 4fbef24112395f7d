// Stand-in for the UnityEngine object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): a plain replacement of the engine members the scripts call, so they build and run
// outside Unity. Messages (Awake, OnEnable, Start, Update, ...) are sent by name, as Unity does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        public string name;

        internal virtual bool Dead => destroyed;

        internal Object MemberwiseCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }

        // Unity's "fake null": a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => id;

        public override string ToString() => name;

        /// <summary>
        /// The rotation argument is ignored, unlike Unity, which applies it to the clone.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Host.Clone(original as GameObject, null);
            clone.transform.position = position;
            Host.Propagate(clone, true, false);
            return clone as T;
        }

        /// <summary>
        /// A component passed here queues null, unlike Unity, which removes that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Host.destroys.Add((obj as GameObject, Time.time + t));

        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? obj as GameObject).kept = true;

        public static T FindObjectOfType<T>() where T : Object => Host.Active<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool Kept => transform.parent is null ? kept : transform.parent.gameObject.Kept;

        public void SetActive(bool value)
        {
            if (destroyed || active == value)
                return;
            bool parentActive = transform.parent is null || transform.parent.gameObject.activeInHierarchy;
            active = value;
            if (parentActive && !Host.building)
                Host.Propagate(this, value, true);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component
        {
            T c = System.Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && !Host.building && activeInHierarchy)
                Host.Wake(b);
            return c;
        }

        /// <summary>
        /// Matches the name only; a path with slashes finds nothing, unlike Unity.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool Dead => destroyed || gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (awoken && !Dead && gameObject.activeInHierarchy)
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 eulerAngles;

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 position
        {
            // Parent position plus the local offset, with no rotation or scale, unlike Unity.
            get => parentTransform is null ? local : parentTransform.position + local;
            set => local = parentTransform is null ? value : value - parentTransform.position;
        }

        // Setting the parent keeps the world position, as Unity does by default.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
