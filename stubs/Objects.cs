// Stand-in for the Unity engine's objects (Object, GameObject, Component, MonoBehaviour, Transform):
// no engine runs here, so these hold a scene's objects for EngineLoop, with only what the scripts,
// the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj, float t = 0f)
        {
            EngineLoop.Destroy(obj, t);
        }

        /// <summary>A component hands on its object: that object is kept through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        /// <summary>
        /// A live copy with the original's name, tag, layer and active state; each component is a new
        /// instance with its public and [SerializeField] fields copied.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name, true, new Type[0]) { tag = original.tag, layer = original.layer, active = false };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                            field.SetValue(clone, field.GetValue(component));
                    }
                }
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.SetActive(original.active);
            return copy;
        }

        /// <summary>The first component of that type on an active object of the scene.</summary>
        public static T FindObjectOfType<T>() where T : Component
        {
            return EngineLoop.objects.Where(o => o.active).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        readonly bool inScene;

        public GameObject(string name = "GameObject", params Type[] components) : this(name, true, components)
        {
        }

        internal GameObject(string name, bool inScene, Type[] components)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform { gameObject = this };
            if (inScene) EngineLoop.objects.Add(this);
            foreach (Type type in components) AddComponent(type);
        }

        public bool activeSelf => active;

        /// <summary>Awake runs when a component is added to, or first activated on, a scene's object.</summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (active) Wake(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) components.ToList().ForEach(Wake);
        }

        void Wake(Component component)
        {
            if (!inScene || component.awoken) return;
            component.awoken = true;
            EngineLoop.Send(component, "Awake", null);
        }

        /// <summary>Calls the method of that name on every component that declares one, as Unity sends messages.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToList())
            {
                if (active && !destroyed) EngineLoop.Send(component, methodName, value);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>There are no children here: this looks in the object itself.</summary>
        public T GetComponentInChildren<T>()
        {
            return GetComponent<T>();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.objects.Where(o => o.active && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine to its first yield at once; EngineLoop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            EngineLoop.StartCoroutine(this, routine);
        }
    }

    public enum Space { World, Self }

    /// <summary>Position and a turn about z only.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        /// <summary>(0,1) turned by the rotation; setting it turns the object.</summary>
        public Vector3 up
        {
            get { return Turned(new Vector2(0, 1)); }
            set { rotation.angle = Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg - 90f; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            rotation.angle += zAngle;
        }

        /// <summary>Moves along the object's own turned axes.</summary>
        public void Translate(float x, float y, float z)
        {
            position += (Vector3)Turned(new Vector2(x, y)) + new Vector3(0, 0, z);
        }

        Vector2 Turned(Vector2 v)
        {
            double radians = rotation.angle / Mathf.Rad2Deg;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
        }
    }
}
