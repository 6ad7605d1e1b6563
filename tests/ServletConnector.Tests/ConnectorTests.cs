/*
 * Exercises the servlet connector's REST calls and WebSocket events against a running UC server
 * provided by UcServerFixture. Most tests take a logged-in connector from the fixture and create
 * their own item: a rule card, observation, contact, call, conference, team or chat. They read it
 * back through the same connector, then delete it and check that it is gone. Refusals arrive as
 * typed exceptions carrying ErrorCodes, which several tests check by value. The presence and chat
 * tests attach handlers to the connector's events and wait on ManualResetEventSlim for what the
 * server pushes.
 */
using System.Linq;
using System.Threading;
using net.pridalor.clientapi.ServletConnector.proto;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using Xunit;
using ErrorCode = ServletConnector.net.pridalor.clientapi.ServletConnector.ErrorCode;

namespace ServletConnector.Tests
{
    /// <summary>
    /// Each test logs in against the running stand-in and checks the answers against what it
    /// sent. The server's state is shared, so a test only looks at what it created itself.
    /// </summary>
    [Collection("UcServer")]
    public class ConnectorTests
    {
        private readonly UcServerFixture _server;

        public ConnectorTests(UcServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void Login_WrongPasswordGivesItsErrorCode_LogoutEndsTheSession()
        {
            // This test builds its own connector without encryption and uses it for both the
            // refused login and the good one.
            var connector = new IxdefenServletConnector(UcServerFixture.User, _server.Address, IxdefenServletConnector.EncryptionType.NoEncryption);
            var auth = connector.GetAuthenticationConnector();

            var refused = Assert.Throws<AuthorizationException>(() => auth.AuthenticateByPassword(UcServerFixture.User, "wrong"));
            // A wrong password is refused with exactly one error code.
            Assert.Equal(ErrorCode.LOGIN_AUTH_PASSWORD_WRONG, Assert.Single(refused.ErrorCodes));

            auth.AuthenticateByPassword(UcServerFixture.User, UcServerFixture.Password);
            // A successful login shows up as the JSESSIONID cookie the connector keeps.
            Assert.Contains(connector.GetIxdefenServletCookies(), c => c.Key == "JSESSIONID");
            Assert.Equal(UcServerFixture.User, connector.GetUserConnector().GetUser().UserId);

            auth.Logout();
            // After logout the same call is refused as an authorisation error, but with no error
            // codes, unlike the wrong password above.
            var expired = Assert.Throws<AuthorizationException>(() => connector.GetUserConnector().GetUser());
            Assert.Empty(expired.ErrorCodes);
        }

        [Fact]
        public void Presence_SetByTheUser_IsReadBackAndArrivesAsWebSocketEvent()
        {
            var connector = _server.LoggedIn();
            var opened = new ManualResetEventSlim();
            var busy = new ManualResetEventSlim();
            // Both handlers are attached before OpenWebSocket, so the opened event cannot fire
            // before anything listens.
            connector.WebSocketEventHandler += (s, e) =>
            {
                if (e.Event.Type == WebSocketEvent.EventType.WebSocketOpened) opened.Set();
            };
            connector.UserEventHandler += (s, e) =>
            {
                var change = e.Event.PresenceChangeEvent;
                // Only a presence change to Busy sets the event; other user events are ignored.
                if (change != null && change.NewState.UserPresence.State == UserPresenceState.PresenceState.Busy) busy.Set();
            };
            var user = connector.GetUserConnector();
            Assert.Equal(UcServerFixture.User, user.GetUser().UserId);

            connector.OpenWebSocket();
            try
            {
                // Allows ten seconds for the socket to open, and the message names the step that
                // failed.
                Assert.True(opened.Wait(10000), "WebSocket not opened");
                // The stand-in's heartbeat runs every second, so heartbeats pass before the event.
                Thread.Sleep(1500);
                user.SetPresenceState(UserPresenceState.PresenceState.Busy);
                Assert.True(busy.Wait(10000), "presence event not received");
            }
            finally
            {
                // Closed in finally so that a failed wait does not leave the socket open.
                connector.CloseWebSocket();
            }
            // The state is read back by a plain request after the socket has been closed.
            Assert.Equal(UserPresenceState.PresenceState.Busy, user.GetUser().State.UserPresence.State);

            user.SetPresenceStatusText("Back at 3");
            Assert.Equal("Back at 3", user.GetPresenceStatusText());
        }

        [Fact]
        public void RuleCard_CreatedIsReturnedByItsId_ChangedAndDeleted()
        {
            var rules = _server.LoggedIn().GetRulesConnector();

            // AddRuleCard returns the new card's id, which is the only handle the test uses
            // afterwards.
            string id = rules.AddRuleCard(new RuleCard { Name = "Lunch" });
            Assert.Equal("Lunch", rules.GetRuleCard(id).Name);

            rules.UpdateRuleCard(id, new RuleCard { Name = "Long lunch" });
            Assert.Contains(rules.GetRuleBook().RuleCards, c => c.Id == id && c.Name == "Long lunch");

            rules.DeleteRuleCard(id);
            // A deleted card is reported as NotFoundException rather than as a null result.
            Assert.Throws<NotFoundException>(() => rules.GetRuleCard(id));
        }

        [Fact]
        public void RuleCard_PresenceConditionWithSeveralStatuses_IsRead()
        {
            JToken statuses = JToken.Parse("{\"statuses\":[\"busy\",\"meeting\"]}");
            // The conditions are built as JSON and serialized back from the card.
            // JToken.DeepEquals compares arrays in order, so both statuses must come back in the
            // same sequence.
            var card = JsonConvert.DeserializeObject<RuleCard>(new JObject { ["name"] = "Meetings", ["presenceConditionn"] = statuses }.ToString());

            Assert.True(JToken.DeepEquals(statuses, JToken.FromObject(card.PresenceCondition)));
        }

        [Fact]
        public void TellMeWhen_CreatedIsListedAndDeleted()
        {
            var tellMeWhen = _server.LoggedIn().GetTellMeWhenConnector();

            // SetObservation returns the new observation's id, which the checks below filter on.
            string id = tellMeWhen.SetObservation("bob", "bob@uc.local", Trigger.Presence, Notification.Message, 60);
            // Assert.Single with a predicate needs exactly one match, so a repeated id would fail
            // as well.
            Observation observation = Assert.Single(tellMeWhen.GetAllObservations(), o => o.ObservationId == id);
            Assert.Equal(UcServerFixture.User, observation.Observer);
            Assert.Equal(Trigger.Presence, observation.Trigger);

            tellMeWhen.DeleteObservation(id);
            Assert.DoesNotContain(tellMeWhen.GetAllObservations(), o => o.ObservationId == id);
        }

        [Fact]
        public void Contact_AddedIsFoundBySearch_KeepsItsImage_AndIsDeleted()
        {
            var contacts = _server.LoggedIn().GetContactConnector();

            Contact added = contacts.CreateContact(new Contact { FirstName = "Carol", LastName = "Meyerhoff", BusinessPhone = "+49 89 555 0123" });
            // The name search uses the last name in lower case, and the number search only the
            // local digits without spaces. Each must still find exactly the new contact.
            Assert.Equal(added.ContactId, Assert.Single(contacts.FindContactsByName("meyerhoff", null, null, 10)).ContactId);
            Assert.Equal(added.ContactId, Assert.Single(contacts.FindContactsByNumber("5550123", null, null, 10)).ContactId);

            contacts.SetContactImage(added.ContactId, new byte[] { 137, 80, 78, 71 });
            // The four bytes written must come back unchanged and in order.
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, contacts.GetContactImage(added.ContactId));

            contacts.DeleteContact(added.ContactId);
            Assert.Empty(contacts.FindContactsByName("meyerhoff", null, null, 10));
        }

