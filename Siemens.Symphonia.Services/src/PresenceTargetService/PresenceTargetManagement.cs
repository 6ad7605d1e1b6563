/*
 * Wraps a generated SOAP client for the presence-target table, offering synchronous and
 * asynchronous get and set calls for a user id. Start initialises the base Service and records the
 * endpoint it chose. Before each call, PrepareServiceParameter makes sure an endpoint exists,
 * asking GetServiceToUse when ServiceInfo is null, and copies its URI, proxy and optional
 * authentication header onto the client. On an exception the call is traced, m_ServiceInfo is
 * re-derived and ServiceInfo is cleared, so the next call selects an endpoint again. The client's
 * completion events are re-raised with this object as sender.
 */
using System;

using Siemens.Symphonia.Services.PresenceTargetWebService;

using Siemens.Diagnostics;
using Siemens.Runtime;

using System.Collections.Generic;

namespace Siemens.Symphonia.Services.PresenceTargetService
{
    public class PresenceTargetManagement : Service
    {
        #region Private Member
        /// <summary>
        /// A single client instance is reused by every call, and SetParameter rewrites its Url,
        /// Proxy and header before each request.
        /// </summary>
        private PresenceTarget_Service m_PresenceTargetService;
        private string m_sServiceName;
        /// <summary>
        /// Local copy of the endpoint, set by Start and by the catch blocks. GetServiceInfo removes
        /// this entry from the cached list.
        /// </summary>
        private ServiceParameter m_ServiceInfo;
        #endregion

        #region Public Event
        public event getPresenceTargetTableCompletedEventHandler GetPresenceTargetTableCompleted;
        public event setPresenceTargetTableCompletedEventHandler SetPresenceTargetTableCompleted;
        #endregion

        #region Constructor
        public PresenceTargetManagement()
        {
            m_PresenceTargetService = new PresenceTarget_Service();
            // The timeout is read from the SoapRequestTimeout registry value under HKLM, with
            // 15000 passed as the default.
            m_PresenceTargetService.Timeout = Registry.ReadInt32(Registry.RegistryRoots.HKLM, "SOFTWARE\\Elmerio\\PridaLor", "SoapRequestTimeout", 15000, false);
            m_PresenceTargetService.UserAgent = Service.UserAgent;

            m_PresenceTargetService.getPresenceTargetTableCompleted += new getPresenceTargetTableCompletedEventHandler(m_PresenceTargetService_getPresenceTargetTableCompleted);
            m_PresenceTargetService.setPresenceTargetTableCompleted += new setPresenceTargetTableCompletedEventHandler(m_PresenceTargetService_setPresenceTargetTableCompleted);

            // This must come after the client is created, because the name is taken from the
            // client's default Url before SetParameter overwrites it.
            m_sServiceName = GetServiceNameFromUrl(m_PresenceTargetService.Url);
        }
        #endregion

        #region Public Method
        public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn)
        {
            // Init1 receives the service name and an empty string, and its result object is what
            // this method returns.
            ServiceResultArgs ret = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, m_sServiceName, "");
            
            m_ServiceInfo = ServiceInfo;
            if (m_ServiceInfo == null)
            {
                // When no endpoint is known, the Init1 result is changed to carry these two
                // messages instead of being replaced.
                ret.ChangeTo("no service found", "reconnect is started");
            }

