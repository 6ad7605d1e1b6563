namespace Elmerio.OptiClient.ServletServices.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The client's master window when only the tray icon is shown: it stays hidden, carries the
    /// tray icon's menu and opens "search or dial" where it is asked to. The host creates it as
    /// the master window.
    /// </summary>
    [Siemens.PluginModel.RegisterClassExtension("Siemens.PluginModel.Service")]
    internal class HiddenMasterForm : Siemens.OptiClient.Forms.MasterForm
    {
        internal HiddenMasterForm()
        {
            ShowInTaskbar = false;
            WindowState = FormWindowState.Minimized;
            ContextMenuStrip = new ContextMenuStrip();
            new SystemTrayMenu.SysTrayMenu().InitializecontextMenuStripNEWNew(ContextMenuStrip);
        }

        /// <summary>
        /// The plug-ins run once the window shows: the view manager gets it as its main window.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ((ViewManager)Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(ViewManager))).Initialize(this);
        }

        internal void OpenSearchOrDialOutlook(Point location)
        {
            SearchOrDialOutlook searchOrDial = SearchOrDialOutlook.getInstance();
            searchOrDial.StartPosition = FormStartPosition.Manual;
            searchOrDial.Location = location;
            searchOrDial.Show();
            searchOrDial.Activate();
        }
    }
}
