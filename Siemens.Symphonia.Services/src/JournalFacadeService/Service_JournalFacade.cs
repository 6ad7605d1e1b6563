using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Services;
using System.Security.Principal;

using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.Symphonia.Services.JournalFacadeWebService;

namespace Siemens.Symphonia.Services.JournalFacadeService
{
    /// <summary>
    /// Class for handling the integartion of JournalFacadeService
    /// </summary>
    public class JournalFacadeManagement : Service
    {
        #region Private Members
        /// <summary>
        /// JournalFacade service object
        /// </summary>
        private Journalfacade_Service m_JournalFacadeService;

        /// <summary>
        /// JournalFacade service name
        /// </summary>
        private String m_ServiceName;

        /// <summary>
        /// service info about the current service registries
        /// </summary>
        private ServiceParameter m_ServiceInfo;
        /// <summary>
        /// Candidate service instances for rotation. GetServiceInfo drops the last used entry
        /// before choosing, and refills the list from discovery only when it becomes empty, so each
        /// failover moves to an instance not yet tried until all have been used.
        /// </summary>
        private List<ServiceParameter> m_listServices = new List<ServiceParameter>();
        #endregion Private Members

        #region Events
        /// <summary>
        /// Delegation get journal record list compleded result, 0 ok, other fail
        /// </summary>
        public event getJournalRecordListCompletedEventHandler GetJournalRecordListCompleted;
        /// <summary>
        /// Delegation for delete journal record list compleded result, 0 ok, other fail
        /// </summary>
        public event deleteJournalRecordsCompletedEventHandler DeleteJournalRecordsCompleted;
        /// <summary>
        /// Delegation for delete journal record list compleded result, 0 ok, other fail
        /// </summary>
        public event deleteJournalRecordsByFilterCompletedEventHandler DeleteJournalRecordsByFilterCompleted;
        /// <summary>
        /// Delegation for disableEventing compleded result, 0 ok, other fail
        /// </summary>
        public event disableEventingCompletedEventHandler DisableEventingCompleted;
        /// <summary>
        /// Delegation for enableEventing compleded result, 0 ok, other fail
        /// </summary>
        public event enableEventingCompletedEventHandler EnableEventingCompleted;
        /// <summary>
        /// Delegation for createJournalEntries compleded result, 0 ok, other fail
        /// </summary>
        public event createJournalEntriesCompletedEventHandler CreateJournalEntriesCompleted;
        /// <summary>
        /// Delegation for getConferenceParticipants compleded result, 0 ok, other fail
        /// </summary>
        public event getConferenceParticipantsCompletedEventHandler GetConferenceParticipantsCompleted;
        #endregion Events

        #region Construction
        /// <summary>
        /// Constructor for JournalFacade - initializes the service object and adds delegations for event handling
        /// (begin: connector initialisation)
        /// </summary>
        public JournalFacadeManagement()
        {
            // The proxy must exist before any other setup, because the Url read for the service
            // name and all handler wiring below go through this instance.
            m_JournalFacadeService = new Journalfacade_Service();

            // The SOAP timeout comes from the registry in milliseconds, default 15000 (15 s), and
            // applies to every synchronous and asynchronous call made through this proxy.
            m_JournalFacadeService.Timeout = Siemens.Runtime.Registry.ReadInt32(Registry.RegistryRoots.CurrentUser_LocalMachine, @"SOFTWARE\Elmerio\PridaLor", "SoapRequestTimeout", 15000, false);

            // UserAgent is inherited from Service, so every request from this manager carries the
            // same agent string as the other services.
            m_JournalFacadeService.UserAgent = UserAgent;

            // The proxy's completion events are wired once here and forwarded to this class's
            // public events, with this manager as sender. Subscribers therefore need to attach
            // only to this class, never to the proxy.
            this.m_JournalFacadeService.getJournalRecordListCompleted += new getJournalRecordListCompletedEventHandler(this.m_JournalFacadeService_getJournalRecordListCompleted);
            this.m_JournalFacadeService.deleteJournalRecordsCompleted += new deleteJournalRecordsCompletedEventHandler(this.m_JournalFacadeService_deleteJournalRecordsCompleted);
            this.m_JournalFacadeService.deleteJournalRecordsByFilterCompleted += new deleteJournalRecordsByFilterCompletedEventHandler(this.m_JournalFacadeService_deleteJournalRecordsByFilterCompleted);
            this.m_JournalFacadeService.enableEventingCompleted += new enableEventingCompletedEventHandler(this.m_JournalFacadeService_enableEventingCompleted);
            this.m_JournalFacadeService.disableEventingCompleted += new disableEventingCompletedEventHandler(this.m_JournalFacadeService_disableEventingCompleted);
            this.m_JournalFacadeService.createJournalEntriesCompleted += new createJournalEntriesCompletedEventHandler(this.m_JournalFacadeService_createJournalEntriesCompleted);
            this.m_JournalFacadeService.getConferenceParticipantsCompleted += new getConferenceParticipantsCompletedEventHandler(this.m_JournalFacadeService_getConferenceParticipantsCompleted);

            // The service name is taken from the default Url compiled into the proxy. It is later
            // used to look up service instances, so it has to be read before SetParameter
            // overwrites Url with a discovered URI.
            m_ServiceName = GetServiceNameFromUrl(m_JournalFacadeService.Url);
        }

