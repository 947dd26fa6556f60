// Stand-in for the game engine's scripting API (UnityEngine), not the engine itself: objects,
// components and the transform tree, with only the members that the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // False for null and for destroyed objects.
        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object o)
        {
            // Unity's Destroy also removes a lone component, but here anything other than a
            // GameObject fails the cast.
            Engine.Destroy((GameObject)o);
        }

        // The object outlives level loads.
        public static void DontDestroyOnLoad(Object o)
        {
            ((GameObject)o).kept = true;
        }

        // Clones a GameObject, its components' field values and its children into the current level.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = ((GameObject)original).Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            return clone;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                T component = go.GetComponent<T>();
                // Only the first matching component of each object is found, where Unity returns
                // every one.
                if (component != null && go.activeInHierarchy) found.Add(component);
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool activeSelf = true;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        // A new object belongs to the current level.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T) return (T)component;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name);
            clone.tag = tag;
            clone.activeSelf = activeSelf;
            if (parent != null) clone.transform.SetParent(parent);
            clone.transform.position = transform.position;
            foreach (Component component in components)
            {
                if (!(component is Transform)) component.CopyTo(clone);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal void CopyTo(GameObject owner)
        {
            // The copy is shallow, so a field that refers into the original's hierarchy still
            // refers to the originals, whereas Unity's Instantiate remaps such references to the
            // clones.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            owner.components.Add(copy);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    // The engine finds a script's Start, Update, OnMouseDown and OnTriggerEnter2D by name.
    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        // World position; children move with their parent.
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        // Children in the order they were added.
        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent = newParent;
            // Unlike Unity, the old parent keeps this child in its list, and a null parent throws
            // here instead of moving the object to the root.
            newParent.children.Add(this);
            position = world;
        }
    }
}
