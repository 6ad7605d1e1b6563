using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;
using Siemens.Symphonia.Services;
using Tests.Shared;
using Xunit;

namespace SymphoniaServices.Tests
{
    /// <summary>
    /// Runs stubs/UcServer (UcServer.exe --port N) on a free loopback port with three users, once
    /// for all tests, and stops it at the end.
    /// </summary>
    public sealed class UcServerFixture : IDisposable
    {
        public const string User = "alice", Password = "alice-secret", Other = "bob", OtherPassword = "bob-secret";

        private readonly Process _server;

        public int Port { get; private set; }

        public UcServerFixture()
        {
            Port = UcServerProcess.FreePort();
            _server = Run(Port);
        }

        /// <summary>Starts a UcServer with alice, bob and carol, and waits until it listens.</summary>
        public static Process Run(int port)
        {
            return UcServerProcess.Run(port, string.Format("--user {0} --password {1} --users {2}:{3},carol:carol-secret", User, Password, Other, OtherPassword));
        }

        /// <summary>Starts a management class as the providers do (discovery, then logon) and checks it.</summary>
        public void Logon(Func<string, int, string, string, bool, bool, bool, ServiceResultArgs> start, string user = User, string password = Password)
        {
            ServiceResultArgs result = start("127.0.0.1", Port, user, password, false, true, false);
            Assert.True(result.Successful, result.ToString());
        }

        /// <summary>A servlet (REST) call as the server's first user, for what only that side takes in.</summary>
        public void Servlet(string method, string path, string json)
        {
            if (_servlet == null)
            {
                _servlet = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:" + Port + "/ixdefen-servlets/") };
                Servlet("POST", "login", "{\"userId\":\"" + User + "\",\"password\":\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes(Password)) + "\"}");
            }
            var request = new HttpRequestMessage(new HttpMethod(method), path) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
            Assert.True(_servlet.SendAsync(request).Result.IsSuccessStatusCode, method + " " + path);
        }

        private HttpClient _servlet;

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
