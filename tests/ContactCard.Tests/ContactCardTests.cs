/*
 * Tests that call the contact card as Outlook does, through the fixture's Office object, with a
 * version string and an interface id. Through that object they look up contacts, read presence and
 * start Lync conversations. The class itself is the COM callback sink. OnLookup stores the found
 * contact and sets _found, and OnContactInformationChanged sets _changed, so the tests wait on
 * those events with timeouts. Other tests use the connector directly, or reach the extension
 * server over .NET Remoting with a callback listener.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Threading.Tasks;
using contactcard.remote;
using Lync = Microsoft.Lync.Model.Extensibility;
using Siemens.OptiClient.RemoteControlAdapter.Service;
using Tests.Shared;
using UCCollaborationLib;
using Xunit;

namespace ContactCard.Tests
{
    /// <summary>
    /// The contact card as Outlook uses it (fenlaVik, fed by RemoteControlAdapter's connector) and that connector as fenlaVik
    /// uses it, with stubs/UcServer behind the connector and the Lync stand-in in this process.
    /// </summary>
    public class ContactCardTests : IClassFixture<ContactCardFixture>, _IContactsAndGroupsCallback, _IContactEvents
    {
        /// <summary>
        /// The Outlook version passed to every GetInterface call; it is one of the versions the
        /// authentication test expects to be known.
        /// </summary>
        private const string Version = "16.0.0.0";
        private readonly ContactCardFixture _card;
        /// <summary>
        /// xUnit builds a new instance for each test, so these events start unset and _contact
        /// starts null in every test.
        /// </summary>
        private readonly ManualResetEvent _found = new ManualResetEvent(false);
        private readonly ManualResetEvent _changed = new ManualResetEvent(false);
        private Contact _contact;

        public ContactCardTests(ContactCardFixture card)
        {
            _card = card;
        }

        [Fact]
        public void AuthenticationInfoIsAnsweredForTheOutlookVersionsItKnows()
        {
            foreach (string version in new[] { "14.0.0.0", "15.0.0.0", "16.0.0.0" })
                Assert.Equal("<authenticationinfo>", _card.Office.GetAuthenticationInfo(version));
            // A version outside 14, 15 and 16 must get null instead of the authentication text.
            Assert.Null(_card.Office.GetAuthenticationInfo("12.0.0.0"));
        }

        [Fact]
        public void TheClientInterfaceIsHandedOut()
        {
            ILyncClient client = Assert.IsAssignableFrom<ILyncClient>(_card.Office.GetInterface(Version, OIInterface.oiInterfaceILyncClient));
            Assert.Equal(ClientState.ucClientStateSignedIn, client.State);
            Assert.IsAssignableFrom<IAutomation>(_card.Office.GetInterface(Version, OIInterface.oiInterfaceIAutomation));
        }

        [Fact]
        public void AContactIsLookedUpAndItsPresenceRead()
        {
            // A freshly looked-up contact with no published state reads as availability None.
            Assert.Equal(ContactAvailability.ucAvailabilityNone, Presence(LookUp("carol@uc.local")));
        }

        [Fact]
        public void APresenceChangeIsHeardByTheSubscriber()
        {
            Contact contact = LookUp("dave@uc.local");
            Guid iid = typeof(_IContactEvents).GUID;
            IConnectionPoint point;
            int cookie;
            ((IConnectionPointContainer)contact).FindConnectionPoint(ref iid, out point);
            // This test object is advised as the contact's event sink, so a change calls
            // OnContactInformationChanged and sets _changed.
            point.Advise(this, out cookie);

            IServerObject server = Extension();
            server.MessageArrived += new Listener().OnMessage;
            // The presence change is published through the extension server. The test expects it
            // to reach the contact card as an information-changed event within five seconds,
            // reading Busy afterwards.
            server.PublishMessage("setPresence", "dave@uc.local", "busy", "");

            Assert.True(_changed.WaitOne(5000));
            Assert.Equal(ContactAvailability.ucAvailabilityBusy, Presence(contact));
        }

        [Fact]
        public void AChatIsStartedInLync()
        {
            IAutomation automation = (IAutomation)_card.Office.GetInterface(Version, OIInterface.oiInterfaceIAutomation);
            automation.StartConversation(AutomationModalities.uiaConversationModeInstantMessage, new[] { "erin@uc.local" }, new AutomationModalitySettings[0], new object[0]);

            // The conversation window can appear later, so the test polls for up to five seconds
            // until a window with this participant shows instant messaging.
            Assert.True(SpinWait.SpinUntil(() => Started("sip:erin@uc.local") == Lync.AutomationModalities.InstantMessage, 5000));
        }

        [Fact]
        public void ACallToAnAddressIsStartedInLync()
        {
            occaInterface.Connector.getInstance().StartConversation("audio", "frank@uc.local");

            // The window is checked once, with no polling, right after the connector's call
            // returns.
            Assert.Equal(Lync.AutomationModalities.Audio, Started("sip:frank@uc.local"));
        }

        [Fact]
        public void AContactIsFoundThroughTheContactManagementWithTheClientsLogonSettings()
        {
            var contacts = ContactManagementFactory.getInstance().FindContactByEmail("bob@uc.local", 1, null, false);

            Assert.Equal("bob", Assert.Single(contacts).symIdentityOfContact);
        }

        [Fact]
        public void ALookupWithoutAContactServiceComesBackEmpty()
        {
            var contacts = new ContactManagement();
            // The port is free, so nothing answers there.
            contacts.Start("127.0.0.1", UcServerProcess.FreePort(), "alice", "alice-secret", false, true, false);

            var lookup = Task.Run(() => contacts.FindContactByEmail("bob@uc.local", 1, null, false));
            // The look-up runs on a task, so a hang shows up as a failed wait instead of a blocked
            // test. It must return null within thirty seconds.
            Assert.True(lookup.Wait(30000), "the look-up did not come back");
            Assert.Null(lookup.Result);
        }

        [Fact]
        public void TheExtensionServerAnswersAMessage()
        {
            var listener = new Listener();
            IServerObject server = Extension();
            server.MessageArrived += listener.OnMessage;

            server.PublishMessage("hello", "gina@uc.local", "chat", "gina@uc.local");

            // The listener joins message, contact id and mode, and leaves out the destination.
            Assert.Equal("hello gina@uc.local chat", listener.Heard);
        }

        [Fact]
        public void TheExtensionServerIsNotReachedThroughTheNetworkAddress()
        {
            // the machine's own network address stands in for a client on another machine
            IPAddress address = NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(u => u.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
            // With no non-loopback IPv4 address on the machine, the test has nothing to try and
            // ends without asserting.
            if (address == null)
                return;
            IServerObject server = Extension(address.ToString());

            // The call through the network address is expected to fail with a RemotingException.
            Assert.Throws<RemotingException>(() => server.PublishMessage("hello", "gina@uc.local", "chat", "gina@uc.local"));
        }

        private Contact LookUp(string address)
        {
            ILyncClient client = (ILyncClient)_card.Office.GetInterface(Version, OIInterface.oiInterfaceILyncClient);
            // The answer arrives through OnLookup on this object. _contact is null if the result
            // is not a Contact, which the assertion below catches.
            client.ContactManager.Lookup(address, this, null);
            Assert.True(_found.WaitOne(10000), "no answer to the lookup");
            Assert.NotNull(_contact);
            return _contact;
        }

        private static object Presence(Contact contact)
        {
            // Only presence availability is requested, so the value is at index 0.
            return contact.BatchGetContactInformation(new[] { ContactInformationType.ucPresenceAvailability }).GetValueAt(0);
        }

        private static Lync.AutomationModalities? Started(string uri)
        {
            Lync.ConversationWindow window = Microsoft.Lync.Model.LyncClient.GetAutomation().ConversationWindows.FirstOrDefault(w => w.Participants.Contains(uri));
            // Returns null when no conversation window has the URI among its participants.
            return window == null ? (Lync.AutomationModalities?)null : window.Modalities;
        }

        private static readonly object s_lock = new object();
        private static bool s_channel;

        /// <summary>The extension's view of the contact-card server, over .NET Remoting.</summary>
        private IServerObject Extension(string host = "127.0.0.1")
        {
            // The static flag under the lock registers the "extension" channel once per process.
            // Registering a second channel with that name would throw.
            lock (s_lock)
            {
                if (!s_channel)
                {
                    // a channel of its own, for the server's calls back to the listener
                    var provider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full };
                    // Port 0 lets the system choose the port. Full type filtering lets the server
                    // accept the listener's delegate and object reference sent with
                    // MessageArrived.
                    ChannelServices.RegisterChannel(new TcpChannel(new Hashtable { { "port", 0 }, { "name", "extension" } }, new BinaryClientFormatterSinkProvider(), provider), false);
                    s_channel = true;
                }
            }
            // Activator.GetObject only builds a proxy, so a wrong host or port shows up only at
            // the first call.
            return (IServerObject)Activator.GetObject(typeof(IServerObject), "tcp://" + host + ":" + _card.ExtensionPort + "/contactcard.server.remote");
        }

        /// <summary>
        /// It derives from MarshalByRefObject, so the server calls back into this instance over the
        /// channel instead of getting a copy.
        /// </summary>
        public class Listener : MarshalByRefObject
        {
            public string Heard { get; private set; }

            public void OnMessage(string message, string contactId, string mode, string destination)
            {
                Heard = message + " " + contactId + " " + mode;
            }
        }

        /// <summary>
        /// Called for the lookup started in LookUp. It stores the result before setting _found, so
        /// the waiting test sees the contact.
        /// </summary>
        public void OnLookup(ContactManager _source, object _lookupResult, AsynchronousOperation _asyncOperation)
        {
            _contact = _lookupResult as Contact;
            _found.Set();
        }

        public void OnSearch(ContactManager _source, SearchResults _searchResults, AsynchronousOperation _asyncOperation)
        {
        }

        public void OnContactInformationChanged(Contact _eventSource, ContactInformationChangedEventData _eventData)
        {
            _changed.Set();
        }

        public void OnSettingChanged(Contact _eventSource, ContactSettingChangedEventData _eventData)
        {
        }

        public void OnUriChanged(Contact _eventSource, UriChangedEventData _eventData)
        {
        }
    }
}
