// Stand-in for the Unity engine (not Unity's code): objects, components and transforms, written from
// the calls that the game's scripts make. A destroyed object compares equal to null, as in Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal int id = ++count;
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => id;

        public static void Destroy(Object o, float t = 0f) { if (o) Host.Destroy(o, t); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The cast means only a GameObject can be copied here: a component passed in throws
            // InvalidCastException, whereas Unity's Instantiate also accepts components.
            GameObject copy = Host.Copy((GameObject)original, null, true);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
        internal Object Clone() { var c = (Object)MemberwiseClone(); c.id = ++count; return c; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes; no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>
        /// Names are compared whole, so a path with slashes is not walked as Unity's Find does.
        /// </summary>
        public static GameObject Find(string name) => Host.Active().FirstOrDefault(o => o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(o => o.tag == tag).ToArray();
        /// <summary>
        /// A tag no object carries gives null, and undefined tags are never checked, whereas Unity
        /// throws for a tag not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.Active().FirstOrDefault(o => o.tag == tag);

        public void SendMessage(string methodName) => Host.Message(this, methodName);

        public Animation animation => GetComponent<Animation>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public Animation animation => gameObject.animation;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public AudioSource audio => gameObject.audio;
        public Collider collider => gameObject.collider;

        /// <summary>Called on a copy made by Instantiate, so that it owns its own state.</summary>
        internal virtual void Copied() { }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
        public bool enabled { get; set; } = true;
        internal override void Copied() { awoken = false; started = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Call(this, methodName, Time.time + time));
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(c => c.target == this && c.method == methodName);
        public void StartCoroutine(string methodName) => Host.Start(this, (System.Collections.IEnumerator)Host.Message(this, methodName));
        public static void print(object message) => Host.Print("[log] " + message);
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Quaternion local = Quaternion.identity;

        /// <summary>Keeps the world position and rotation, as Unity does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p; rotation = r;
            }
        }
        public Transform root => parent == null ? this : parent.root;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion localRotation { get => local; set => local = value.Normalized(); }
        public Quaternion rotation
        {
            get => parent == null ? local : parent.rotation * local;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value.Normalized();
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 localEulerAngles { get => local.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
        public void Rotate(float x, float y, float z) { localRotation = local * Quaternion.Euler(x, y, z); }
        public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
    }
}
