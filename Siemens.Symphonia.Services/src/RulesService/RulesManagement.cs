/*
 * Wraps a generated SOAP client for rule sets: reading the active rule set, listing all rule sets
 * and setting the active one for a user, each in a synchronous and an asynchronous form, plus Ex
 * variants that return the reply inside result args. Every call copies ServiceInfo's URI and proxy
 * onto the client, adds an authentication header when AuthenticationStatement is non-empty, and
 * then builds and sends the request. On any exception, ServiceInfo is cleared and CheckServiceInfo
 * receives the exception and the args. Async completions are re-raised as this class's events,
 * while the permanent-rules and profile members only trace.
 */
using System;
using System.Collections.Generic;

using Siemens.Symphonia.Services.RulesWebService;

using Siemens.Diagnostics;
using Siemens.Runtime;


namespace Siemens.Symphonia.Services.RulesService
{
    public class RulesManagement : Service, IRulesManagement
    {
        #region Public Event
        /// <summary>
        /// Raised from the client's completion handlers after the matching Async call, passing the
        /// generated args through unchanged.
        /// </summary>
        public event getActiveRuleSetRCCompletedEventHandler GetActiveRuleSetRCCompleted;
        public event getAllRuleSetsRCCompletedEventHandler GetAllRuleSetsRCCompleted;
        public event setActiveRuleSetRCCompletedEventHandler SetActiveRuleSetRCCompleted;
        #endregion


        #region Private Member
        /// <summary>
        /// One client shared by all calls; its Url, Proxy and header are overwritten at the start
        /// of each call.
        /// </summary>
        private RichClientRules_Service m_RulesService;
        /// <summary>
        /// Taken once from the client's default Url in the constructor and used for service
        /// lookups.
        /// </summary>
        private string m_sServiceName;
        #endregion


        #region Constructor
        public RulesManagement()
        {
            m_RulesService = new RichClientRules_Service();
            // The timeout is read from the SoapRequestTimeout value under HKLM, with 15000 passed
            // as the default.
            m_RulesService.Timeout = Registry.ReadInt32(Registry.RegistryRoots.HKLM, "SOFTWARE\\Elmerio\\PridaLor", "SoapRequestTimeout", 15000, false);
            m_RulesService.UserAgent = Service.UserAgent;

            // The three completion events are subscribed once here, so async replies reach the
            // forwarding handlers below.
            m_RulesService.setActiveRuleSetRCCompleted += new setActiveRuleSetRCCompletedEventHandler(m_RulesService_setActiveRuleSetRCCompleted);
            m_RulesService.getAllRuleSetsRCCompleted += new getAllRuleSetsRCCompletedEventHandler(m_RulesService_getAllRuleSetsRCCompleted);
            m_RulesService.getActiveRuleSetRCCompleted += new getActiveRuleSetRCCompletedEventHandler(m_RulesService_getActiveRuleSetRCCompleted);

            // Must follow client creation, since it reads the generated default Url before any
            // call replaces it.
            m_sServiceName = GetServiceNameFromUrl(m_RulesService.Url);
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Initialises the base service with the service name and an empty string. When no
        /// ServiceInfo results, the returned args are changed to carry the two messages below.
        /// </summary>
        public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn)
        {
            ServiceResultArgs ret = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, m_sServiceName, "");
            
            ServiceInfo = ServiceInfo;
            if (ServiceInfo == null)
            {
                ret.ChangeTo("no service found", "reconnect is started");
            }

            return ret;
        }
        #endregion

        #region Protected member
        /// <summary>
        /// Exposes the shared client to derived classes.
        /// </summary>
        protected RichClientRules_Service WebService
        {
            get
            {
                return m_RulesService;
            }
        }
        #endregion

        #region private member
        /// <summary>
        /// Endpoint cache used only by GetServiceInfo, refilled from GetServiceInfosEx once it is
        /// empty.
        /// </summary>
        private List<ServiceParameter> m_listServices = new List<ServiceParameter>();
        /// <summary>
        /// Forwards the completion with this object as sender. Without subscribers the reply is
        /// dropped.
        /// </summary>
        private void m_RulesService_getActiveRuleSetRCCompleted(object sender, getActiveRuleSetRCCompletedEventArgs e)
        {
            if (GetActiveRuleSetRCCompleted != null)
            {
                GetActiveRuleSetRCCompleted(this, e);
            }
        }

