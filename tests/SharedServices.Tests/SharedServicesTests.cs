using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Options;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.SharedServices;
using Siemens.OptiClient.SharedServices.Options;
using Siemens.OptiClient.SharedServices.PresenceService;
using Siemens.Platform.Licensing;
using Xunit;
using SymphoniaPresence = Siemens.Symphonia.Services.PresenceService.PresenceManagement31;

namespace SharedServices.Tests
{
    // The SOAP provider (Siemens.OptiClient.SharedServices) in the client as the README starts it, against stubs/UcServer.
    [Collection("Client")]
    public class SharedServicesTests
    {
        private readonly ClientFixture _client;

        public SharedServicesTests(ClientFixture client)
        {
            _client = client;
        }

        // The provider logged on at the client's start; a wrong password published on the
        // restart topic leaves it logged off with the server's refusal on its options page, the
        // right one logs it on again.
        [Fact]
        public void RestartWithAWrongPasswordShowsTheRefusalOnThePage()
        {
            Assert.True(_client.Provider.ProviderConnected);
            _client.Restart("wrong");
            Assert.True(ClientFixture.WaitFor(() => !_client.Provider.ProviderConnected && _client.Provider.InfoItems.Any(i => i.Id == "SharedServicesProvider" && i.State == Siemens.OptiClient.Common.ComponentInfo.ComponentStates.Error)));
            string warning = _client.WithOptions(dialog => Warning(Page<SharedServicesOptions>(dialog)));
            Assert.Contains("Invalid username", warning);
            _client.Restart(ClientFixture.Password);
            Assert.True(ClientFixture.WaitFor(() => _client.Provider.ProviderConnected), "no logon after the restart");
        }

        // The server grants no licence: the licence service the provider brings refuses the
        // features that need one.
        [Fact]
        public void LicenceIsRefused()
        {
            var licences = (ILicenseService)Siemens.Platform.Services.Service.GetService(typeof(ILicenseService));
            License licence = licences.RequestLicense("Siemens.OptiClient.SharedServices.TellMeWhenService");
            Assert.Equal(LicenseState.Missing, licence.State);
        }

        // The provider's pages show in the options dialog; a change confirmed there is kept in the
        // client's configuration and in the provider's parameters.
        [Fact]
        public void OptionPagesShowAndKeepTheirChanges()
        {
            bool dialIn = _client.Provider.Parameters.Conference.DialInDefaultOpenConference;
            _client.WithOptions(dialog =>
            {
                Assert.NotNull(Page<SharedServicesOptions>(dialog));
                Assert.NotNull(Page<CredentialsOptionControl>(dialog));
                Assert.NotNull(Page<PresenceOptionControl>(dialog));
                var page = Page<ConferenceOptionControl>(dialog);
                ((RadioButton)Field(page, dialIn ? "optionboxDialOutDefaultOpenConference" : "optionboxDialInDefaultOpenConference")).Checked = true;
                ((Button)dialog.AcceptButton).PerformClick();
                return "";
            });
            Assert.Equal(!dialIn, _client.Provider.Parameters.Conference.DialInDefaultOpenConference);
            Assert.Equal((!dialIn).ToString(), Siemens.OptiClient.Config.Config.GetString("siemens.opticlient.sharedservices.sharedservicesprovider/conference/dialindefaultopenconference"));
        }

        // Behind the refused licence the presence (own status, presence target), tell-me-when,
        // rules and conference features stay off.
        [Fact]
        public void LicensedFeaturesStayOffBehindTheRefusal()
        {
            Assert.NotEqual(Siemens.OptiClient.Plugins.Services.Service.States.Ok, _client.Service<UserStatusService>().ServiceState);
            Assert.False(_client.Service<TellMeWhenService>().LicenseTellMeWhen);
            Assert.False(_client.Service<PresenceTargetService>().PresenceLicense);
            Assert.False(_client.Service<Siemens.OptiClient.SharedServices.RulesService.RulesService>().LicenseRules);
            Assert.False(_client.Service<Siemens.OptiClient.SharedServices.ConferenceService.ConferenceService>().LicenseMeetMeConference);
        }

        // The user's devices come from the server; the preferred device is set there and read back.
        [Fact]
        public void DevicesAndThePreferredDevice()
        {
            var devices = _client.Service<UserDeviceService>();
            Assert.True(ClientFixture.WaitFor(() => devices.GetAllDevices().Length > 0), "no devices");
            var device = devices.GetAllDevices()[0];
            devices.SetPreferredDevice(device);
            Assert.True(ClientFixture.WaitFor(() => devices.GetPreferredDevice() != null && devices.GetPreferredDevice().ID == device.ID));
        }