            return ret;
        }
        #endregion

        #region private member
        /// <summary>
        /// Candidate endpoints used only by GetServiceInfo, refilled from GetServiceInfosEx
        /// whenever the list becomes empty.
        /// </summary>
        private List<ServiceParameter> m_listServices = new List<ServiceParameter>();
        /// <summary>
        /// Forwards the client's completion with this object as sender. If nothing is subscribed,
        /// the reply is dropped.
        /// </summary>
        private void m_PresenceTargetService_setPresenceTargetTableCompleted(object sender, setPresenceTargetTableCompletedEventArgs e)
        {
            if (SetPresenceTargetTableCompleted != null)
            {
                SetPresenceTargetTableCompleted(this, e);
            }
        }

        private void m_PresenceTargetService_getPresenceTargetTableCompleted(object sender, getPresenceTargetTableCompletedEventArgs e)
        {
            if (GetPresenceTargetTableCompleted != null)
            {
                GetPresenceTargetTableCompleted(this, e);
            }
        }

        /// <summary>
        /// Picks an endpoint: it drops the current one from the cache, refills the cache when
        /// empty, then chooses randomly among several entries or takes the only one. Connected is
        /// cleared first and set to true once an entry is taken. Example: three cached entries with
        /// Next() returning 7 give 7 % 3 = 1, which is the second entry.
        /// </summary>
        private ServiceParameter GetServiceInfo()
        {
            ServiceParameter oServiceParameter = null;
            Connected = false;

            // Removing the endpoint in use keeps the random pick from returning it again while
            // other entries remain.
            if ((m_ServiceInfo != null) && m_listServices.Contains(m_ServiceInfo))
            {
                m_listServices.Remove(m_ServiceInfo);
            }

            if (m_listServices.Count < 1)
            {
                m_listServices.AddRange(GetServiceInfosEx(m_sServiceName, "").Services);
            }

            if (m_listServices.Count > 1)
            {
                // The seed is DateTime.Now.Ticks cast to int, so only the low 32 bits count.
                // Next() is non-negative, so the modulo always yields a valid index.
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
        /// Builds the header pair with the key AUTHN_STATEMENT and the given statement as its
        /// value. SetParameter attaches it to the client.
        /// </summary>
        private SoapHeaderAuthentication CreateSoapHeaderAuthentication(string authenticationStatenment)
        {
            SoapHeaderAuthentication soapHeaderAuthentication = new SoapHeaderAuthentication();
            soapHeaderAuthentication.Key = "AUTHN_STATEMENT";
            soapHeaderAuthentication.Value = authenticationStatenment;
            return soapHeaderAuthentication;
        }

        /// <summary>
        /// Returns true once the client is configured for an endpoint. With no ServiceInfo it first
        /// calls GetServiceToUse(null); if that fails, it traces and returns false, so the caller
        /// skips the request.
        /// </summary>
        private bool PrepareServiceParameter()
        {
            bool bReturn = false;

            if (ServiceInfo == null)
            {
                ServiceResultArgs eFirst = GetServiceToUse(null);
                if (eFirst.Successful)
                {
                    SetParameter();
                    bReturn = true;
                }
                else
                {
                    TW("no PresenceTarget Management service available, reconnect for this service is started");
                    bReturn = false;
                }
            }
            else
            {
                SetParameter();
                bReturn = true;
            }

            return bReturn;
        }

        /// <summary>
        /// Requires a non-null ServiceInfo, which PrepareServiceParameter guarantees before calling
        /// this.
        /// </summary>
        private void SetParameter()
        {
            m_PresenceTargetService.Url = ServiceInfo.URI;
            m_PresenceTargetService.Proxy = ServiceInfo.Proxy;
            SetConnectionPool(ServiceInfo.URI);  

            string authenticationStatenment = AuthenticationStatement;
            // With an empty statement no header is assigned, so a header set by an earlier call
            // stays on the client.
            if (!string.IsNullOrEmpty(authenticationStatenment))
            {
                m_PresenceTargetService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication(authenticationStatenment);
            }
        }

        #region --> IPresenceTargetManagement

        /// <summary>
        /// Returns the server's table, or null when no endpoint could be prepared or the call
        /// threw.
        /// </summary>
        public PresenceTargetTableEntry[] GetPresenceTargetTable(string userId)
        {
            if (Trace.Active) Trace.WriteLine("GetPresenceTargetTable-->", "SYPRT");
            PresenceTargetTableEntry[] oGetPresenceTargetTableReply = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    GetPresenceTargetTableRequest oGetPresenceTargetTableRequest = new GetPresenceTargetTableRequest();
                    oGetPresenceTargetTableRequest.userid = userId;

                    oGetPresenceTargetTableReply = m_PresenceTargetService.getPresenceTargetTable(oGetPresenceTargetTableRequest);
                }
            }
            catch (Exception eException)
            {
                Failure.DoStackTrace(eException);

                // Stores the endpoint that the exception-taking GetServiceInfo overload returns,
                // then clears ServiceInfo so the next PrepareServiceParameter goes through
                // GetServiceToUse.
                m_ServiceInfo = GetServiceInfo(eException);
                ServiceInfo = null;
            }

            if (Trace.Active) Trace.WriteLine("GetPresenceTargetTable--<", "SYPRT");
            return oGetPresenceTargetTableReply;
        }

        /// <summary>
        /// Only sends the request; the table arrives later through GetPresenceTargetTableCompleted.
        /// A failure while sending is handled as in the synchronous call and is not reported to the
        /// caller.
        /// </summary>
        public void GetPresenceTargetTableAsync(string userId)
        {
            if (Trace.Active) Trace.WriteLine("GetPresenceTargetTableAsync-->", "SYPRT");

            try
            {
                if (PrepareServiceParameter())
                {
                    GetPresenceTargetTableRequest oGetPresenceTargetTableRequest = new GetPresenceTargetTableRequest();
                    oGetPresenceTargetTableRequest.userid = userId;

                    m_PresenceTargetService.getPresenceTargetTableAsync(oGetPresenceTargetTableRequest);
                }
            }
            catch (Exception eException)
            {
                Failure.DoStackTrace(eException);

                m_ServiceInfo = GetServiceInfo(eException);
                ServiceInfo = null;
            }

            if (Trace.Active) Trace.WriteLine("GetPresenceTargetTableAsync--<", "SYPRT");
        }

        /// <summary>
        /// Returns the server's result flag, or false when no request was made or the call threw.
        /// </summary>
        public bool SetPresenceTargetTable(string userId, PresenceTargetTableEntry[] newPresenceTargetTable)
        {
            if (Trace.Active) Trace.WriteLine("SetPresenceTargetTable-->", "SYPRT");
            SetPresenceTargetTableReply oSetPresenceTargetTableReply = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    SetPresenceTableRequest oSetPresenceTableRequest = new SetPresenceTableRequest();
                    oSetPresenceTableRequest.userid = userId;
                    oSetPresenceTableRequest.newPresenceTargetTable = newPresenceTargetTable;

                    oSetPresenceTargetTableReply = m_PresenceTargetService.setPresenceTargetTable(oSetPresenceTableRequest);
                }
            }
            catch (Exception eException)
            {
                Failure.DoStackTrace(eException);

                m_ServiceInfo = GetServiceInfo(eException);
                ServiceInfo = null;
            }

            if (Trace.Active) Trace.WriteLine("SetPresenceTargetTable--<", "SYPRT");
            if (oSetPresenceTargetTableReply == null) return false;
            return oSetPresenceTargetTableReply.result;
        }

        /// <summary>
        /// Asynchronous counterpart of SetPresenceTargetTable; completion is reported through
        /// SetPresenceTargetTableCompleted.
        /// </summary>
        public void SetPresenceTargetTableAsync(string userId, PresenceTargetTableEntry[] newPresenceTargetTable)
        {
            if (Trace.Active) Trace.WriteLine("SetPresenceTargetTableAsync-->", "SYPRT");

            try
            {
                if (PrepareServiceParameter())
                {
                    SetPresenceTableRequest oSetPresenceTableRequest = new SetPresenceTableRequest();
                    oSetPresenceTableRequest.userid = userId;
                    oSetPresenceTableRequest.newPresenceTargetTable = newPresenceTargetTable;

                    m_PresenceTargetService.setPresenceTargetTableAsync(oSetPresenceTableRequest);
                }
            }
            catch (Exception eException)
            {
                Failure.DoStackTrace(eException);
                m_ServiceInfo = GetServiceInfo(eException);
                ServiceInfo = null;
            }

            if (Trace.Active) Trace.WriteLine("SetPresenceTargetTableAsync--<", "SYPRT");
        }

        #endregion
       
        #region -->StandardRoutines

        protected PresenceTarget_Service WebService
        {
            get
            {
                return m_PresenceTargetService;
            }
        }

        /// <summary>
        /// Traces entry to a member, appending the parameters after " (E) - " when they are not
        /// empty.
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
        /// Traces leaving a member, appending the return value's ToString, or only " (L)" when it
        /// is null.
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
        /// Traces from this class use the SYPRT category, while GetServiceInfo writes to SYTEL
        /// directly.
        /// </summary>
        private void TW(string sText)
        {
            if (Trace.Active)
            {
                Trace.WriteLine(sText, "SYPRT");
            }
        }

        #endregion -- StandardRoutines

        # endregion
    }
}
