using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.OptiClient.RemoteControlObjects;

namespace Sdk.Tests
{
    /// <summary>
    /// A delegate as the SDK's delegate implementations join the IPC: through AbstractDelegate,
    /// here for the presence event group.
    /// </summary>
    public class PresenceTestDelegate : AbstractDelegate
    {
        protected override Type getEventGroupType()
        {
            return typeof(PresenceEvent);
        }
    }

    /// <summary>
    /// Starts the stand-in desktop client (stubs/Odc) as a process, creates an SDK delegate and
    /// waits, as FusionClient does, until the SDK's connection reports CONNECTED.
    /// </summary>
    public sealed class OdcStandIn : IDisposable
    {
        public const string OwnUserId = "sdk-test-user";

        private readonly Process process;

        public OdcStandIn()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Elmerio.PridaLor.exe");
            // Under Mono the executable is started through the mono launcher, with its path quoted
            // as a single argument.
            bool onMono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo startInfo = onMono
                ? new ProcessStartInfo("mono", "\"" + exe + "\" --user " + OwnUserId)
                : new ProcessStartInfo(exe, "--user " + OwnUserId);
            // Shell execute must be off for the standard streams to be redirected.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;
            process = Process.Start(startInfo);

            string ready = null;
            Thread reader = new Thread(() => ready = process.StandardOutput.ReadLine());
            reader.IsBackground = true;
            reader.Start();
            // Fails on the 15 s timeout, on a null line when the output ends, or on any other
            // first line.
            if (!reader.Join(15000) || ready == null || !ready.StartsWith("ODC stand-in ready"))
            {
                Dispose();
                throw new InvalidOperationException("The ODC stand-in did not start: " + ready);
            }

            Delegate = new PresenceTestDelegate();
            Connection = ConnectionHandlerFactory.getInstance().getConnection();
            DateTime deadline = DateTime.Now.AddSeconds(20);
            // The loop ends without throwing when the deadline passes; callers check the
            // connection state themselves.
            while (Connection.getConnectionState() != ConnectionState.CONNECTED && DateTime.Now < deadline)
            {
                Thread.Sleep(100);
            }
        }

        public PresenceTestDelegate Delegate { get; private set; }

        public Connection Connection { get; private set; }

        public void Dispose()
        {
            if (Connection != null)
            {
                Connection.disconnect();
            }
            try
            {
                process.StandardInput.WriteLine("quit");
                if (!process.WaitForExit(5000))
                {
                    process.Kill();
                }
            }
            catch (Exception)
            {
                // already ended
            }
            process.Dispose();
        }
    }
}
