/*
 * Opens the about dialog as a modeless window with a taskbar entry and the resource icon, and
 * refuses a second open while that window is up by keeping a flag that the window's Closed event
 * resets.
 */
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Runtime.Base;


namespace Elmerio.OptiClient.ServletServices.Forms.Actions
{
    class AboutDialogAction : IAction
    {
        /// <summary>
        /// Per instance, so it blocks repeat runs only of this same action object.
        /// </summary>
        bool bDialogShown = false;
        public AboutDialogAction()
        {
        }

        public void Run()
        {
            if (bDialogShown)
                return;
            AboutDialog aboutDialog = new AboutDialog();
            aboutDialog.ShowInTaskbar = true;
            aboutDialog.ShowIcon = true;
            aboutDialog.Icon = Elmerio.OptiClient.ServletServices.Properties.Resources.oc;
            aboutDialog.Closed += this.AboutDialog_Closed;
            aboutDialog.Show();
            bDialogShown = true;
        }

        private void AboutDialog_Closed(object sender, System.EventArgs e)
        {
            bDialogShown = false;
            AboutDialog aboutDialog = sender as AboutDialog;
            if (aboutDialog != null)
            {
                aboutDialog.Closed -= this.AboutDialog_Closed;
            }
        }
    }
}
