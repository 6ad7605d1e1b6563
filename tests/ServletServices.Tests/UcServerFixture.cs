using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Tests.Shared;
using Xunit;

namespace ServletServices.Tests
{
    /// <summary>
    /// Runs stubs/UcServer (UcServer.exe --port N) on a free loopback port for the tests of the
    /// collection, and stops it at the end.
    /// </summary>
    public sealed class UcServerFixture : IDisposable
    {
        public const string User = "alice";
        public const string Password = "alice-secret";

        private readonly Process _server;
        private readonly List<string> _output = new List<string>();

        public int Port { get; private set; }

        public UcServerFixture()
        {
            Port = UcServerProcess.FreePort();
            _server = UcServerProcess.Run(Port, string.Format("--user {0} --password {1} --users bob:bob-secret --heartbeat 1", User, Password));
            string line;
            new Thread(() => { while ((line = _server.StandardOutput.ReadLine()) != null) lock (_output) _output.Add(line); }) { IsBackground = true }.Start();
        }

        /// <summary>Whether the server has told on its output what it did (a refused login, a mail sent).</summary>
        public bool Printed(string text)
        {
            lock (_output) return _output.Any(l => l.Contains(text));
        }

        /// <summary>A connector logged in with the server's user, to see the server's side.</summary>
        public ServletConnector.net.pridalor.clientapi.ServletConnector.IxdefenServletConnector LoggedIn()
        {
            var connector = new ServletConnector.net.pridalor.clientapi.ServletConnector.IxdefenServletConnector(User, "127.0.0.1:" + Port,
                ServletConnector.net.pridalor.clientapi.ServletConnector.IxdefenServletConnector.EncryptionType.NoEncryption, "Tests", "1.0");
            connector.GetAuthenticationConnector().AuthenticateByPassword(User, Password);
            return connector;
        }

        /// <summary>What the mailbox system does: leaves the user a voicemail (POST voicemail in a session of its own).</summary>
        public void Dispose()
        {
            if (!_server.HasExited) _server.Kill();
            _server.Dispose();
        }
    }
}
