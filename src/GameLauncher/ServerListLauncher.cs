namespace GameLauncher
{
    public class ServerListLauncher
    {
        /// <summary>
        /// One login server, as the server-list service sends it.
        /// </summary>
        public class LSInfo
        {
            public string name;
            public string ip;
            public string port;
            public string serverid;
            /// <summary>
            /// Comma-separated LoginServerState numbers.
            /// </summary>
            public string status;
            public string white_key;
            public bool censorMark;
            public long releaseData;
        }

        /// <summary>
        /// Lets a tester into a closed server: ok only when the server's key equals the tester key
        /// held in the player settings.
        /// </summary>
        public static void CheckWhiteKey(string key, out bool ok)
        {
            string testerKey = PlayerSetting.GetPlayerSettings_str(GamePlayerSettings.Player_string_WhiteKey);
            ok = !string.IsNullOrEmpty(testerKey) && testerKey == key;
        }
    }
}