        // A mailbox identifier added is kept on the server and counted; the list loaded from there
        // (as the service does when it connects) holds it.
        [Fact]
        public void MailboxIdentifiersAreCounted()
        {
            var mailbox = _client.Service<Siemens.OptiClient.SharedServices.MailboxService.MailboxService>();
            int count = mailbox.MailboxIdentifierManager.Count;
            Assert.True(mailbox.MailboxIdentifierManager.AddMailboxIdentifierRequest("+498972212345").Successful);
            Assert.Equal(count + 1, mailbox.MailboxIdentifierManager.Count);
            var added = mailbox.MailboxIdentifierManager.Items;
            Behind(mailbox, "GetAniIdentiliers");
            Assert.True(ClientFixture.WaitFor(() => mailbox.MailboxIdentifierManager.Items.Count(i => i.Identifier == "+498972212345" && !added.Contains(i)) == 1, 20), "not loaded");
        }

        // Contacts are found in the server's directory, and a number is put in the server's
        // international form.
        [Fact]
        public void ContactSearchAndAddressTranslation()
        {
            var directory = _client.Service<ContactDirectoryService>();
            Assert.True(ClientFixture.WaitFor(() => directory.Search(new Siemens.OptiClient.Base.Contacts.Contact { Name = "bob" }).Length > 0), "bob not found");
            var address = _client.Service<AddressTranslatorService>().ConvertToInternationalEx("+49 89 722 12345");
            Assert.True(address.Successful, address.ProblemText);
            Assert.Equal("+498972212345", address.Uri.Address);
        }

        // A call made and ended on the server leaves a record that reaches the provider's journal.
        [Fact]
        public void JournalHearsTheCallsOfTheServer()
        {
            var journal = _client.Service<Siemens.OptiClient.JournalService.JournalService>();
            Assert.True(ClientFixture.WaitFor(() => journal.IsConnected), "the journal did not connect");
            var servlet = Servlet();
            servlet.UploadString("callcontrol/control", "{\"makeCall\":{\"calledNumbers\":[\"+4989722777\"]}}");
            string call = System.Text.RegularExpressions.Regex.Match(servlet.UploadString("callcontrol/control", "{\"snapshotCallInfo\":{}}"), "call-\\d+").Value;
            servlet.UploadString("callcontrol/control", "{\"dropCall\":{\"callId\":\"" + call + "\"}}");
            Assert.True(ClientFixture.WaitFor(() => journal.JournalManager.Items.Any(i => i.InternationalId == "+4989722777" && i.Direction == "O")), "no record");
        }

        // Tests below call what a service runs once its licence is granted (the licence stays refused).

        // The own status set goes to the server and comes back as the status event of the user.
        [Fact]
        public void OwnStatusChangeComesBackAsAnEvent()
        {
            var status = _client.Service<UserStatusService>();
            Behind(status, "InitializeUserStatus");
            EventArgs heard = null;
            EventHandler<EventArgs> hear = (s, e) => heard = e;
            var own = typeof(UserStatusService).GetEvent("OwnPresenceUserStatusUpdateEvent", BindingFlags.Instance | BindingFlags.NonPublic);
            own.GetAddMethod(true).Invoke(status, new object[] { Delegate.CreateDelegate(own.EventHandlerType, hear.Target, hear.Method) });
            Assert.True(status.ChangeOwnStatus(new Status("PridaLorUserStatus", true, "osc_busy", "busy")).Successful);
            Assert.True(ClientFixture.WaitFor(() => heard != null), "no status event");
            Assert.Equal((int)status.GetStatusByString("osc_busy"), ((Siemens.Symphonia.Services.EventBrokerWebService.V2PresenceStatusUpdateEvent)Field(heard, "m_objEvent")).userStatus);
            Assert.Equal("osc_busy", status.OwnStatus.Id);
        }

        // The rule profiles are read from the server with the active one; a profile chosen
        // becomes the server's active one, and its event comes back.
        [Fact]
        public void RulesAreReadAndSwitched()
        {
            var servlet = Servlet();
            servlet.UploadString("rules/ruleprofile", "PUT", "{\"name\":\"work\"}");
            servlet.UploadString("rules/ruleprofile", "PUT", "{\"name\":\"home\"}");
            var rules = _client.Service<Siemens.OptiClient.SharedServices.RulesService.RulesService>();
            Behind(rules, "OnConnected");
            var commands = rules.RulesManager.Items;
            Assert.Equal(commands.Single(c => c.Text == "home").Id, rules.ActiveRule);
            commands.Single(c => c.Text == "work").Invoke();
            Assert.True(ClientFixture.WaitFor(() => rules.ActiveRule == commands.Single(c => c.Text == "work").Id), "no rule set event");
        }

