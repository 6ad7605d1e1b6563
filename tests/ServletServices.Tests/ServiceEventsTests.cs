using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Elmerio.OptiClient.ServletServices.CallControl;
using Elmerio.OptiClient.ServletServices.ServletConnector;
using net.pridalor.clientapi.ServletConnector.proto;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using Siemens.OptiClient.Plugins;
using Xunit;
using Proto = ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace ServletServices.Tests
{
    /// <summary>
    /// What the server tells the client over its WebSocket: chats, calls of another user
    /// (bob, who logs on to the stand-in beside the client's user), the journal and voicemails.
    /// </summary>
    [Collection("Client")]
    public class ServiceEventsTests
    {
        private const string Number = "+4989700100"; // the user's number on the stand-in
        private readonly ClientFixture _client;

        public ServiceEventsTests(ClientFixture client)
        {
            _client = client;
        }

        // Behind the refused PERM-INSTANT_MESSAGING profile (the chat events joined as the
        // provider joins them once it finds the profile): bob's message reaches the instant
        // messaging service, and the answer sent through it reaches bob's chat.
        [Fact]
        public void ChatMessagesAreSentAndReceived()
        {
            var servlet = ClientFixture.Service<ServletConnectorService>();
            var join = servlet.GetType().GetMethod("IxdefenServletConnector_InstantMessagingEventHandler", BindingFlags.Instance | BindingFlags.NonPublic);
            ((IxdefenServletConnector)Field(servlet, "_connector")).InstantMessagingEventHandler +=
                (EventHandler<InstantMessagingEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<InstantMessagingEventArgs>), servlet, join);
            var im = ClientFixture.Service<Elmerio.OptiClient.ServletServices.InstantMessageService.InstantMessageService>();
            var heard = new List<Proto.InstantMessagingEvent.NewMessageEvent>();
            im.InstantMessaging += (s, e) => { lock (heard) heard.Add(((InstantMessagingEventArgs)e).Event.NewMessage); };

            var bob = Bob().GetInstantMessagingConnector();
            string chat = bob.CreateChat(new Proto.PresenceDto { Presenceuid = "bob" }, new[] { UcServerFixture.User }, "lunch");
            bob.SendMessage("bob-1", "lunch at noon?", chat);
            Assert.True(ClientFixture.WaitFor(() => { lock (heard) return heard.Any(m => m?.ChatId == chat && m.Sender == "bob" && m.Message == "lunch at noon?"); }), "the message did not arrive");
            im.SendMessage("alice-1", "yes", chat);
            Assert.Contains(bob.GetChatHistoryContents("bob", chat).ChatHistoryContentItems, m => m.UserId == UcServerFixture.User && m.Message == "yes");
        }

        // Bob's call to the user rings at the call control, which answers it and transfers it;
        // the server keeps each step and the call leaves an incoming record with the target.
        [Fact]
        public void IncomingCallIsAnsweredAndTransferred()
        {
            var callControl = ClientFixture.Service<CallControlService>();
            Call ringing = null;
            callControl.CallInfo += (s, e) => ringing = ringing ?? ((CallInfoEventArgs)e).Event.calls.FirstOrDefault(c => c.devB == "+4989700201" && c.state == CallState.ALERTING);
            Bob().GetCallControlConnector().MakeCall("+4989700201", Number);
            Assert.True(ClientFixture.WaitFor(() => ringing != null), "the call did not ring");

            var server = _client.Server.LoggedIn();
            callControl.AcceptCall(ringing.connectionId);
            Assert.Equal(CallState.CONNECTED, server.GetCallControlConnector().SnapshotCallInfo().calls.Single(c => c.connectionId == ringing.connectionId).state);
            callControl.TransferCall(ringing.connectionId, "+4989700300");
            Assert.DoesNotContain(server.GetCallControlConnector().SnapshotCallInfo().calls, c => c.connectionId == ringing.connectionId);
            Assert.Contains(server.GetJournalConnector().GetJournalRecords(new Proto.JournalAction.SearchFilter { Type = Proto.JournalAction.FilterType.Incoming }),
                j => j.DeviceB == "+4989700201" && j.DeviceC == "+4989700300" && j.CallType == Proto.JournalEntry.Type.Normal);
        }

        // Bob gives up before the user answers: the journal service tells of the missed call
        // with bob's number and keeps its time as the journal's last update.
        [Fact]
        public void MissedCallReachesTheJournal()
        {
            var journal = PluginManager.GetServices<Siemens.OptiClient.JournalService.JournalService>().First(s => s.GetType().Namespace.StartsWith("Elmerio"));
            Siemens.OptiClient.JournalService.JournalReceivedEventArgs missed = null;
            journal.JournalReceived += (s, e) => missed = e.Contact != null ? e : missed;
            var bob = Bob().GetCallControlConnector();
            bob.MakeCall("+4989700202", Number);
            bob.DropCall(bob.SnapshotCallInfo().calls.Single(c => c.devB == "+4989700202").connectionId, null);

            Assert.True(ClientFixture.WaitFor(() => missed != null), "no missed call");
            Assert.Equal("+4989700202", missed.Contact.Address);
            var record = _client.Server.LoggedIn().GetJournalConnector().GetJournalRecords(new Proto.JournalAction.SearchFilter { Type = Proto.JournalAction.FilterType.Missed }).First();
            Assert.Equal(record.RecordId, missed.RecordIds.Single());
            var parameters = (Siemens.OptiClient.SharedServices.SharedServicesParameters)((Siemens.OptiClient.Plugins.IParameterService)Siemens.Platform.PluginModel.GetInstance()
                .ServiceManager.GetService(typeof(Siemens.OptiClient.Plugins.IParameterService))).GetParameter(typeof(Siemens.OptiClient.SharedServices.SharedServicesParameters));
            Assert.Equal(record.CreatedTime, (long?)parameters.Journal.LastUpdate);
        }

        // A voicemail left for the user raises the unread count, which reaches the mailbox
        // service over the WebSocket; behind the refused PERM-VOICEMAIL-XPRESSIONS profile (no
        // notice is raised), the voicemails it reads list the new one unread.
        [Fact]
        public void VoicemailCountArrives()
        {
            var mailbox = PluginManager.GetServices<Siemens.OptiClient.MailboxService.MailboxService>().First(s => s.GetType().Namespace.StartsWith("Elmerio"));
            bool noticed = false;
            mailbox.VoiceMailReceived += (s, e) => noticed = true;
            int unread = (int)Field(mailbox, "m_nrUnreadMails");

            var server = _client.Server.LoggedIn().GetIxdefenServletCookies().First(c => c.Key == "JSESSIONID");
            var mailSystem = new System.Net.WebClient { BaseAddress = "http://127.0.0.1:" + _client.Server.Port + "/ixdefen-servlets/" };
            mailSystem.Headers[System.Net.HttpRequestHeader.Cookie] = "JSESSIONID=" + server.Value;
            mailSystem.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
            mailSystem.UploadString("voicemail", "{\"sourceName\":\"bob\",\"sourceAddress\":\"+4989700201\",\"duration\":12}");

            Assert.True(ClientFixture.WaitFor(() => (int)Field(mailbox, "m_nrUnreadMails") == unread + 1), "the count did not arrive");
            Assert.False(noticed);
            var voicemails = (Proto.Voicemail[])mailbox.GetType().GetMethod("GetVoicemails", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mailbox, new object[] { 0L });
            Assert.Contains(voicemails, v => v.Read == false && v.SourceAddress == "+4989700201");
        }

        // Behind the refused presence licence (what the status service runs once it is granted):
        // the own status chosen is set on the server, and one the server reports (set by the user
        // elsewhere) becomes the own status.
        [Fact]
        public void OwnStatusIsSetAndFollowsTheServer()
        {
            var status = ClientFixture.Service<Elmerio.OptiClient.ServletServices.PresenceService.UserStatusService>();
            Behind(status, "InitializeUserStatus");
            Assert.True(status.ChangeOwnStatus(status.Statuses.Single(s => s.Id == "busy")).Successful);
            var user = _client.Server.LoggedIn().GetUserConnector();
            Assert.Equal(Proto.UserPresenceState.PresenceState.Busy, user.GetUser().State.UserPresence.State);
            user.SetPresenceState(Proto.UserPresenceState.PresenceState.Dnd);
            Assert.True(ClientFixture.WaitFor(() => status.OwnStatus.Id == "donotdisturb"), "the status did not follow");
        }

        // Behind the refused presence licence: do not disturb, chosen by the user, is set on the
        // server.
        [Fact]
        public void DoNotDisturbChosenIsSetOnTheServer()
        {
            var status = ClientFixture.Service<Elmerio.OptiClient.ServletServices.PresenceService.UserStatusService>();
            Behind(status, "InitializeUserStatus");
            Assert.True(status.ChangeOwnStatus(status.Statuses.Single(s => s.Id == "donotdisturb")).Successful);
            Assert.Equal(Proto.UserPresenceState.PresenceState.Dnd, _client.Server.LoggedIn().GetUserConnector().GetUser().State.UserPresence.State);
        }

        // Bob's entry in the global contact list carries no presence state: asked for bob and the
        // user, the presence service answers for both.
        [Fact]
        public void PresenceIsReadForAContactWithoutPresenceState()
        {
            var presence = (Siemens.Symphonia.Services.PresenceService.IPresenceManagement31)Field(
                ClientFixture.Service<Elmerio.OptiClient.ServletServices.PresenceService.UserPresenceService>(), "m_managementPresence");
            var states = presence.GetPresenceStatus(new[] { "bob", UcServerFixture.User }, UcServerFixture.User);
            Assert.Equal(new[] { "bob", UcServerFixture.User }, states.Select(s => s.userId));
        }

        // Behind the refused device licence: the devices the server keeps are read into the
        // device service.
        [Fact]
        public void DevicesAreRead()
        {
            _client.Server.LoggedIn().GetUserConnector().CreateDevice("+4989700155", Proto.Device.DeviceType.Phone, "desk", 20);
            var devices = PluginManager.GetServices<Siemens.OptiClient.UserDeviceService.UserDeviceService>().First(s => s.GetType().Namespace.StartsWith("Elmerio"));
            Behind(devices, "InitService");
            Assert.Contains(devices.GetAllDevices(), d => d.Name == "desk");
        }

        // Behind the refused device licence: a device the user makes the preferred target is set
        // on the server and reported as set.
        [Fact]
        public void PreferredTargetSetIsReportedAsSet()
        {
            var server = _client.Server.LoggedIn().GetUserConnector();
            string id = server.CreateDevice("+4989700166", Proto.Device.DeviceType.Phone, "home office", 20).Id;
            var devices = PluginManager.GetServices<Siemens.OptiClient.UserDeviceService.UserDeviceService>().First(s => s.GetType().Namespace.StartsWith("Elmerio"));
            var management = (Siemens.Symphonia.Services.UserService.IUserServiceManagement)Field(devices, "m_managementUser");
            var result = management.SetPreferredTarget(new Siemens.Symphonia.Services.UserWebService.UserIdentityDTO { fullyQualifiedUserId = UcServerFixture.User },
                new Siemens.Symphonia.Services.UserWebService.TargetDTO { id = id, type = 0 });
            Assert.True(result.Successful);
            Assert.Equal(id, server.GetPreferredDeviceSettings().InBoundPreferredDevice.Id);
        }

        // A password change with a wrong current password is refused by the server, and the
        // refusal reaches the caller.
        [Fact]
        public void PasswordChangeRefusedReachesTheCaller()
        {
            var devices = PluginManager.GetServices<Siemens.OptiClient.UserDeviceService.UserDeviceService>().First(s => s.GetType().Namespace.StartsWith("Elmerio"));
            var management = Field(devices, "m_managementUser");
            var refused = Assert.Throws<TargetInvocationException>(() => management.GetType().GetMethod("ChangePassword").Invoke(management, new object[] { "wrong", "new-secret" }));
            Assert.IsType<global::ServletConnector.Exceptions.BadRequestException>(refused.InnerException);
        }

        // The server's add-ins are newer than the client's: the update check asks the user's
        // clients to warn of it, and the message comes back over the user's WebSocket.
        [Fact]
        public void AddInsUpdateWarningReachesTheWebSocket()
        {
            var servlet = ClientFixture.Service<ServletConnectorService>();
            Proto.GenericMessage heard = null;
            ((IxdefenServletConnector)Field(servlet, "_connector")).UserEventHandler += (s, e) => heard = e.Event.SynchronizeClients?.UserGenericMessage ?? heard;
            servlet.GetType().GetField("_lastAddInsUpdateCheckDate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(servlet, DateTime.MinValue); // checked at logon today
            Behind(servlet, "CheckForAddInsUpdate");
            Assert.True(ClientFixture.WaitFor(() => heard?.Type == "showAddInsUpdateWarning"), "the message did not arrive");
        }

        private static void Behind(object service, string method)
        {
            service.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);
        }

        /// <summary>Bob, the stand-in's other user, logged on.</summary>
        private IxdefenServletConnector Bob()
        {
            var bob = new IxdefenServletConnector("bob", "127.0.0.1:" + _client.Server.Port, IxdefenServletConnector.EncryptionType.NoEncryption, "Tests", "1.0");
            bob.GetAuthenticationConnector().AuthenticateByPassword("bob", "bob-secret");
            return bob;
        }

        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
    }
}
