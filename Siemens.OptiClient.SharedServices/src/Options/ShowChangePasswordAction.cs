/*
 * Menu action that opens a modal password-change dialog filled with the current connection
 * settings. The constructor takes its caption and tooltip from the plugin extension and enables
 * itself from the connection's AllowChangePassword flag. Run looks up the shared parameters
 * through the parameter service, builds the dialog and shows it. A flag set before display and
 * cleared by the dialog's Closed handler stops a later Run from creating a second dialog.
 */
using System;
using System.Windows.Forms;
using Siemens.PluginModel;
using Siemens.OptiClient.Plugins;
using SiemensOptiClientSharedServices = Siemens.OptiClient.SharedServices;
using Siemens.OptiClient.SharedServices;

namespace Siemens.OptiClient.SharedServices.Options
{
    internal class ShowChangePasswordAction : InfoAction
    {
        /// <summary>
        /// True from just before ShowDialog until the dialog's Closed event; Run uses it to choose
        /// between creating a dialog and raising the existing one.
        /// </summary>
        private bool bDialogShown = false;
        private ChangePasswordDialog _ChangePasswordDialog;
        private Params.Credentials m_paramCredentials = null;
        private Params.Connection paramConnection = null;
        private IPluginContext _context;

        public ShowChangePasswordAction(IPluginContext context)
        {
            _context = context;

            if (context.Extension != null)
            {
                // Missing extension keys become empty strings rather than null.
                this.Text = context.Extension["Text"] != null ? context.Extension["Text"] : string.Empty;
                TooltipText = context.Extension["ToolTipText"] != null ? context.Extension["ToolTipText"] : string.Empty;
                TooltipTitle = context.Extension["ToolTipTitle"] != null ? context.Extension["ToolTipTitle"] : string.Empty;
            }

            IParameterService paramService = Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IParameterService)) as IParameterService;

            // If either the service or the parameters are missing, Enabled keeps its default
            // value.
            if (paramService != null)
            {
                SharedServicesParameters parameters = paramService.GetParameter(typeof(SharedServicesParameters)) as SharedServicesParameters;

                if (parameters != null)
                {
                    this.Enabled = parameters.Connection.AllowChangePassword;
                }
            }
        }

        public override void Run()
        {
            if (!this.bDialogShown)
            {
                IParameterService paramService = Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IParameterService)) as IParameterService;

                // Without the service or the parameters, no dialog is built and the flag stays
                // false; a trace line is written only when tracing is active.
                if (paramService == null)
                {
                    if (Diagnostics.Trace.Active)
                    {
                        Diagnostics.Trace.WriteLine("Unable to show the configuration dialog because the IParameterService isn't available.", "SCPWA");
                    }
                    return;
                }

                SharedServicesParameters parameters = paramService.GetParameter(typeof(SharedServicesParameters)) as SharedServicesParameters;

                if (parameters == null)
                {
                    if (Diagnostics.Trace.Active)
                    {
                        Diagnostics.Trace.WriteLine("Unable to show the configuration dialog because the SharedServicesParameters isn't available.", "SCPWA");
                    }
                    return;
                }

                _ChangePasswordDialog = new ChangePasswordDialog(parameters.Connection.Server, parameters.Connection.Port, parameters.Connection.Userid, parameters.Connection.UseHttps, parameters.Connection.UseStandardProxy, m_paramCredentials, this.paramConnection);

                _ChangePasswordDialog.Closed += new EventHandler(this.aboutDialog_Closed);
                // The flag is set before ShowDialog because that call blocks until the dialog
                // closes.
                this.bDialogShown = true;
                _ChangePasswordDialog.ShowDialog();
            }
            else
            {
                _ChangePasswordDialog.BringToFront();
            }
        }

        private void aboutDialog_Closed(object sender, EventArgs e)
        {
            this.bDialogShown = false;
            if (this._ChangePasswordDialog != null)
            {
                // A new delegate for the same method and target matches the original subscription,
                // so this detaches the handler from the closed dialog.
                this._ChangePasswordDialog.Closed -= new EventHandler(this.aboutDialog_Closed);
            }
        }
    }
}