        // After the service stops and starts again, deactivate-all is listened to once, so one
        // click is handled once.
        [Fact]
        public void RulesDeactivateAllIsHandledOnceAfterARestart()
        {
            var rules = _client.Service<Siemens.OptiClient.SharedServices.RulesService.RulesService>();
            Assert.True(ClientFixture.WaitFor(() => rules.IsConnected), "the rules service did not connect");
            Behind(rules, "Stopp");
            Behind(rules, "StartServiceTask");
            var invoked = (Delegate)typeof(Siemens.OptiClient.Common.Commands.Command).GetField("Invoked", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rules.RulesManager["null"]);
            Assert.Single(invoked.GetInvocationList());
        }

        // A preference stored is read back from the server.
        [Fact]
        public void UserPreferenceIsStoredAndRead()
        {
            var preferences = _client.Service<UserPreferencesService>();
            Behind(preferences, "StartServiceTask");
            preferences.Save("tests", new Siemens.OptiClient.UserPreferencesService.KeyValuePair { Key = "colour", Values = new[] { "blue" } });
            Assert.Equal(new[] { "blue" }, preferences.Get("tests", "colour").Values);
        }

        // A preference deleted is gone; the scope it leaves without pairs still reads.
        [Fact]
        public void UserPreferenceIsDeleted()
        {
            var preferences = _client.Service<UserPreferencesService>();
            Behind(preferences, "StartServiceTask");
            preferences.Save("deleted", new Siemens.OptiClient.UserPreferencesService.KeyValuePair { Key = "colour", Values = new[] { "blue" } });
            preferences.Delete("deleted", "colour");
            Assert.Null(preferences.Get("deleted", "colour"));
        }

        // A save while the scope cannot be read (its server has just gone down and another is
        // taken) leaves the pairs stored before in place.
        [Fact]
        public void UserPreferencesAreKeptWhenTheScopeCannotBeRead()
        {
            var preferences = _client.Service<UserPreferencesService>();
            Behind(preferences, "StartServiceTask");
            preferences.Save("kept", new Siemens.OptiClient.UserPreferencesService.KeyValuePair { Key = "colour", Values = new[] { "blue" } });
            var management = (Siemens.Symphonia.Services.UserPreferencesService.UserPreferencesManagement)Field(preferences, "m_managementUserPreferences");
            management.ServiceInfo = new Siemens.Symphonia.Services.ServiceParameter { URI = new UriBuilder(management.ServiceInfo.URI) { Port = global::Tests.Shared.UcServerProcess.FreePort() }.Uri.ToString(), Proxy = management.ServiceInfo.Proxy };
            preferences.Save("kept", new Siemens.OptiClient.UserPreferencesService.KeyValuePair { Key = "size", Values = new[] { "large" } });
            Assert.Equal(new[] { "blue" }, preferences.Get("kept", "colour").Values);
        }

        // The device a presence status forwards to is kept on the server and read back.
        [Fact]
        public void PresenceTargetIsKeptAndRead()
        {
            Behind(_client.Service<UserStatusService>(), "InitializeUserStatus");
            var targets = _client.Service<PresenceTargetService>();
            Behind(targets, "StartServiceTask");
            targets.CreateUpdateTargetInfoForPresenceStates(new[] { new Siemens.OptiClient.PresenceTargetService.PresenceTargetInfo { DeviceOrNamedDeviceListID = "+4989722777", UserPresenceStatus = "osc_busy", TargetType = 1 } });
            var target = targets.GetTargetInfoForPresenceStates().Single();
            Assert.Equal("+4989722777", target.DeviceOrNamedDeviceListID);
            Assert.Equal(targets.GetStatusStringById((int)_client.Service<UserStatusService>().GetStatusByString("osc_busy")), target.UserPresenceStatus);
        }

        // A conference saved is created on the server; the server's event of it brings it into the
        // user's templates (not among the running ones) without a reconnect. Given a new PIN, it starts.
        [Fact]
        public void ConferenceIsCreatedListedAndStartsAfterItsPinIsChanged()
        {
            var conferences = _client.Service<Siemens.OptiClient.SharedServices.ConferenceService.ConferenceService>();
            Assert.True(ClientFixture.WaitFor(() => conferences.IsConnected), "the conference service did not connect");
            var conference = conferences.NewTemplate();
            conference.ChangeTitleRequest("planning");
            Assert.True(conference.SaveChanges().Successful);
            Assert.True(ClientFixture.WaitFor(() => conferences.TemplatesManager.Items.Any(c => c.Title == "planning"), 20), "not listed");
            Assert.DoesNotContain(conferences.ConferencesManager.Items, c => c.Title == "planning");
            conference.ChangePinRequest("4711");
            var started = conference.Start(null, false);
            Assert.True(started.Successful, started.ProblemText);
        }

