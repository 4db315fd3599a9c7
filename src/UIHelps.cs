/*
 * Helpers over Transform paths and NGUI click listeners. A lookup by path gives null when nothing
 * is found at that path.
 */
using System;
using UnityEngine;

public static class UIHelps
{
    public static GameObject GetGameObject(Transform root, string path)
    {
        Transform found = root.Find(path);
        return found != null ? found.gameObject : null;
    }

    public static T GetComponentInChild<T>(Transform root, string path) where T : Component
    {
        Transform found = root.Find(path);
        return found != null ? found.GetComponent<T>() : null;
    }

    public static T GetComponentInChild<T>(GameObject root, string path) where T : Component
    {
        return GetComponentInChild<T>(root.transform, path);
    }

    /// <summary>
    /// Runs the action on each child, which may move it elsewhere, then destroys the child.
    /// </summary>
    public static void RemoveChildren(Transform root, Action<Transform> action)
    {
        // Walks from the last child to the first, so an action that reparents the current child
        // does not shift the indices still to visit.
        for (int i = root.childCount - 1; i >= 0; i--)
        {
            Transform child = root.GetChild(i);
            action(child);
            // Destroys the child even when the action has moved it under another parent.
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    public static void SetUIEventVoidDelegate(GameObject go, UIEventListener.VoidDelegate func)
    {
        // Uses += so any existing click handler keeps running alongside func, unlike a plain
        // assignment, which would replace it.
        UIEventListener.Get(go).onClick += func;
    }
}