        [Fact]
        public void Call_MadeIsInTheCallState_HeldAndDropped_AndLeavesAJournalRecord()
        {
            var connector = _server.LoggedIn();
            var calls = connector.GetCallControlConnector();

            calls.MakeCall("+49 89 700 4711");
            // The new call is found in the snapshot by its B device, the dialled number.
            Call call = Assert.Single(calls.SnapshotCallInfo().calls, c => c.devB == "+49 89 700 4711");
            Assert.Equal(CallState.CONNECTED, call.state);

            calls.HoldCall(call.connectionId);
            Assert.Equal(CallState.HOLD, calls.SnapshotCallInfo().calls.Single(c => c.connectionId == call.connectionId).state);

            // Once dropped, the call leaves the snapshot, and the journal holds an outgoing record
            // for the dialled number.
            calls.DropCall(call.connectionId, null);
            Assert.DoesNotContain(calls.SnapshotCallInfo().calls, c => c.connectionId == call.connectionId);
            Assert.Contains(connector.GetJournalConnector().GetJournalRecords(null),
                r => r.DeviceB == "+49 89 700 4711" && r.CallDirection == JournalEntry.Direction.Outgoing);
        }

        [Fact]
        public void Conference_CreatedIsReadByItsId_AndDeleted()
        {
            var calls = _server.LoggedIn().GetCallControlConnector();

            // The server assigns conferenceId, so the test keeps the returned object to get it.
            ConferenceData created = calls.CreateConference(new ConferenceData { title = "Weekly" });
            Assert.Equal("Weekly", calls.GetConferenceById(created.conferenceId).title);

            calls.DeleteConference(created.conferenceId);
            Assert.DoesNotContain(calls.GetAllConferences(), c => c.conferenceId == created.conferenceId);
        }

