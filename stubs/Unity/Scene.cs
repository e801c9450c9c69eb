// Stand-in for the Unity engine's scene objects (UnityEngine): game objects, their components and
// scripts, the hierarchy, Find, Instantiate and Destroy. It draws nothing; Engine.cs is the host
// side that runs the frames and writes the screen as text.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>A new active object in the scene, named "name(Clone)"; the prefabs here are blank.</summary>
        public static GameObject Instantiate(GameObject original) =>
            new GameObject(original.name + "(Clone)") { tag = original.tag };

        /// <summary>The object and its children leave the scene and their parent.</summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.transform.Detach();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Attach(new Transform());
            if (inScene)
                Engine.roots.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        /// <summary>Active only when every ancestor is, and only in the scene.</summary>
        public bool activeInHierarchy => activeSelf &&
            (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : Engine.roots.Contains(this));

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script)
                Engine.Added(script);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Itself first, then its descendants in order; inactive objects are skipped.</summary>
        public T[] GetComponentsInChildren<T>() =>
            Engine.Walk(new[] { this }).SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>An active object; "A/B/C" is the object C whose parent is B whose parent is A.</summary>
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            return Engine.Walk(Engine.roots).FirstOrDefault(o => EndsWith(o.transform, path));
        }

        static bool EndsWith(Transform t, string[] path)
        {
            for (var i = path.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != path[i])
                    return false;
            return true;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Walk(Engine.roots).Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        /// <summary>What the component puts on the screen, or null.</summary>
        internal virtual string Show() => null;
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>Moves under the new parent (the scene's root when null), keeping the position.</summary>
        public void SetParent(Transform newParent)
        {
            var keep = position;
            Detach();
            parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            else
                Engine.roots.Add(gameObject);
            position = keep;
        }

        internal void Detach()
        {
            if (parent != null)
                parent.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parent = null;
        }

        /// <summary>The descendant at this relative path, inactive ones included.</summary>
        public Transform Find(string path)
        {
            var found = this;
            foreach (var step in path.Split('/'))
                found = found?.children.FirstOrDefault(c => c.name == step);
            return found;
        }
    }
}
