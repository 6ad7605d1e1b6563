/*
 * Hands out one shared IContactManagement, created on the first call under a lock. The service
 * from the whiteboard helper is preferred; only when that gives none is a local ContactManagement
 * built and started. Whichever one is chosen is cached, so later calls return it without asking
 * the whiteboard again.
 */
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlAdapter;
using Siemens.Symphonia.Services.ContactService;
using Siemens.Symphonia.Services.PresenceService;

namespace Siemens.OptiClient.RemoteControlAdapter.Service
{
    public class ContactManagementFactory
    {
        private static Siemens.Diagnostics.Logging.ILogger log = Siemens.Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger("ACCAI");

        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private ContactManagementFactory() { }

        /// <summary>
        /// Set only when the fallback is built; it stays null when the whiteboard supplied the
        /// service.
        /// </summary>
        private static ContactManagement INSTANCE = null;
        private static IContactManagement _contactManagement = null;
        private static object locker = new object();

        public static IContactManagement getInstance()
        {
            // The lock keeps concurrent first calls from building more than one instance.
            lock (locker)
            {
                if (_contactManagement == null)
                {
                    _contactManagement = GetContactManagementService();
                    if (_contactManagement == null)
                    {
                        log.Debug("getInstance returning RemoteControlAdapter.Service.ContactManagement");
                        INSTANCE = new ContactManagement();
                        // The value Start returns is not checked, so the instance is cached and
                        // handed out even when Start returned false.
                        INSTANCE.Start();
                        // ContactManagement declares IContactManagement, so this cast yields the
                        // same object.
                        _contactManagement = (object)INSTANCE as IContactManagement;
                    }
                }
                return _contactManagement;
            }
        }

        private static IContactManagement GetContactManagementService()
        {
            // A null service from the helper is what leads getInstance to build its own fallback.
            Siemens.OptiClient.ProfessionalService.ProfessionalService service = Siemens.OptiClient.RemoteControlAdapter.Utils.OdcHelper.getOSCServiceWhiteboard();
            if (service != null)
            {
                return service.ContactManagement;
            }
            return null;
        }
    }
}
