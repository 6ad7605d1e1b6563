/*
 * Run opens the options dialog on the page named PluginIntegrationUserInterface, with the main
 * window as owner. The parameter service is fetched from the global plugin model on every run. If
 * the service is missing, nothing is shown, and a trace line is written only while tracing is
 * active.
 */
using Siemens.OptiClient.Plugins;
using Siemens.Platform;
using Siemens.Windows.Forms;

namespace Elmerio.OptiClient.ServletServices.Forms.Actions
{
    internal class PluginIntegrationUserInterfaceAction : IAction
    {
        public PluginIntegrationUserInterfaceAction() : base()
        {
        }

        #region IAction Members

        public void Run()
        {
            IParameterService service = (IParameterService)Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IParameterService));
            if (service != null)
            {
                service.ShowOptionDialog(true, WindowManager.MainForm, "PluginIntegrationUserInterface", true);
            }
            else
            {
                if (Siemens.Diagnostics.Trace.Active)
                    Siemens.Diagnostics.Trace.WriteLine("Unable to show the configuration dialog because the IParameterService isn't available.", "HIDDE");
            }
        }

        #endregion
    }
}