        // A running conference another user creates with the user is among the user's running
        // conferences.
        [Fact]
        public void ConferenceRunningWithAnotherUserIsListed()
        {
            var conferences = _client.Service<Siemens.OptiClient.SharedServices.ConferenceService.ConferenceService>();
            Assert.True(ClientFixture.WaitFor(() => conferences.IsConnected), "the conference service did not connect");
            var bob = new Siemens.Symphonia.Services.VirtualConferenceControllerService.VirtualConferenceControllerManagement();
            Assert.True(bob.Start("127.0.0.1", _client.Port, "bob", "bob-secret", false, false, false).Successful);
            var created = bob.CreateConferenceEx(new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO
            {
                conferenceAttribute = new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceAttributeDTO { title = "stand-up", creator = "bob", vccType = 2, preventEmailNotification = true },
                voiceConference = new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VoiceConferenceDTO(),
                users = new[] { new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO { userId = ClientFixture.User, displayName = ClientFixture.User, role = "PARTICIPANT", vccType = 2 } }
            });
            Assert.True(created.Successful, created.ProblemText);
            Assert.True(ClientFixture.WaitFor(() => conferences.ConferencesManager.Items.Any(c => c != null && c.Title == "stand-up"), 20), "not listed as running");
        }

        // A tell-me-when on bob's presence is kept on the server and listed; when bob becomes
        // busy there, the met condition comes back to the client and the entry ends.
        [Fact]
        public void TellMeWhenIsCreatedListedAndMet()
        {
            Behind(_client.Service<Siemens.OptiClient.SharedServices.PresenceService.UserPresenceService>(), "InitializeUserPresence");
            var tmw = _client.Service<TellMeWhenService>();
            Behind(tmw, "Start");
            Assert.True(ClientFixture.WaitFor(() => tmw.IsConnected, 20), "tell-me-when did not connect");
            Siemens.OptiClient.TellMeWhenService.TellMeWhenInfo met = null;
            tmw.TellMeWhenTriggered += (s, e) => met = e.TellMeWhen;
            var presence = tmw.GetTriggerTypes().Single(t => t.ID == "1");
            var directory = _client.Service<ContactDirectoryService>();
            Assert.True(ClientFixture.WaitFor(() => directory.SearchByUserId("bob", 1, false).Count > 0), "bob not found");
            tmw.CreateTellMeWhen(new Siemens.OptiClient.TellMeWhenService.TellMeWhenInfo
            {
                ContactInfo = directory.SearchByUserId("bob", 1, true)[0], TriggerType = presence, SetTMWExpiry = TimeSpan.FromHours(1),
                TriggerValue = tmw.GetTriggerValues(presence).Single(v => v.ID == "4"), NotificationType = tmw.GetNotificationTypes().Single(n => n.ID == "3")
            });
            Assert.True(ClientFixture.WaitFor(() => tmw.GetAllTellMeWhen().Any(t => t.ContactUserID == "bob"), 20), "not listed");
            var bob = new SymphoniaPresence();
            Assert.True(bob.Start("127.0.0.1", _client.Port, "bob", "bob-secret", false, false, false).Successful);
            Assert.True(bob.SetUserPresenceStatus("bob", SymphoniaPresence.UserStatus.osc_Busy).Successful);
            Assert.True(ClientFixture.WaitFor(() => met != null && tmw.GetAllTellMeWhen().Length == 0, 20), "the condition met did not come back");
            Assert.Equal("bob", met.ContactInfo.CustomFields["SymUserId"]);
        }

        private static object Behind(object service, string method)
        {
            return service.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);
        }

        /// <summary>The servlet side of the stand-in, logged on as the user.</summary>
        private System.Net.WebClient Servlet()
        {
            var servlet = new System.Net.WebClient { BaseAddress = "http://127.0.0.1:" + _client.Port + "/ixdefen-servlets/" };
            servlet.UploadString("login", "{\"userId\":\"alice\",\"password\":\"" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(ClientFixture.Password)) + "\"}");
            servlet.Headers[System.Net.HttpRequestHeader.Cookie] = servlet.ResponseHeaders[System.Net.HttpResponseHeader.SetCookie].Split(';')[0];
            return servlet;
        }

        private static T Page<T>(OptionsDialog dialog) where T : Control
        {
            return AllControls(dialog).OfType<T>().FirstOrDefault();
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        private static string Warning(OptionControl page)
        {
            var label = (Label)typeof(OptionControl).GetField("labelWarning", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
            return label.Visible ? label.Text : "";
        }
    }
}
