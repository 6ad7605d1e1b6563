using System.Collections.Generic;
using System.Linq;
using Elmerio.OptiClient.ServletServices.CallControl;
using net.pridalor.clientapi.ServletConnector.proto;
using Siemens.OptiClient.Plugins;
using Xunit;

namespace ServletServices.Tests
{
    [Collection("Client")]
    public class ProviderTests
    {
        private readonly ClientFixture _client;

        public ProviderTests(ClientFixture client)
        {
            _client = client;
        }

        // The client's start loads the servlet provider beside the SOAP one; it logs on as its
        // user, as its credentials say.
        [Fact]
        public void LogsOn()
        {
            Assert.Equal(UcServerFixture.User, ClientFixture.Service<Elmerio.OptiClient.ServletServices.ServletConnector.ServletConnectorService>().GetUser().UserId);
            Assert.Equal(UcServerFixture.User, ClientFixture.Credentials.LoginParameter.UserId);
        }

        // A call made, held, taken back and ended through the provider's call control is so on
        // the server, and the server's call reports reach the call control.
        [Fact]
        public void CallControlMakesHoldsAndEndsTheCall()
        {
            var callControl = ClientFixture.Service<CallControlService>();
            int reports = 0;
            callControl.CallInfo += (sender, e) => reports++;
            var calls = _client.Server.LoggedIn().GetCallControlConnector();

            callControl.MakeCall("+49 89 700 4712");
            Call call = Assert.Single(calls.SnapshotCallInfo().calls, c => c.devB == "+49 89 700 4712");
            callControl.HoldCall(call.connectionId);
            Assert.Equal(CallState.HOLD, calls.SnapshotCallInfo().calls.Single(c => c.connectionId == call.connectionId).state);
            callControl.RetrieveCall(call.connectionId);
            Assert.Equal(CallState.CONNECTED, calls.SnapshotCallInfo().calls.Single(c => c.connectionId == call.connectionId).state);
            callControl.DropCall(call.connectionId);
            Assert.DoesNotContain(calls.SnapshotCallInfo().calls, c => c.connectionId == call.connectionId);
            Assert.True(ClientFixture.WaitFor(() => reports > 0), "no call report arrived");
        }

        // The wrong password kept in the settings is refused by the server, and the provider asks
        // the user for the credentials.
        [Fact]
        public void WrongPasswordIsRefused()
        {
            Assert.True(_client.Server.Printed("login refused for " + UcServerFixture.User));
            Assert.True(_client.CredentialsAsked);
        }

        // "Reset my password" in the credentials dialog asks the server to mail the user, and the
        // e-mail-sent dialog tells so.
        [Fact]
        public void ResetPasswordAsksTheServerToSendTheMail()
        {
            Assert.True(ClientFixture.WaitFor(() => _client.Server.Printed("password reset mail sent to " + UcServerFixture.User + "@uc.local")));
            Assert.True(_client.EmailSentShown);
        }

        // The plug-in's classes registered as "Siemens.PluginModel.Service" (its view manager, where
        // the tray menu's chain starts) are created by the host and found among the services.
        [Fact]
        public void RegisteredServiceClassesAreCreated()
        {
            Assert.NotNull(Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(Siemens.OptiClient.Plugins.IViewManager)));
        }

        // The contact service starts from the user's own contact; a search by name through it then
        // finds the contact the server holds.
        [Fact]
        public void ContactSearchFindsTheServersContact()
        {
            var contacts = ClientFixture.Service<Elmerio.OptiClient.ServletServices.ContactService.ContactDirectoryService>();
            _client.Server.LoggedIn().GetContactConnector().CreateContact(new ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact { FirstName = "Bob", LastName = "Finder", DisplayName = "Bob Finder" });
            Assert.True(ClientFixture.WaitFor(() => contacts.IsConnected), "the contact service did not start");
            Assert.Contains(contacts.SearchByName("finder bob", 10), c => c.LastName == "Finder");
        }

        // The rule profiles the server keeps are listed by the provider's rules service; the one
        // the user chooses becomes the server's active profile.
        [Fact]
        public void RuleProfileChosenBecomesActive()
        {
            var rules = ClientFixture.Service<Elmerio.OptiClient.ServletServices.RulesService.RulesService>();
            var server = _client.Server.LoggedIn().GetRulesConnector();
            server.ActivateRuleProfile(new ServletConnector.net.pridalor.clientapi.ServletConnector.proto.RuleProfile { Name = "Meeting" });
            server.ActivateRuleProfile(new ServletConnector.net.pridalor.clientapi.ServletConnector.proto.RuleProfile { Name = "Home" });
            rules.SetProfile(rules.GetAllProfiles().Single(p => p.Name == "Meeting").Id);
            Assert.Equal("Meeting", server.GetRuleBook().Profiles.Single(p => p.Active == true).Name);
        }
    }
}
