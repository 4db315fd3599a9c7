using UnityEngine;

/// <summary>
/// Base of a UI screen. OnPreDestroy lets the screen release what it holds before it goes.
/// </summary>
public class UIScene : MonoBehaviour
{
    private void OnDestroy()
    {
        OnPreDestroy();
    }

    protected virtual void OnPreDestroy()
    {
    }
}
