// Stands in for the Unity engine: objects, components and transforms (UnityEngine namespace).
// Only the members the game's scripts, the example and the tests call; not Unity's own code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Dead(Object o) => o is null || o.destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || b is null ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.pendingDestroy.Add(obj);

        // Copies a prefab into the scene as a live, active object under parent.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            // Only the root object's own components are copied and its child objects are not,
            // unlike Unity, which clones the whole hierarchy.
            foreach (var c in original.components)
            {
                if (c is Transform) continue;
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // Part of the scene; a prefab is not, and never runs.
        internal bool live = true;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!live || was == activeInHierarchy) return;
            if (value) Engine.Activate(this);
            else Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        // A RectTransform added to a new object replaces its Transform; add it before parenting.
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            if (c is MonoBehaviour b && live && activeInHierarchy) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            // Inactive children are searched too, unlike Unity, whose default skips components on
            // inactive objects.
            var found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            var found = GetComponent<T>();
            return found != null || transform.parent is null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        /// <summary>
        /// This stub matches the whole name only, while Unity also accepts a path of names
        /// separated by slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((System.Collections.IEnumerator)Engine.Send(this, methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

        System.Collections.IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    // Position and rotation through the parent chain; no scale.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Keeps the world position and rotation, as Unity's SetParent does.
        public void SetParent(Transform newParent)
        {
            var pos = position;
            var rot = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 forward => rotation * Vector3.forward;

        // In self space.
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Transform target)
        {
            var direction = target.position - position;
            if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction);
        }
    }

    public class RectTransform : Transform
    {
    }
}
