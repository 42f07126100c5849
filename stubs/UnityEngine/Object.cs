// A stand-in for the Unity engine, not the engine: objects, components and the hierarchy that
// src/ and example/ use, with Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

        /// <summary>
        /// Clones the original's whole object and its children; fields that referred inside the
        /// original point at the clone's counterparts.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject root = original is Component part ? part.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Clone(root, map);
            foreach (Object copy in map.Values)
                for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(copy) is Object target && map.TryGetValue(target, out Object counterpart))
                            field.SetValue(copy, counterpart);
            GameObject made = (GameObject)map[root];
            made.name = root.name + "(Clone)";
            made.transform.up = null;
            made.transform.position = position;
            made.transform.rotation = rotation;
            Engine.Log("spawned " + made.name + " at " + position);
            return map[original];
        }

        static void Clone(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = (GameObject)original.MemberwiseClone();
            copy.prefab = false;
            copy.components = new List<Component>();
            map[original] = copy;
            foreach (Component part in original.components)
            {
                Component made = (Component)part.MemberwiseClone();
                if (made is MonoBehaviour script)
                    script.started = false;
                copy.components.Add(made);
                map[part] = made;
            }
            foreach (GameObject child in original.children)
                Clone(child, map);
            Engine.objects.Add(copy);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.pending.Add((obj, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal List<Component> components = new List<Component>();
        internal bool prefab;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal List<GameObject> children => Engine.objects.Where(o => o.transform.parent == transform).ToList();

        public void SetActive(bool value)
        {
            // Only sets the flag here; Unity also calls OnEnable or OnDisable on the object's
            // scripts.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls them on a new script when
            // AddComponent adds it to an active object.
            T part = new T();
            part.gameObject = this;
            components.Add(part);
            return part;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script defines is skipped silently here, while Unity's SendMessage
            // by default logs an error when nothing receives it.
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
                Engine.Call(script, methodName, value);
        }

        /// <summary>
        /// The first object of the loaded level with that name, active or not; prefabs are left out.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && !o.prefab);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public AudioSource audio => GetComponent<AudioSource>();

        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

        public Renderer renderer => GetComponent<Renderer>();

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>
    /// A child's world position is its parent's position plus its local offset times the parent's
    /// localScale; rotation is not carried.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 localEulerAngles;
        internal Transform up;

        public Vector3 position
        {
            get { return up == null ? localPosition : up.position + Vector3.Scale(localPosition, up.localScale); }
            set
            {
                localPosition = value;
                if (up != null)
                {
                    Vector3 offset = value - up.position;
                    localPosition = new Vector3(offset.x / up.localScale.x, offset.y / up.localScale.y, offset.z / up.localScale.z);
                }
            }
        }

        public Transform parent
        {
            get { return up; }
            set
            {
                Vector3 world = position;
                up = value;
                position = world;
            }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles = localEulerAngles + eulers;
        }
    }
}
