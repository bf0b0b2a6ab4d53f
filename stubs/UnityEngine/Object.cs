// Stand-in for the Unity engine, which can't be had here: the object model (objects, game objects,
// components, transforms), with only what the game's scripts and the host's part call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool alive => !destroyed;

        /// <summary>A destroyed or missing object is false.</summary>
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && obj.alive;

        /// <summary>A destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b) => a || b ? ReferenceEquals(a, b) : true;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        public static Object Instantiate(Object original) => Copy(original, null);

        /// <summary>The copy keeps the original's position as its offset from the parent.</summary>
        public static Object Instantiate(Object original, Transform parent) => Copy(original, parent);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, position, rotation, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = Copy(original, parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(Object original, Transform parent)
        {
            GameObject copy = ((GameObject)original).Clone(parent);
            copy.name += "(Clone)";
            return copy;
        }

        /// <summary>Destroys a game object and its children at the end of the frame, or t seconds of game time later.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.destroys.Add((obj, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => name == null ? throw new System.ArgumentNullException(nameof(name)) : Engine.scene.Find(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.FindAll(g => g.tag == tag).ToArray();

        /// <summary>Copies this object, its components' state and its children into the scene.</summary>
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag };
            foreach (Component component in components.Skip(1))
            {
                copy.components.Add(component.Clone(copy));
            }
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.Attach(parent);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }

        /// <summary>Takes this object and its children out of the scene, destroyed or (for a prefab) not.</summary>
        internal void Remove(bool destroy)
        {
            Engine.scene.Remove(this);
            destroyed |= destroy;
            foreach (Transform child in transform.children)
            {
                child.gameObject.Remove(destroy);
            }
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool alive => !ReferenceEquals(gameObject, null) && gameObject.alive;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Clone(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>Scripts; the frame loop calls their Start, Update, LateUpdate and collision methods by name.</summary>
    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform owner;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => owner ? owner.rotation * localPosition + owner.position : localPosition;
            set => localPosition = owner ? Quaternion.Inverse(owner.rotation) * (value - owner.position) : value;
        }

        public Quaternion rotation
        {
            get => owner ? owner.rotation * localRotation : localRotation;
            set => localRotation = owner ? Quaternion.Inverse(owner.rotation) * value : value;
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => owner;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        internal void Attach(Transform parent)
        {
            owner?.children.Remove(this);
            owner = parent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }
}
