namespace Network
{
    /// <summary>
    /// The role's base attributes, as the game server sends them.
    /// </summary>
    public enum RolebaseAttribute
    {
        MagicCrystal,
    }
}
