// Stand-in for NGUI's UILabel: only the text the game sets.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}
