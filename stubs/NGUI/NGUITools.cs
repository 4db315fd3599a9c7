// Stand-in for NGUI's NGUITools: the one call the game makes.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Instantiates the prefab as the last child of the parent.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }
}
