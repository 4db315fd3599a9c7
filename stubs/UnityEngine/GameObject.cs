// Stand-in for UnityEngine.GameObject: the engine is not rebuilt, only the members the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// SetActive only stores the flag here, while Unity also sends OnEnable or OnDisable to the
    /// object's behaviours.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                T found = component as T;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // Unity runs Awake at once on a MonoBehaviour added to an active object; this stub
            // sends the new component no message.
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Finds an active object by its slash path from a scene root, as "Root/Child/Child".</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            // A name without a slash matches scene roots only here, while Unity searches every
            // active object.
            GameObject root = Engine.roots.Find(go => go.name == parts[0]);
            Transform found = root == null ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
            return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
        }

        internal GameObject Clone(List<MonoBehaviour> behaviours)
        {
            GameObject clone = new GameObject(name);
            clone.activeSelf = activeSelf;
            foreach (Component component in components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
                if (copy is MonoBehaviour)
                {
                    behaviours.Add((MonoBehaviour)copy);
                }
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Clone(behaviours).transform.parent = clone.transform;
            }
            return clone;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component component in components)
            {
                Engine.Send(component, "OnDestroy");
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.MarkDestroyed();
            }
        }
    }
}
