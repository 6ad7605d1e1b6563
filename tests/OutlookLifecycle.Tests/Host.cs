using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook.StandIn;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookLifecycle.Tests
{
    /// <summary>
    /// Does the host's part, as the add-in sees it at start-up: Outlook runs (the stand-in, connected
    /// to Exchange, reached where the add-in asks COM for it), the user's add-in configuration starts
    /// the desktop client automatically, the desktop client runs (stubs/Odc, with its console kept to
    /// steer it), and the add-in's PridaLorLifecycleManager and providers are started and connected. Outlook's UI
    /// thread, where the add-in's ThreadHelper runs its UI work, pumps its messages.
    /// </summary>
    public sealed class Host : IDisposable
    {
        public readonly OutlookApplication Outlook = new OutlookApplication("Alice", "alice@example.com");
        public readonly Listener Listener = new Listener();
        public readonly List<Exception> Faults = new List<Exception>();
        public readonly List<string> Log = new List<string>();
        public PridaLorLifecycleManager Manager;
        public Process DesktopClient;

        public Host()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Siemens", "Fusion", "Outlook");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "PridaLor4Outlook.Configuration.xml"),
                "<ConfigurationData xmlns=\"http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration\">"
                + "<OdcAutomaticStartup>true</OdcAutomaticStartup><OdcSaved>true</OdcSaved></ConfigurationData>");
            typeof(ExchangeServerEx).GetField("outlook", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Outlook);
            LogDispatcher.Instance.LogError += (prefix, msg, va) => Record(msg, va, true);
            LogDispatcher.Instance.LogWarning += (prefix, msg, va) => Record(msg, va, false);
            LogDispatcher.Instance.LogInfo += (prefix, msg, va) => Record(msg, va, false);

            ManualResetEventSlim uiReady = new ManualResetEventSlim(false);
            Thread ui = new Thread(() =>
            {
                ThreadHelper.getInstance();
                uiReady.Set();
                Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            uiReady.Wait();

            try
            {
                StartDesktopClient();
                Manager = PridaLorLifecycleManager.getInstance();
                Manager.addLifecycleEventListener(Listener);
                // Each provider is started with the lifecycle manager (the add-in itself starts only the
                // presence and target providers); each first hears that the desktop client is not available (yet).
                foreach (IProvider provider in new IProvider[] { PresenceProvider.getInstance(), TargetProvider.getInstance(),
                    TellMeWhenProvider.getInstance(), RulesProvider.getInstance(), VoicemailProvider.getInstance(),
                    ConfigurationProvider.getInstance(), AdHocConferenceProvider.getInstance() })
                {
                    provider.start();
                }
                Assert.True(Manager.start());
                WaitFor(() => Manager.IsStatusConnected());
            }
            catch
            {
                // Else the next add-in on the machine would take this desktop client for its own.
                if (DesktopClient != null && !DesktopClient.HasExited)
                {
                    DesktopClient.Kill();
                }
                throw;
            }
        }

        public void StartDesktopClient()
        {
            DesktopClient = Process.Start(new ProcessStartInfo("mono", "Elmerio.PridaLor.exe")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            Assert.StartsWith("ODC stand-in ready", DesktopClient.StandardOutput.ReadLine());
        }

        private void Record(string msg, object[] va, bool fault)
        {
            lock (Log)
            {
                Log.Add(msg);
                if (fault && va != null && va.Length > 0 && va[0] is Exception)
                {
                    Faults.Add((Exception)va[0]);
                }
            }
        }

        public int Logged(string text)
        {
            lock (Log)
            {
                return Log.Count(line => line == text);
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
            Manager.stop(true);
            if (!DesktopClient.HasExited)
            {
                DesktopClient.Kill();
            }
        }
    }

    /// <summary>
    /// What the add-in's parts hear from the lifecycle manager.
    /// </summary>
    public class Listener : IPridaLorLifecycleEventListener
    {
        public int Available, Unavailable, LimitedModeChanges;

        public void onPridaLorAvailable() { Interlocked.Increment(ref Available); }

        public void onPridaLorUnavailable() { Interlocked.Increment(ref Unavailable); }

        public void onLimitedModeChangedStatus() { Interlocked.Increment(ref LimitedModeChanges); }
    }

    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<Host>
    {
    }
}
