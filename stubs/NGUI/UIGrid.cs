// Stand-in for NGUI's UIGrid: Reposition puts the children in the grid's sort order.
using System;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Sorting
    {
        None,
        Custom,
    }

    public Sorting sorting = Sorting.None;
    public Comparison<Transform> onCustomSort;
    public bool repositionNow;

    public void Reposition()
    {
        if (sorting == Sorting.Custom && onCustomSort != null)
        {
            transform.children.Sort(onCustomSort);
        }
        repositionNow = false;
    }
}
