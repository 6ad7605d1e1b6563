using System.Reflection;
using Elmerio.OptiClient.ServletServices.ContactService;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using occaInterface;
using Xunit;

namespace ServletServices.Tests
{
    // RemoteControlAdapter's contact-card connector as the contact card (fenlaVik) uses it, inside the client: it reads
    // presence through the client's IOccaContacts service (the servlet services' contact service).
    [Collection("Client")]
    public class ContactCardConnectorTests
    {
        private readonly ClientFixture _client;

        public ContactCardConnectorTests(ClientFixture client)
        {
            _client = client;
        }

        // The server grants no presence permission (PERM-PRESENCE): the test starts behind that
        // check, with the permission as the connect reads it once granted. A contact's presence is
        // read (the first look-up subscribes it; the server's answer comes a moment later); a
        // change on the server (the user's presence set from another session) reaches the
        // connector's subscriber.
        [Fact]
        public void PresenceIsReadAndAChangeOnTheServerIsHeard()
        {
            var contacts = ClientFixture.Service<ContactDirectoryService>();
            Assert.True(ClientFixture.WaitFor(() => contacts.IsConnected), "the contact service did not start");
            object management = typeof(ContactDirectoryService).GetField("_contactManagement", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(contacts);
            FieldInfo permission = management.GetType().GetField("_bPresencePermission", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.False((bool)permission.GetValue(management));
            var server = _client.Server.LoggedIn().GetUserConnector();
            server.SetPresenceState(UserPresenceState.PresenceState.Available);
            try
            {
                permission.SetValue(management, true);
                Connector connector = Connector.getInstance();
                PresenceData heard = null;
                connector.PresenceHasChanged += (sender, e) => heard = e;
                var card = new ContactObject();

                Assert.True(ClientFixture.WaitFor(() => connector.FindContact(searchType.MAIL, "Alice@uc.local", ref card) && card.PresenceStatus == "available"), "presence read: " + card.PresenceStatus);
                server.SetPresenceState(UserPresenceState.PresenceState.Busy);
                Assert.True(ClientFixture.WaitFor(() => heard != null && heard.PresenceStatus == "busy"), "no presence change heard");
                Assert.Equal("alice@uc.local", heard.UserId);
            }
            finally
            {
                permission.SetValue(management, false);
            }
        }
    }
}
