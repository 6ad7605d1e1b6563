using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elmerio.OptiClient.PluginIntegration;
using Elmerio.Symphonia.Services.PluginIntegration;
using Siemens.OptiClient.Options;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.EventBroker;
using Xunit;

namespace UCClient.Tests
{
    public class PluginTests
    {
        private const string Key = "elmerio.opticlient.pluginintegration.pluginintegration/audioconferencerecordname";

        // The client started as the exe starts it (-settings) finds Elmerio.OptiClient.PluginIntegration beside it, creates it with
        // its kept parameters and starts it; its page shows in the options dialog; a change
        // confirmed there is kept in the registry and announced (SettingsChanged); the plug-in is
        // stopped when the client ends, and the next start shows the change. Needs a display.
        [Fact]
        public void PluginIntegrationIsLoadedAndKeepsItsOptions()
        {
            ForgetRecordName();
            try
            {
                PluginIntegration first = null;
                bool announced = false;
                RunClient(dialog =>
                {
                    first = Assert.Single(PluginManager.Plugins.OfType<PluginIntegration>());
                    Assert.Equal(Plugin.States.Running, first.State);
                    first.SettingsChanged += (sender, e) => announced = true;
                    var box = (CheckBox)dialog.Controls.Find("checkBoxRecordName", true).Single();
                    Assert.False(box.Checked);
                    box.Checked = true;
                    ((Button)dialog.AcceptButton).PerformClick();
                    var service = (IParameterService)Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IParameterService));
                    Assert.True(((PluginIntegrationParameters)service.GetParameter(typeof(PluginIntegrationParameters))).AudioConferenceRecordName);
                });
                Assert.True(announced, "SettingsChanged was not raised");
                using (var config = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Elmerio\PridaLor\Config"))
                    Assert.Equal("True", config.GetValue(Key));
                Assert.Equal(Plugin.States.Stopped, first.State);
                Assert.Empty(PluginManager.Plugins);

                RunClient(dialog =>
                {
                    Assert.NotSame(first, Assert.Single(PluginManager.Plugins.OfType<PluginIntegration>()));
                    Assert.True(((CheckBox)dialog.Controls.Find("checkBoxRecordName", true).Single()).Checked);
                    dialog.Close();
                });
            }
            finally
            {
                StartupParameter.OpenSettings = false;
                ForgetRecordName();
            }
        }

        // The Outlook add-in sends back the configuration it was given: the plug-in takes it.
        [Fact]
        public void TheOutlookConfigurationSentBackIsTaken()
        {
            TakeBack(PluginName.Outlook);
        }

        // The Notes add-in sends back the configuration it was given (it ends with ';'): the
        // plug-in takes it.
        [Fact]
        public void TheNotesConfigurationSentBackIsTaken()
        {
            TakeBack(PluginName.Notes);
        }

        private static void TakeBack(PluginName addIn)
        {
            try
            {
                var plugin = new PluginIntegration(new PluginIntegrationParameters());
                Assert.True(plugin.FromRemoteAdapterString(addIn, plugin.ToRemoteAdapterString(addIn)));
            }
            finally
            {
                using (var config = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elmerio\PridaLor\Config"))
                    foreach (string name in config.GetValueNames().Where(n => n.StartsWith("elmerio.opticlient.pluginintegration.pluginintegration/")))
                        config.DeleteValue(name);
            }
        }

        // SharedServices' provider, created at the client's start with its connection set (no server needs to
        // answer), offers its services: they are found by their type.
        [Fact]
        public void SharedServicesAreFoundByType()
        {
            const string connection = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/";
            using (var config = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elmerio\PridaLor\Config"))
                foreach (var value in new[] { "server=127.0.0.1", "port=9", "usehttps=False", "userid=alice", "password=cHc=" })
                    config.SetValue(connection + value.Split('=')[0], value.Substring(value.IndexOf('=') + 1));
            try
            {
                RunClient(dialog =>
                {
                    var broker = Assert.Single(PluginManager.GetServices<Siemens.OptiClient.SharedServices.EventBrokerService>());
                    Assert.Same(broker, PluginManager.GetService(typeof(Siemens.OptiClient.SharedServices.EventBrokerService)));
                    Assert.IsType<Siemens.OptiClient.SharedServices.SharedServicesProvider>(broker.Plugin);
                    dialog.Close();
                });
            }
            finally
            {
                StartupParameter.OpenSettings = false;
                using (var config = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elmerio\PridaLor\Config"))
                    foreach (string name in config.GetValueNames().Where(n => n.StartsWith(connection)))
                        config.DeleteValue(name);
            }
        }

        private static void ForgetRecordName()
        {
            using (var config = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elmerio\PridaLor\Config"))
                config.DeleteValue(Key, false);
        }

        // Runs the exe's Main with -settings until the options dialog shows, hands it to the check
        // on the UI thread, then ends the client.
        private static void RunClient(Action<OptionsDialog> check)
        {
            // a run that ended before (here or in another test) leaves its mutex until collected
            GC.Collect();
            GC.WaitForPendingFinalizers();
            MethodInfo main = typeof(PridaLor.UCConnector.Exe.PridaLor).Assembly
                .GetType("PridaLor.UCConnector.Exe.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            Exception error = null;
            var ui = new Thread(() =>
            {
                try { main.Invoke(null, new object[] { new[] { "-nosplash", "-settings" } }); }
                catch (Exception e) { error = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            var publisher = new TopicPublisher();
            Broker.Instance.Register(publisher);
            try
            {
                OptionsDialog dialog = null;
                for (int i = 0; i < 200 && dialog == null && ui.IsAlive; i++)
                {
                    Thread.Sleep(100);
                    dialog = System.Windows.Forms.Application.OpenForms.OfType<OptionsDialog>().FirstOrDefault(d => d.Visible);
                }
                Assert.True(dialog != null, "the options dialog did not show; " + error);
                Exception failed = null;
                dialog.Invoke((Action)(() => { try { check(dialog); } catch (Exception e) { failed = e; } }));
                publisher.ShutDown();
                Assert.True(ui.Join(20000), "the client did not end");
                Assert.Null(failed);
                Assert.Null(error);
            }
            finally
            {
                Broker.Instance.Unregister(publisher);
                // the ended run's mutex goes with its handle, before any other start in this process
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
    }
}
