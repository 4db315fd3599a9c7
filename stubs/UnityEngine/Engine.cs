// Stand-in for the engine's scene and player loop: the scene is its list of root objects, and the
// host runs frames. Lifecycle messages reach the private methods by reflection, as in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();

        /// <summary>Runs one frame: Start on the behaviours instantiated since the last one.</summary>
        public static void RunFrame()
        {
            MonoBehaviour[] behaviours = starting.ToArray();
            starting.Clear();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.gameObject.destroyed)
                {
                    Send(behaviour, "Start");
                }
            }
        }

        internal static void Send(Component component, string message)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }
}