        /// <summary>
        /// Method that should be called at the start for getting an URI
        /// </summary>
        /// <param name="sServer">Name of the server where the service is implemented</param>
        /// <param name="iPort">Port number of the server where the service is implemented</param>
        /// <param name="sUser">The user for HTTP authentication if needed</param>
        /// <param name="sPassword">The password for HTTP authentication if needed</param>
        /// <param name="bUseHttps">true, if we should use a secure connection</param>
        /// <param name="UseStandardProxy">true, if we should use the standard proxy</param>
        /// <param name="UseSingleSignOn">true, if we should use single sign on</param>
        /// <returns>Result of the ReadCommunicationSystem operation</returns>
        public ServiceResultArgs Start(String sServer, int iPort, String sUser, String sPassword, bool bUseHttps, bool UseStandardProxy, bool UseSingleSignOn)
        {

            // initialize m_JournalFacadeService - initialise server connection
            ServiceResultArgs result = Init1(sServer, iPort, sUser, sPassword, bUseHttps, UseStandardProxy, UseSingleSignOn, m_ServiceName, "");
            // The base class's current selection is cached here. GetServiceInfo then uses it to
            // remove the failed instance from the rotation list.
            m_ServiceInfo = ServiceInfo;

            // With no service found, the result is rewritten as a reconnect notice and the proxy
            // Url stays at its default. Later calls retry discovery through
            // PrepareServiceParameter.
            if (m_ServiceInfo == null)
            {
                // no service found - continue the reconnect
                result.ChangeTo("no service found", "reconnect is started");
                return result;
            }

            // Url, proxy and the authentication header are applied only once a service instance is
            // known.
            SetParameter();
            return result;
        }

        #endregion Construction

        #region Properties
        /// <summary>
        /// Get the Journal facade service
        /// </summary>
        protected Journalfacade_Service WebService
        {
            // Exposes the raw proxy to subclasses, which bypasses the tracing and failover that
            // the public methods perform.
            get { return this.m_JournalFacadeService; }
        }
        #endregion Properties

        #region Event handler
        /// <summary>
        /// Delegate for forwarding the called event
        /// </summary>
        /// <param name="sender">The instance that has send this event</param>
        /// <param name="e">The arguments of the event</param>
        private void m_JournalFacadeService_getConferenceParticipantsCompleted(object sender, getConferenceParticipantsCompletedEventArgs e)
        {
            // The handler is checked for null because raising an event with no subscribers would
            // throw.
            if (this.GetConferenceParticipantsCompleted != null)
            {
                this.GetConferenceParticipantsCompleted(this, e);
            }
        }

        /// <summary>
        /// Delegate for forwarding the called event
        /// </summary>
        /// <param name="sender">The instance that has send this event</param>
        /// <param name="e">The arguments of the event</param>
        private void m_JournalFacadeService_createJournalEntriesCompleted(object sender, createJournalEntriesCompletedEventArgs e)
        {
            if (this.CreateJournalEntriesCompleted != null)
            {
                this.CreateJournalEntriesCompleted(this, e);
            }
        }

        /// <summary>
        /// Delegate for forwarding the called event
        /// </summary>
        /// <param name="sender">The instance that has send this event</param>
        /// <param name="e">The arguments of the event</param>
        private void m_JournalFacadeService_disableEventingCompleted(object sender, disableEventingCompletedEventArgs e)
        {
            if (this.DisableEventingCompleted != null)
            {
                this.DisableEventingCompleted(this, e);
            }
        }

        /// <summary>
        /// Delegate for forwarding the called event
        /// </summary>
        /// <param name="sender">The instance that has send this event</param>
        /// <param name="e">The arguments of the event</param>
        private void m_JournalFacadeService_enableEventingCompleted(object sender, enableEventingCompletedEventArgs e)
        {
            if (this.EnableEventingCompleted != null)
            {
                this.EnableEventingCompleted(this, e);
            }
        }

        /// <summary>
        /// Delegate for forwarding the called event
        /// </summary>
        /// <param name="sender">The instance that has send this event</param>
        /// <param name="e">The arguments of the event</param>
        private void m_JournalFacadeService_deleteJournalRecordsByFilterCompleted(object sender, deleteJournalRecordsByFilterCompletedEventArgs e)
        {
            if (this.DeleteJournalRecordsByFilterCompleted != null)
            {
                this.DeleteJournalRecordsByFilterCompleted(this, e);
            }
        }

        /// <summary>
        /// Delegate for forwarding the called event
        /// </summary>
        /// <param name="sender">The instance that has send this event</param>
        /// <param name="e">The arguments of the event</param>
        private void m_JournalFacadeService_deleteJournalRecordsCompleted(object sender, deleteJournalRecordsCompletedEventArgs e)
        {
            if (this.DeleteJournalRecordsCompleted != null)
            {
                this.DeleteJournalRecordsCompleted(this, e);
            }
        }

        /// <summary>
        /// Delegate for forwarding the called event
        /// </summary>
        /// <param name="sender">The instance that has send this event</param>
        /// <param name="e">The arguments of the event</param>
        private void m_JournalFacadeService_getJournalRecordListCompleted(object sender, getJournalRecordListCompletedEventArgs e)
        {
            if (this.GetJournalRecordListCompleted != null)
            {
                this.GetJournalRecordListCompleted(this, e);
            }
        }
        #endregion Event handler

        #region Private Methods

