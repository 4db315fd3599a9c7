/// <summary>
/// Sets a sprite's name; the resource type plays no part.
/// </summary>
public static class UIResourPath
{
    public static void SetAllSprite(ResourceType type, UISprite sprite, string spriteName)
    {
        sprite.spriteName = spriteName;
    }
}