        private void m_RulesService_getAllRuleSetsRCCompleted(object sender, getAllRuleSetsRCCompletedEventArgs e)
        {
            if (GetAllRuleSetsRCCompleted != null)
            {
                GetAllRuleSetsRCCompleted(this, e);
            }
        }

        private void m_RulesService_setActiveRuleSetRCCompleted(object sender, setActiveRuleSetRCCompletedEventArgs e)
        {
            if (SetActiveRuleSetRCCompleted != null)
            {
                SetActiveRuleSetRCCompleted(this, e);
            }
        }
        
        /// <summary>
        /// Removes the current ServiceInfo from the cache, reloads the cache when empty, and picks
        /// a random entry if there are several, otherwise the first. Example: four entries with
        /// Next() returning 10 give 10 % 4 = 2, which is the third entry. Connected is false during
        /// the selection and true once an entry is taken.
        /// </summary>
        private ServiceParameter GetServiceInfo()
        {
            ServiceParameter oServiceParameter = null;
            Connected = false;

            if ((ServiceInfo != null) && m_listServices.Contains(ServiceInfo))
            {
                m_listServices.Remove(ServiceInfo);
            }

            if (m_listServices.Count < 1)
            {
                m_listServices.AddRange(GetServiceInfosEx(m_sServiceName, "").Services);
            }

            if (m_listServices.Count > 1)
            {
                // The int cast keeps only the low 32 bits of the tick count as the seed. Next() is
                // non-negative, so the index stays within the list.
                int iIndex = new Random((int)DateTime.Now.Ticks).Next() % m_listServices.Count;

                oServiceParameter = m_listServices[iIndex];
                Connected = true;

               if (Trace.Active) Trace.WriteLine("service found and select on this server: " + oServiceParameter.URI, "SYTEL");
            }
            else
            {
                oServiceParameter = m_listServices[0];
                Connected = true;

                if (Trace.Active) Trace.WriteLine("only one service found at this server: " + oServiceParameter.URI, "SYTEL");
            }

            return oServiceParameter;
        }

        /// <summary>
        /// Reads AuthenticationStatement when called, so the header carries whatever statement is
        /// current as the request is built.
        /// </summary>
        private SoapHeaderAuthentication CreateSoapHeaderAuthentication()
        {
            SoapHeaderAuthentication soapHeaderAuthentication = new SoapHeaderAuthentication();
            soapHeaderAuthentication.Key = "AUTHN_STATEMENT";
            soapHeaderAuthentication.Value = AuthenticationStatement;
            return soapHeaderAuthentication;
        }

        #region -->IRulesManagement
        /// <summary>
        /// user must be non-null, because its userId is read for the trace before the try block. On
        /// success the reply's activeRuleSetRef is wrapped in new args; on failure the
        /// default-constructed args go to CheckServiceInfo and are returned.
        /// </summary>
        public GetActiveRuleSetResultArgs GetActiveRuleSetEx(RulesUserRC user)
        {
            this.TWE("GetActiveRuleSetEx", "User = '" + user.userId + "'");
            GetActiveRuleSetResultArgs eArgs = new GetActiveRuleSetResultArgs();

            try
            {
                // If ServiceInfo is null here, reading URI throws and control goes to the catch
                // block, which clears ServiceInfo and hands the exception to CheckServiceInfo.
                m_RulesService.Url = ServiceInfo.URI;
                m_RulesService.Proxy = ServiceInfo.Proxy;

                // Without a statement no header is assigned, so a header from an earlier call
                // stays on the shared client.
                if (!string.IsNullOrEmpty(AuthenticationStatement))
                {
                    m_RulesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                }
                
                GetActiveRuleSetRCRequest oGetActiveRuleSetRCRequest = new GetActiveRuleSetRCRequest();
                oGetActiveRuleSetRCRequest.user = user;

                // An exception from the call or from reading the reply leaves eArgs as the default
                // instance.
                eArgs = new GetActiveRuleSetResultArgs(m_RulesService.getActiveRuleSetRC(oGetActiveRuleSetRCRequest).activeRuleSetRef);
            }
            catch (Exception oException)
            {
                // Clearing ServiceInfo before CheckServiceInfo means the next call starts without
                // an endpoint unless that method sets one.
                ServiceInfo = null;
                CheckServiceInfo(oException, eArgs);
            }

            this.TWL("GetActiveRuleSetEx", eArgs);
            return eArgs;
        }

