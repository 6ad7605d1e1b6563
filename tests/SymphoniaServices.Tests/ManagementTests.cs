/*
 * Drives each management client (presence, event broker, rules, tell-me-when, contacts, journal,
 * preferences, conferencing, licensing) against the shared fixture server. Most tests build a
 * client, log it on by handing its Start method to _server.Logon, call an operation and read the
 * result back; some tests first seed state over HTTP with _server.Servlet. Event tests subscribe
 * an event broker session filtered on the observed user before causing the change, then pull the
 * queued events. Failure tests start a client on a free port where nothing listens, or move a
 * client's service URI to such a port.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.ConferencingService;
using Siemens.Symphonia.Services.ConferencingWebService;
using Siemens.Symphonia.Services.ContactService;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.EventBrokerWebService;
using Siemens.Symphonia.Services.JournalFacadeService;
using Siemens.Symphonia.Services.JournalFacadeWebService;
using Siemens.Symphonia.Services.LicenseGrantingService;
using Siemens.Symphonia.Services.PresenceService;
using Siemens.Symphonia.Services.RulesService;
using Siemens.Symphonia.Services.RulesWebService;
using Siemens.Symphonia.Services.TellMeWhenService;
using Siemens.Symphonia.Services.TellMeWhenWebService;
using Siemens.Symphonia.Services.UserPreferencesService;
using Siemens.Symphonia.Services.UserPreferencesWebService;
using UserIdentityDTO = Siemens.Symphonia.Services.UserPreferencesWebService.UserIdentityDTO;
using Tests.Shared;
using Xunit;
using Status = Siemens.Symphonia.Services.PresenceService.PresenceManagement31.UserStatus;

namespace SymphoniaServices.Tests
{
    /// <summary>Each management class against the stand-in's SOAP side.</summary>
    [Collection("UcServer")]
    public class ManagementTests
    {
        /// <summary>
        /// Short aliases for the fixture's two accounts; Bob logs on with
        /// UcServerFixture.OtherPassword.
        /// </summary>
        private const string Alice = UcServerFixture.User, Bob = UcServerFixture.Other;
        private readonly UcServerFixture _server;

        public ManagementTests(UcServerFixture server)
        {
            _server = server;
        }

        private PresenceManagement31 Presence(string user, string password)
        {
            // A new client per call lets one test act as two users at once, each with its own
            // logon.
            var presence = new PresenceManagement31();
            _server.Logon(presence.Start, user, password);
            return presence;
        }

        /// <summary>An event broker session of alice, subscribed to the class for events about the user.</summary>
        private EventBrokerManagement Events(string eventClass, string about, out string session)
        {
            var broker = new EventBrokerManagement();
            _server.Logon(broker.Start);
            // The session id goes back through out because callers need it for PullEvents; the
            // filter builds an IN clause with the single user, e.g. ObservedUser IN ('x').
            session = broker.initiateSession("tests").sessionId;
            Assert.NotNull(broker.subscribe(session, eventClass, "ObservedUser IN ('" + about + "')"));
            return broker;
        }

        [Fact]
        public void PresenceIsSetAndReadBack()
        {
            var presence = Presence(Alice, UcServerFixture.Password);
            Assert.True(presence.SetUserPresenceStatus(Alice, Status.osc_InMeeting).Successful);
            var read = presence.GetUserPresenceStatus(Alice, new[] { Alice });
            // GetUserStatus turns the raw userStatus of the single returned state back into the
            // enum for comparison.
            Assert.Equal(Status.osc_InMeeting, PresenceManagement31.GetUserStatus(read.PresenceUserStates.Single().userStatus));
        }

        [Fact]
        public void AWatcherPullsThePresenceChangeOfAWatchedUser()
        {
            string session;
            // The broker is subscribed before Bob's status changes, so the update is queued for
            // this session and PullEvents can return it.
            var broker = Events("com.siemens.symphonia.presence31.generated.interf.V2PresenceStatusUpdateEvent", Bob, out session);
            Assert.True(Presence(Alice, UcServerFixture.Password).Subscribe(Bob, Alice).Successful);
            Presence(Bob, UcServerFixture.OtherPassword).SetUserPresenceStatus(Bob, Status.osc_DoNotDisturb);

            // Single makes the test fail unless exactly one update event of this type arrived.
            var update = broker.PullEvents(session).Select(e => e.content).OfType<V2PresenceStatusUpdateEvent>().Single();
            Assert.Equal(Bob, update.userId);
            // The event carries the status as an int, hence the cast.
            Assert.Equal((int)Status.osc_DoNotDisturb, update.userStatus);
        }

        [Fact]
        public void ASubscriptionWithoutAnEventBrokerComesBackFailed()
        {
            var broker = new EventBrokerManagement();
            // Start fails because nothing listens on the free port, leaving the broker
            // unconnected.
            Assert.False(broker.Start("127.0.0.1", UcServerProcess.FreePort(), Alice, UcServerFixture.Password, false, true, false).Successful);

            // SubscribeEx runs on a worker task so that a call which never returns shows up as a
            // timeout rather than hanging the run.
            var subscribe = Task.Run(() => broker.SubscribeEx("tests", "com.siemens.symphonia.presence31.generated.interf.V2PresenceStatusUpdateEvent", "ObservedUser IN ('" + Bob + "')"));
            Assert.True(subscribe.Wait(30000), "the subscription did not come back");
            Assert.False(subscribe.Result.Successful);
        }

        [Fact]
        public void RuleSetsAreReadAndOneIsActivated()
        {
            // Both profiles are created over HTTP before the rules client logs on, so
            // GetAllRuleSetsRC returns them.
            _server.Servlet("PUT", "rules/ruleprofile", "{\"name\":\"Office\"}");
            _server.Servlet("PUT", "rules/ruleprofile", "{\"name\":\"Home\"}");
            var rules = new RulesManagement();
            _server.Logon(rules.Start);
            var user = new RulesUserRC { userId = Alice };

            // Single by displayName fails if "Office" is missing or appears twice.
            RuleSetRefRC office = rules.GetAllRuleSetsRC(user).Single(r => r.displayName == "Office");
            Assert.True(rules.SetActiveRuleSet(user, office).Successful);
            Assert.Equal(office.id, rules.GetActiveRuleSet(user).id);
        }

        [Fact]
        public void AnObservationIsSetAndFiresWhenTheObservedUserMeetsIt()
        {
            string session;
            var broker = Events("com.siemens.symphonia.tmw.generated.interf.TmwConditionMetEvent", Bob, out session);
            var tmw = new TellMeWhenManagement();
            _server.Logon(tmw.Start);
            // The returned id is used twice: to find the observation in the list and to match the
            // fired event.
            ObservationId id = tmw.SetObservation(new ObservationData
            {
                observedUser = new ObservedUser { observedUser = Bob },
                observedUserState = new ObservedUserState { observedUserState = (int)Status.osc_Available },
                notificationType = new NotificationType { notificationType = 3 }
            });
            Assert.Contains(tmw.GetObservations(new ObservingUser { observingUser = Alice }), o => o.observationId.observationId == id.observationId);

            // Bob switching to available should meet the observation and queue a
            // TmwConditionMetEvent in the session subscribed earlier.
            Presence(Bob, UcServerFixture.OtherPassword).SetUserPresenceStatus(Bob, Status.osc_Available);
            var fired = broker.PullEvents(session).Select(e => e.content).OfType<TmwConditionMetEvent>().Single();
            Assert.Equal(id.observationId, fired.observationId);
        }

        [Fact]
        public void AContactIsFoundInTheDirectory()
        {
            var contacts = new ContactManagement();
            _server.Logon(contacts.Start);
            // The search returns at most five entries; the test expects exactly one, whose
            // displayName is the user id.
            Assert.Equal(Bob, contacts.FindContactBySymUser(Bob, 5).Single().displayName);
        }

        [Fact]
        public void TheJournalHoldsACallMade()
        {
            // A call is made and then dropped over HTTP so that a record of it exists before the
            // journal is read.
            _server.Servlet("POST", "callcontrol/control", "{\"makeCall\":{\"calledNumbers\":[\"+4930555\"]}}");
            _server.Servlet("POST", "callcontrol/control", "{\"dropCall\":{\"callId\":\"call-1\"}}");
            var journal = new JournalFacadeManagement();
            _server.Logon(journal.Start);
            var reply = journal.GetJournalRecordList(null, 0, 0, new JFJournalFilter { enumValue = "ALL" }, 10, Alice);
            // The called number from the makeCall request must appear as deviceB in some record.
            Assert.Contains(reply.journalRecordList, r => r.deviceB == "+4930555");
        }

        [Fact]
        public void APreferenceIsStoredAndReadBack()
        {
            var preferences = new UserPreferencesManagement();
            _server.Logon(preferences.Start);
            var me = new UserIdentityDTO { fullyQualifiedUserId = Alice };
            var pair = new KeyValuesPairDTO { key = "ringtone", values = new[] { "bells" } };
            // One key with one value is stored under scope "client"; Retrieve reads the same scope
            // and expects that single value back.
            Assert.True(preferences.ModifyOrCreate(new UserPreferencesDTO { scope = "client", userId = me, keyValuePairs = new[] { pair } }).Successful);
            Assert.Equal("bells", preferences.Retrieve("client", me).UserPreferencesDTO.keyValuePairs.Single(p => p.key == "ringtone").values.Single());
        }

        /// <summary>The address of the server in use moved to a port where nothing answers, as when that server goes down.</summary>
        private static void ServerInUseGoesDown(UserPreferencesManagement preferences)
        {
            // UriBuilder keeps scheme, host and path and swaps only the port for a free one, so
            // later requests reach an address where nothing answers.
            preferences.ServiceInfo.URI = new UriBuilder(preferences.ServiceInfo.URI) { Port = UcServerProcess.FreePort() }.Uri.ToString();
        }

        [Fact]
        public void AScopeNotDeletedBecauseItsServerIsDownIsReportedThoughAnotherServerIsLeft()
        {
            var preferences = new UserPreferencesManagement();
            _server.Logon(preferences.Start);
            // A new ServiceParameter copying URI and Proxy is assigned, so the port change below
            // is made on an object this test owns.
            preferences.ServiceInfo = new ServiceParameter { URI = preferences.ServiceInfo.URI, Proxy = preferences.ServiceInfo.Proxy };
            ServerInUseGoesDown(preferences);
            // The first delete hits the dead port and must throw WebException; the second call has
            // no assertion around it, so the test fails only if it throws.
            Assert.Throws<WebException>(() => preferences.DeleteScope("client"));
            preferences.DeleteScope("client");
        }

        [Fact]
        public void AServerThatWentDownIsNotChosenAgain()
        {
            var preferences = new UserPreferencesManagement();
            _server.Logon(preferences.Start);
            preferences.ServiceInfo = new ServiceParameter { URI = preferences.ServiceInfo.URI, Proxy = preferences.ServiceInfo.Proxy };
            // the first failure moves to a server the service looked up itself, which then goes down too
            for (int i = 0; i < 2; i++)
            {
                ServerInUseGoesDown(preferences);
                // Record.Exception swallows each round's failure so the loop reaches its second
                // round; Retrieve afterwards must still succeed.
                Record.Exception(() => preferences.DeleteScope("client"));
            }
            Assert.True(preferences.Retrieve("client", new UserIdentityDTO { fullyQualifiedUserId = Alice }).Successful);
        }

        [Fact]
        public void AConferenceIsCreated()
        {
            var conferencing = new ConferencingControllerManagement();
            _server.Logon(conferencing.Start);
            ConferenceDataDTO created = conferencing.CreateConference(new ConferenceDataDTO { subject = "Weekly" });
            // The conferenceId from the created conference is read back, and its subject must
            // match the one sent.
            Assert.Equal("Weekly", conferencing.GetConference(created.conferenceId).subject);
        }

        [Fact]
        public void AParticipantIsNotReportedAddedWithoutAConferencingServer()
        {
            var conferencing = new ConferencingControllerManagement();
            // Start fails on the free port, and AddParticipantEx must then report failure rather
            // than success.
            Assert.False(conferencing.Start("127.0.0.1", UcServerProcess.FreePort(), Alice, UcServerFixture.Password, false, true, false).Successful);
            Assert.False(conferencing.AddParticipantEx("conference", new Siemens.Symphonia.Services.ConferencingWebService.ConferenceUserDTO { userId = Bob }).Successful);
        }

        [Fact]
        public void LicencesAreRefused()
        {
            var licensing = new LicenseGrantingManagement();
            // Logon hands over seven start arguments; the lambda forwards them and supplies false
            // for the eighth parameter of licensing.Start.
            _server.Logon((s, p, u, w, h, x, o) => licensing.Start(s, p, u, w, h, x, o, false));
            Assert.False(licensing.StartSession(60).Successful);
            // Both the session start and the license request must come back unsuccessful.
            Assert.False(licensing.RequestUserBoundLicense("session", Alice, "product", "feature", "1").Successful);
        }
    }
}
