// Stand-in for UnityEngine.Transform: the hierarchy only, children kept in sibling order.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform m_parent;

        /// <summary>Setting it reparents: the object leaves its old parent, or the scene roots, and goes last under the new one.</summary>
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Detach();
                m_parent = value;
                if (value == null)
                {
                    Engine.roots.Add(gameObject);
                }
                else
                {
                    value.children.Add(this);
                }
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Finds a descendant by slash path, active or not.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(child => child.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

        internal void Detach()
        {
            if (m_parent == null)
            {
                Engine.roots.Remove(gameObject);
            }
            else
            {
                m_parent.children.Remove(this);
            }
            m_parent = null;
        }
    }
}
