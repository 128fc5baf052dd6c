// Stand-in for the Unity engine: objects, components and their transforms.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies keep the original's name and get no Awake call, unlike Unity, which appends
        /// (Clone) to the name and runs Awake on each copied MonoBehaviour.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            var copy = new GameObject(original.gameObject.name);
            copy.components.Clear();
            foreach (var component in original.gameObject.components)
                copy.components.Add(component.CopyTo(copy));
            copy.transform.parent = parent;
            return (T)copy.components[original.gameObject.components.IndexOf(original)];
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        // Unity finds Awake, Start, Update and invoked methods by name, private ones too.
        internal void Call(string method) => GetType()
            .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field that ignores parent, unlike Unity, where position is world space derived
        /// through the parent chain.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        // Rodrigues' rotation of the offset from point; +90 about up takes +x to -z, as in Unity.
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float rad = angle * Mathf.PI / 180, cos = Mathf.Cos(rad), sin = Mathf.Sin(rad);
            float x = position.x - point.x, y = position.y - point.y, z = position.z - point.z;
            var dot = (axis.x * x + axis.y * y + axis.z * z) * (1 - cos);
            position = new Vector3(
                point.x + x * cos + (axis.y * z - axis.z * y) * sin + axis.x * dot,
                point.y + y * cos + (axis.z * x - axis.x * z) * sin + axis.y * dot,
                point.z + z * cos + (axis.x * y - axis.y * x) * sin + axis.z * dot);
        }
    }

    public class Material
    {
        public Color color;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();

        // Each renderer's copy gets its own material, so the copies colour one by one.
        internal override Component CopyTo(GameObject owner)
        {
            var copy = (MeshRenderer)base.CopyTo(owner);
            copy.material = new Material { color = material.color };
            return copy;
        }
    }
}
