/*
 * Exposes the rules service to the base framework by passing forwarding, voice-mail and profile
 * calls to a RulesManagement built around the same ServletConnectorService. Each public override
 * checks that the connector currently supplies a rules connector, forwards the call, and otherwise
 * traces and returns null or nothing. Exceptions are caught and traced, never rethrown. The
 * constructor marks both the management object and the service as connected at once, without
 * asking the connector.
 */
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Elmerio.OptiClient.ServletServices.Provider;
using Elmerio.OptiClient.ServletServices.ServletConnector;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.RulesService;

using Siemens.OptiClient.RulesService;

namespace Elmerio.OptiClient.ServletServices.RulesService
{
    public class RulesService : Siemens.OptiClient.RulesService.RulesService
    {
        #region private members
        /// <summary>
        /// Created once in the constructor and used for the life of the service; every public
        /// method delegates to it.
        /// </summary>
        private IRulesManagement m_managementRules;
        
        private Trace Trace = new Trace("RUSER");
        private ServletConnectorService _servletConnectorService = null;
        #endregion

        #region internal properties
        /// <summary>
        /// Looked up on each access, so the gate in every method reflects the connector's current
        /// state.
        /// </summary>
        internal global::ServletConnector.net.pridalor.clientapi.ServletConnector.IRulesConnector RulesConnector
        {
            get
            {
                if (_servletConnectorService != null)
                {
                    return _servletConnectorService.RulesConnector;
                }
                return null;
            }
        }

        internal IRulesManagement RulesManagement
        {
            get
            {
                return m_managementRules;
            }
        }


        #endregion

        /// <summary>
        /// Both objects share the same connector service, so a connector change is seen here and in
        /// RulesManagement alike.
        /// </summary>
        public RulesService(Siemens.OptiClient.Plugins.Providers.Provider provider,ServletConnectorService servletConnectorService)
            : base(provider)
		{
        	_servletConnectorService = servletConnectorService;
            m_managementRules = new Elmerio.OptiClient.ServletServices.RulesService.RulesManagement(servletConnectorService);
            
            // Set without checking the connector; IsConnected stays true even if the rules
            // connector is still null.
            m_managementRules.Connected = true;
            IsConnected = true;
		}


        public override CommandManager RulesManager
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }


        #region public methods 

        public override void SetUpdateExtendedSettings(ForwardingSettings forwardingSettings)
        {
            if (Trace.Active) Trace.TWE("SetUpdateExtendedSettings",""); 

            try
            {
                // The same null check is repeated in RulesManagement, so the call is skipped at
                // whichever layer first sees no connector.
                if (RulesConnector != null)
                {
                    m_managementRules.SetUpdateExtendedSettings(forwardingSettings);
                }
                else
                {
                    if (Trace.Active) Trace.TW("SetUpdateExtendedSettings: RulesConnector connector IS NULL.");
                }
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("SetUpdateExtendedSettings"); 
            }
        }


        public override void SetSimpleForwardingSettings(ForwardingSettings forwardingSettings)
        {
            if (Trace.Active) Trace.TWE("SetSimpleForwardingSettings", "");

            try
            {
                if (RulesConnector != null)
                {
                    m_managementRules.SetSimpleForwardingSettings(forwardingSettings);
                }
                else
                {
                    if (Trace.Active) Trace.TW("SetSimpleForwardingSettings: RulesConnector connector IS NULL.");
                }
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("SetSimpleForwardingSettings"); 
            }
        }

        public override ForwardingSettings GetForwardingSettings()
        {
            if (Trace.Active) Trace.TWE("GetForwardingSettings");

            try
            {
                if (RulesConnector != null)
                {
                    // RulesManagement already returns null on its own failures, so callers get
                    // null whether the failure happened here or there.
                    return m_managementRules.GetForwardingSettings();
                }
                else
                {
                    if (Trace.Active) Trace.TW("GetForwardingSettings: RulesConnector connector IS NULL.");
                }
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetForwardingSettings"); 
            }
            return null;
        }

        public override string GetVoiceMailNumber()
        {
            if (Trace.Active) Trace.TWE("GetVoiceMailNumber");

            try
            {
                // The rules connector is required here, although the management object reads the
                // voice-mail number from the user data instead.
                if (RulesConnector != null)
                {
                    return m_managementRules.GetVoiceMailNumber(); 
                }
                else
                {
                    if (Trace.Active) Trace.TW("GetVoiceMailNumber: RulesConnector connector IS NULL.");
                }
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetVoiceMailNumber"); 
            }
            return null;
        }

        public override System.Collections.Generic.List<RuleProfileArgs> GetAllProfiles()
        {
            if (Trace.Active) Trace.TWE("GetAllProfiles");

            try
            {
                if (RulesConnector != null)
                {
                    // A null from here means either no connector or a failed read; an empty list
                    // means the rule book had no profiles that may be shown.
                    return m_managementRules.GetAllProfiles();
                }
                else
                {
                    if (Trace.Active) Trace.TW("GetAllProfiles: RulesConnector connector IS NULL.");
                }
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetAllProfiles"); 
            }
            return null;
        }

        public override void SetProfile(string id)
        {
            if (Trace.Active) Trace.TWE("SetProfile");

            try
            {
                if (RulesConnector != null)
                {
                    // Pass the DEACTIVATE sentinel to clear the active profile; any other value is
                    // matched against the profile ids.
                    m_managementRules.SetProfile(id);
                }
                else
                {
                    if (Trace.Active) Trace.TW("SetProfile: RulesConnector connector IS NULL.");
                }
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("SetProfile"); 
            }

        }

        #endregion  
    }
}
