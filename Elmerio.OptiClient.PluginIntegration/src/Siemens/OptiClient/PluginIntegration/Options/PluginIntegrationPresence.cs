/*
 * Shows the Presence tab and binds the presence synchronization switch and its update interval in
 * seconds to a shared PluginIntegrationParameters object. The constructor localizes the texts and
 * loads both values. ApplyChanges parses them back into the parameters before calling the base
 * implementation. The check box handler enables the interval spinner and its label only while
 * synchronization is on. For IBM Notes desktop plugin installations, a notice that Notes must be
 * restarted is made visible.
 */
using Siemens.Runtime;
using Siemens.OptiClient.Serialization;
using Elmerio.OptiClient.PluginIntegration;

namespace Siemens.OptiClient.PluginIntegration.Options
{
    /// <summary>
    /// Provides the plugin integration options tab for presence.
    /// </summary>
    public partial class PluginIntegrationPresence : OptionControl
    {
        #region fields
        private PluginIntegrationParameters m_param;
        private static readonly string l_sPluginIntegationPresence = Lng.GetString("PluginIntegration", "PluginIntegationPresence.Text", "Presence");
        private static readonly string l_sPresenceConfiguration = Lng.GetString("PluginIntegration", "framePresenceConfiguration.Text", "Presence Configuration");
        private static readonly string l_sUsePresenceSync = Lng.GetString("PluginIntegration", "checkBoxUsePresenceSync.Text", "Use presence synchronization");
        private static readonly string l_sUpdateTime = Lng.GetString("PluginIntegration", "labelUpdateTime.Text", "Update time in seconds");
        private bool m_bRuntime;

        #endregion

        public PluginIntegrationPresence(PluginIntegrationParameters pParam, bool bRuntime)
        {
            m_param = pParam;
            m_bRuntime = bRuntime;

            EnabledMode = EnabledModes.RegisteredUsers;

            InitializeComponent();

            Text = l_sPluginIntegationPresence;
            framePresenceConfiguration.Text = l_sPresenceConfiguration;
            this.checkBoxUsePresenceSync.Text = l_sUsePresenceSync;
            this.labelUpdateTime.Text = l_sUpdateTime;

            // The designer starts this box checked, so only a false parameter changes it and
            // raises CheckedChanged, which then disables the interval controls. A true value
            // leaves them enabled as designed.
            this.checkBoxUsePresenceSync.Checked = m_param.UsePresenceSynchronization;
            this.numericUpDown1UpdateTime.Text = m_param.PresenceSynchronization.ToString();

            if (OptiClient.InstallationType == OptiClient.TypeOfInstallation.IBMNotesDesktopPlugin)
            {
                labelWarningNotesRestart.Visible = true;
            }
        }

        public override void ApplyChanges()
        {
            // Reads the interval from the spinner's displayed text, so "120" stores 120 seconds.
            // The designer limits the spinner to values from 1 through 9999.
            m_param.PresenceSynchronization = int.Parse(numericUpDown1UpdateTime.Text);
            m_param.UsePresenceSynchronization = checkBoxUsePresenceSync.Checked;

            base.ApplyChanges();
        }

        private void numericUpDown1UpdateTime_ValueChanged(object sender, System.EventArgs e)
        {

        }


        private void checkBoxUsePresenceSync_CheckedChanged(object sender, System.EventArgs e)
        {
            this.numericUpDown1UpdateTime.Enabled = checkBoxUsePresenceSync.Checked;
            this.labelUpdateTime.Enabled = checkBoxUsePresenceSync.Checked;

        }
    }
}
