namespace Elmerio.OptiClient.ServletServices.Forms
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The client's master window when only the tray icon is shown: it stays hidden and opens
    /// "search or dial" where it is asked to.
    /// </summary>
    internal class HiddenMasterForm : Form
    {
        internal HiddenMasterForm()
        {
            ShowInTaskbar = false;
            WindowState = FormWindowState.Minimized;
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
