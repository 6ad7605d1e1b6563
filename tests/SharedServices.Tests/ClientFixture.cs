using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.SharedServices;
using Tests.Shared;
using Xunit;

namespace SharedServices.Tests
{
    /// <summary>
    /// Runs stubs/UcServer (UcServer.exe --port N) on a free loopback port, keeps the provider's
    /// connection settings in the client's configuration as its options page would, and runs the
    /// client (PridaLor.UCConnector.Exe's Main) until the SOAP provider has logged on; at the end the client is shut
    /// down by its topic and the server stopped.
    /// </summary>
    public sealed class ClientFixture : IDisposable
    {
        public const string User = "alice", Password = "alice-secret";
        private const string Key = "siemens.opticlient.sharedservices.sharedservicesprovider/";
        private readonly Process _server;
        private readonly Thread _ui;
        private readonly Shutdown _shutdown = new Shutdown();

        public ClientFixture()
        {
            Port = UcServerProcess.FreePort();
            _server = UcServerProcess.Run(Port, string.Format("--user {0} --password {1} --users bob:bob-secret", User, Password));

            Configure(Password);
            MethodInfo main = typeof(PridaLor.UCConnector.Exe.PridaLor).Assembly.GetType("PridaLor.UCConnector.Exe.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            _ui = new Thread(() => main.Invoke(null, new object[] { new[] { "-nosplash" } }));
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            Broker.Instance.Register(_shutdown);
            Assert.True(WaitFor(() => Provider != null && Provider.IsConnected), "the provider did not log on");
        }

        public int Port { get; private set; }

        public SharedServicesProvider Provider
        {
            get { var broker = Service<EventBrokerService>(); return broker == null ? null : broker.Plugin as SharedServicesProvider; }
        }

        public T Service<T>() where T : class
        {
            return PluginManager.GetService(typeof(T)) as T;
        }

        /// <summary>Keeps the connection to the stand-in with the password (in plain base64: the provider encrypts it).</summary>
        public void Configure(string password)
        {
            using (var config = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elmerio\PridaLor\Config"))
            {
                config.SetValue(Key + "connection/server", "127.0.0.1");
                config.SetValue(Key + "connection/port", Port.ToString());
                config.SetValue(Key + "connection/usehttps", "False");
                config.SetValue(Key + "connection/userid", User);
                config.SetValue(Key + "connection/password", Convert.ToBase64String(Encoding.UTF8.GetBytes(password)));
            }
        }

        /// <summary>Publishes the provider's restart topic with the user and a password, as its options page does.</summary>
        public void Restart(string password)
        {
            // other plug-ins take the topic too; what they do with it is not this provider's
            var e = new Siemens.OptiClient.SharedServices.Options.ChangePasswordEventArgs(User, password);
            new Thread(() => { try { _shutdown.PublishRestart(e); } catch (Exception) { } }).Start();
        }

        /// <summary>Opens the options dialog by its topic, hands it to the check on the UI thread, then closes it.</summary>
        public string WithOptions(Func<Siemens.OptiClient.Options.OptionsDialog, string> check)
        {
            // the dialog is modal: its opener waits on a thread of its own until it closes
            new Thread(_shutdown.PublishOpen).Start();
            Siemens.OptiClient.Options.OptionsDialog dialog = null;
            Assert.True(WaitFor(() =>
            {
                Siemens.OptiClient.Runtime.Application.SyncContext.Send(s => dialog = System.Windows.Forms.Application.OpenForms.OfType<Siemens.OptiClient.Options.OptionsDialog>().FirstOrDefault(d => d.Visible), null);
                return dialog != null;
            }, 20), "the options dialog did not show");
            string result = null;
            Exception error = null;
            Siemens.OptiClient.Runtime.Application.SyncContext.Send(s =>
            {
                try { result = check(dialog); }
                catch (Exception e) { error = e; }
                if (dialog.Visible) dialog.Close();
            }, null);
            Assert.Null(error);
            return result;
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 60)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                if (condition()) return true;
                Thread.Sleep(100);
            }
            return condition();
        }

        public void Dispose()
        {
            _shutdown.Publish();
            _ui.Join(20000);
            Broker.Instance.Unregister(_shutdown);
            if (!_server.HasExited) _server.Kill();
            using (var config = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elmerio\PridaLor\Config"))
                foreach (string name in config.GetValueNames().Where(n => n.StartsWith(Key)))
                    config.DeleteValue(name);
        }

        public class Shutdown
        {
            [EventPublication("lifecycle://PridaLorClient/Shutdown")]
            public event EventHandler Requested;

            [EventPublication("configuration://Configuration/Open")]
            public event EventHandler Open;

            [EventPublication("sharedservices://Provider/Restart")]
            public event EventHandler Restart;

            public void Publish()
            {
                Requested?.Invoke(this, EventArgs.Empty);
            }

            public void PublishOpen()
            {
                Open?.Invoke(this, EventArgs.Empty);
            }

            public void PublishRestart(EventArgs e)
            {
                Restart?.Invoke(this, e);
            }
        }
    }

    [CollectionDefinition("Client")]
    public class ClientCollection : ICollectionFixture<ClientFixture>
    {
    }
}
