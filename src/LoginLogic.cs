using System;
using System.IO;
using GameLauncher;
using Network;

public class LoginLogic
{
    public class LoginInfo
    {
        public ServerListLauncher.LSInfo selectedLSInfo;
    }

    public bool isCurrentLoginServerCensor;
    public LoginInfo loginInfo = new LoginInfo();

    /// <summary>
    /// Connects to the selected login server.
    /// </summary>
    public void LoginLS()
    {
        ServerListLauncher.LSInfo server = loginInfo.selectedLSInfo;
        LogToFile(string.Format("Connect LS [{0}] {1}:{2}", server.name, server.ip, server.port));
        Connection.Connect(server.ip, int.Parse(server.port));
    }

    /// <summary>
    /// Appends a line to login.log beside the program.
    /// </summary>
    public static void LogToFile(string line)
    {
        File.AppendAllText(Path.Combine(AppContext.BaseDirectory, "login.log"), line + Environment.NewLine);
    }

    /// <summary>
    /// Leaves the login: disconnects when asked, forgets the selected server, then runs onQuit.
    /// </summary>
    public static void QuitToStartGame(Action onQuit, bool disconnect)
    {
        if (disconnect)
        {
            Connection.Disconnect();
        }
        Singleton<LoginLogic>.Instance.loginInfo.selectedLSInfo = null;
        if (onQuit != null)
        {
            onQuit();
        }
    }
}
