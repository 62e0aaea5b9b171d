// A plain stand-in for the Unity engine: objects, components, behaviours and transforms, with only
// the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Takes the object out of the scene at once.
        public static void Destroy(Object obj) => Engine.Remove((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // The components of that type on active objects, oldest first, in an array of that type.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.Active<Component>().Where(type.IsInstanceOfType).ToArray();
            var array = Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return (Object[])array;
        }

        // Copies a GameObject with its components and children; fields keep what they point at, and
        // the copy's behaviours wake at once.
        public static T Instantiate<T>(T original) where T : Object
        {
            int from = Engine.behaviours.Count;
            // Only a GameObject can be copied: a component given here fails the cast, where Unity
            // copies the component's object and returns the copied component.
            var copy = Copy((GameObject)(Object)original, null);
            Engine.Awake(from);
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.SetParent(parent);
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                // A field pointing into the copied hierarchy still points at the original's
                // objects; Unity points such fields at their copies.
                var clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour behaviour)
                    behaviour.started = false;
                copy.Attach(clone);
            }
            foreach (var child in original.transform.children.ToList())
                Copy(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        public string tag;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // An object made inactive ends its coroutines, and those of its children.
        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent, and a behaviour whose object was inactive when the
            // scene loaded never gets Awake, where Unity sends it on first activation.
            activeSelf = value;
            Engine.EndCoroutines();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // The object itself first, then its children, depth first.
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StartCoroutine(string methodName) =>
            Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);

        public void StopCoroutine(string methodName) => Engine.StopCoroutine(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    // Positions are world positions; there is no rotation, so forward is always +z.
    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 forward => Vector3.forward;

        public void Translate(Vector3 translation) =>
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }
}
