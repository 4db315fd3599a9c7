// Stand-in for UnityEngine.Object: the engine is not rebuilt, only the members the game calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Destroys a GameObject at once: it leaves the scene and its behaviours get OnDestroy.</summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null || go.destroyed)
            {
                return;
            }
            go.transform.Detach();
            go.MarkDestroyed();
        }

        /// <summary>Clones a GameObject's hierarchy into the scene, then runs Awake on its behaviours.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            GameObject clone = original.Clone(behaviours);
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Engine.Send(behaviour, "Awake");
            }
            Engine.starting.AddRange(behaviours);
            return clone;
        }
    }
}
