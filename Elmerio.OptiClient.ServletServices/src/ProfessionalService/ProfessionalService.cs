/*
 * Adapts a servlet connection to the base professional service. Most overridden properties hand
 * out a sub-service or management object from the provider, or null while that piece, or the
 * provider itself, is missing or not connected. The constructor subscribes to the connector's
 * Connected and Disconnected events and prepares a below-normal-priority thread whose body is
 * Start. On Connected that thread runs Start, which registers the info item with the provider and
 * moves ServiceState from NotAvailable through Starting to Available. Disconnected calls Stop,
 * which only writes a debug entry.
 */
using System;
using Siemens.Collections;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Base.Contacts;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.RulesService;
using Siemens.Symphonia.Services.UserService;
using Siemens.Symphonia.Services.PresenceService;
using Siemens.Symphonia.Services.AppShareService;
using Siemens.Symphonia.Services.TellMeWhenService;
using Siemens.Diagnostics;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.ProfessionalService;

using Elmerio.OptiClient.ServletServices.Provider;
using Elmerio.OptiClient.ServletServices.MailBoxService;
using Elmerio.OptiClient.ServletServices.TellMeWhenService;
using Elmerio.OptiClient.ServletServices.PresenceService;
using Elmerio.OptiClient.ServletServices.RulesService;
using Elmerio.OptiClient.ServletServices.JournalService;
using Elmerio.OptiClient.ServletServices.ServletConnector;

namespace Elmerio.OptiClient.ServletServices.ProfessionalService
{
	/// <summary>
	/// Keeps the provider and connector given at construction; every override reads through them on
	/// each call, except CurrentOscUser, which caches the user once it is found.
	/// </summary>
	public class ProfessionalService : Siemens.OptiClient.ProfessionalService.ProfessionalService
    {
        #region private members

        private ServletServicesProvider _provider;
        private Elmerio.OptiClient.ServletServices.ServletConnector.ServletConnectorService _servletConnectorService;
        /// <summary>
        /// Worker thread created once in the constructor; its only job is to run Start away from
        /// the thread that raised the Connected event.
        /// </summary>
        private Siemens.Runtime.Threading.StartDelegateThread						m_StartDelegateThread;
		/// <summary>
		/// Status entry handed to the provider in Start; it is created in the Available state under
		/// this service's log category.
		/// </summary>
		private Siemens.OptiClient.Common.ComponentInfo.InfoItem					m_infoitemProfessionalService			= new Siemens.OptiClient.Common.ComponentInfo.InfoItem (LOG_CATEGORY, ComponentStates.Available, "", "");
		/// <summary>
		/// Cache for the provider's own-user contact; it stays null until the contact directory
		/// service first returns a non-null OwnUser.
		/// </summary>
		private Siemens.OptiClient.Base.Contacts.Contact _currentOscUser = null;
		/// <summary>
		/// Set by the first Start call and never cleared in this class, so Start does its work at
		/// most once per instance, even if the connector connects again later.
		/// </summary>
		private bool _bStarted = false;

        #endregion
        #region constructor
		public ProfessionalService (ServletServicesProvider provider, Elmerio.OptiClient.ServletServices.ServletConnector.ServletConnectorService servletConnectorService, LogonParameters logonParameters) :  base (provider, logonParameters)
		{
			// Initial state
			ServiceState						= States.NotAvailable;
			
			// Store parameters
            _provider = provider;
            _servletConnectorService = servletConnectorService;

			// Stored in the base field so that SymphoniaServicesLogonParameter and Start can both
			// read it later.
			this.logonParameters				= logonParameters;
            // Wired before the start thread exists, so the connector must not raise Connected
            // during construction, or the handler would reach a null m_StartDelegateThread.
            _servletConnectorService.Connected += new EventHandler(ServletConnectorService_Connected);
            _servletConnectorService.Disconnected += new EventHandler(ServletConnectorService_Disconnected);

			// Runs Start at below-normal priority when started by
			// ServletConnectorService_Connected; no argument is passed to the delegate.
			m_StartDelegateThread 				= new Siemens.Runtime.Threading.StartDelegateThread("ProfessionalServiceStartDelegateThread"
				, System.Threading.ThreadPriority.BelowNormal
				, 6000
				, new Siemens.Runtime.Threading.MethodDelegate (Start)
				, null);
		}
        #endregion
        #region public overrides
		/// <summary>
		/// Never returns null. While the directory service or its OwnUser is unavailable, it
		/// returns a new empty Contact that is not cached, so each call retries the lookup and
		/// hands back a different object.
		/// </summary>
		public override Siemens.OptiClient.Base.Contacts.Contact CurrentOscUser { 
			get {
				if(_currentOscUser == null)
				{
					if(_provider != null && _provider.ContactDirectoryService != null)
					{
						_currentOscUser = _provider.ContactDirectoryService.OwnUser;
					}
				}
				if (_currentOscUser == null)
				{
					return new Siemens.OptiClient.Base.Contacts.Contact();
				}
				return _currentOscUser;
			} 
		}

