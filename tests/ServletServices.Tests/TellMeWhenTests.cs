/*
 * Creates a tell-me-when entry on bob's presence in the running client, checks that the client
 * lists it and that the server records it as an observation, then logs bob in on a separate
 * connector and makes him available. The test expects the triggered event and an empty list
 * afterwards.
 */
using System;
using System.Linq;
using Elmerio.OptiClient.ServletServices.ContactService;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using Siemens.OptiClient.TellMeWhenService;
using Xunit;
using Proto = ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace ServletServices.Tests
{
    /// <summary>
    /// The shared collection gives every test here one client and server, and xUnit runs tests in
    /// the same collection one after another.
    /// </summary>
    [Collection("Client")]
    public class TellMeWhenTests
    {
        private readonly ClientFixture _client;

        public TellMeWhenTests(ClientFixture client)
        {
            _client = client;
        }

        // Tell-me-when starts with the user's presence (its licence stays refused): one on bob is
        // kept on the server and listed; when bob becomes available there, the service tells of
        // the met condition and the entry ends.
        [Fact]
        public void TellMeWhenIsCreatedListedAndMet()
        {
            var tmw = ClientFixture.Service<Elmerio.OptiClient.ServletServices.TellMeWhenService.TellMeWhenService>();
            Assert.True(ClientFixture.WaitFor(() => tmw.IsConnected), "tell-me-when did not start");
            Assert.False(tmw.LicenseTellMeWhen);
            TellMeWhenInfo met = null;
            // The handler is attached before the entry is created, so no trigger can arrive
            // unheard.
            tmw.TellMeWhenTriggered += (s, e) => met = e.TellMeWhen;
            var presence = tmw.GetTriggerTypes().Single(t => t.ID == "1");
            tmw.CreateTellMeWhen(new TellMeWhenInfo
            {
                ContactInfo = ClientFixture.Service<ContactDirectoryService>().SearchByUserId("bob", 1)[0], TriggerType = presence, SetTMWExpiry = TimeSpan.FromHours(1),
                TriggerValue = tmw.GetTriggerValues(presence).Single(v => v.ID == "10"), NotificationType = tmw.GetNotificationTypes().Single(n => n.ID == "3")
            });
            Assert.True(ClientFixture.WaitFor(() => tmw.GetAllTellMeWhen().Any(t => t.ContactUserID == "bob")), "not listed");
            // The server side is checked through a connector of its own, apart from the client's
            // view.
            Assert.Contains(_client.Server.LoggedIn().GetTellMeWhenConnector().GetAllObservations(), o => o.Observed == "bob");

            // Bob's presence change has to come from a session of his own, so he gets a second
            // connector.
            var bob = new IxdefenServletConnector("bob", "127.0.0.1:" + _client.Server.Port, IxdefenServletConnector.EncryptionType.NoEncryption, "Tests", "1.0");
            bob.GetAuthenticationConnector().AuthenticateByPassword("bob", "bob-secret");
            bob.GetUserConnector().SetPresenceState(Proto.UserPresenceState.PresenceState.Available);
            // Both conditions are required: the event arrived, and the met entry was removed.
            Assert.True(ClientFixture.WaitFor(() => met != null && tmw.GetAllTellMeWhen().Length == 0), "the condition met did not come back");
            Assert.Equal("bob", met.ContactInfo.CustomFields["SymUserId"]);
        }
    }
}
