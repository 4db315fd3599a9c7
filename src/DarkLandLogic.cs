public static class DarkLandLogic
{
    /// <summary>
    /// Whether the Dark Land activity is timed, as the game server reports it.
    /// </summary>
    public static bool IsTiming;
}
