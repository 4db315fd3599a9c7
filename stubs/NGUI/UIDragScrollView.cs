// Stand-in for NGUI's UIDragScrollView: the scroll view that dragging this object moves.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