        /// <summary>
        /// Sends the same request as GetActiveRuleSetEx but returns only the rule set reference, or
        /// null when the call failed. Here eArgs serves only for tracing and for CheckServiceInfo.
        /// </summary>
        public RuleSetRefRC GetActiveRuleSet(RulesUserRC user)
        {
            this.TWE("GetActiveRuleSet", "User = '" + user.userId + "'");
            GetActiveRuleSetRCReply oGetActiveRuleSetRCReply = null;
            ServiceResultArgs eArgs = new ServiceResultArgs(false);

            try
            {
                m_RulesService.Url = ServiceInfo.URI;
                m_RulesService.Proxy = ServiceInfo.Proxy;

                if (!string.IsNullOrEmpty(AuthenticationStatement))
                {
                    m_RulesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                }

                GetActiveRuleSetRCRequest oGetActiveRuleSetRCRequest = new GetActiveRuleSetRCRequest();
                oGetActiveRuleSetRCRequest.user = user;

                oGetActiveRuleSetRCReply = m_RulesService.getActiveRuleSetRC(oGetActiveRuleSetRCRequest);

                // Reached only when the call returned without throwing.
                eArgs.ChangeTo(true);
            }
            catch (Exception oException)
            {
                ServiceInfo = null;
                CheckServiceInfo(oException, eArgs);
            }

            this.TWL("GetActiveRuleSet", eArgs);
            if (oGetActiveRuleSetRCReply == null) return null;
            return oGetActiveRuleSetRCReply.activeRuleSetRef;
        }

        /// <summary>
        /// Success here means only that the request was sent; the rule set arrives later through
        /// GetActiveRuleSetRCCompleted.
        /// </summary>
        public ServiceResultArgs GetActiveRuleSetAsync(RulesUserRC user)
        {
            this.TWE("GetActiveRuleSetAsync", "User = '" + user.userId + "'");
            ServiceResultArgs eArgs = new ServiceResultArgs(false);

            try
            {
                m_RulesService.Url = ServiceInfo.URI;
                m_RulesService.Proxy = ServiceInfo.Proxy;

                if (!string.IsNullOrEmpty(AuthenticationStatement))
                {
                    m_RulesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                }

                GetActiveRuleSetRCRequest oGetActiveRuleSetRCRequest = new GetActiveRuleSetRCRequest();
                oGetActiveRuleSetRCRequest.user = user;

                m_RulesService.getActiveRuleSetRCAsync(oGetActiveRuleSetRCRequest);

                eArgs.ChangeTo(true);
            }
            catch (Exception oException)
            {
                ServiceInfo = null;
                CheckServiceInfo(oException, eArgs);
            }

            this.TWL("GetActiveRuleSetAsync", eArgs);

            return eArgs;
        }

        /// <summary>
        /// Wraps the returned array in GetAllRuleSetResultArgs. On failure, the default-constructed
        /// args are returned after CheckServiceInfo.
        /// </summary>
        public GetAllRuleSetResultArgs GetAllRuleSetsRCEx(RulesUserRC user)
        {
            this.TWE("GetAllRuleSetsEx", "User = '" + user.userId + "'");
            GetAllRuleSetResultArgs eArgs = new GetAllRuleSetResultArgs();

            try
            {
                m_RulesService.Url = ServiceInfo.URI;
                m_RulesService.Proxy = ServiceInfo.Proxy;

                if (!string.IsNullOrEmpty(AuthenticationStatement))
                {
                    m_RulesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                }

                GetAllRuleSetsRCRequest oGetAllRuleSetsRCRequest = new GetAllRuleSetsRCRequest();
                oGetAllRuleSetsRCRequest.user = user;

                eArgs = new GetAllRuleSetResultArgs(m_RulesService.getAllRuleSetsRC(oGetAllRuleSetsRCRequest));
            }
            catch (Exception oException)
            {
                ServiceInfo = null;
                CheckServiceInfo(oException, eArgs);
            }

            this.TWL("GetAllRuleSetsEx", eArgs);
            return eArgs;
        }

