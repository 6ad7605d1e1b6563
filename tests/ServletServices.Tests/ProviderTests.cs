using System.Linq;
using Elmerio.OptiClient.ServletServices.CallControl;
using net.pridalor.clientapi.ServletConnector.proto;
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
    }
}