// Stand-in for the UC server (ixdefen-servlets REST API and its WebSocket) that ServletConnector talks to.
using System;
using System.Linq;
using System.Threading;

namespace UcServer
{
    /// <summary>
    /// Starts the stand-in on 127.0.0.1. Settings come from the command line (--port, --user,
    /// --password, --heartbeat) or the environment (UCSERVER_PORT, UCSERVER_USER,
    /// UCSERVER_PASSWORD, UCSERVER_HEARTBEAT); the defaults are below. --users (UCSERVER_USERS,
    /// "name:password,...") adds users that log on to the SOAP services beside the first.
    /// </summary>
    public static class Program
    {
        public const int DefaultPort = 8186;

        public static int Main(string[] args)
        {
            int port = int.Parse(Setting(args, "--port", "UCSERVER_PORT", DefaultPort.ToString()));
            string user = Setting(args, "--user", "UCSERVER_USER", "alice");
            string password = Setting(args, "--password", "UCSERVER_PASSWORD", "alice-secret");
            int heartbeat = int.Parse(Setting(args, "--heartbeat", "UCSERVER_HEARTBEAT", "20"));
            var users = Setting(args, "--users", "UCSERVER_USERS", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(u => u.Split(new[] { ':' }, 2)).ToDictionary(u => u[0], u => u.Length > 1 ? u[1] : "");

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stopped.Set(); };
            using (var server = new UcServerHost(port, user, password, TimeSpan.FromSeconds(heartbeat), users))
            {
                server.Start();
                Console.WriteLine("UcServer listening on http://127.0.0.1:{0}/ixdefen-servlets/ (user {1})", port, user);
                stopped.WaitOne();
            }
            return 0;
        }

        private static string Setting(string[] args, string option, string variable, string fallback)
        {
            int i = Array.IndexOf(args, option);
            if (i >= 0 && i + 1 < args.Length) return args[i + 1];
            return Environment.GetEnvironmentVariable(variable) ?? fallback;
        }
    }
}