        [Fact]
        public void Team_CreatedIsRead_InvitesOnce_AndIsDeleted()
        {
            var teams = _server.LoggedIn().GetTeamConnector();

            string id = teams.CreateTeam("Support", "second level");
            Assert.Equal("Support", teams.GetTeam(id).Name);

            teams.InviteTeamMember(id, "bob");
            Assert.Equal(Member.MemberState.Invited, teams.GetTeamMember(id, "bob").State);
            // Inviting the same member a second time fails with an internal server error that
            // carries TeamAddMemberFailed.
            var again = Assert.Throws<InternalServerErrorException>(() => teams.InviteTeamMember(id, "bob"));
            Assert.Equal(ErrorCode.TeamAddMemberFailed, Assert.Single(again.ErrorCodes));

            teams.DeleteTeam(id);
            Assert.DoesNotContain(teams.GetTeams(), t => t.Id == id);
        }

        [Fact]
        public void Chat_MessageAndAttachmentAreInTheHistory_UntilTheChatIsLeft()
        {
            var connector = _server.LoggedIn();
            var im = connector.GetInstantMessagingConnector();
            var uploaded = new ManualResetEventSlim();
            // Attached before the upload starts, so an early success event is not missed.
            connector.InstantMessagingEventHandler += (s, e) =>
            {
                if (e.Event.Upload != null && e.Event.Upload.Status == InstantMessagingEvent.UploadEvent.UploadType.Success) uploaded.Set();
            };
            // The instant messaging connector has its own Login, called before any chat call.
            im.Login();

            string chatId = im.CreateChat(new PresenceDto { Presenceuid = UcServerFixture.User }, new[] { "bob" }, "Release");
            im.SendMessage("m-1", "Ready?", chatId);
            Assert.Equal("Ready?", Assert.Single(im.GetChatHistoryContents(null, chatId).ChatHistoryContentItems).Message);

            // The attachment URL is requested first, with 3 as the length of the bytes uploaded
            // next, and the upload then goes to that URL.
            string url = im.GetChatAttachmentUrl(null, chatId, "notes.txt", 3, "text/plain", "notes");
            im.UploadChatAttachmentAsync(chatId, url, new byte[] { 1, 2, 3 });
            // The upload runs asynchronously, so only the Success upload event shows that it
            // completed.
            Assert.True(uploaded.Wait(10000), "upload not reported");
            Assert.Equal(new byte[] { 1, 2, 3 }, im.DownloadChatAttachment(url));
            var chat = Assert.Single(im.GetChatHistoryList().ChatList, c => c.GroupChatId == chatId);
            // The chat list's teaser carries the last argument of the attachment URL request, not
            // the earlier message.
            Assert.Equal("notes", chat.Teaser.Message);

            im.LeaveChatPermanently(chatId);
            // Leaving permanently removes the chat from this user's history list.
            Assert.DoesNotContain(im.GetChatHistoryList().ChatList, c => c.GroupChatId == chatId);
        }

        [Fact]
        public void ServerInfo_ClientConfig_AndNoVoicemails()
        {
            var connector = _server.LoggedIn();

            Assert.Equal("V10.3-5", connector.GetGeneralInfoConnector().GetGeneralInformation().Version);
            // The client configuration must name the logged-in user under server.user.
            Assert.Contains(connector.GetClientConnector().GetConfiguration().ConfigEntries,
                e => e.Key == "server.user" && e.Value == UcServerFixture.User);
            // The server answers an empty voicemail list with 204, which the connector reads as empty.
            Assert.Empty(connector.GetVoicemailConnector().GetVoicemails(0));
        }
    }
}
