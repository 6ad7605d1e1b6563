/*
 * Shares one running desktop client process and one SDK connection across the "Odc" collection.
 * The constructor starts the executable, through mono when the Mono runtime is present, and waits
 * up to 15 s for its first output line. It then starts the lifecycle delegate and polls every 200
 * ms for up to 20 s until the status is CONNECTED; on any failure it disposes and throws. Dispose
 * stops the lifecycle, asks the process to quit over standard input and kills it after 5 s.
 * Arrival<T> hands a value from a callback thread to a waiting test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Xunit;

namespace DelegatesSecond.Tests
{
    /// <summary>
    /// Starts the stand-in desktop client (stubs/Odc) as a process, opens the SDK's connection to it
    /// with the lifecycle delegate's start(false) (the process is already running) and waits, as
    /// FusionClient does, until the connection status is CONNECTED: requests sent before that are
    /// dropped.
    /// </summary>
    public sealed class OdcFixture : IDisposable
    {
        public const string OwnUserId = "second-half-user";

        private readonly Process process;

        public OdcFixture()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Elmerio.PridaLor.exe");
            bool onMono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo startInfo = onMono
                ? new ProcessStartInfo("mono", "\"" + exe + "\" --user " + OwnUserId)
                : new ProcessStartInfo(exe, "--user " + OwnUserId);
            // UseShellExecute must be false for standard input and output to be redirected.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;
            process = Process.Start(startInfo);

            string ready = null;
            // ReadLine blocks, so it runs on a background thread that Join can give up on; as a
            // background thread it does not keep the test process alive if no line ever comes.
            Thread reader = new Thread(() => ready = process.StandardOutput.ReadLine());
            reader.IsBackground = true;
            reader.Start();
            if (!reader.Join(15000) || ready == null || !ready.StartsWith("ODC stand-in ready"))
            {
                // Here Lifecycle is not yet assigned, so Dispose only ends the process.
                Dispose();
                throw new InvalidOperationException("The ODC stand-in did not start: " + ready);
            }

            Lifecycle = LifecycleDelegateFactory.getInstance();
            Lifecycle.start(false);
            DateTime deadline = DateTime.Now.AddSeconds(20);
            while (Lifecycle.getConnectionStatus() != ConnectionStatus.CONNECTED && DateTime.Now < deadline)
            {
                Thread.Sleep(200);
            }
            if (Lifecycle.getConnectionStatus() != ConnectionStatus.CONNECTED)
            {
                Dispose();
                throw new InvalidOperationException("The SDK did not connect to the ODC stand-in.");
            }
        }

        public LifecycleDelegate Lifecycle { get; private set; }

        public void Dispose()
        {
            // Lifecycle is still null when the constructor failed before the connection was
            // opened.
            if (Lifecycle != null)
            {
                Lifecycle.stop(false);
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

    [CollectionDefinition("Odc")]
    public class OdcCollection : ICollectionFixture<OdcFixture>
    {
    }

    /// <summary>
    /// Waits for a callback or event on another thread and keeps what it delivered.
    /// </summary>
    public sealed class Arrival<T>
    {
        private readonly ManualResetEventSlim arrived = new ManualResetEventSlim(false);
        private T value;

        public void Set(T delivered)
        {
            // The value is stored before the event is set, so Wait returns what was delivered.
            value = delivered;
            arrived.Set();
        }

        public T Wait()
        {
            Assert.True(arrived.Wait(10000), "nothing arrived within 10 s");
            return value;
        }

        public bool Arrived
        {
            get { return arrived.IsSet; }
        }
    }
}
