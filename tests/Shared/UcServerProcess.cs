using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Tests.Shared
{
    /// <summary>
    /// Runs stubs/UcServer from the test output folder as users do (UcServer.exe --port N ...), under
    /// Mono when the tests run there; linked into each test project that needs the UC server.
    /// </summary>
    public static class UcServerProcess
    {
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Starts a UcServer on the port with the arguments that follow, and waits until it listens.</summary>
        public static Process Run(int port, string arguments)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UcServer.exe");
            string args = "--port " + port + " " + arguments;
            bool mono = Type.GetType("Mono.Runtime") != null;
            var server = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            string line = server.StandardOutput.ReadLine();
            Assert.True(line != null && line.StartsWith("UcServer listening"), "UcServer did not start: " + line);
            return server;
        }
    }
}
