using System;
using System.Diagnostics;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using Tests.Shared;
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
            int port = UcServerProcess.FreePort();
            Address = "127.0.0.1:" + port;
            _server = UcServerProcess.Run(port, string.Format("--user {0} --password {1} --heartbeat 1", User, Password));
        }

        /// <summary>A connector as Elmerio.OptiClient.ServletServices makes one, logged in with the server's user.</summary>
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