        /// <summary>
        /// Returns the array from the server, or null if anything in the try block threw.
        /// </summary>
        public RuleSetRefRC[] GetAllRuleSetsRC(RulesUserRC user)
        {
            this.TWE("GetAllRuleSets", "User = '" + user.userId + "'");
            RuleSetRefRC[] aRuleSetRef = null;
            ServiceResultArgs eArgs = new ServiceResultArgs(false);

            try
            {
                m_RulesService.Url = ServiceInfo.URI;
                m_RulesService.Proxy = ServiceInfo.Proxy;

                if (!string.IsNullOrEmpty(AuthenticationStatement))
                {
                    m_RulesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                }

                GetAllRuleSetsRCRequest oGetAllRuleSetsRCRequest = new GetAllRuleSetsRCRequest();
                oGetAllRuleSetsRCRequest.user = user;

                aRuleSetRef = m_RulesService.getAllRuleSetsRC(oGetAllRuleSetsRCRequest);

                eArgs.ChangeTo(true);
            }
            catch (Exception oException)
            {
                ServiceInfo = null;
                CheckServiceInfo(oException, eArgs);
            }

            this.TWL("GetAllRuleSets", eArgs);
            return aRuleSetRef;
        }

        /// <summary>
        /// Sends the request only; the list arrives through GetAllRuleSetsRCCompleted.
        /// </summary>
        public ServiceResultArgs GetAllRuleSetsAsync(RulesUserRC user)
        {
            this.TWE("GetAllRuleSetsAsync", "User = '" + user.userId + "'");
            ServiceResultArgs eArgs = new ServiceResultArgs(false);

            try
            {
                m_RulesService.Url = ServiceInfo.URI;
                m_RulesService.Proxy = ServiceInfo.Proxy;

                if (!string.IsNullOrEmpty(AuthenticationStatement))
                {
                    m_RulesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                }

                GetAllRuleSetsRCRequest oGetAllRuleSetsRCRequest = new GetAllRuleSetsRCRequest();
                oGetAllRuleSetsRCRequest.user = user;

                m_RulesService.getAllRuleSetsRCAsync(oGetAllRuleSetsRCRequest);

                eArgs.ChangeTo(true);
            }
            catch (Exception oException)
            {
                ServiceInfo = null;
                CheckServiceInfo(oException, eArgs);
            }

            this.TWL("GetAllRuleSets", eArgs);

            return eArgs;
        }

        /// <summary>
        /// Sends the new active rule set for the user. The server reply is not inspected, so
        /// success means only that the call returned without throwing.
        /// </summary>
        public ServiceResultArgs SetActiveRuleSet(RulesUserRC user, RuleSetRefRC activeRuleSetRef)
        {
            this.TWE("SetActiveRuleSet", "User = '" + user.userId + "'");
            ServiceResultArgs eArgs = new ServiceResultArgs(false);

            try
            {
                m_RulesService.Url = ServiceInfo.URI;
                m_RulesService.Proxy = ServiceInfo.Proxy;

                if (!string.IsNullOrEmpty(AuthenticationStatement))
                {
                    m_RulesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                }

                SetActiveRuleSetRCRequest oSetActiveRuleSetRCRequest = new SetActiveRuleSetRCRequest();
                oSetActiveRuleSetRCRequest.activeRuleSetRef = activeRuleSetRef;
                oSetActiveRuleSetRCRequest.user = user;

                m_RulesService.setActiveRuleSetRC(oSetActiveRuleSetRCRequest);

                eArgs.ChangeTo(true);
            }
            catch (Exception oException)
            {
                ServiceInfo = null;
                CheckServiceInfo(oException, eArgs);
            }

            this.TWL("SetActiveRuleSet", eArgs);
            return eArgs;
        }

