// Stand-in for part of Unity: Object, GameObject, Component, Transform and MonoBehaviour, in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Clones the object with its components. A clone's fields that point at the original's own
        /// object or components point at the clone's.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = source.Clone();
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (original is GameObject)
            {
                return clone as T;
            }
            return clone.components[source.components.IndexOf((Component)(Object)original)] as T;
        }

        /// <summary>
        /// The object leaves the scene at the end of the frame. Only whole objects are destroyed here.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Host.destroyed.Add(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;

        /// <summary>
        /// Unlike Unity, changing the flag sends no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on each script of the object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                Host.Call(script, methodName, value);
            }
        }

        /// <summary>
        /// Active objects only.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.Find(o => o.name == name && o.active);
        }

        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name + "(Clone)") { tag = tag, active = active };
            clone.components.Clear();
            foreach (Component component in components)
            {
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Component copy in clone.components)
            {
                for (Type type = copy.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(copy);
                        if (value == this)
                        {
                            field.SetValue(copy, clone);
                        }
                        else if (value is Component own && own.gameObject == this)
                        {
                            field.SetValue(copy, clone.components[components.IndexOf(own)]);
                        }
                    }
                }
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value)
        {
            gameObject.SendMessage(methodName, value);
        }

        internal Component Copy()
        {
            // MemberwiseClone is shallow, so a list or array field is shared with the original,
            // unlike Unity's Instantiate, which gives the clone its own copy.
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>
    /// No parents here, so local and world values are the same.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Quaternion localRotation
        {
            get => rotation;
            set => rotation = value;
        }

        public Vector3 forward => rotation.Forward();
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Returns nothing, unlike Unity's version, which returns a Coroutine; in both, the first
        /// step runs at once.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }
    }
}
