using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Siemens.OptiClient.EventBroker;
using Elmerio.OptiClient.ServletServices.ServletConnector;
using Siemens.OptiClient.Plugins;
using Xunit;

namespace ServletServices.Tests
{
    /// <summary>
    /// Runs stubs/UcServer and the UC client (019's Main) with the servlet provider set up for it
    /// (the settings the options would keep: the server's address as "rules view" and port, the
    /// user and the encrypted password), until the provider has logged on; ends both at the end.
    /// </summary>
    public sealed class ClientFixture : IDisposable
    {
        private const string Key = "elmerio.opticlient.servletservices.servletservicesprovider/";
        private readonly Thread _ui;
        private readonly Publisher _publisher = new Publisher();

        public UcServerFixture Server { get; private set; }

        public ClientFixture()
        {
            Server = new UcServerFixture();
            Siemens.OptiClient.Config.Config.SetString(Key + "credentials/rulesview", "http://127.0.0.1");
            Siemens.OptiClient.Config.Config.SetString(Key + "credentials/rulesport", Server.Port.ToString());
            Siemens.OptiClient.Config.Config.SetString(Key + "connection/userid", UcServerFixture.User);
            Siemens.OptiClient.Config.Config.SetString(Key + "connection/password",
                Siemens.Runtime.Convert.ToBase64(Siemens.Runtime.StringCipher.Encrypt(UcServerFixture.Password)));
            MethodInfo main = typeof(PridaLor.UCConnector.Exe.PridaLor).Assembly
                .GetType("PridaLor.UCConnector.Exe.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            _ui = new Thread(() => main.Invoke(null, new object[] { new[] { "-nosplash" } }));
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            Broker.Instance.Register(_publisher);
            Assert.True(WaitFor(() => Service<ServletConnectorService>()?.GetUser() != null), "the servlet provider did not log on");
        }

        /// <summary>The servlet provider's credentials (the SOAP provider has its own).</summary>
        public static Siemens.OptiClient.CredentialsService.CredentialsService Credentials
        {
            get { return PluginManager.GetServices<Siemens.OptiClient.CredentialsService.CredentialsService>().FirstOrDefault(s => s.GetType().Namespace.StartsWith("Elmerio")); }
        }

        public static T Service<T>() where T : class
        {
            return PluginManager.GetService(typeof(T)) as T;
        }

        public static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 600 && !condition(); i++) Thread.Sleep(100);
            return condition();
        }

        public void Dispose()
        {
            _publisher.ShutDown();
            _ui.Join(20000);
            Broker.Instance.Unregister(_publisher);
            Server.Dispose();
        }

        public class Publisher
        {
            [EventPublication("lifecycle://PridaLorClient/Shutdown")]
            public event EventHandler ClientShutdown;

            public void ShutDown()
            {
                ClientShutdown?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    [CollectionDefinition("Client")]
    public class ClientCollection : ICollectionFixture<ClientFixture>
    {
    }
}
