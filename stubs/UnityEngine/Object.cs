// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject and Transform. Only what the project calls, with Unity's
// documented behaviour where the project relies on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            // Unity destroys at the end of the frame, but here the object counts as null at once.
            if (obj) obj.DestroyNow();
        }

        public static void Destroy(Object obj, float delay)
        {
            Host.DestroyLater(obj, delay);
        }

        internal virtual void DestroyNow() { destroyed = true; }

        /// <summary>There is one scene and nothing is unloaded.</summary>
        public static void DontDestroyOnLoad(Object obj) { }

        /// <summary>
        /// Unity also takes a Component and clones its object, but here anything but a GameObject
        /// throws InvalidCastException.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Instantiate(original, ((GameObject)original).transform.position, ((GameObject)original).transform.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Wake(copy);
            return copy;
        }

        /// <summary>Active objects only; the array is of the asked type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject g in Host.objects.Where(g => g.activeInHierarchy))
            {
                if (type.IsInstanceOfType(g)) found.Add(g);
                found.AddRange(g.components.Where(type.IsInstanceOfType));
            }
            Array array = Array.CreateInstance(type, found.Count);
            Array.Copy(found.ToArray(), array, found.Count);
            return (Object[])array;
        }
    }

    public sealed class GameObject : Object
    {
        public readonly Transform transform;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) Host.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Host.Wake(this);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf)
                .SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Host.Call(b, methodName, value);
        }

        /// <summary>
        /// The options are ignored: Unity logs an error under RequireReceiver when nothing takes
        /// the message, but this stub never does.
        /// </summary>
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>()) Host.Call(b, methodName, null);
        }

        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name, true) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components.Skip(1))
            {
                // A memberwise copy keeps references to the original's objects, while Unity points
                // references inside the copied hierarchy at the copies.
                Component clone = c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            Host.objects.Remove(this);
            transform.parent = null;
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Collider collider { get { return gameObject.collider; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        internal Component Clone()
        {
            Component c = (Component)MemberwiseClone();
            if (c is MonoBehaviour b) b.awoken = b.started = false;
            return c;
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object { }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            // Unity keeps the world position when parent is set, but here localPosition is kept,
            // so the world position moves.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }

        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
    }
}
