/*
 * Sets up, once for the whole Outlook collection, a private user under a temp folder named by
 * process id. The config home and Mono's registry path are pointed into that folder, a 1.3
 * configuration file is written, and the install path and Outlook's current version are
 * registered. The SDK lifecycle is then started, with a listener that signals on connection.
 * Dispose stops the lifecycle and deletes the folder. Because the file and registry are shared,
 * parallel test runs are turned off for the assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookConfiguration.Tests
{
    /// <summary>
    /// A user as the add-in finds one: the user's folder (%APPDATA%) and the registry (Mono's
    /// machine hive) in a folder of their own, Outlook 2016 and the add-in installed (in this
    /// output folder, which holds the configuration part's templates\), a 1.3 configuration file, and the desktop client (stubs/Odc)
    /// started through the SDK lifecycle as in DelegatesFirst.Tests.
    /// </summary>
    public sealed class OutlookEnvironment : IDisposable
    {
        /// <summary>
        /// The folder is named by process id, so concurrent test processes on one machine keep
        /// separate folders.
        /// </summary>
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "OutlookConfiguration.Tests." + Process.GetCurrentProcess().Id);
        public static readonly string UserFolder = Path.Combine(Root, "AppData", "Siemens", "Fusion", "Outlook");
        public static readonly string ConfigFile = Path.Combine(UserFolder, "PridaLor4Outlook.Configuration.xml");

        public OutlookEnvironment()
        {
            // These are set first so that the user folder and the registry read later land under
            // Root.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "AppData"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "Registry"));
            Directory.CreateDirectory(UserFolder);
            // A namespaced 1.3 file with the Office and Home locations, whose values the
            // configuration and migration tests expect.
            File.WriteAllText(ConfigFile, "<ConfigurationData xmlns=\"http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration\">"
                + "<Version>1.3.0.0</Version><Locations><Location>Office</Location><Location>Home</Location></Locations>"
                + "<OdcAutomaticStartup>true</OdcAutomaticStartup><ConferenceDialIn>true</ConferenceDialIn></ConfigurationData>");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Siemens\NorsaRio\AppIntegration\Outlook"))
            {
                // Points the add-in's install path at the output folder, where the templates are.
                key.SetValue("ApplicationPath", AppDomain.CurrentDomain.BaseDirectory);
            }
            // what Outlook's own installation registers
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"Outlook.Application\CurVer"))
            {
                key.SetValue("", "Outlook.Application.16");
            }

            // Makes relative paths resolve against the output folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            ManualResetEventSlim connected = new ManualResetEventSlim(false);
            Lifecycle = LifecycleDelegateFactory.getInstance();
            // The listener is added before start so that a connection reported during start is not
            // missed.
            Lifecycle.addLifecycleEventListener(new Connection(connected));
            Lifecycle.start(true);
            // The wait's result is ignored, so after 30 seconds setup goes on even without a
            // connection.
            connected.Wait(TimeSpan.FromSeconds(30));
        }

        public LifecycleDelegate Lifecycle { get; private set; }

        public void Dispose()
        {
            try
            {
                Lifecycle.stop(true);
            }
            catch (Exception)
            {
                // the client may be gone already
            }
            Thread.Sleep(1000);
            // Removing Root removes the user folder and the registry folder together.
            Directory.Delete(Root, true);
        }

        private class Connection : LifecycleEventAdapter
        {
            private readonly ManualResetEventSlim connected;

            public Connection(ManualResetEventSlim connected)
            {
                this.connected = connected;
            }

            public override void onConnectionStatusChanged(ConnectionStatus status)
            {
                // Only CONNECTED sets the event; setting it again later has no further effect.
                if (status == ConnectionStatus.CONNECTED)
                {
                    connected.Set();
                }
            }
        }
    }

    [CollectionDefinition("Outlook")]
    public class OutlookCollection : ICollectionFixture<OutlookEnvironment>
    {
    }
}