        /// <summary>
        /// Success means the request was handed to the client; completion is reported through
        /// SetActiveRuleSetRCCompleted.
        /// </summary>
        public ServiceResultArgs SetActiveRuleSetAsync(RulesUserRC user, RuleSetRefRC activeRuleSetRef)
        {
            this.TWE("SetActiveRuleSetAsync", "User = '" + user.userId + "'");
            ServiceResultArgs eArgs = new ServiceResultArgs(false);

            try
            {
                m_RulesService.Url = ServiceInfo.URI;
                m_RulesService.Proxy = ServiceInfo.Proxy;

                if (!string.IsNullOrEmpty(AuthenticationStatement))
                {
                    m_RulesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();
                }

                SetActiveRuleSetRCRequest oSetActiveRuleSetRCRequest = new SetActiveRuleSetRCRequest();
                oSetActiveRuleSetRCRequest.activeRuleSetRef = activeRuleSetRef;
                oSetActiveRuleSetRCRequest.user = user;

                m_RulesService.setActiveRuleSetRCAsync(oSetActiveRuleSetRCRequest);

                eArgs.ChangeTo(true);
            }
            catch (Exception oException)
            {
                ServiceInfo = null;
                CheckServiceInfo(oException, eArgs);
            }

            this.TWL("SetActiveRuleSetAsync", eArgs);

            return eArgs;
        }
        #endregion -- IRulesManagement

        #region -->IPermanentRulesManagement
        /// <summary>
        /// Only traces entry; the forwarding settings are not used.
        /// </summary>
        public void SetUpdateExtendedSettings(ForwardingSettings forwardingSettings)
        {
            this.TWE("SetUpdateExtendedSettings", "Not implemented");
        }

        public void SetSimpleForwardingSettings(ForwardingSettings forwardingSettings)
        {
            this.TWE("SetSimpleForwardingSettings", "Not implemented");
        }

        /// <summary>
        /// Returns null after tracing.
        /// </summary>
        public ForwardingSettings GetForwardingSettings()
        {
            TWE("GetAllProfiles", "Not implemented");
            return null;
        }

        public string GetVoiceMailNumber()
        {
            this.TWE("GetVoiceMailNumber", "Not implemented");
            return null;
        }
        #endregion -- IPermanentRulesManagement

        #region -->ICCCRulesManagement
        /// <summary>
        /// Always returns null after tracing, so callers get no profile list.
        /// </summary>
        public List<RuleProfileArgs> GetAllProfiles()
        {
            this.TWE("GetAllProfiles", "Not implemented");
            return null;
        }

        /// <summary>
        /// Only traces; the id is not used.
        /// </summary>
        public void SetProfile(string id)
        {
            this.TWE("SetProfile", "Not implemented");
        }
        #endregion -- ICCCRulesManagement

        #region -->StandardRoutines

        /// <summary>
        /// Entry trace that appends the parameters after " (E) - " when they are not empty.
        /// </summary>
        private void TWE(string sName, string sParameters)
        {
            if (Trace.Active)
            {
                if (string.IsNullOrEmpty(sParameters))
                    TW(sName + " (E)");
                else
                    TW(sName + " (E) - " + sParameters);
            }
        }

        /// <summary>
        /// Leave trace that appends the return value's ToString, or only " (L)" when the value is
        /// null.
        /// </summary>
        private void TWL(string sName, object oReturn)
        {
            if (Trace.Active)
            {
                if (oReturn == null)
                    TW(sName + " (L)");
                else
                    TW(sName + " (L) - Return = " + oReturn.ToString());
            }
        }

        /// <summary>
        /// Writes under the SYRUL category, apart from the SYTEL lines that GetServiceInfo writes
        /// directly.
        /// </summary>
        private void TW(string sText)
        {
            if (Trace.Active)
                Trace.WriteLine(sText, "SYRUL");
        }
        #endregion -- StandardRoutines
        #endregion
    }
}
