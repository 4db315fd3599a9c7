// Stand-in for NGUI's UISprite: the sprite's name and height, which the game sets.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName = string.Empty;
    public int height;
}
