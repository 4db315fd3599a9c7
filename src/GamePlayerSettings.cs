/// <summary>
/// PlayerPrefs keys for the last login server's IP, port and id, and the tester white key.
/// </summary>
public static class GamePlayerSettings
{
    public const string Player_string_LastLoginLSIP = "LastLoginLSIP";
    public const string Player_string_LastLoginLSPort = "LastLoginLSPort";
    public const string Player_string_LastLoginLSID = "LastLoginLSID";
    public const string Player_string_WhiteKey = "WhiteKey";
}
