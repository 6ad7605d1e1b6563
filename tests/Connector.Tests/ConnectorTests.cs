/*
 * Tests that run an add-in session against a registered or unregistered desktop client and check
 * which connector it chooses. Each test then drives logon, a full conference life cycle and
 * presence calls through that connector. Every test sets or clears the registration, starts the
 * server or desktop-client process it needs, then starts the session. AddinSession.Stop always
 * runs in finally, and the registration is cleared again where a test set it.
 */
using System;
using PridaLor.Connector.Dto;
using Xunit;

namespace Connector.Tests
{
    /// <summary>
    /// The conference add-in's jobs through ResolveConnector: each test starts the stand-ins it
    /// needs and one add-in session (its own application domain, as ResolveConnector decides once
    /// per process). The registry value that names the desktop client is shared, so the tests run
    /// one after the other.
    /// </summary>
    public class ConnectorTests
    {
        [Fact]
        public void NoDesktopClient_ServletPathLogsOn_ServesConferencesAndPresence()
        {
            // This must come before AddinSession.Start, since the session chooses its connector
            // when it starts.
            DesktopClientRegistration.Unregister();
            using (var server = new UcServer())
            {
                AppDomain domain;
                // The session runs in a new application domain, and Stop tears that domain down in
                // finally.
                AddinSession addin = AddinSession.Start(out domain);
                try
                {
                    Assert.Equal("ServletConnector", addin.ConnectorName);
                    Assert.True(addin.ConnectPipe());

                    // The host is passed with its scheme and the port separately. A good logon
                    // must be both successful and done, and it reports the user id it logged on.
                    LogonOutcome logon = addin.ConnectServer("http://127.0.0.1", server.Port, UcServer.User, UcServer.Password);
                    Assert.True(logon.Successful && logon.Done);
                    Assert.Equal(UcServer.User, logon.SymUserId);
                    Assert.True(addin.WaitLogged(10000));

                    // The conference is created with a subject and one attendee. ReadConference
                    // returns those two values in that order.
                    string id = addin.CreateConference("Weekly", "bob@example.com");
                    Assert.NotNull(id);
                    Assert.Equal(new[] { "Weekly", "bob@example.com" }, addin.ReadConference(id));
                    // The subject update names the acting user, and the new subject must be read
                    // back.
                    Assert.True(addin.UpdateSubject(id, "Weekly (moved)", UcServer.User));
                    Assert.Equal("Weekly (moved)", addin.ReadConference(id)[0]);
                    Assert.True(addin.IsActive(id, UcServer.User));
                    Assert.True(addin.DeleteConference(id));
                    // Once deleted, the conference must no longer count as active for the same
                    // user.
                    Assert.False(addin.IsActive(id, UcServer.User));

                    Assert.NotEmpty(addin.AvailablePresenceStates());
                    Assert.True(addin.SetPresence(PresenceManagement31.UserStatus.OSC_Busy));
                    // The state set must be the state read back for the logged-on user, compared
                    // as an int.
                    Assert.Equal((int)PresenceManagement31.UserStatus.OSC_Busy, addin.ReadPresence(UcServer.User));
                    // A state the server does not offer (offline) is refused before it is sent.
                    Assert.False(addin.SetPresence(PresenceManagement31.UserStatus.OSC_Offline));
                    Assert.Equal((int)PresenceManagement31.UserStatus.OSC_Busy, addin.ReadPresence(UcServer.User));

                    addin.Disconnect();
                }
                finally
                {
                    AddinSession.Stop(domain);
                }
            }
        }

        [Fact]
        public void NoDesktopClient_WrongPassword_GivesAFailedLogonThatIsNotDone()
        {
            DesktopClientRegistration.Unregister();
            using (var server = new UcServer())
            {
                AppDomain domain;
                AddinSession addin = AddinSession.Start(out domain);
                try
                {
                    // Here the host has no scheme. The failed logon still reports the user id and
                    // the passphrase login type, and it is not marked done.
                    LogonOutcome logon = addin.ConnectServer("127.0.0.1", server.Port, UcServer.User, "wrong");

                    Assert.False(logon.Successful);
                    Assert.False(logon.Done);
                    Assert.Equal(UcServer.User, logon.SymUserId);
                    Assert.Equal("SymPassphrase", logon.LoginType);
                    // With a timeout of 0, WaitLogged only checks the current state.
                    Assert.False(addin.WaitLogged(0));
                    // Without a logon there is no user to make the creator: the creation fails.
                    Assert.Null(addin.CreateConference("Weekly", "bob@example.com"));
                }
                finally
                {
                    AddinSession.Stop(domain);
                }
            }
        }

        [Fact]
        public void DesktopClientRegistered_RcaPathAnswersThroughTheDesktopClient()
        {
            const string odcUser = "carol";
            DesktopClientRegistration.Register();
            try
            {
                // The desktop-client process runs for the using block and is logged on as the
                // given user; disposing it ends the process.
                using (new StandIn("Elmerio.PridaLor.exe", "--user " + odcUser, "ODC stand-in ready"))
                {
                    AppDomain domain;
                    AddinSession addin = AddinSession.Start(out domain);
                    try
                    {
                        // With the client registered, the session must pick the RCA connector
                        // instead of the servlet one.
                        Assert.Equal("RCAConnector", addin.ConnectorName);
                        Assert.True(addin.ConnectPipe());

                        // No credentials are sent: the desktop client is logged on already.
                        LogonOutcome logon = addin.ConnectServer(null, 0, null, null);
                        Assert.True(logon.Successful && logon.Done);
                        Assert.Equal(odcUser, logon.SymUserId);
                        Assert.True(addin.WaitLogged(0));
                        // The user id comes from the desktop client's logon, since no credentials
                        // were passed.
                        Assert.Equal(odcUser, addin.MySystemId());

                        string id = addin.CreateConference("Review", "dave@example.com");
                        Assert.NotNull(id);
                        Assert.Equal(new[] { "Review", "dave@example.com" }, addin.ReadConference(id));
                        Assert.True(addin.UpdateSubject(id, "Review (moved)", odcUser));
                        Assert.Equal("Review (moved)", addin.ReadConference(id)[0]);
                        Assert.True(addin.IsActive(id, odcUser));
                        Assert.True(addin.DeleteConference(id));
                        Assert.False(addin.IsActive(id, odcUser));
                        // An occurrence of a conference the desktop client does not find gives a failed update.
                        Assert.False(addin.UpdateOccurrence("conference-unknown", odcUser));

                        // The offered states must match exactly, in the order the desktop client
                        // gives them.
                        Assert.Equal(new[] { 10, 3, 1, 2, 4, 5 }, addin.AvailablePresenceStates());
                        Assert.True(addin.SetPresence(PresenceManagement31.UserStatus.OSC_InMeeting));
                        Assert.Equal((int)PresenceManagement31.UserStatus.OSC_InMeeting, addin.ReadPresence(odcUser));

                        addin.Disconnect();
                    }
                    finally
                    {
                        AddinSession.Stop(domain);
                    }
                }
            }
            finally
            {
                // Clearing the registration in finally lets other tests start on the servlet path
                // even after a failure here.
                DesktopClientRegistration.Unregister();
            }
        }
    }
}
