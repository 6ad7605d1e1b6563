using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Xunit;

namespace DelegatesFirst.Tests
{
    /// <summary>
    /// Starts the desktop client as an SDK caller does: the Lifecycle delegate from its factory
    /// (configured in PridaLorSdk.Configuration.xml) launches the program the configuration names
    /// and opens the pipe; the caller waits for the CONNECTED connection status event, because
    /// requests sent before that are dropped. Shared by all tests, since the SDK holds one
    /// connection per process. At the end the client is stopped with the Lifecycle delegate.
    /// </summary>
    public sealed class DesktopClient : IDisposable
    {
        public const string ProgramName = "Elmerio.PridaLor.exe";

        public DesktopClient()
        {
            // The configured program name has no folder: the launcher finds it in the current one.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            RunningBefore = DesktopClientProcesses();

            Lifecycle = LifecycleDelegateFactory.getInstance();
            Events = new LifecycleEvents();
            Lifecycle.addLifecycleEventListener(Events);
            Lifecycle.start(true);

            Events.Connected.Wait(TimeSpan.FromSeconds(30));
        }

        public LifecycleDelegate Lifecycle { get; private set; }

        public LifecycleEvents Events { get; private set; }

        public List<int> RunningBefore { get; private set; }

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
            // The client ends shortly after answering the stop request; end any left over.
            Thread.Sleep(1000);
            foreach (int pid in DesktopClientProcesses())
            {
                if (!RunningBefore.Contains(pid))
                {
                    try
                    {
                        Process.GetProcessById(pid).Kill();
                    }
                    catch (Exception)
                    {
                        // ended meanwhile
                    }
                }
            }
        }

        /// <summary>
        /// The processes running the desktop client from this folder. Under Mono the process name
        /// is the runtime's, so the command line and the working folder tell them.
        /// </summary>
        public static List<int> DesktopClientProcesses()
        {
            List<int> found = new List<int>();
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    string commandLine = File.ReadAllText("/proc/" + process.Id + "/cmdline").Replace('\0', ' ');
                    string workingFolder = LinkTarget("/proc/" + process.Id + "/cwd");
                    if (commandLine.Contains(ProgramName) && workingFolder == folder)
                    {
                        found.Add(process.Id);
                    }
                }
                catch (Exception)
                {
                    // not readable, or not on Linux
                }
            }
            return found;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        private static string LinkTarget(string link)
        {
            byte[] buffer = new byte[4096];
            int length = readlink(link, buffer, buffer.Length);
            return length > 0 ? Encoding.UTF8.GetString(buffer, 0, length) : null;
        }
    }

    /// <summary>
    /// Records the lifecycle events the SDK reports.
    /// </summary>
    public class LifecycleEvents : LifecycleEventAdapter
    {
        public readonly ManualResetEventSlim Connected = new ManualResetEventSlim(false);
        public readonly List<ConnectionStatus> Statuses = new List<ConnectionStatus>();

        public override void onConnectionStatusChanged(ConnectionStatus status)
        {
            lock (Statuses)
            {
                Statuses.Add(status);
            }
            if (status == ConnectionStatus.CONNECTED)
            {
                Connected.Set();
            }
        }
    }

    [CollectionDefinition("DesktopClient")]
    public class DesktopClientCollection : ICollectionFixture<DesktopClient>
    {
    }
}
