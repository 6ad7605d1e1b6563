using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Xunit;

namespace DelegatesFirst.Tests
{
    [Collection("DesktopClient")]
    public class LifecycleTests
    {
        private readonly DesktopClient client;

        public LifecycleTests(DesktopClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// start(true) launched the configured program from this folder and the SDK reported the
        /// connection; the client counts this SDK as its one connected client.
        /// </summary>
        [Fact]
        public void StartLaunchesTheConfiguredDesktopClientAndReportsItConnected()
        {
            Assert.True(client.Events.Connected.IsSet, "no CONNECTED connection status event");
            Assert.Equal(ConnectionStatus.CONNECTED, client.Lifecycle.getConnectionStatus());
            // the watcher of the LifecycleManager relaunches the client when this says STOPPED
            Assert.Equal(ProcessStatus.STARTED, client.Lifecycle.getProcessStatus());
            Assert.Single(DesktopClient.DesktopClientProcesses().FindAll(pid => !client.RunningBefore.Contains(pid)));

            Assert.Equal(1, client.Lifecycle.getClientsConnected());
            ComponentInfo[] components = client.Lifecycle.getComponentInfo();
            Assert.NotEmpty(components);
            Assert.All(components, c => Assert.Equal(ComponentInfo.ComponentStatus.RESPONSIVE, c.getStatus()));
        }
    }
}
