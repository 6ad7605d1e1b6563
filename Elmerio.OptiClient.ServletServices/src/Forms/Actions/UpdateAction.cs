using Siemens.OptiClient.Plugins;
using Siemens.PluginModel;
using Siemens.Windows.Forms;
using Siemens.OptiClient.Runtime;
using Siemens.Platform;

namespace Elmerio.OptiClient.ServletServices.Forms.Actions
{
    public class UpdateAction : IAction
    {
        private readonly IPluginContext _context;

        private IUpdateService _updateService = null;

        public UpdateAction(IPluginContext context)
        {
            _context = context;
            // The result is null if the update service is not registered. Run then does nothing.
            _updateService = _context.ServiceManager.GetService(typeof(IUpdateService)) as IUpdateService;
            return;
        }

       
        public UpdateAction()
        {
            // Without a plugin context, the service is taken from the global plugin model.
            _updateService = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IUpdateService)) as IUpdateService;
        }


		/// <summary>
		/// startet den Updatecheck mit der aktuellen Host Url und 
		/// dem aktuell auf dem Rechner installierten Produkt.
		/// bei 'UpdateStatus.UpdateAvailable || UpdateStatus.UpdateIsBeta' wird das
		/// Hauptformular geschlossen um das SetUp funktionsfähig zu machen.
		/// </summary>
		public void Run()
		{
            if (_updateService == null)
            {
            }
            else
            {
                // Runs the check with the main form and the product and info versions of the
                // running application.
                CheckResults status = _updateService.CheckForAction(WindowManager.MainForm, Siemens.OptiClient.Runtime.Application.ProductVersion, Siemens.OptiClient.Runtime.Application.InfoVersion, "", false, true, null);
				switch (status)
				{
					case CheckResults.UpdateAvailable:
                    case CheckResults.UpdateIsBeta:
                        // Any other result leaves the main form open.
                        WindowManager.MainForm.Close();
						break;
				}
            }

            return;
		}


		/// <summary>
		/// gibt _sUpdateProgramAtExit zurück.
		/// </summary>
		internal static string UpdateProgramAtExit
		{
			get
			{ 
				return _sUpdateProgramAtExit;
			}
		}

				
		// static Felder
		private static string  _sUpdateProgramAtExit;
	}
}
