using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using Xunit;

namespace ServletConnector.Tests
{
    /// <summary>
    /// Runs stubs/UcServer as users do (UcServer.exe --port N) on a free loopback port, once for
    /// all tests of the collection, and stops it at the end.
    /// </summary>
    public sealed class UcServerFixture : IDisposable
    {
        public const string User = "alice";
        public const string Password = "alice-secret";

        private readonly Process _server;

        public string Address { get; private set; }

        public UcServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "127.0.0.1:" + port;

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UcServer.exe");
            string args = string.Format("--port {0} --user {1} --password {2} --heartbeat 1", port, User, Password);
            bool mono = Type.GetType("Mono.Runtime") != null;
            _server = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            string line = _server.StandardOutput.ReadLine();
            Assert.True(line != null && line.StartsWith("UcServer listening"), "UcServer did not start: " + line);
        }

        /// <summary>A connector as 087 makes one, logged in with the server's user.</summary>
        public IxdefenServletConnector LoggedIn()
        {
            var connector = new IxdefenServletConnector(User, Address, IxdefenServletConnector.EncryptionType.NoEncryption, "Tests", "1.0");
            connector.GetAuthenticationConnector().AuthenticateByPassword(User, Password);
            return connector;
        }

        public void Dispose()
        {
            if (!_server.HasExited) _server.Kill();
            _server.Dispose();
        }
    }

    [CollectionDefinition("UcServer")]
    public class UcServerCollection : ICollectionFixture<UcServerFixture>
    {
    }
}