        /// <summary>
        /// this method selects the service instance we want to use
        /// </summary>
        /// <returns>the selected service</returns>
        private ServiceParameter GetServiceInfo()
        {
            // Any exit from this method leaves Connected true, because both branches below set it.
            // It is cleared first so that state is not left over from the previous instance.
            ServiceParameter serviceCandidate = null;
            Connected = false;

            // remove last used service, if exist; this case will happen in the roll-over case
            if (m_ServiceInfo != null)
            {
                // Removing the instance that was just used means a retry cannot land on the same
                // instance again while other candidates remain in the list.
                if (m_listServices.Contains(m_ServiceInfo) == true)
                {
                    m_listServices.Remove(m_ServiceInfo);
                }
            }

            // The list is refilled only once it is empty. If discovery also returns nothing,
            // indexing [0] below throws.
            if (m_listServices.Count < 1)
            {
                // get new service -> new service list also
                m_listServices.AddRange(GetServiceInfosEx(m_ServiceName, "").Services);
            }

            // With two or more candidates, one is picked at random to spread clients across the
            // instances.
            if (m_listServices.Count > 1)
            {
                // use random function to rolling between service instances
                Random serviceRnd = new Random((int)DateTime.Now.Ticks);

                // Next() is never negative, so the modulo always gives a valid index. For example,
                // with 3 services and Next() = 7, index 1 is chosen.
                int serviceSelect = serviceRnd.Next() % m_listServices.Count;
                serviceCandidate = m_listServices[serviceSelect];
                Connected = true;
                TW("service found and select on this server: " + serviceCandidate.URI);
            }
            else
            {
                // use single server
                serviceCandidate = m_listServices[0];
                Connected = true;
                TW("only one service found at this server: " + serviceCandidate.URI);
            }

            return serviceCandidate;
        }

        /// <summary>
        /// This method creates the SoapHeader for Authentification
        /// </summary>
        /// <returns>SoapHeaderAuthentication object</returns>
        private SoapHeaderAuthentication CreateSoapHeaderAuthentication()
        {
            // This overload reads the AuthenticationStatement property at call time, whereas the
            // overload below takes a value the caller has already read.
            return new SoapHeaderAuthentication()
            {
                Key = "AUTHN_STATEMENT",
                Value = AuthenticationStatement
            };
        }

        /// <summary>
        /// This method creates the SoapHeader for Authentification
        /// </summary>
        /// <param name="AuthenticationStatement">The token for Authentification</param>
        /// <returns>SoapHeaderAuthentication object</returns>
        private SoapHeaderAuthentication CreateSoapHeaderAuthentication(String AuthenticationStatement)
        {
            return new SoapHeaderAuthentication()
            {
                Key = "AUTHN_STATEMENT",
                Value = AuthenticationStatement
            };
        }
        /// <summary>
        /// Set the URI to the Service
        /// </summary>
        /// <returns>Result of the operation - true = OK; false = Service not started!</returns>
        private bool PrepareServiceParameter()
        {
            // Every call runs through this method first, so a lost selection (ServiceInfo set to
            // null in the catch blocks) is recovered here on the next request.
            TWE("PrepareServiceParameter", "");
            bool bRetVal = false;
            //Setting Service the URI
            if (ServiceInfo == null)
            {
                // service are start so we never got a service URL so we try to get one direct 1 time 
                if (GetServiceToUse(null).Successful == true)
                {
                    SetParameter();
                    bRetVal = true;
                }
                else
                {
                    TW("no JournalFaçade service available, reconnect for this service is started");
                    bRetVal = false;
                }
            }
            else
            {
                SetParameter();
                bRetVal = true;
            }
            TWL("PrepareServiceParameter", bRetVal);
            return bRetVal;
        }

        /// <summary>
        /// Set the URI to the Service
        /// </summary>
        private void SetParameter()
        {
            TWE("SetParameter", "");
            // The URI, proxy and connection pool are reapplied before every call, so the request
            // goes to whichever instance is currently selected after a failover.
            m_JournalFacadeService.Url = ServiceInfo.URI;
            m_JournalFacadeService.Proxy = ServiceInfo.Proxy;
            this.SetConnectionPool(ServiceInfo.URI);
            String sAuthenticationSatement = AuthenticationStatement;
            // The authentication header is attached only when a token exists. Otherwise any header
            // set earlier stays on the proxy unchanged.
            if (String.IsNullOrEmpty(sAuthenticationSatement) == false)
            {
                m_JournalFacadeService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication(sAuthenticationSatement);
            }
            TWL("SetParameter", null);
        }
        #endregion Private Methods

