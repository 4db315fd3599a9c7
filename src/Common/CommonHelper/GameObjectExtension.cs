using UnityEngine;

namespace Common.CommonHelper
{
    public static class GameObjectExtension
    {
        /// <summary>
        /// The object's component of type T, added when it is missing.
        /// </summary>
        public static T RequireComponent<T>(this GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            return component != null ? component : go.AddComponent<T>();
        }
    }
}
