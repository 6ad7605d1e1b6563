/*
 * Exercises logon through RulesManagement against the shared server fixture: a right and a wrong
 * password, a logon made while Service.NewLoginAllowed is false, and recovery when the server
 * starts late. The "UcServer" collection makes xUnit run these tests one after another on one
 * fixture, so static state must be restored.
 */
using System.Threading;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.RulesService;
using Tests.Shared;
using Xunit;

namespace SymphoniaServices.Tests
{
    [Collection("UcServer")]
    public class LogonTests
    {
        private readonly UcServerFixture _server;

        public LogonTests(UcServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void LogonWithTheRightPasswordSucceedsAndAWrongOneIsRefused()
        {
            _server.Logon(new RulesManagement().Start);
            // This call uses the same port but a wrong password, so Successful must be false.
            Assert.False(new RulesManagement().Start("127.0.0.1", _server.Port, UcServerFixture.Other, "wrong", false, true, false).Successful);
        }

        [Fact]
        public void ALogonRefusedInStandbyIsDone()
        {
            // NewLoginAllowed is static and shared by the whole collection, so the finally block
            // restores it; otherwise later logons would run with it false.
            Service.NewLoginAllowed = false;
            try
            {
                // Asserts Done rather than Successful: the call must complete even though logon is
                // not allowed.
                Assert.True(new RulesManagement().Init1("127.0.0.1", _server.Port, UcServerFixture.User, UcServerFixture.Password, false, true, false, false).Done);
            }
            finally
            {
                Service.NewLoginAllowed = true;
            }
        }

        [Fact]
        public void AServiceStartedWhileTheServerIsDownReconnectsWhenItComesUp()
        {
            int port = UcServerProcess.FreePort();
            var rules = new RulesManagement();
            var connected = new ManualResetEvent(false);
            // The handler sets the event only when Connected is true, so WaitOne below returns
            // once the service has reconnected by itself.
            rules.ConnectedChanged += (s, e) => { if (rules.Connected) connected.Set(); };
            // Nothing listens on the free port yet, so this first Start must fail.
            Assert.False(rules.Start("127.0.0.1", port, "carol", "carol-secret", false, true, false).Successful);

            using (var server = UcServerFixture.Run(port))
            {
                try
                {
                    // The thirty second bound turns a missing reconnect into a failure instead of
                    // a hang.
                    Assert.True(connected.WaitOne(30000), "no reconnect");
                    Assert.True(rules.Start("127.0.0.1", port, "carol", "carol-secret", false, true, false).Successful);
                }
                finally
                {
                    // Kill runs in finally so the extra server is stopped even when an assertion
                    // throws.
                    server.Kill();
                }
            }
        }
    }
}