		/// <summary>
		/// Returns the broker's management object only while the event broker service reports
		/// IsConnected; during a disconnect callers get null.
		/// </summary>
		public override object SharedServices_EventBrokerService
        { get {
            return (_provider != null && _provider.EventBrokerService != null && _provider.EventBrokerService.IsConnected) ? _provider.EventBrokerService.EventBrokerManagement : null ;
            } 
        }
	
		/// <summary>
		/// Unlike the presence, rules and user getters, this one does not check IsConnected, so it
		/// can hand out an app-share service that is not connected.
		/// </summary>
		public override IAppShareService AppShareService
        {
			get
			{
                return (_provider != null) ? _provider.AppShareService : null;
			}
        }
		/// <summary>
		/// Checks only that the directory service exists, not whether it is connected;
		/// TellMeWhenManagemnt below follows the same pattern.
		/// </summary>
		public override Siemens.Symphonia.Services.ContactService.IContactManagement ContactManagement {
			get {
				if (_provider != null && _provider.ContactDirectoryService != null)
				{
					return _provider.ContactDirectoryService.ContactManagement;
				}
				return null;
			}
		}
		public override IPresenceManagement31 PresenceManagement {
			get {
				if (_provider != null && _provider.UserPresenceService != null && _provider.UserPresenceService.IsConnected)
				{
					return _provider.UserPresenceService.PresenceManagement;
				}
				return null;
			}
		}
		public override IRulesManagement RulesManagement
        {
			get 
			{
                if (_provider != null && _provider.RulesService != null && _provider.RulesService.IsConnected)
				{
					return _provider.RulesService.RulesManagement;
				}
				return null;
			}
		}
		public override IUserServiceManagement UserManagement
        { 
			get 
			{
				if (_provider != null
				    && _provider.UserDeviceService != null
				    && _provider.UserDeviceService.IsConnected)
				{
					return _provider.UserDeviceService.UserServiceManagement;
				}
				else
				{
					return null;
				}
			}
		}
		public override ITellMeWhenManagement TellMeWhenManagemnt {
			get {
				if (_provider != null && _provider.TellMeWhenService != null)
				{
					return _provider.TellMeWhenService.TellMeWhenManagement;	
				}
				else
				{
					return null;
				}
			}
		}
		
		public override LogonParameters SymphoniaServicesLogonParameter {
			get { 
				return logonParameters;
			}
		}

		/// <summary>
		/// Read from the connector on every call and never cached here, so the value follows
		/// whatever the connector currently holds.
		/// </summary>
		public override string OwnUserId
		{
			get
			{
				return _servletConnectorService.MyOwnUserId;
			}
		}
        #endregion
        #region protected methods

        #endregion
        #region private methods
        
        /// <summary>
        /// Hides the base class logger with one static logger for this type, so every log call in
        /// this class goes through this instance.
        /// </summary>
        private static new Siemens.Diagnostics.Logging.ILogger log = Siemens.Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger(LOG_CATEGORY);

        /// <summary>
        /// Runs on whichever thread the connector raises Connected on; it only starts the worker,
        /// so the actual initialization happens asynchronously.
        /// </summary>
        private void ServletConnectorService_Connected(object sender, EventArgs e)
        {
            try
            {
                log.Info("Received a provider connected event, start asynchronous initialization.");
                m_StartDelegateThread.Start();
            }
            catch (System.Threading.ThreadAbortException)
            {
                log.Error("Thread aborted");
            }
            catch (System.Exception ex)
            {
                // Any other failure to start the thread is passed to the failure handler and not
                // rethrown to the connector.
                Failure.DoDevelopmentRequest(ex);
            }
        }


        private void ServletConnectorService_Disconnected(object sender, EventArgs e)
        {
            log.Info("Received a provider disconnected event, stop work.");
            // Stop does not reset _bStarted, so a later Connected event does not run Start's body
            // again.
            Stop();
        }


		private void Start ()
		{
			// Check and set are not atomic; the guard assumes Start is entered only from the
			// single start thread.
			if(_bStarted) return;
			_bStarted = true;
			// Read once, so the debug entry and exit lines match even if the log level changes
			// while Start runs.
			bool bDebug = log.DebugEnabled;
			
			try
            {
                if (bDebug)
                {
                    log.Debug("");
                }

				// The provider gets the info item before the state changes, so its status entry
				// exists while the service reports Starting.
				_provider.AddInfoItem (m_infoitemProfessionalService);

				ServiceState = States.Starting;

				if (logonParameters != null)
				{
					ServiceResultArgs resultargs = new ServiceResultArgs(true);

                    if (resultargs.Successful)
                    {

                    }	
                }
				if(CurrentOscUser == null)
				{
					log.Error("CurrentOscUser is NULL");
				}

				// Reached only when nothing above threw; after an exception the catch blocks leave
				// ServiceState at Starting.
				ServiceState = States.Available;
            }
            catch (System.Threading.ThreadAbortException)
            {
                log.Error("Thread Abort");
            }
            catch (System.Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
			if (bDebug) 
			{
				log.Debug("exit");
			}
        }

        /// <summary>
        /// Writes a debug line only; it changes neither ServiceState nor the started flag.
        /// </summary>
        private void Stop()
        {
            if (log.DebugEnabled)
            {
                log.Debug("");
            }
        }

        #endregion  
    }
}
