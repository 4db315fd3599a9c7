using Common.CommonHelper;
using UnityEngine;

/// <summary>
/// Holds the data that a UI object stands for, such as the server a button selects.
/// </summary>
public class UICustomDataHolder : MonoBehaviour
{
    public object data;

    public static UICustomDataHolder Get(GameObject go)
    {
        return go.RequireComponent<UICustomDataHolder>();
    }
}
