using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Options;
using Siemens.OptiClient.Runtime.Base;
using Siemens.Windows.Forms;
using Xunit;

namespace ServletServices.Tests
{
    [Collection("Client")]
    public class TrayMenuTests
    {
        public TrayMenuTests(ClientFixture client)
        {
        }

        // The tray icon's menu, which the servlet plug-in's master window brings and builds when it
        // opens: the errors entry while a provider reports one, then Settings, Info, Exit. Info opens the
        // about dialog, Settings the options on the integration's user-interface page, the errors
        // entry the problems; Exit closes the master window (cancelled here: the client serves on).
        [Fact]
        public void TrayMenuHasItsEntriesAndTheyAct()
        {
            Form master = WindowManager.MasterForm;
            var icon = (NotifyIcon)typeof(WindowManager).GetProperty("NotifyIcon", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            ContextMenuStrip menu = icon.ContextMenuStrip;
            var provider = (Siemens.OptiClient.Plugins.Providers.Provider)ClientFixture.Service<Elmerio.OptiClient.ServletServices.ServletConnector.ServletConnectorService>().Plugin;
            var error = new InfoItem("TrayMenuTests", ComponentStates.Error, "problem", "solution");
            provider.InfoItems.Add(error);
            master.Invoke((Action)(() => menu.Show(0, 0)));
            Assert.Equal(new[] { "ErrorsAndWarnings", "Settings", "Info", "Exit" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Name));

            Click(menu, "Info");
            CloseOpen<AboutDialog>(f => true);
            Click(menu, "Settings");
            CloseOpen<OptionsDialog>(d => d.Controls.OfType<TabControl>().Single().SelectedTab.Controls[0].Name == "PluginIntegrationUserInterface");
            Click(menu, "ErrorsAndWarnings");
            CloseOpen<Form>(f => f != master && f.GetType().Name == "MessageBoxForm");
            provider.InfoItems.Remove(error);

            bool closing = false;
            FormClosingEventHandler keep = (s, e) => { closing = true; e.Cancel = true; };
            master.FormClosing += keep;
            Click(menu, "Exit");
            Assert.True(ClientFixture.WaitFor(() => closing), "Exit did not close the master window");
            master.FormClosing -= keep;
        }

        private static void Click(ContextMenuStrip menu, string name)
        {
            WindowManager.MasterForm.BeginInvoke((Action)(() => menu.Items[name].PerformClick()));
        }

        // Waits for the window of type T that passes the check, then closes it.
        private static void CloseOpen<T>(Func<T, bool> check) where T : Form
        {
            Form master = WindowManager.MasterForm;
            T form = null;
            Assert.True(ClientFixture.WaitFor(() => (form = (T)master.Invoke((Func<T>)(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && check(f))))) != null), typeof(T).Name + " did not open");
            master.Invoke((Action)form.Close);
        }
    }
}
