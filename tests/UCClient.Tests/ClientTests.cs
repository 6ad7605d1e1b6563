using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using PridaLor.UCConnector.Exe;
using Siemens.OptiClient;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Options;
using Siemens.OptiClient.Runtime;
using Path = System.IO.Path;
using Siemens.Windows.Forms;
using Xunit;

// the runtime is one per process (broker, UI context, startup parameters): one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UCClient.Tests
{
    public class ClientTests
    {
        // The exe's Main with its arguments: the client starts (the start topic reaches a
        // subscriber), the open topic opens the options dialog, the shutdown topic ends the
        // client with the dialog open, and Main returns. Needs a display (CI runs under xvfb).
        [Fact]
        public void MainStartsTheClientAndTheTopicsOpenOptionsAndShutItDown()
        {
            var probe = new StartProbe();
            var publisher = new TopicPublisher();
            Broker.Instance.Register(probe);
            Broker.Instance.Register(publisher);
            try
            {
                MethodInfo main = typeof(PridaLor.UCConnector.Exe.PridaLor).Assembly
                    .GetType("PridaLor.UCConnector.Exe.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
                object rc = null;
                Exception error = null;
                var ui = new Thread(() =>
                {
                    try { rc = main.Invoke(null, new object[] { new[] { "-nosplash", "-url:https://127.0.0.1:1/uc", "-cookie=abc" } }); }
                    catch (Exception e) { error = e; }
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();

                Assert.True(probe.Started.Wait(20000), "no start topic; " + error);
                var client = Assert.IsType<PridaLor.UCConnector.Exe.PridaLor>(probe.Sender);
                Assert.Equal(OptiClient.States.Running, probe.State);
                Assert.True(probe.OwnIcon, "App.ico is not on the master window and the tray icon");
                Assert.True(StartupParameter.SupressSplash);
                Assert.Equal("https://127.0.0.1:1/uc", StartupParameter.UcUrl);
                Assert.Equal("abc", StartupParameter.UcCookie);

                // the dialog is modal on the UI thread: the opening publication returns when it closes
                var open = new Thread(publisher.Open);
                open.Start();
                Assert.True(WaitFor(() => OnUi(() => System.Windows.Forms.Application.OpenForms.OfType<OptionsDialog>().Any(d => d.Visible)), 10000), "the options dialog did not open");

                publisher.ShutDown();
                Assert.True(ui.Join(20000), "the client did not end");
                Assert.True(open.Join(5000), "the options dialog stayed open");
                Assert.Null(error);
                Assert.Equal(0, rc);
                Assert.Equal(OptiClient.States.Stopped, client.State);
                Assert.Null(WindowManager.MasterForm);
            }
            finally
            {
                Broker.Instance.Unregister(probe);
                Broker.Instance.Unregister(publisher);
            }
        }

        // A second start with -close, under a wrapper whose command line names the exe too, ends the
        // running instance (another process) and exits at once, without taking the wrapper for
        // an instance; the instance's own log shows it started with its sink. Needs a display.
        [Fact]
        public void CloseEndsTheRunningInstance()
        {
            // the test output folder, not the runner's shadow copy, holds the exe with its parts
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PridaLor.UCConnector.Exe.exe");
            string temp = Path.Combine(Path.GetTempPath(), "ucclient-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            string log = Path.Combine(temp, "contoso", "PridaLor", "PridaLor.UCConnector.Exe.log");
            using (Process first = Start(exe, "-nosplash", temp))
            {
                try
                {
                    Assert.True(WaitFor(() => File.Exists(log) && ReadShared(log).Contains("Run - state Running"), 20000), "the instance did not start");
                    using (Process closer = Start(exe, "-close", temp, "timeout 60"))
                    {
                        Assert.True(closer.WaitForExit(15000), "-close did not exit");
                        Assert.Equal(0, closer.ExitCode);
                    }
                    Assert.True(first.WaitForExit(5000), "the instance still runs");
                    Assert.Equal(0, first.ExitCode);
                    Assert.Contains("CLOSE_APP message received.", ReadShared(log));
                    Assert.Contains("The other process has exited.", ReadShared(log));
                }
                finally
                {
                    if (!first.HasExited)
                        first.Kill();
                    try { Directory.Delete(temp, true); } catch (IOException) { }
                }
            }
        }

        // ThreadOption.UserInterface runs on the UI context's thread before the publication
        // returns; ThreadOption.Publisher runs on the publisher's thread.
        [Fact]
        public void UserInterfaceSubscriptionRunsOnTheUiThread()
        {
            using (var pump = new PumpContext())
            {
                SetUi(pump, pump.Thread);
                var publisher = new TestTopicPublisher();
                var subscriber = new ThreadSubscriber();
                Broker.Instance.Register(publisher);
                Broker.Instance.Register(subscriber);
                try
                {
                    publisher.Raise();
                    Assert.Same(pump.Thread, subscriber.UiThread);
                    Assert.Same(Thread.CurrentThread, subscriber.PublisherThread);
                }
                finally
                {
                    Broker.Instance.Unregister(publisher);
                    Broker.Instance.Unregister(subscriber);
                    SetUi(null, null);
                }
            }
        }

        // An unregistered component is no longer called, and its events no longer publish.
        [Fact]
        public void UnregisteredComponentsLeaveTheirTopics()
        {
            SetUi(null, null);
            var publisher = new TestTopicPublisher();
            var subscriber = new ThreadSubscriber();
            var other = new ThreadSubscriber();
            Broker.Instance.Register(publisher);
            Broker.Instance.Register(subscriber);
            Broker.Instance.Register(other);
            try
            {
                Broker.Instance.Unregister(subscriber);
                publisher.Raise();
                Assert.Null(subscriber.PublisherThread);
                Assert.NotNull(other.PublisherThread);

                other.PublisherThread = null;
                Broker.Instance.Unregister(publisher);
                publisher.Raise();
                Assert.Null(other.PublisherThread);
            }
            finally
            {
                Broker.Instance.Unregister(other);
            }
        }

        // Registry.ReadInt32 reads the client's HKCU value, as a DWORD or as text, and falls back
        // to the default for a missing value or one that is no number.
        [Fact]
        public void ReadInt32ReadsTheClientsValueOrTheDefault()
        {
            string name = "UCClientTests." + Guid.NewGuid().ToString("N");
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elmerio\PridaLor"))
            {
                try
                {
                    Assert.Equal(7, Registry.ReadInt32(name, 7));
                    key.SetValue(name, 1, Microsoft.Win32.RegistryValueKind.DWord);
                    Assert.Equal(1, Registry.ReadInt32(name, 0));
                    key.SetValue(name, "3", Microsoft.Win32.RegistryValueKind.String);
                    Assert.Equal(3, Registry.ReadInt32(name, 0));
                    key.SetValue(name, "yes", Microsoft.Win32.RegistryValueKind.String);
                    Assert.Equal(5, Registry.ReadInt32(name, 5));
                }
                finally
                {
                    key.DeleteValue(name, false);
                }
            }
        }

        // helpers

        private static void SetUi(SynchronizationContext context, Thread thread)
        {
            Siemens.OptiClient.Runtime.Application.SyncContext = context;
            Siemens.OptiClient.Runtime.Application.UiThread = thread;
        }

        private static bool OnUi(Func<bool> check)
        {
            bool result = false;
            Siemens.OptiClient.Runtime.Application.SyncContext.Send(state => result = check(), null);
            return result;
        }

        private static bool WaitFor(Func<bool> condition, int timeoutMs)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < timeoutMs)
            {
                if (condition())
                    return true;
                Thread.Sleep(100);
            }
            return condition();
        }

        private static Process Start(string exe, string args, string temp, string wrapper = null)
        {
            bool mono = Type.GetType("Mono.Runtime") != null;
            var info = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args);
            if (mono && wrapper != null)
                info = new ProcessStartInfo("sh", "-c '" + wrapper + " mono \"" + exe + "\" " + args + "'");
            info.UseShellExecute = false;
            info.EnvironmentVariables["TMPDIR"] = temp;
            info.EnvironmentVariables["TEMP"] = temp;
            info.EnvironmentVariables["TMP"] = temp;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        private static string ReadShared(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}
