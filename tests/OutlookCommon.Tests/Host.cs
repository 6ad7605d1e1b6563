using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Office.Interop.Outlook.StandIn;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookCommon.Tests
{
    /// <summary>
    /// Does the host's part, as the add-in sees it at start-up: Outlook runs (the stand-in, handed to
    /// the add-in's OutlookContext), a new user's settings are installed, the desktop client runs
    /// (stubs/Odc), and the add-in's PridaLorLifecycleManager is started and connected; the licence is refused.
    /// </summary>
    public sealed class Host : IDisposable
    {
        public readonly OutlookApplication Outlook = new OutlookApplication("Alice", "alice@example.com");
        public readonly Process DesktopClient;
        private static readonly string Profile = Path.Combine(Path.GetTempPath(), "OutlookCommon.Tests." + Process.GetCurrentProcess().Id);

        public Host()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            OutlookContext.setOutlookApplication(Outlook);
            typeof(ExchangeServerEx).GetField("outlook", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Outlook);

            // A new user's profile (%APPDATA%): the configuration comes from the install's templates, as at the add-in's start.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Profile);
            SoftwareInstallManager.getInstance().start();

            DesktopClient = Process.Start(new ProcessStartInfo("mono", "Elmerio.PridaLor.exe")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            try
            {
                Assert.StartsWith("ODC stand-in ready", DesktopClient.StandardOutput.ReadLine());
                Assert.True(PridaLorLifecycleManager.getInstance().start());
                WaitFor(() => PridaLorLifecycleManager.getInstance().IsStatusConnected());
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            try
            {
                LifecycleDelegateFactory.getInstance().stop(true);
                PridaLorLifecycleManager.getInstance().stop(true);
            }
            catch (Exception)
            {
                // the desktop client may be gone already
            }
            if (!DesktopClient.HasExited)
            {
                DesktopClient.Kill();
            }
            if (Directory.Exists(Profile))
            {
                Directory.Delete(Profile, true);
            }
        }
    }

    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<Host>
    {
    }
}
