/*
 * Drives a licensing and connection life-cycle manager through a shared Host. The first test waits
 * for the desktop client's licence refusal and checks which features stay open. It then toggles
 * limited mode and restarts the client through commands on its standard input. The second test
 * switches the Outlook session's Exchange connection mode and runs the offline detector's private
 * check by reflection. Listener counters are read before each action and compared afterwards.
 */
using System.Reflection;
using System.Threading;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Xunit;

namespace OutlookLifecycle.Tests
{
    /// <summary>
    /// Every test in the Host collection gets the same Host, so listener counters and the desktop
    /// client process carry over from test to test.
    /// </summary>
    [Collection("Host")]
    public class LifecycleTests
    {
        private readonly Host host;

        public LifecycleTests(Host host)
        {
            this.host = host;
        }

        [Fact]
        public void ManagerIsRefusedTheLicenceAndTellsLimitedModeAndDisconnect()
        {
            // The licence is asked for some 20 s after the connection; the desktop client refuses it.
            Host.WaitFor(() => host.Faults.Exists(e => e is SDKNotAuthorizedException), 60);
            Assert.False(host.Manager.isPridaLorAvailable());
            Assert.False(FeatureAccessor.isFeatureAccessible(FEATUREIDS.PRESENCE_SETPRESENCESTATE));
            Assert.True(FeatureAccessor.isFeatureAccessible(FEATUREIDS.GENERIC_NOCHECK));

            // Take the count first, so that waiting for it to rise works whatever earlier tests
            // have already added.
            int limited = host.Listener.LimitedModeChanges;
            host.DesktopClient.StandardInput.WriteLine("limited on");
            Host.WaitFor(() => host.Listener.LimitedModeChanges > limited);
            Assert.True(host.Manager.IsLimitedMode());
            host.DesktopClient.StandardInput.WriteLine("limited off");
            Host.WaitFor(() => !host.Manager.IsLimitedMode());

            int unavailable = host.Listener.Unavailable;
            host.DesktopClient.StandardInput.WriteLine("quit");
            host.DesktopClient.WaitForExit();
            // The old process has exited before the new one starts, so the rise in Unavailable and
            // the reconnect both come from this restart.
            host.StartDesktopClient();
            Host.WaitFor(() => host.Listener.Unavailable > unavailable);
            // The desktop client runs again: the manager connects to it again.
            Host.WaitFor(() => host.Manager.IsStatusConnected());
        }

        [Fact]
        public void OfflineDetectFollowsTheExchangeConnection()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Siemens\PridaLor\Fusion"))
            {
                key.SetValue("OffLineModeDetection", "true");
            }
            OfflineDetect detect = new OfflineDetect();
            // Calling the timer's private check directly makes each mode switch take effect at
            // once rather than on the next tick; GetMethod returns null if the name changes, and
            // the test then fails at Invoke.
            MethodInfo timerTick = typeof(OfflineDetect).GetMethod("checkOffLineModeCondition", BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                int unavailable = host.Listener.Unavailable;
                host.Outlook.Session.ExchangeConnectionMode = OlExchangeConnectionMode.olOffline;
                timerTick.Invoke(detect, null);
                Assert.False(host.Manager.IsStatusConnected());
                Host.WaitFor(() => host.Listener.Unavailable > unavailable);
                // The manager tells each listener after 10 to 100 ms: let the providers hear it too.
                Thread.Sleep(200);

                host.Outlook.Session.ExchangeConnectionMode = OlExchangeConnectionMode.olCachedConnectedFull;
                timerTick.Invoke(detect, null);
                Assert.True(host.Manager.IsStatusConnected());
            }
            finally
            {
                // This runs even when an assert fails: the session goes back to cached connected
                // mode, the timer stops and the registry value is removed, so later tests see the
                // starting state.
                host.Outlook.Session.ExchangeConnectionMode = OlExchangeConnectionMode.olCachedConnectedFull;
                detect.stopOffLineStatusTimer();
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Siemens\PridaLor\Fusion"))
                {
                    key.DeleteValue("OffLineModeDetection");
                }
            }
        }
    }
}
