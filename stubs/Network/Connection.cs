// Stand-in for the game server connection: the game servers are not rebuilt. Each call is printed
// to standard output and kept in log, in order, so that a test can read what was sent.
using System;
using System.Collections.Generic;

namespace Network
{
    public static class Connection
    {
        public static readonly List<string> log = new List<string>();

        public static void Connect(string ip, int port)
        {
            Write("Connect " + ip + ":" + port);
        }

        public static void Send(string request)
        {
            Write("Send " + request);
        }

        public static void Disconnect()
        {
            Write("Disconnect");
        }

        private static void Write(string line)
        {
            log.Add(line);
            Console.WriteLine("[Network] " + line);
        }
    }
}
