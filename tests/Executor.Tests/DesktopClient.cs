using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Lifecycle;

namespace Executor.Tests
{
    /// <summary>
    /// Starts the stand-in desktop client (stubs/Odc) as a process and connects the SDK to it the
    /// way FusionClient.connect does: LifecycleManager start, then wait for CONNECTED. The
    /// Communicator stand-in reads its user from a contacts file written here (signed in, online).
    /// </summary>
    public sealed class DesktopClient : IDisposable
    {
        public const string OwnUserId = "executor-test-user";

        private readonly Process process;
        private readonly string contacts;

        public DesktopClient()
        {
            contacts = Path.Combine(Path.GetTempPath(), "executor-tests-communicator-" + Process.GetCurrentProcess().Id + ".xml");
            File.WriteAllText(contacts,
                "<communicator signinName=\"me@example.com\" friendlyName=\"Me\" email=\"me@example.com\" status=\"ONLINE\">" +
                "<contact signinName=\"alice@example.com\" friendlyName=\"Alice\" email=\"alice@example.com\" work=\"+4989700\" status=\"ONLINE\" />" +
                "</communicator>");
            Environment.SetEnvironmentVariable("COMMUNICATOR_CONTACTS", contacts);

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Elmerio.PridaLor.exe");
            bool onMono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo startInfo = onMono
                ? new ProcessStartInfo("mono", "\"" + exe + "\" --user " + OwnUserId)
                : new ProcessStartInfo(exe, "--user " + OwnUserId);
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;
            process = Process.Start(startInfo);

            string ready = null;
            Thread reader = new Thread(() => ready = process.StandardOutput.ReadLine());
            reader.IsBackground = true;
            reader.Start();
            if (!reader.Join(15000) || ready == null || !ready.StartsWith("ODC stand-in ready"))
            {
                Dispose();
                throw new InvalidOperationException("The ODC stand-in did not start: " + ready);
            }

            // Without the watcher thread, which starts the desktop client program from the
            // configuration whenever it finds none running; the stand-in here is started above.
            LifecycleManager.getInstance().start(false);
            LifecycleDelegate lifecycle = LifecycleDelegateFactory.getInstance();
            DateTime deadline = DateTime.Now.AddSeconds(20);
            while (lifecycle.getConnectionStatus() != ConnectionStatus.CONNECTED && DateTime.Now < deadline)
            {
                Thread.Sleep(200);
            }
            if (lifecycle.getConnectionStatus() != ConnectionStatus.CONNECTED)
            {
                Dispose();
                throw new InvalidOperationException("The SDK did not connect to the ODC stand-in.");
            }
        }

        public void Dispose()
        {
            try
            {
                LifecycleManager.getInstance().stop();
            }
            catch (Exception)
            {
                // not started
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
            File.Delete(contacts);
        }
    }
}
