using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Siemens.OptiClient.EventBroker;
using Elmerio.OptiClient.ServletServices.ServletConnector;
using Siemens.OptiClient.Plugins;
using System.Windows.Forms;
using Elmerio.OptiClient.ServletServices.Forms;
using Xunit;

namespace ServletServices.Tests
{
    /// <summary>
    /// Runs stubs/UcServer and the UC client (PridaLor.UCConnector.Exe's Main) with the servlet provider set up for it
    /// (the settings the options would keep: the server's address as "rules view" and port, the
    /// user and the encrypted password, here a wrong one), until the provider has logged on and its
    /// WebSocket is open; ends both at the end. The user answers the credentials dialog the wrong password brings: asks for
    /// a new password by mail, then gives the right one.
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
                Siemens.Runtime.Convert.ToBase64(Siemens.Runtime.StringCipher.Encrypt("wrong-secret")));
            MethodInfo main = typeof(PridaLor.UCConnector.Exe.PridaLor).Assembly
                .GetType("PridaLor.UCConnector.Exe.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            _ui = new Thread(() => main.Invoke(null, new object[] { new[] { "-nosplash" } }));
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            Broker.Instance.Register(_publisher);
            new Thread(AnswerLogon) { IsBackground = true }.Start();
            Assert.True(WaitFor(() => ((Siemens.OptiClient.Plugins.Providers.Provider)Service<ServletConnectorService>()?.Plugin)?.IsConnected == true), "the servlet provider did not log on");
        }

        /// <summary>The servlet provider's credentials (the SOAP provider has its own).</summary>
        public static Siemens.OptiClient.CredentialsService.CredentialsService Credentials
        {
            get { return PluginManager.GetServices<Siemens.OptiClient.CredentialsService.CredentialsService>().FirstOrDefault(s => s.GetType().Namespace.StartsWith("Elmerio")); }
        }

        /// <summary>What the user saw: the credentials dialog after the wrong password; the e-mail-sent dialog.</summary>
        public bool CredentialsAsked { get; private set; }
        public bool EmailSentShown { get; private set; }

        private void AnswerLogon()
        {
            Answer<UCCredentialsDialog>(d => { CredentialsAsked = true; Click(d, "buttonResetPassword"); });
            Answer<UCResetPasswordDialog>(d => { d.Controls.Find("textEmail", true)[0].Text = UcServerFixture.User + "@uc.local"; Click(d, "buttonResetPassword"); });
            Answer<UCEmailSentMessageDialog>(d => { EmailSentShown = true; Click(d, "buttonOk"); });
            WaitFor(() => Open<UCEmailSentMessageDialog>() == null);
            Answer<UCCredentialsDialog>(d => { d.Controls.Find("textBoxPassword", true)[0].Text = UcServerFixture.Password; Click(d, "buttonOK"); });
        }

        /// <summary>The user's answer to the dialog of type T when it shows (on the dialog's thread).</summary>
        private static void Answer<T>(Action<T> answer) where T : Control
        {
            T dialog = null;
            WaitFor(() => (dialog = Open<T>()) != null);
            dialog?.BeginInvoke(answer, dialog);
        }

        private static T Open<T>() where T : Control
        {
            try
            {
                return Application.OpenForms.Cast<Form>().Where(f => f.Visible).SelectMany(f => f.Controls.OfType<T>()).FirstOrDefault();
            }
            catch (InvalidOperationException)
            {
                return null; // a window opened or closed meanwhile
            }
        }

        private static void Click(Control dialog, string button)
        {
            ((Button)dialog.Controls.Find(button, true)[0]).PerformClick();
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
