// Stand-in for the Unity engine: objects, game objects, components and transforms. It keeps state
// only; the frame loop and the scene live in Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj) { Host.Destroy(obj); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.LiveComponents().Where(type.IsInstanceOfType).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.owner = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

        /// <summary>
        /// Any string is compared here, so a tag that is not defined gives false, whereas Unity
        /// throws a UnityException for it; Component.CompareTag below works the same way.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        /// <summary>Looks at this object first, then its children.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>Also adds the types that T's [RequireComponent] names, when missing.</summary>
        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.owner = this;
            components.Add(component);
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            }
            if (Host.IsPlaying(this))
                Host.Send(component, "Awake");
            return component;
        }

        /// <summary>
        /// The name is matched whole here, so a name that holds '/' is not read as a hierarchy
        /// path, as Unity reads it.
        /// </summary>
        public static GameObject Find(string name) { return Host.LiveObjects().FirstOrDefault(o => o.name == name); }
        /// <summary>
        /// A tag that is not defined gives null in this stub; Unity throws for it.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Host.LiveObjects().FirstOrDefault(o => o.tag == tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
        public bool CompareTag(string tag) { return owner.tag == tag; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>
    /// World position = parent's world position + parent's world scale times local position;
    /// world scale = parent's world scale times local scale. Rotation is about z and moves no child.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 localPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set { localPosition = parentTransform == null ? value : Vector3.Divide(value - parentTransform.position, parentTransform.lossyScale); }
        }

        /// <summary>Setting it keeps the world position and scale.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Vector3 worldScale = lossyScale;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                localScale = value == null ? worldScale : Vector3.Divide(worldScale, value.lossyScale);
                position = worldPosition;
            }
        }

        internal void SetParentKeepingLocal(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        public void Translate(Vector3 translation) { position = position + translation; }

        /// <summary>
        /// Only a turn about z happens here, whatever the x and y of axis: the offset turns in the
        /// xy plane and the angle adds on. Unity turns about any axis. Example: position (2, 0, 0)
        /// turned about the origin by 90 degrees with axis (0, 0, 1) ends near (0, 2, 0).
        /// </summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float turn = Quaternion.AngleAxis(angle, axis).angle;
            double radians = turn * Math.PI / 180;
            Vector3 offset = position - point;
            position = point + new Vector3((float)(offset.x * Math.Cos(radians) - offset.y * Math.Sin(radians)),
                                           (float)(offset.x * Math.Sin(radians) + offset.y * Math.Cos(radians)), offset.z);
            rotation = Quaternion.AngleAxis(rotation.angle + turn, new Vector3(0, 0, 1));
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
