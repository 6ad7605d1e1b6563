/*
 * Shows the General tab of the plugin integration options and binds two check boxes to a shared
 * PluginIntegrationParameters object. The constructor copies the parameter values into the boxes,
 * and ApplyChanges writes their states back before calling the base implementation. On an IBM
 * Notes desktop plugin installation, the voicemail box is hidden and the common options frame is
 * shown instead, since the designer hides that frame by default.
 */
using Siemens.Runtime;
using Siemens.OptiClient.Serialization;
using Elmerio.OptiClient.PluginIntegration;

namespace Siemens.OptiClient.PluginIntegration.Options
{
    /// <summary>
    /// Provides the plugin integration options tab for general settings.
    /// </summary>
    public partial class PluginIntegrationGeneral : OptionControl
    {
        #region fields
        private PluginIntegrationParameters m_param;
        private static readonly string l_sPluginIntegationGeneral = Lng.GetString("PluginIntegration", "PluginIntegationGeneral.Text", "General");
        private static readonly string l_sEnablePlaybackofVoicemails = Lng.GetString("PluginIntegration", "checkBoxEnablePlaybackofVoicemails.Text", "Enable the playback of voicemails in Outlook");
        private bool m_bRuntime;

        #endregion

        public PluginIntegrationGeneral(PluginIntegrationParameters pParam, bool bRuntime)
        {
            m_param = pParam;
            m_bRuntime = bRuntime;

            EnabledMode = EnabledModes.RegisteredUsers;

            InitializeComponent();

            // This must run after InitializeComponent, because that call creates the controls
            // being retitled. The localized strings replace the texts the designer set.
            Text = l_sPluginIntegationGeneral;
            checkBoxEnablePlaybackofVoicemails.Text = l_sEnablePlaybackofVoicemails;

            this.checkBoxEnablePlaybackofVoicemails.Checked = m_param.EnablePlaybackOfVoiceMails;
            this.checkBoxShowPridalorToolbarActionsWithText.Checked = m_param.ShowPridalorToolbarActionsWithText;

            if (OptiClient.InstallationType == OptiClient.TypeOfInstallation.IBMNotesDesktopPlugin)
            {
                this.checkBoxEnablePlaybackofVoicemails.Visible = false;
                this.frameCommonOptions.Visible = true;
            }
        }

        public override void ApplyChanges()
        {
            m_param.EnablePlaybackOfVoiceMails = this.checkBoxEnablePlaybackofVoicemails.Checked;
            m_param.ShowPridalorToolbarActionsWithText = this.checkBoxShowPridalorToolbarActionsWithText.Checked;

            base.ApplyChanges();
        }

    }
}