        #region Public Methods
        /// <summary>
        /// This method is called to query journal record data from OSV
        /// </summary>
        /// <param name="sDeviceId">Device ID (Phone + Board + Channel)</param>
        /// <param name="lModifiedSince">Date from where to monitor the modified data
        /// 0 - get everything 
        /// 1 - UTC time from last latest modified for this device</param>
        /// <param name="lDateStamp">DateStamp from last time for this device.
        /// 0 - get all SIP events
        /// 1 - UniqueStamp from last latest modified for this device</param>
        /// <param name="journalfilter">Filter for selecting the sorts of records to return</param>
        /// <param name="iMaxResults">Maximum number of records to return in a single response</param>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        /// <returns>Reply containing the call history data</returns>
        public GetJournalRecordListReply GetJournalRecordList(string sDeviceId, long lModifiedSince, long lDateStamp, JFJournalFilter journalfilter, int iMaxResults, string sUserId)
        {
            string sName = "GetJournalRecordList";
            // For tracing only, lDateStamp is shown as Unix seconds. For example, 86400 is traced
            // as 1970-01-02 00:00:00. This value is not sent in the request.
            TWE(sName, "DeviceId = '" + sDeviceId + "' - ModifiedSince = " + lModifiedSince.ToString() + " - DateStamp = " + lDateStamp.ToString()
                + " (UTC=" + ((lDateStamp >= (DateTime.MinValue - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds && lDateStamp <= (DateTime.MaxValue - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds)
                    ? new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(lDateStamp).ToString("G") : "-") + ")"
                + " - JournalFilter = " + journalfilter.enumValue + " - MaxResults = " + iMaxResults.ToString() + " - UserId = '" + sUserId + "'");
            GetJournalRecordListReply result = null;
            try
            {
                // When no service is available, no request is sent and the method returns null,
                // just as it does after an exception.
                if (PrepareServiceParameter() == true)
                {
                    GetJournalRecordListRequest jrlr = new GetJournalRecordListRequest();
                    jrlr.deviceID = sDeviceId;
                    jrlr.ifModifiedSince = lModifiedSince;
                    jrlr.journalFilter = journalfilter;
                    jrlr.maxResults = iMaxResults;
                    jrlr.userID = sUserId;
                    result = this.m_JournalFacadeService.getJournalRecordList(jrlr);
                }
            }
            catch (Exception exc)
            {
                // On a failure, failover runs in the base class and the selection is cleared, so
                // the next call picks a different instance. The exception itself is not passed
                // back to the caller here.
                GetServiceInfo(new ServiceResultArgs(exc));
                ServiceInfo = null;
            }

            // The exit trace covers three outcomes: no reply at all, a status code with no
            // records, or a record count.
            if (result == null)
            {
                TWL(sName, null);
            }
            else if (result.journalRecordList == null)
            {
                TWL(sName, result.statusCode);
            }
            else
            {
                TWL(sName, result.journalRecordList.Length.ToString() + " records received");
            }
            return result;
        }

        /// <summary>
        /// This asynchronous method is called to query journal record data from OSV
        /// </summary>
        /// <param name="sDeviceId">Device ID (Phone + Board + Channel)</param>
        /// <param name="lModifiedSince">Date from where to monitor the modified data</param>
        /// <param name="journalfilter">Filter for selecting the sorts of records to return</param>
        /// <param name="iMaxResults">Maximum number of records to return in a single response</param>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        public void GetJournalRecordListAsync(string sDeviceId, long lModifiedSince, JFJournalFilter journalfilter, int iMaxResults, string sUserId)
        {
            TWE("GetJournalRecordListAsync", "DeviceId = '" + sDeviceId + "' - ModifiedSince = " + lModifiedSince.ToString() + " - JournalFilter = " + journalfilter.enumValue + " - MaxResults = " + iMaxResults.ToString() + " - UserId = '" + sUserId + "'");

            try
            {
                if (PrepareServiceParameter() == true)
                {
                    GetJournalRecordListRequest jrlr = new GetJournalRecordListRequest();
                    jrlr.deviceID = sDeviceId;
                    jrlr.ifModifiedSince = lModifiedSince;
                    jrlr.journalFilter = journalfilter;
                    jrlr.maxResults = iMaxResults;
                    jrlr.userID = sUserId;
                    // The reply comes back only through GetJournalRecordListCompleted. This method
                    // reports neither success nor failure.
                    this.m_JournalFacadeService.getJournalRecordListAsync(jrlr);
                }
            }
            catch (Exception exc)
            {
                GetServiceInfo(new ServiceResultArgs(exc));
                ServiceInfo = null;
            }

            TWL("GetJournalRecordListAsync", null);
        }

        /// <summary>
        /// This method is called to delete journal records from OSV
        /// </summary>
        /// <param name="sDeviceId">Device ID (Phone + Board + Channel)</param>
        /// <param name="asRecordIds">Array of Record IDs to delete</param>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        /// <returns>Delete journal result</returns>
        public ResultArgs DeleteJournalRecordsEx(string sDeviceId, string[] asRecordIds, string sUserId)
        {
            ServiceResultArgs rslt = new ServiceResultArgs(false);
            // An empty array is rejected before any network call. A null array throws here,
            // because nothing catches it at this point.
            if (asRecordIds.Length != 0)
            {
                if (Trace.Active == true)
                {
                    StringBuilder sb = new StringBuilder("RecordIds = '");
                    foreach (String sRecordId in asRecordIds)
                    {
                        sb.Append(sRecordId);
                        sb.Append(",");
                    }
                    // Drops the trailing comma. The array is known to be non-empty at this point,
                    // so at least one comma exists.
                    sb.Remove(sb.Length - 1, 1);
                    sb.Append("'");
                    TWE("DeleteJournalRecordsEx", "DeviceId = '" + sDeviceId + "' - UserId = '" + sUserId + "' - " + sb.ToString());
                }
            }
            else
            {
                TWE("DeleteJournalRecordsEx", "DeviceId = '" + sDeviceId + "' - UserId = '" + sUserId + "' - RecordIds = ''");
                rslt.ChangeTo("No record ids were given to the service", "");
                TWL("DeleteJournalRecordsEx", rslt);
                return rslt;
            }

            DeleteJournalRecordsReply result = null;
            try
            {
                if (PrepareServiceParameter() == true)
                {
                    DeleteJournalRecordsRequest djrr = new DeleteJournalRecordsRequest();
                    djrr.deviceA = sDeviceId;
                    djrr.recordIds = asRecordIds;
                    djrr.userId = sUserId;
                    result = this.m_JournalFacadeService.deleteJournalRecords(djrr);
                    // Success means the server status code is 0, and any other code counts as a
                    // failure.
                    rslt.ChangeTo(result.jfDeleteJournalRecordsResponse.statusCode == 0);
                }
            }
            catch (Exception exc)
            {
                ServiceResultArgs
                srv_rslt = GetServiceInfo(new ServiceResultArgs(exc));
                rslt.ChangeTo(srv_rslt.Exception);
                ServiceInfo = null;
            }
            TWL("DeleteJournalRecordsEx", rslt);
            return rslt;
        }

        /// <summary>
        /// This method is called to delete journal records from OSV
        /// </summary>
        /// <param name="sDeviceId">Device ID (Phone + Board + Channel)</param>
        /// <param name="asRecordIds">Array of Record IDs to delete</param>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        public ResultArgs DeleteJournalRecordsAsyncEx(string sDeviceId, String[] asRecordIds, string sUserId)
        {
            ServiceResultArgs rslt = new ServiceResultArgs(false);
            if (asRecordIds.Length != 0)
            {
                if (Trace.Active == true)
                {
                    if (asRecordIds.Length != 0)
                    {
                        StringBuilder sb = new StringBuilder("RecordIds = '");
                        foreach (String sRecordId in asRecordIds)
                        {
                            sb.Append(sRecordId);
                            sb.Append(",");
                        }
                        sb.Remove(sb.Length - 1, 1);
                        sb.Append("'");
                        TWE("DeleteJournalRecordsAsyncEx", "DeviceId = '" + sDeviceId + "' - UserId = '" + sUserId + "' - " + sb.ToString());
                    }
                    else
                    {
                        TWE("DeleteJournalRecordsAsyncEx", "DeviceId = '" + sDeviceId + "' - UserId = '" + sUserId + "' - RecordIds = ''");
                    }
                }
            }
            else
            {
                TWE("DeleteJournalRecordsEx", "DeviceId = '" + sDeviceId + "' - UserId = '" + sUserId + "' - RecordIds = ''");
                rslt.ChangeTo("No record ids were given to the service", "");
                TWL("DeleteJournalRecordsEx", rslt);
                return rslt;
            }
            try
            {
                if (PrepareServiceParameter() == true)
                {
                    DeleteJournalRecordsRequest djrr = new DeleteJournalRecordsRequest();
                    djrr.deviceA = sDeviceId;
                    djrr.recordIds = asRecordIds;
                    djrr.userId = sUserId;
                    this.m_JournalFacadeService.deleteJournalRecordsAsync(djrr);
                    // True here means only that the request was sent. The server's result arrives
                    // later through DeleteJournalRecordsCompleted.
                    rslt.ChangeTo(true);
                }
            }
            catch (Exception exc)
            {
                ServiceResultArgs 
                srv_rslt = GetServiceInfo(new ServiceResultArgs(exc));
                rslt.ChangeTo(srv_rslt.Exception);
                ServiceInfo = null;
            }
            TWL("DeleteJournalRecordsAsyncEx", rslt);
            return rslt;
        }

        /// <summary>
        /// This method is called to delete journal records from OSV
        /// </summary>
        /// <param name="sDeviceId">Device ID (Phone + Board + Channel)</param>
        /// <param name="journalfilter">Flag for selecting the sorts of records to return</param>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        /// <returns>JFDeleteJournalRecordsResponse</returns>
        public JFDeleteJournalRecordsResponse DeleteJournalRecordsByFilter(string sDeviceId, JFJournalFilter journalfilter, string sUserId)
        {
            TWE("DeleteJournalRecordsByFilter", "DeviceId = '" + sDeviceId + "' - JournalFilter = '" + journalfilter.enumValue + " - UserId = '" + sUserId + "'");
            DeleteJournalRecordsByFilterReply result = null;
            try
            {
                if (PrepareServiceParameter() == true)
                {
                    DeleteJournalRecordsByFilterRequest djrr = new DeleteJournalRecordsByFilterRequest();
                    djrr.deviceA = sDeviceId;
                    djrr.journalFilter = journalfilter;
                    djrr.userId = sUserId;
                    result = this.m_JournalFacadeService.deleteJournalRecordsByFilter(djrr);
                }
            }
            catch (Exception exc)
            {
                GetServiceInfo(new ServiceResultArgs(exc));
                ServiceInfo = null;
            }

            // A null return means either that no service was available or that the call failed.
            // The caller cannot tell these apart.
            if (result == null)
            {
                TWL("DeleteJournalRecordsByFilter", null);
                return null;
            }

            TWL("DeleteJournalRecordsByFilter", result.jfDeleteJournalRecordsByFilterResponse.statusCode);
            return result.jfDeleteJournalRecordsByFilterResponse;
        }

        /// <summary>
        /// This method is called to delete journal records from OSV
        /// </summary>
        /// <param name="sDeviceId">Device ID (Phone + Board + Channel)</param>
        /// <param name="journalfilter">Filter for selecting the sorts of records to return</param>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        public void DeleteJournalRecordsByFilterAsync(string sDeviceId, JFJournalFilter journalfilter, string sUserId)
        {
            TWE("DeleteJournalRecordsByFilterAsync", "DeviceId = '" + sDeviceId + "' - JournalFilter = '" + journalfilter.enumValue + " - UserId = '" + sUserId + "'");

            try
            {
                if (PrepareServiceParameter() == true)
                {
                    DeleteJournalRecordsByFilterRequest djrfr = new DeleteJournalRecordsByFilterRequest();
                    djrfr.deviceA = sDeviceId;
                    djrfr.journalFilter = journalfilter;
                    djrfr.userId = sUserId;
                    this.m_JournalFacadeService.deleteJournalRecordsByFilterAsync(djrfr);
                }
            }
            catch (Exception exc)
            {
                GetServiceInfo(new ServiceResultArgs(exc));
                ServiceInfo = null;
            }

            TWL("DeleteJournalRecordsByFilterAsync", null);
        }

        /// <summary>
        /// This method is called to disable journal publishing
        /// </summary>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        /// <returns>JFJournalResponse</returns>
        private JFJournalResponse DisableEventing(string sUserId)
        {
            TWE("DisableEventing", "UserId = '" + sUserId + "'");
            DisableEventingReply result = null;
            try
            {
                if (PrepareServiceParameter() == true)
                {
                    DisableEventingRequest der = new DisableEventingRequest();
                    der.userID = sUserId;
                    result = this.m_JournalFacadeService.disableEventing(der);
                }
            }
            catch (Exception exc)
            {
                GetServiceInfo(new ServiceResultArgs(exc));
                ServiceInfo = null;
            }

            if (result == null)
            {
                TWL("DisableEventing", null);
                return null;
            }

            TWL("DisableEventing", result.jfJournalResponse.status.ToString() + ", Code: " + result.jfJournalResponse.code.ToString());
            return result.jfJournalResponse;
        }

        /// <summary>
        /// This method is called to disable journal publishing
        /// </summary>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        public void DisableEventingAsync(string sUserId)
        {
            TWE("DisableEventingAsync", "UserId = '" + sUserId + "'");

            try
            {
                if (PrepareServiceParameter() == true)
                {
                    DisableEventingRequest der = new DisableEventingRequest();
                    der.userID = sUserId;
                    this.m_JournalFacadeService.disableEventingAsync(der);
                }
            }
            catch (Exception exc)
            {
                GetServiceInfo(new ServiceResultArgs(exc));
                ServiceInfo = null;
            }

            TWL("DisableEventingAsync", null);
        }

        /// <summary>
        /// This method is called to enable journal publishing
        /// </summary>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        /// <returns>JFJournalResponse</returns>
        private JFJournalResponse EnableEventing(string sUserId)
        {
            TWE("EnableEventing", "UserId = '" + sUserId + "'");
            EnableEventingReply result = null;
            try
            {
                if (PrepareServiceParameter() == true)
                {
                    EnableEventingRequest eer = new EnableEventingRequest();
                    eer.userID = sUserId;
                    result = this.m_JournalFacadeService.enableEventing(eer);
                }
            }
            catch (Exception exc)
            {
                GetServiceInfo(new ServiceResultArgs(exc));
                ServiceInfo = null;
            }

            if (result == null)
            {
                TWL("EnableEventing", null);
                return null;
            }

            TWL("EnableEventing", result.jfJournalResponse.status);
            return result.jfJournalResponse;
        }

        /// <summary>
        /// Method that calls the underlying web service. The programmer must check the result argument.
        /// </summary>
        /// <param name="sUserId">The user id</param>
        /// <returns>The result of the underlying method call. Use result.Successful to find out if it was successful.</returns>
        public ServiceResultArgs EnableEventingEx(String sUserId)
        {
            TWE("EnableEventingEx", "UserId = '" + sUserId + "'");

            ServiceResultArgs rslt = new ServiceResultArgs(false);

            EnableEventingReply result = null;

            try
            {
                if (PrepareServiceParameter() == true)
                {
                    EnableEventingRequest eer = new EnableEventingRequest();
                    eer.userID = sUserId;
                    result = this.m_JournalFacadeService.enableEventing(eer);
                    // For this response, success is judged by code == 0, not by status.
                    rslt.ChangeTo(result.jfJournalResponse.code == 0);
                }
            }
            catch (Exception exc)
            {
                ServiceResultArgs
                srv_rslt = GetServiceInfo(new ServiceResultArgs(exc));
                rslt.ChangeTo(srv_rslt.Exception);
                ServiceInfo = null;
            }

            TWL("EnableEventingEx", rslt);
            return rslt;
        }

        /// <summary>
        /// This method is called to enable journal publishing
        /// </summary>
        /// <param name="deviceA">Device ID (not sent to the service)</param>
        /// <param name="journalFilter">Journal filter (not sent to the service)</param>
        /// <param name="userID">User id to authenticate OSV user</param>
        public void EnableEventingAsync(string deviceA, JFJournalFilter journalFilter, string userID)
        {
            // Only a fixed tag is traced. deviceA and journalFilter are accepted but not sent.
            TWE("EnableEventingAsync", "SYJOU");

            try
            {
                if (PrepareServiceParameter() == true)
                {
                    EnableEventingRequest eer = new EnableEventingRequest();
                    eer.userID = userID;
                    this.m_JournalFacadeService.enableEventingAsync(eer);
                }
            }
            catch (Exception exc)
            {
                GetServiceInfo(new ServiceResultArgs(exc));
                ServiceInfo = null;
            }

            TWL("EnableEventingAsync", null);
        }

        /// <summary>
        /// This method is called to enable journal publishing
        /// </summary>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        /// <returns>bool</returns>
        public bool EnableEventingRequest(string sUserId)
        {
            TWE("EnableEventingRequest", "UserId = '" + sUserId + "'");
            bool bRslt = false;
            try
            {
                if (PrepareServiceParameter() == true)
                {
                    EnableEventingRequest eer = new EnableEventingRequest();
                    eer.userID = sUserId;
                    // The reply is ignored, so true means only that the call returned without an
                    // exception, not that the server accepted it.
                    this.m_JournalFacadeService.enableEventing(eer);
                    bRslt = true;
                }
            }
            catch (Exception exc)
            {
                GetServiceInfo(new ServiceResultArgs(exc));
                ServiceInfo = null;
            }

            TWL("EnableEventingRequest", bRslt);
            return bRslt;
        }

        /// <summary>
        /// This method is called to disable journal publishing
        /// </summary>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        /// <returns>bool</returns>
        public bool DisableEventingRequest(string sUserId)
        {
            TWE("DisableEventingRequest", "UserId = '" + sUserId + "'");
            bool bRslt = false;
            try
            {
                if (PrepareServiceParameter() == true)
                {
                    DisableEventingRequest der = new DisableEventingRequest();
                    der.userID = sUserId;
                    // Here too the reply is discarded, so true reports only that no exception
                    // occurred.
                    this.m_JournalFacadeService.disableEventing(der);
                    bRslt = true;
                }
            }
            catch (Exception exc)
            {
                GetServiceInfo(new ServiceResultArgs(exc));
                ServiceInfo = null;
            }

            TWL("DisableEventingRequest", bRslt);
            return bRslt;
        }

        /// <summary>
        /// This method is called to getting the conference participants from OSV
        /// </summary>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        /// <param name="sConferenceID">String with the OSV conference ID</param>
        /// <returns>Method that calls the underlying web service. The programmer must check the result argument.</returns>
        public GetConferenceParticipantsResultArgs GetConferenceParticipants(String sUserId, String sConferenceID)
        {
            TWE("GetConferenceParticipants", "UserId = '" + sUserId + "' - ConferenceID = '" + sConferenceID + "'");

            GetConferenceParticipantsReply result = null;
            GetConferenceParticipantsResultArgs rslt = new GetConferenceParticipantsResultArgs();

            try
            {
                if (PrepareServiceParameter() == true)
                {
                    GetConferenceParticipants GConferenceParticipants = new GetConferenceParticipants();
                    GConferenceParticipants.userID = sUserId;
                    GConferenceParticipants.conferenceID = sConferenceID;
                    result = this.m_JournalFacadeService.getConferenceParticipants(GConferenceParticipants);
                    // ChangeTo stores the reply on the result. GetConferenceParticipantsResultArgs
                    // decides from the reply how success is judged.
                    rslt.ChangeTo(result);
                }
            }
            catch (Exception exc)
            {
                ServiceResultArgs
                srv_rslt = GetServiceInfo(new ServiceResultArgs(exc));
                rslt.ChangeTo(srv_rslt.Exception);
                ServiceInfo = null;
            }

            TWL("GetConferenceParticipants", rslt.ToString());
            return rslt;
        }

        /// <summary>
        /// This method is called to getting the conference participants from OSV
        /// </summary>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        /// <param name="sConferenceID">String with the OSV conference ID</param>
        /// <returns>Method that calls the underlying web service. The programmer must check the result argument.</returns>
        public ServiceResultArgs GetConferenceParticipantsAsync(String sUserId, String sConferenceID)
        {
            TWE("GetConferenceParticipantsAsync", "UserId = '" + sUserId + "' - ConferenceID = '" + sConferenceID + "'");

            ServiceResultArgs rslt = new ServiceResultArgs(false);

            try
            {
                if (PrepareServiceParameter() == true)
                {
                    GetConferenceParticipants GConferenceParticipants = new GetConferenceParticipants();
                    GConferenceParticipants.userID = sUserId;
                    GConferenceParticipants.conferenceID = sConferenceID;
                    this.m_JournalFacadeService.getConferenceParticipantsAsync(GConferenceParticipants);
                    rslt.ChangeTo(true);
                }
            }
            catch (Exception exc)
            {
                ServiceResultArgs
                srv_rslt = GetServiceInfo(new ServiceResultArgs(exc));
                rslt.ChangeTo(srv_rslt.Exception);
                ServiceInfo = null;
            }

            TWL("GetConferenceParticipantsAsync", rslt.ToString());
            return rslt;
        }

        /// <summary>
        /// This method is called to create journal call history entries from an OSV switch
        /// </summary>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        /// <param name="sDeviceId">Device ID (Phone + Board + Channel)</param>
        /// <param name="bCreateEntries"></param>
        /// <returns>Method that calls the underlying web service. The programmer must check the result argument.</returns>
        public JournalResponseResultArgs CreateJournalEntries(String sUserId, String sDeviceId, Boolean bCreateEntries)
        {
            TWE("CreateJournalEntries", "UserId = '" + sUserId + "' - DeviceId = '" + sDeviceId + "' - CreateEntries = " + bCreateEntries.ToString());

            CreateJournalEntriesReply result = null;
            JournalResponseResultArgs rslt = new JournalResponseResultArgs();

            try
            {
                if (PrepareServiceParameter() == true)
                {
                    CreatJournalEntriesRequest CJERequest = new CreatJournalEntriesRequest();
                    CJERequest.userID = sUserId;
                    CJERequest.createEntries = bCreateEntries;
                    CJERequest.deviceID = sDeviceId;
                    result = this.m_JournalFacadeService.createJournalEntries(CJERequest);
                    // The result is marked successful whenever a reply arrives, regardless of the
                    // response code. Callers must inspect JournalResponce themselves.
                    rslt.ChangeTo(result.jfJournalResponse);
                }
            }
            catch (Exception exc)
            {
                ServiceResultArgs
                srv_rslt = GetServiceInfo(new ServiceResultArgs(exc));
                rslt.ChangeTo(srv_rslt.Exception);
                ServiceInfo = null;
            }

            TWL("CreateJournalEntries", rslt.ToString());
            return rslt;
        }

        /// <summary>
        /// This method is called to create journal call history entries from an OSV switch
        /// </summary>
        /// <param name="sUserId">User id to authenticate OSV user</param>
        /// <param name="sDeviceId">Device ID (Phone + Board + Channel)</param>
        /// <param name="bCreateEntries"></param>
        /// <returns>Method that calls the underlying web service. The programmer must check the result argument.</returns>
        public ServiceResultArgs CreateJournalEntriesAsync(String sUserId, String sDeviceId, Boolean bCreateEntries)
        {
            TWE("CreateJournalEntriesAsync", "UserId = '" + sUserId + "' - DeviceId = '" + sDeviceId + "' - CreateEntries = '" + bCreateEntries.ToString() + "'");

            ServiceResultArgs rslt = new ServiceResultArgs(false);

            try
            {
                if (PrepareServiceParameter() == true)
                {
                    CreatJournalEntriesRequest CJERequest = new CreatJournalEntriesRequest();
                    CJERequest.userID = sUserId;
                    CJERequest.createEntries = bCreateEntries;
                    CJERequest.deviceID = sDeviceId;
                    this.m_JournalFacadeService.createJournalEntriesAsync(CJERequest);
                    rslt.ChangeTo(true);
                }
            }
            catch (Exception exc)
            {
                ServiceResultArgs
                srv_rslt = GetServiceInfo(new ServiceResultArgs(exc));
                rslt.ChangeTo(srv_rslt.Exception);
                ServiceInfo = null;
            }

            TWL("CreateJournalEntriesAsync", rslt.ToString());
            return rslt;
        }
        #endregion Public Methods

        #region Private Methods for Trace Function
        /// <summary>
        /// Method for writing a trace output when a method is entered. This should be called at the beginning of each publicly available method
        /// </summary>
        /// <param name="sName">Name of the method that is entered</param>
        /// <param name="sParameters">Parameters of the method that is entered</param>
        private void TWE(string sName, string sParameters)
        {
            // The check returns early so that string building is skipped when tracing is off. The
            // callers build their parameter strings before calling, though, so only this final
            // concatenation is saved.
            if (Trace.Active == false)
                return;
            if (String.IsNullOrEmpty(sParameters) == true)
                TW(sName + " (E)");
            else
                TW(sName + " (E) - " + sParameters);
        }

        /// <summary>
        /// Method for writing a trace output when a method returns. This should be called at the end of each publicly available method.
        /// </summary>
        /// <param name="sName">Name of the method that is entered</param>
        /// <param name="oReturn">Return value of the method</param>
        private void TWL(string sName, Object oReturn)
        {
            if (Trace.Active == false)
                return;
            // A null return is traced without the "Return =" suffix, so void methods and failed
            // calls produce the same exit line.
            if (oReturn == null)
                TW(sName + " (L)");
            else
                TW(sName + " (L) - Return = " + oReturn.ToString());
        }

        /// <summary>
        /// Method for writing a trace output
        /// </summary>
        /// <param name="sText">Text that shall be traced</param>
        private void TW(string sText)
        {
            if (Trace.Active == false)
                return;
            // "SYJFS" is the trace category for all output from this service.
            Trace.WriteLine(sText, "SYJFS");
        }
        #endregion Private Methods for Trace Function
    }

    /// <summary>
    /// Class for handling the the result of a journal response
    /// </summary>
    public class JournalResponseResultArgs : ServiceResultArgs
    {
        #region Private Members
        // JournalResponse object
        private JFJournalResponse m_journalresponse;
        #endregion Private Members

        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        internal JournalResponseResultArgs() : base(false) { }
        #endregion Construction

        #region Properties

        /// <summary>
        /// Get the current JournalResponse object
        /// </summary>
        public JFJournalResponse JournalResponce
        {
            // The value is null until ChangeTo(JFJournalResponse) has run, that is, after a
            // failure or when no service was available.
            get { return this.m_journalresponse; }
        }
        #endregion Properties

        #region Internal State Handling
        /// <summary>
        /// set the parameters for a successful service call
        /// </summary>
        /// <param name="journalresponse">result of web service call</param>
        internal void ChangeTo(JFJournalResponse journalresponse)
        {
            m_journalresponse = journalresponse;
            // Storing a response always marks the result as successful, even when the response is
            // null or carries an error code.
            this.ChangeTo(true);
        }
        #endregion Internal State Handling
    }
}
