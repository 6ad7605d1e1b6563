/*
 * Wraps a generated SOAP client proxy for a conferencing web service and offers its operations in
 * three forms. Blocking calls return the reply data, or null or false. "Ex" calls return
 * result-argument objects that carry either the outcome or the caught exception. "Async" calls
 * only dispatch a request, and the outcome arrives later through a relayed event. Before each
 * request, PrepareServiceParameter makes sure the base Service has a selected server, and
 * SetParameter copies that server's URI, proxy and authentication statement onto the proxy. Every
 * request method catches exceptions, logs them and clears ServiceInfo, so the next call selects a
 * server again; TWE, TWL and TW write the entry and exit trace lines.
 */
namespace Siemens.Symphonia.Services.ConferencingService
{
  #region Using Directives

  using System;
  using System.Web.Services;
  using Siemens.Runtime;
  using Siemens.Symphonia.Services.ConferencingWebService;
  using System.Collections.Generic;
  #endregion
  /// <summary>
  /// Builds on Service, whose members Init1, ServiceInfo, Connected, GetServiceToUse,
  /// GetServiceInfosEx, SetConnectionPool and AuthenticationStatement are read and written here.
  /// One instance owns one proxy, so the URL, proxy and SOAP header set for one call are still in
  /// place when the next call starts.
  /// </summary>
  public class ConferencingControllerManagement : Service
  {
    #region Fields

    /// <summary>
    /// A reference to the open Conferencing_Service.
    /// </summary>
    Siemens.Symphonia.Services.ConferencingWebService.Conferencing_Service m_ConferencingService = null;

    /// <summary>
    /// The name of this Service
    /// </summary>
    string m_sServiceName = null;


    /// <summary>
    /// Copy of the base ServiceInfo taken at the end of Start. GetServiceInfo uses it to take the
    /// entry currently in use out of the candidate pool before picking another one.
    /// </summary>
    ServiceParameter m_ServiceInfo = null;

    #endregion Fields

    #region Delegates

    /// <summary>
    /// Delegate used for the Conferencing_Service createConferenceCompleted event.
    /// </summary>
    public event Siemens.Symphonia.Services.ConferencingWebService.createConferenceCompletedEventHandler CreateConferenceCompleted;
    /// <summary>
    /// Delegate used for the Conferencing_Service getConferenceCompleted event.
    /// </summary>
    public event Siemens.Symphonia.Services.ConferencingWebService.getConferenceCompletedEventHandler GetConferenceCompleted;
    /// <summary>
    /// Delegate used for the Conferencing_Service startConferenceCompleted event.
    /// </summary>
    public event Siemens.Symphonia.Services.ConferencingWebService.startConferenceCompletedEventHandler StartConferenceCompleted;
    /// <summary>
    /// Delegate used for the Conferencing_Service deleteConferenceCompleted event.
    /// </summary>
    public event Siemens.Symphonia.Services.ConferencingWebService.deleteConferenceCompletedEventHandler DeleteConferenceCompleted;
    /// <summary>
    /// Delegate used for the Conferencing_Service getConferencesForUserCompleted event.
    /// </summary>
    public event Siemens.Symphonia.Services.ConferencingWebService.getConferencesForUserCompletedEventHandler GetConferencesForUserCompleted;
    /// <summary>
    /// Delegate used for the Conferencing_Service addParticipantCompleted event.
    /// </summary>
    public event Siemens.Symphonia.Services.ConferencingWebService.addParticipantCompletedEventHandler AddParticipantCompleted;
    /// <summary>
    /// Delegate used for the Conferencing_Service muteConferenceCompleted event.
    /// </summary>
    public event Siemens.Symphonia.Services.ConferencingWebService.muteConferenceCompletedEventHandler MuteConferenceComplete;
		/// <summary>
		/// Delegate used for the Conferencing_Service removeParticipantCompleted event.
		/// </summary>
		public event Siemens.Symphonia.Services.ConferencingWebService.removeParticipantCompletedEventHandler RemoveParticipantCompleted;
		/// <summary>
		/// Delegate used for the Conferencing_Service getConferencesCompleted event.
		/// </summary>
		public event Siemens.Symphonia.Services.ConferencingWebService.getConferencesCompletedEventHandler GetConferencesCompleted;
		/// <summary>
		/// Delegate used for the Conferencing_Service getConferenceUserCompleted event.
		/// </summary>
		public event Siemens.Symphonia.Services.ConferencingWebService.getConferenceUserCompletedEventHandler GetConferenceUserCompleted;
		/// <summary>
		/// Delegate used for the Conferencing_Service lockConferenceCompleted event.
		/// </summary>
		public event Siemens.Symphonia.Services.ConferencingWebService.lockConferenceCompletedEventHandler LockConferenceCompleted;
		/// <summary>
		/// Delegate used for the Conferencing_Service muteParticipantCompleted event.
		/// </summary>
		public event Siemens.Symphonia.Services.ConferencingWebService.muteParticipantCompletedEventHandler MuteParticipantCompleted;
		/// <summary>
		/// Delegate used for the Conferencing_Service terminateConferenceCompleted event.
		/// </summary>
		public event Siemens.Symphonia.Services.ConferencingWebService.terminateConferenceCompletedEventHandler TerminateConferenceCompleted;
		/// <summary>
		/// Delegate used for the Conferencing_Service addWebConferenceCompleted event
		/// </summary>
		public event Siemens.Symphonia.Services.ConferencingWebService.addWebConferenceCompletedEventHandler AddWebConferenceCompleted;

    #endregion Delegates

    /// <summary>
    /// Pool of candidate server entries for this service name, filled from GetServiceInfosEx when
    /// it is empty. GetServiceInfo takes from it and removes from it, so its contents change
    /// between selections.
    /// </summary>
    private List<ServiceParameter> m_listServices = new List<ServiceParameter>();

    /// <summary>
    /// Numeric values are given explicitly, so Template is 1 and Active is 2 when the enum is cast
    /// to or from an int.
    /// </summary>
    public enum ConferenceTypes
    {
      Template = 1,
      Active = 2
    }

    #region Constructor

    /// <summary>
    /// Creates the proxy and wires its completion events inside the constructor, so every relayed
    /// operation already has its handler attached by the time any public method can dispatch a
    /// request.
    /// </summary>
    public ConferencingControllerManagement()
    {
      m_ConferencingService = new Siemens.Symphonia.Services.ConferencingWebService.Conferencing_Service();
      // The request timeout is read from a registry value, with 15000 passed as the default. The
      // proxy's Timeout is counted in milliseconds, so that default allows 15 seconds per SOAP
      // request.
      m_ConferencingService.Timeout = Registry.ReadInt32(Registry.RegistryRoots.LocalMachine, "SOFTWARE\\Elmerio\\PridaLor", "SoapRequestTimeout", 15000, false);
      // Every request sent through this proxy carries the user agent string held by the base
      // Service class.
      m_ConferencingService.UserAgent = Service.UserAgent;
      // Each proxy completion event is routed to a private handler that raises the matching public
      // event from this object. These subscriptions are the only path by which the public events
      // fire, so an operation left out of this list never reports completion to subscribers.
      m_ConferencingService.createConferenceCompleted += new createConferenceCompletedEventHandler(this.m_ConferencingService_createConferenceCompleted);
      m_ConferencingService.getConferenceCompleted += new getConferenceCompletedEventHandler(this.m_ConferencingService_getConferenceCompleted);
      m_ConferencingService.startConferenceCompleted += new startConferenceCompletedEventHandler(this.m_ConferencingService_startConferenceCompleted);
      m_ConferencingService.deleteConferenceCompleted += new deleteConferenceCompletedEventHandler(this.m_ConferencingService_deleteConferenceCompleted);
      m_ConferencingService.getConferencesForUserCompleted += new getConferencesForUserCompletedEventHandler(this.m_ConferencingService_getConferencesForUserCompleted);
      m_ConferencingService.addParticipantCompleted += new addParticipantCompletedEventHandler(this.m_ConferencingService_addParticipantCompleted);
      m_ConferencingService.removeParticipantCompleted += new removeParticipantCompletedEventHandler(this.m_ConferencingService_removeParticipantCompleted);
      m_ConferencingService.getConferenceUserCompleted += new getConferenceUserCompletedEventHandler(this.m_ConferencingService_getConferenceUserCompleted);
      m_ConferencingService.getConferencesCompleted += new getConferencesCompletedEventHandler(this.m_ConferencingService_getConferencesCompleted);
      m_ConferencingService.lockConferenceCompleted += new lockConferenceCompletedEventHandler(this.m_ConferencingService_lockConferenceCompleted);
      m_ConferencingService.muteParticipantCompleted += new muteParticipantCompletedEventHandler(this.m_ConferencingService_muteParticipantCompleted);
      m_ConferencingService.muteConferenceCompleted += new muteConferenceCompletedEventHandler(this.m_ConferencingService_muteConferenceCompleted);
      m_ConferencingService.terminateConferenceCompleted += new terminateConferenceCompletedEventHandler(this.m_ConferencingService_terminateConferenceCompleted);
      m_ConferencingService.addWebConferenceCompleted += new addWebConferenceCompletedEventHandler(this.m_ConferencingService_addWebConferenceCompleted);
      // The service name is derived from the Url the proxy has straight after construction, before
      // SetParameter replaces it with a selected server's URI. Start and GetServiceInfo use this
      // name to look up matching services.
      m_sServiceName = GetServiceNameFromUrl(m_ConferencingService.Url);
    }

    #endregion Constructor

    /// <summary>
    /// Convenience overload that passes false for bUseWinAuth and returns whatever the full
    /// overload returns.
    /// </summary>
    public ServiceResultArgs Start(string sServer,
                                    int iPort,
                                    string sUser,
                                    string sPassword,
                                    Boolean bUseHttps,
                                    Boolean bUseStandardProxy,
								    Boolean bUseSingleSignOn)
    {
      return Start(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, false);
    }

    /// <summary>
    /// Passes the connection settings and m_sServiceName to the base Init1 and then takes the base
    /// ServiceInfo it leaves behind. The caller receives the Init1 result even when no service was
    /// found; in that case the messages are only altered and no exception is thrown.
    /// </summary>
    public ServiceResultArgs Start(string sServer,
                                    int iPort,
                                    string sUser,
                                    string sPassword,
                                    Boolean bUseHttps,
                                    Boolean bUseStandardProxy,
								    Boolean bUseSingleSignOn,
								    Boolean bUseWinAuth)
    {
      ServiceResultArgs oResult = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, false, m_sServiceName, "", true, bUseWinAuth);
      // The copy is kept so that GetServiceInfo can later remove exactly this entry from
      // m_listServices.
      m_ServiceInfo = ServiceInfo;
      if (m_ServiceInfo == null)
      {
        // A null ServiceInfo after Init1 means no matching service was registered. The result is
        // rewritten with these two messages instead of being replaced, so the caller still sees
        // the object Init1 produced.
        oResult.ChangeTo("no service found", "reconnect is started");
      }
      return oResult;
    }

    #region Events

    /// <summary>
    /// Handles the Conferencing_Service addWebConferenceCompleted event.
    /// </summary>
    private void m_ConferencingService_addWebConferenceCompleted(object sender, addWebConferenceCompletedEventArgs e)
    {
      // Raises the public event with this object as sender, so subscribers see the manager and not
      // the proxy. The null check skips raising when nobody has subscribed, because invoking a
      // null delegate would throw NullReferenceException.
      if (AddWebConferenceCompleted != null)
      {
        AddWebConferenceCompleted(this, e);
      }
    }
		/// <summary>
		/// Handles the Conferencing_Service terminateConferenceCompleted event.
		/// </summary>
		private void m_ConferencingService_terminateConferenceCompleted(object sender, terminateConferenceCompletedEventArgs e)
		{
			// Forwards terminateConference completion, which is how TerminateConferenceAsyncEx
			// reports its real outcome after it has returned.
			if (TerminateConferenceCompleted != null)
			{
				TerminateConferenceCompleted(this, e);
			}
		}
		/// <summary>
		/// Handles the Conferencing_Service muteParticipantCompleted event.
		/// </summary>
		private void m_ConferencingService_muteParticipantCompleted(object sender, muteParticipantCompletedEventArgs e)
		{
			// Forwards muteParticipant completion requested by MuteParticipantAsync; the event
			// args are passed through unchanged.
			if (MuteParticipantCompleted != null)
			{
				MuteParticipantCompleted(this, e);
			}
		}
		/// <summary>
		/// Handles the Conferencing_Service lockConferenceCompleted event.
		/// </summary>
		private void m_ConferencingService_lockConferenceCompleted(object sender, lockConferenceCompletedEventArgs e)
		{
			// Forwards lockConference completion requested by LockConferenceAsync; an event with
			// no subscribers is skipped rather than invoked.
			if (LockConferenceCompleted != null)
			{
				LockConferenceCompleted(this, e);
			}
		}
		/// <summary>
		/// Handles the Conferencing_Service getConferencesCompleted event.
		/// </summary>
		private void m_ConferencingService_getConferencesCompleted(object sender, getConferencesCompletedEventArgs e)
		{
			// Forwards getConferences completion. No method shown here dispatches
			// getConferencesAsync, so this fires only for requests started through the proxy by
			// other means, such as through WebService.
			if (GetConferencesCompleted != null)
			{
				GetConferencesCompleted(this, e);
			}
		}
		/// <summary>
		/// Handles the Conferencing_Service getConferenceUserCompleted event.
		/// </summary>
		private void m_ConferencingService_getConferenceUserCompleted(object sender, getConferenceUserCompletedEventArgs e)
		{
			// Forwards getConferenceUser completion for requests made by GetConferenceUserAsync.
			if (GetConferenceUserCompleted != null)
			{
				GetConferenceUserCompleted(this, e);
			}
		}
		/// <summary>
		/// Handles the Conferencing_Service removeParticipantCompleted event.
		/// </summary>
		private void m_ConferencingService_removeParticipantCompleted(object sender, removeParticipantCompletedEventArgs e)
		{
			// Forwards removeParticipant completion for requests made by RemoveParticipantAsync.
			if (RemoveParticipantCompleted != null)
			{
				RemoveParticipantCompleted(this, e);
			}
		}
    /// <summary>
    /// Handles the Conferencing_Service startConferenceCompleted event.
    /// </summary>
    private void m_ConferencingService_startConferenceCompleted(object sender, startConferenceCompletedEventArgs e)
    {
      // Forwards startConference completion for requests made by StartConferenceAsync.
      if (StartConferenceCompleted != null)
      {
        StartConferenceCompleted(this, e);
      }
    }
    /// <summary>
    /// Handles the Conferencing_Service getConferenceCompleted event.
    /// </summary>
    private void m_ConferencingService_getConferenceCompleted(object sender, getConferenceCompletedEventArgs e)
    {
      // Forwards getConference completion for requests made by GetConferenceAsync.
      if (GetConferenceCompleted != null)
      {
        GetConferenceCompleted(this, e);
      }
    }

    /// <summary>
    /// Handles the Conferencing_Service createConferenceCompleted event.
    /// </summary>
    private void m_ConferencingService_createConferenceCompleted(object sender, createConferenceCompletedEventArgs e)
    {
      // Forwards createConference completion for requests made by CreateConferenceAsync.
      if (CreateConferenceCompleted != null)
      {
        CreateConferenceCompleted(this, e);
      }
    }

    /// <summary>
    /// Handles the Conferencing_Service deleteConferenceCompleted event.
    /// </summary>
    private void m_ConferencingService_deleteConferenceCompleted(object sender, deleteConferenceCompletedEventArgs e)
    {
      // Forwards deleteConference completion for requests made by DeleteConferenceAsync.
      if (DeleteConferenceCompleted != null)
      {
        DeleteConferenceCompleted(this, e);
      }
    }

    /// <summary>
    /// Handles the Conferencing_Service getConferencesForUserCompleted event.
    /// </summary>
    private void m_ConferencingService_getConferencesForUserCompleted(object sender, getConferencesForUserCompletedEventArgs e)
    {
      // Forwards getConferencesForUser completion for requests made by GetConferencesForUserAsync.
      if (GetConferencesForUserCompleted != null)
      {
        GetConferencesForUserCompleted(this, e);
      }
    }

    /// <summary>
    /// Handles the Conferencing_Service addParticipantCompleted event.
    /// </summary>
    private void m_ConferencingService_addParticipantCompleted(object sender, addParticipantCompletedEventArgs e)
    {
      // Forwards addParticipant completion for requests from both AddConferenceUsersAsync and
      // AddparticipantAsync, since both dispatch addParticipantAsync. Subscribers cannot tell from
      // the event which of the two methods started the request.
      if (AddParticipantCompleted != null)
      {
        AddParticipantCompleted(this, e);
      }
    }

    /// <summary>
    /// Handles the Conferencing_Service muteConferenceCompleted event.
    /// </summary>
    private void m_ConferencingService_muteConferenceCompleted(object sender, muteConferenceCompletedEventArgs e)
    {
      // Subscribers must attach to MuteConferenceComplete, spelled as declared, to receive
      // muteConference completions from MuteConferenceAsync.
      if (MuteConferenceComplete != null)
      {
        MuteConferenceComplete(this, e);
      }
    }

    #endregion Events

    /// <summary>
    /// Picks one server entry for this service from the cached pool. The entry currently in use is
    /// removed first so that a different one is chosen, and the pool is refilled from
    /// GetServiceInfosEx once it is empty. When several entries remain, one of them is drawn at
    /// random. Connected is cleared on entry and set again once an entry has been taken.
    /// </summary>
    private ServiceParameter GetServiceInfo()
    {
      ServiceParameter serviceInfo = null;

      Connected = false;


      // Dropping the current entry means repeated calls move through the other servers. Once every
      // entry has been removed, the refill below starts the cycle again.
      if ((m_ServiceInfo != null) && m_listServices.Contains(m_ServiceInfo))
      {
        m_listServices.Remove(m_ServiceInfo);
      }

      // The refill happens only when the pool is empty, so entries added to the registry later are
      // seen only after the current pool has been used up.
      if (m_listServices.Count < 1)
      {
        m_listServices.AddRange(GetServiceInfosEx(m_sServiceName, "").Services);
      }

      if (m_listServices.Count > 1)
      {
        // The Random is seeded from the clock tick count, cast to int. Next() returns a
        // non-negative int, so the modulo below always gives a valid index.
        int iCount = new Random((int)DateTime.Now.Ticks).Next();
        // Worked example: with three entries and a draw of 7, the index is 7 % 3 = 1, so the
        // second entry is selected.
        serviceInfo = m_listServices[iCount % m_listServices.Count];
        Connected = true;
        if (Siemens.Diagnostics.Trace.Active)
        {
          Siemens.Diagnostics.Trace.WriteLine("service found and select on this server: " + serviceInfo.URI, "SYCON");
        }
      }
      else
      {
        // Handles the case of exactly one entry, which is taken at index 0 and is logged as the
        // only service found on the server.
        serviceInfo = m_listServices[0];
        Connected = true;
        if (Siemens.Diagnostics.Trace.Active)
        {
          Siemens.Diagnostics.Trace.WriteLine("only one service found at this server: " + serviceInfo.URI, "SYCON");
        }
      }

      return serviceInfo;
    }

    /// <summary>
    /// Packs the authentication statement into a SOAP header object whose key is the fixed text
    /// AUTHN_STATEMENT. SetParameter attaches it to the proxy so that it travels with every later
    /// request.
    /// </summary>
    private SoapHeaderAuthentication CreateSoapHeaderAuthentication(string AuthenticationStatement)
    {
      SoapHeaderAuthentication myAuthentication = new SoapHeaderAuthentication();
      myAuthentication.Key = "AUTHN_STATEMENT";
      myAuthentication.Value = AuthenticationStatement;
      return myAuthentication;
    }

    /// <summary>
    /// Gate called by every request method before it builds its request. A true return means the
    /// proxy now points at a selected server and carries the current authentication header. A false
    /// return means no server could be obtained, and the caller then skips the request entirely.
    /// </summary>
    private bool PrepareServiceParameter()
    {
      TWE("PrepareServiceParameter", "");
      bool bReturn = false;

      // ServiceInfo is null when no server has been chosen yet or when a catch block cleared it
      // after a failed call. In that case GetServiceToUse is asked to choose a server.
      if (ServiceInfo == null)
      {
        // Only a successful GetServiceToUse leaves a ServiceInfo that SetParameter can read.
        // Running SetParameter before this check succeeds would dereference a null ServiceInfo.
        if (GetServiceToUse((ServiceParameter)null).Successful)
        {
          SetParameter();
          bReturn = true;
        }
        else
        {
          // Without a server, the caller's request is not sent. Blocking methods then return null
          // or false, and Ex methods return their initial result.
          TW("no Conferencing Management service available, reconnect for this service is started");
          bReturn = false;
        }
      }
      else
      {
        // With a server already selected, SetParameter still runs on every call, so a changed
        // authentication statement or proxy reaches the very next request.
        SetParameter();
        bReturn = true;
      }
      TWL("PrepareServiceParameter", bReturn);
      return bReturn;
    }

    private void SetParameter()
    {
      TWE("SetParameter", "");
      // Points the proxy at the selected server. This replaces the Url the constructor used to
      // derive m_sServiceName.
      m_ConferencingService.Url = ServiceInfo.URI;
      m_ConferencingService.Proxy = ServiceInfo.Proxy;

      // Hands the selected URI to the base class's SetConnectionPool before any request goes out.
      SetConnectionPool(ServiceInfo.URI);

      // The statement is read once into a local, so the null-or-empty check and the header both
      // use the same value.
      string sAuthenticationStatement = AuthenticationStatement;
      // With an empty statement, no header is assigned here, so any header attached by an earlier
      // call stays on the proxy.
      if (!string.IsNullOrEmpty(sAuthenticationStatement))
      {
        m_ConferencingService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication(sAuthenticationStatement);
      }

      TWL("SetParameter", null);
    }

    /// <summary>
    /// Adds one or more conference users
    /// </summary>
    /// <param name="conferenceId">The conference identifier for the conference.</param>
    /// <param name="conferenceUser">The conference user.</param>
    /// <returns>
    /// A reference to the open addParticipant response.
    /// </returns>
    public AddParticipantReply AddConferenceUsers(
        string conferenceId,
        ConferenceUserDTO conferenceUser)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("AddConferenceUser-->", "SYCFE");
      }
      // Remains null when no server could be prepared or when the call threw; the caller gets null
      // in both cases and cannot tell them apart.
      AddParticipantReply addParticipantReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          AddParticipantRequest Request = new AddParticipantRequest();
          Request.conferenceId = conferenceId;
          Request.participant = conferenceUser;
          // Blocking call: the reply object is returned to the caller as received, without its
          // contents being checked.
          addParticipantReplyValue = m_ConferencingService.addParticipant(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        // Clearing ServiceInfo after a failure makes the next PrepareServiceParameter ask
        // GetServiceToUse for a server again, instead of reusing the one whose call just failed.
        ServiceInfo = null;
      }

      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("AddConferenceUser--<", "SYCFE");
      }

      return addParticipantReplyValue;
    }


    /// <summary>
    /// Begins an asynchronous call to the addParticipant web service method.
    /// </summary>
    /// <param name="conferenceId">The conference identifier for the conference.</param>
    /// <param name="conferenceUser">The conference user.</param>
    public void AddConferenceUsersAsync(
        string conferenceId,
        ConferenceUserDTO conferenceUser)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("AddConferenceUserAsync-->", "SYCFE");
      }
      try
      {
        if (PrepareServiceParameter())
        {
          AddParticipantRequest Request = new AddParticipantRequest();
          Request.conferenceId = conferenceId;
          Request.participant = conferenceUser;
          // Only dispatches the request. The reply arrives later through the proxy's
          // addParticipantCompleted event, which the constructor routes to
          // AddParticipantCompleted.
          m_ConferencingService.addParticipantAsync(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        // The catch sees only errors raised while preparing or dispatching; failures of the
        // request itself are reported later through the completion event.
        ServiceInfo = null;
      }
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("AddConferenceUserAsync--<", "SYCFE");
      }
    }

    /// <summary>
    /// Creates, virtual conference and add all users to conference. Adds the conference and all participants on Conferencing Manager.
    /// Reserve all conference resources to ensure an immediate start of the (reserved) conference. Creates a template of the conference for later, mulitple use.
    /// </summary>
    /// <param name="virtualConference">The virtual conference.</param>
    /// <returns>
    /// A reference to the open createConference response.
    /// </returns>
    public ConferenceDataDTO CreateConference(ConferenceDataDTO virtualConference)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("CreateConference-->", "SYCFE");
      }
      // Stays null when no server was prepared or the call threw, which the check below turns into
      // a null return.
      CreateConferenceReply createConferenceReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          CreateConferenceRequest Request = new CreateConferenceRequest();
          Request.data = virtualConference;
          // The whole DTO from the caller is sent as the request data, and the server's version of
          // it comes back in the reply.
          createConferenceReplyValue = m_ConferencingService.createConference(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }

      // A null reply leads to a null return, with the exit trace showing no value.
      if (createConferenceReplyValue == null)
      {
        TWL("CreateConference", null);
        return null;
      }
      TWL("CreateConference", createConferenceReplyValue.data);
      // Returns the conference data from the reply, which can differ from the DTO that was passed
      // in.
      return createConferenceReplyValue.data;
    }

    /// <summary>
    /// Creates the conference ex.
    /// </summary>
    /// <param name="dtoConference">The virtual conference.</param>
    /// <returns>ConferenceDtoResultArgs.</returns>
    public ConferenceDtoResultArgs CreateConferenceEx(ConferenceDataDTO dtoConference)
    {
      TWE("CreateConferenceEx", null);
      // When no server can be prepared, no ChangeTo call is made, so the caller receives oResult
      // exactly as it was constructed.
      ConferenceDtoResultArgs oResult = new ConferenceDtoResultArgs();
      CreateConferenceReply createConferenceReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          CreateConferenceRequest Request = new CreateConferenceRequest();
          Request.data = dtoConference;
          createConferenceReplyValue = m_ConferencingService.createConference(Request);
          // The reply's data goes into the result, so the caller receives the server's version of
          // the conference.
          oResult.ChangeTo(createConferenceReplyValue.data);
        }
      }
      catch (System.Exception oException)
      {
        // The caught exception is handed to the result through ChangeTo, so Ex callers receive the
        // failure itself instead of a bare null.
        oResult.ChangeTo(oException);
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      TWL("CreateConferenceEx", oResult);
      return oResult;
    }

    /// <summary>
    /// Begins an asynchronous call to the createConference web service method.
    /// </summary>
    /// <param name="virtualConference">The virtual conference.</param>
    public void CreateConferenceAsync(ConferenceDataDTO virtualConference)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("CreateConferenceAsync-->", "SYCFE");
      }
      try
      {
        if (PrepareServiceParameter())
        {
          CreateConferenceRequest Request = new CreateConferenceRequest();
          Request.data = virtualConference;
          // Dispatches only; the created conference is delivered later through
          // CreateConferenceCompleted.
          m_ConferencingService.createConferenceAsync(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("CreateConferenceAsync--<", "SYCFE");
      }
    }

    /// <summary>
    /// Gets the conference.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    /// <returns>ConferenceDataDTO.</returns>
    public ConferenceDataDTO GetConference(string conferenceId)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("GetConference-->", "SYCFE");
      }
      // Stays null when no server was prepared or the call threw.
      GetConferenceReply getConferenceReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          GetConferenceRequest Request = new GetConferenceRequest();
          Request.conferenceId = conferenceId;
          getConferenceReplyValue = m_ConferencingService.getConference(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }

      if (getConferenceReplyValue == null)
      {
        TWL("GetConference", null);
        return null;
      }
      TWL("GetConference", getConferenceReplyValue.conference);
      // Returns the reply's conference member, which may itself be null even when a reply arrived.
      return (getConferenceReplyValue.conference);
    }

    /// <summary>
    /// Gets the active conference.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    /// <returns>ConferenceDataDTO.</returns>
    public ConferenceDataDTO GetActiveConference(string conferenceId)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        // The literal SYCFE is passed as parameter text, so the entry trace reads
        // "GetActiveConference (E) - SYCFE".
        TWE("GetActiveConference", "SYCFE");
      }

      // A null or empty id returns before PrepareServiceParameter, so the server is not contacted
      // and ServiceInfo is left untouched.
      if (string.IsNullOrEmpty(conferenceId))
      {
        TW("Empty conference id, leaving");
        TWL("GetActiveConference", "SYCFE");
        return null;
      }

      GetActiveConferenceReply getConferenceReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          GetActiveConferenceRequest Request = new GetActiveConferenceRequest();
          Request.conferenceId = conferenceId;
          getConferenceReplyValue = m_ConferencingService.getActiveConference(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
        // This catch returns directly, so after an exception no exit trace line is written for
        // this call.
        return null;
      }
      // A null reply remains when no server could be prepared; it gives a null return the same way
      // a failed call does.
      if (getConferenceReplyValue == null)
      {
        TWL("GetActiveConference", null);
        return null;
      }
      TWL("GetActiveConference", getConferenceReplyValue.conference);
      return (getConferenceReplyValue.conference);
    }

    /// <summary>
    /// Gets the parameter.
    /// </summary>
    /// <param name="sKeyName">Name of the s key.</param>
    /// <returns>System.String.</returns>
    public string GetParameter(string sKeyName)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        TWE("GetParameter", "SYCFE");
      }

      // A null or empty key returns before any server is prepared, so no request is made and
      // ServiceInfo is unchanged.
      if (string.IsNullOrEmpty(sKeyName))
      {
        TW("Empty sKeyName, leaving");
        TWL("GetParameter", "SYCFE");
        return null;
      }

      try
      {
        if (PrepareServiceParameter())
        {
          GetParameterReply getConferenceReplyValue = null;
          GetParameterRequest Request = new GetParameterRequest();
          Request.parameterName = sKeyName;
          // The reply's parameterValue is returned straight from inside the try block.
          getConferenceReplyValue = m_ConferencingService.getParameter(Request);
          TWL("GetParameter", getConferenceReplyValue.parameterValue);
          return getConferenceReplyValue.parameterValue;
        }
        else
        {
          // With no server available, the method returns null; the exit trace carries the SYCFE
          // text as its return value.
          TWL("GetParameter", "SYCFE");
          return null;
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
        // Returns null after logging the exception and clearing ServiceInfo, with no exit trace
        // line.
        return (null);
      }
    }

    /// <summary>
    /// Gets the conference ex.
    /// </summary>
    /// <param name="sConferenceId">The s conference id.</param>
    /// <returns>ConferenceDtoResultArgs.</returns>
    public ConferenceDtoResultArgs GetConferenceEx(string sConferenceId)
    {
      TWE("GetConferenceEx", "ConferenceId = '" + sConferenceId + "'");
      ConferenceDtoResultArgs oResult = new ConferenceDtoResultArgs();
      GetConferenceReply getConferenceReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          GetConferenceRequest Request = new GetConferenceRequest();
          Request.conferenceId = sConferenceId;
          getConferenceReplyValue = m_ConferencingService.getConference(Request);
          // Only a reply that carries a conference changes the result. A null reply or a null
          // conference leaves oResult as it was constructed, the same outcome as when no server
          // was prepared.
          if ((getConferenceReplyValue != null) && (getConferenceReplyValue.conference != null))
          {
            oResult.ChangeTo(getConferenceReplyValue.conference);
          }
        }
      }
      catch (System.Exception oException)
      {
        oResult.ChangeTo(oException);
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      TWL("GetConferenceEx", oResult);
      return oResult;
    }

    /// <summary>
    /// Begins an asynchronous call to the getConference web service method.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    public void GetConferenceAsync(string conferenceId)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("GetConferenceAsync-->", "SYCFE");
      }
      try
      {
        if (PrepareServiceParameter())
        {
          GetConferenceRequest Request = new GetConferenceRequest();
          Request.conferenceId = conferenceId;
          // Dispatches only; the conference data arrives through GetConferenceCompleted.
          m_ConferencingService.getConferenceAsync(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("GetConferenceAsync--<", "SYCFE");
      }
    }

    /// <summary>
    /// Starts the conference. The conference must be scheduled before it can be started.
    /// Creates the confernece on Media allocation
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    /// <returns>true if the conference was started</returns>
    public bool StartConference(string conferenceId)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("StartConference-->", "SYCFE");
      }
      StartConferenceReply startConferenceReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          StartConferenceRequest Request = new StartConferenceRequest();
          Request.conferenceId = conferenceId;
          startConferenceReplyValue = m_ConferencingService.startConference(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }

      // Start counts as successful only when a reply arrived and it carries a conference. For
      // example, a reply whose conference is null returns false, the same value as a thrown
      // exception.
      if ((startConferenceReplyValue == null) || (startConferenceReplyValue.conference == null))
      {
        TWL("StartConference", false);
        return false;
      }
      TWL("StartConference", true);
      return true;
    }

    /// <summary>
    /// Starts the conference ex.
    /// </summary>
    /// <param name="sConferenceId">The s conference id.</param>
    /// <returns>ServiceResultArgs.</returns>
    public ServiceResultArgs StartConferenceEx(string sConferenceId)
    {
      // Entry and exit are traced under the name StartConference, the same name the blocking
      // StartConference uses.
      TWE("StartConference", "ConferenceId = '" + sConferenceId + "'");
      // Starts as unsuccessful, so if no server can be prepared, false is what the caller
      // receives.
      ServiceResultArgs oResult = new ServiceResultArgs(false);
      StartConferenceReply startConferenceReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          StartConferenceRequest Request = new StartConferenceRequest();
          Request.conferenceId = sConferenceId;
          startConferenceReplyValue = m_ConferencingService.startConference(Request);
          // Uses the same success test as StartConference: a reply is needed, and it must carry a
          // conference.
          oResult.ChangeTo((startConferenceReplyValue != null) && (startConferenceReplyValue.conference != null));
        }
      }
      catch (System.Exception oException)
      {
        oResult.ChangeTo(oException);
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      TWL("StartConference", oResult);
      return oResult;
    }

    /// <summary>
    /// Begins an asynchronous call to the startConference web service method.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    public void StartConferenceAsync(string conferenceId)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("StartConferenceAsync-->", "SYCFE");
      }
      try
      {
        if (PrepareServiceParameter())
        {
          StartConferenceRequest Request = new StartConferenceRequest();
          Request.conferenceId = conferenceId;
          // Dispatches only; the outcome is reported through StartConferenceCompleted.
          m_ConferencingService.startConferenceAsync(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("StartConferenceAsync--<", "SYCFE");
      }
    }

    /// <summary>
    /// Schedules the conference. The conference must be created before it can be scheduled. Creates the conference on Phone system
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    /// <returns>always true</returns>
    public bool ScheduleConference(string conferenceId)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("ScheduleConference-->", "SYCFE");
      }
      try
      {
        if (PrepareServiceParameter())
        {
          ScheduleConferenceRequest Request = new ScheduleConferenceRequest();
          Request.conferenceId = conferenceId;
          // The scheduleConference reply is discarded, and a caught exception does not change the
          // return value below. Only the trace output and the cleared ServiceInfo show that a
          // failure happened.
          m_ConferencingService.scheduleConference(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      TWL("ScheduleConference", true);
      return true;
    }

    /// <summary>
    /// Schedules the conference ex.
    /// </summary>
    /// <param name="sConferenceId">The s conference id.</param>
    /// <returns>ServiceResultArgs.</returns>
    public ServiceResultArgs ScheduleConferenceEx(string sConferenceId)
    {
      TWE("ScheduleConference", "ConferenceId = '" + sConferenceId + "'");
      // Starts as unsuccessful, which is what the caller gets when no server is prepared.
      ServiceResultArgs oResult = new ServiceResultArgs(false);
      try
      {
        if (PrepareServiceParameter())
        {
          ScheduleConferenceRequest Request = new ScheduleConferenceRequest();
          Request.conferenceId = sConferenceId;
          m_ConferencingService.scheduleConference(Request);
          // Success here means only that scheduleConference returned without throwing, because the
          // reply is not inspected.
          oResult.ChangeTo(true);
        }
      }
      catch (System.Exception oException)
      {
        oResult.ChangeTo(oException);
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      TWL("ScheduleConference", oResult);
      return oResult;
    }

    /// <summary>
    /// Calls the scheduleConference web service method.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    public void ScheduleConferenceAsync(string conferenceId)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("ScheduleConferenceAsync-->", "SYCFE");
      }
      try
      {
        if (PrepareServiceParameter())
        {
          ScheduleConferenceRequest Request = new ScheduleConferenceRequest();
          Request.conferenceId = conferenceId;
          // This method sends the request through the blocking scheduleConference, so it returns
          // only after the server replies, and none of this class's events is raised for it.
          m_ConferencingService.scheduleConference(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("ScheduleConferenceAsync--<", "SYCFE");
      }
    }

    /// <summary>
    /// Adds the participant.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    /// <param name="conferenceUser">The conference user.</param>
    /// <returns>AddParticipantReply.</returns>
    public AddParticipantReply Addparticipant(string conferenceId, ConferenceUserDTO conferenceUser)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("Addparticipant-->", "SYCFE");
      }
      // Sends the same addParticipant request as AddConferenceUsers; only the trace text differs,
      // and it also returns the raw reply or null.
      AddParticipantReply addParticipantReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          AddParticipantRequest Request = new AddParticipantRequest();
          Request.conferenceId = conferenceId;
          Request.participant = conferenceUser;
          addParticipantReplyValue = m_ConferencingService.addParticipant(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }

      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("Addparticipant--<", "SYCFE");
      }
      return addParticipantReplyValue;
    }

    public UserDtoResultArgs AddParticipantEx(string sConferenceId, ConferenceUserDTO dtoUser)
    {
      // dtoUser must not be null, because its userId is read for the trace before the try block. A
      // null argument therefore throws out of this method instead of being stored in the result.
      TWE("AddParticipantEx", "ConferenceId = '" + sConferenceId + "' - User = '" + dtoUser.userId + "'");
      UserDtoResultArgs oResult = new UserDtoResultArgs();
      AddParticipantReply addParticipantReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          AddParticipantRequest Request = new AddParticipantRequest();
          Request.conferenceId = sConferenceId;
          Request.participant = dtoUser;
          addParticipantReplyValue = m_ConferencingService.addParticipant(Request);
          // The result takes the reply's user, so the caller receives the participant as the
          // server recorded it.
          oResult.ChangeTo(addParticipantReplyValue.user);
        }
        else
        {
          // With no server prepared, no request was sent, so the result is unsuccessful.
          oResult.ChangeTo(false);
        }
      }
      catch (System.Exception oException)
      {
        oResult.ChangeTo(oException);
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      TWL("AddParticipantEx", oResult);
      return oResult;
    }

    /// <summary>
    /// Begins an asynchronous call to the addParticipant web service method.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    /// <param name="conferenceUser">The conference user.</param>
    public void AddparticipantAsync(string conferenceId, ConferenceUserDTO conferenceUser)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("AddparticipantAsync-->", "SYCFE");
      }
      try
      {
        if (PrepareServiceParameter())
        {
          AddParticipantRequest Request = new AddParticipantRequest();
          Request.conferenceId = conferenceId;
          Request.participant = conferenceUser;
          // Dispatches only; completion comes through AddParticipantCompleted, which is shared
          // with AddConferenceUsersAsync.
          m_ConferencingService.addParticipantAsync(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("AddparticipantAsync--<", "SYCFE");
      }
    }

    /// <summary>
    /// Removes a user from a specified conference.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    /// <param name="conferenceUser">The conference user.</param>
    /// <returns>true = if user could be removed</returns>
    public bool RemoveParticipant(
        string conferenceId,
        ConferenceUserDTO conferenceUser)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("RemoveParticipant-->", "SYCFE");
      }
      RemoveParticipantReply removeParticipantReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          RemoveParticipantRequest Request = new RemoveParticipantRequest();
          Request.conferenceId = conferenceId;
          // Only the user's id is sent to the server. A null conferenceUser throws here, inside
          // the try, so the method returns false and ServiceInfo is cleared.
          Request.userId = conferenceUser.userId;
          removeParticipantReplyValue = m_ConferencingService.removeParticipant(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }

      // Any non-null reply counts as removed; the reply's contents are not examined.
      if (removeParticipantReplyValue == null)
      {
        TWL("RemoveParticipant", false);
        return false;
      }
      TWL("RemoveParticipant", true);
      return true;
    }

    /// <summary>
    /// Removes a user from a specified conference.
    /// </summary>
    /// <param name="sConferenceId">The s conference id.</param>
    /// <param name="dtoUser">The dto user.</param>
    /// <returns>ServiceResultArgs.</returns>
    public ServiceResultArgs RemoveParticipantEx(string sConferenceId, ConferenceUserDTO dtoUser)
    {
      // dtoUser must not be null, because its userId is read for the trace outside the try block.
      TWE("RemoveParticipantEx", "ConferenceId = '" + sConferenceId + "' - User = '" + dtoUser.userId + "'");
      // Built with the parameterless constructor, so both branches below set the outcome
      // explicitly rather than relying on the initial state.
      ServiceResultArgs oResult = new ServiceResultArgs();
      RemoveParticipantReply removeParticipantReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          RemoveParticipantRequest Request = new RemoveParticipantRequest();
          Request.conferenceId = sConferenceId;
          Request.userId = dtoUser.userId;
          removeParticipantReplyValue = m_ConferencingService.removeParticipant(Request);
          // Success is judged only by whether a reply object came back.
          oResult.ChangeTo(removeParticipantReplyValue != null);
        }
        else
        {
          oResult.ChangeTo(false);
        }
      }
      catch (System.Exception oException)
      {
        oResult.ChangeTo(oException);
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      TWL("RemoveParticipantEx", oResult);
      return oResult;
    }

    /// <summary>
    /// Begins an asynchronous call to the removeParticipant web service method.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    /// <param name="conferenceUser">The conference user.</param>
    public void RemoveParticipantAsync(
        string conferenceId,
        ConferenceUserDTO conferenceUser)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("RemoveParticipantAsync-->", "SYCFE");
      }
      try
      {
        if (PrepareServiceParameter())
        {
          RemoveParticipantRequest Request = new RemoveParticipantRequest();
          Request.conferenceId = conferenceId;
          Request.userId = conferenceUser.userId;
          // A null conferenceUser fails inside the try and is logged there, so no request is
          // dispatched.
          m_ConferencingService.removeParticipantAsync(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("RemoveParticipantAsync--<", "SYCFE");
      }
    }

    /// <summary>
    /// Deletes the conference.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    /// <returns>true = if conference could be deleted</returns>
    public bool DeleteConference(string conferenceId)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("DeleteConference-->", "SYCFE");
      }
      DeleteConferenceReply deleteConferenceReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          DeleteConferenceRequest Request = new DeleteConferenceRequest();
          Request.conferenceId = conferenceId;
          // The reply's contents are not examined; the check below only tests whether a reply
          // arrived.
          deleteConferenceReplyValue = m_ConferencingService.deleteConference(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }

      // A missing reply covers three cases, no server, a thrown call or a null reply from the
      // proxy, and all three return false.
      if (deleteConferenceReplyValue == null)
      {
        TWL("DeleteConference", false);
        return false;
      }
      TWL("DeleteConference", true);
      return true;
    }

    /// <summary>
    /// Deletes the conference ex.
    /// </summary>
    /// <param name="sId">The s id.</param>
    /// <returns>ServiceResultArgs.</returns>
    public ServiceResultArgs DeleteConferenceEx(string sId)
    {
      TWE("DeleteConferenceEx", "Id = '" + sId);
      // Starts as unsuccessful, so the no-server path returns false without calling ChangeTo.
      ServiceResultArgs oResult = new ServiceResultArgs(false);
      DeleteConferenceReply deleteConferenceReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          DeleteConferenceRequest Request = new DeleteConferenceRequest();
          Request.conferenceId = sId;
          deleteConferenceReplyValue = m_ConferencingService.deleteConference(Request);
          // A non-null reply is the only success condition.
          oResult.ChangeTo(deleteConferenceReplyValue != null);
        }
      }
      catch (System.Exception oException)
      {
        oResult.ChangeTo(oException);
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      TWL("DeleteConferenceEx", oResult);
      return oResult;
    }

    /// <summary>
    /// Begins an asynchronous call to the deleteConference web service method.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    public void DeleteConferenceAsync(string conferenceId)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("DeleteConferenceAsync-->", "SYCFE");
      }
      try
      {
        if (PrepareServiceParameter())
        {
          DeleteConferenceRequest Request = new DeleteConferenceRequest();
          Request.conferenceId = conferenceId;
          // Dispatches only; the outcome is reported through DeleteConferenceCompleted.
          m_ConferencingService.deleteConferenceAsync(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("DeleteConferenceAsync--<", "SYCFE");
      }
    }

    /// <summary>
    /// Gets the conference user.
    /// </summary>
    /// <param name="conferenceId">The conference identifier.</param>
    /// <param name="sUserId">The s user id.</param>
    /// <returns>ConferenceUserDTO.</returns>
    public ConferenceUserDTO GetConferenceUser(string conferenceId, string sUserId)
    {
      if (Siemens.Diagnostics.Trace.Active)
      {
        Siemens.Diagnostics.Trace.WriteLine("GetConferenceUser-->", "SYCFE");
      }
      GetConferenceUserReply getConferenceUserReplyValue = null;
      try
      {
        if (PrepareServiceParameter())
        {
          GetConferenceUserRequest Request = new GetConferenceUserRequest();
          Request.conferenceId = conferenceId;
          Request.userId = sUserId;
          // Both the conference id and the user id are needed to locate the participant on the
          // server.
          getConferenceUserReplyValue = m_ConferencingService.getConferenceUser(Request);
        }
      }
      catch (System.Exception oException)
      {
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }

      // A null reply gives a null return; otherwise the reply's user is returned, and that may
      // itself be null.
      if (getConferenceUserReplyValue == null)
      {
        TWL("GetConferenceUser", null);
        return null;
      }
      TWL("GetConferenceUser", getConferenceUserReplyValue.user);
      return getConferenceUserReplyValue.user;
    }

    /// <summary>
    /// Gets all conferences for user.
    /// </summary>
    /// <param name="sUserId">The s user id.</param>
    /// <returns>ConferenceDtosResultArgs.</returns>
    public ConferenceDtosResultArgs GetConferencesForUserEx(string sUserId)
    {
      TWE("GetConferencesForUserEx", "UserId = '" + sUserId);
      ConferenceDtosResultArgs oResult = new ConferenceDtosResultArgs();
      ConferenceLightDTO[] dtoConferences = null;
      try
      {
        if (PrepareServiceParameter())
        {
          GetConferencesForUserRequest Request = new GetConferencesForUserRequest();
          Request.userId = sUserId;
          // The returned array is held in a local variable only and is used just to decide the
          // outcome below.
          dtoConferences = m_ConferencingService.getConferencesForUser(Request);
          // A null or zero-length array turns the result into the "No valid DTOs" message. For
          // example, a user without conferences gets that message, while one conference makes the
          // cast call use the ServiceResultArgs ChangeTo that takes a bool, and true is set.
          if ((dtoConferences == null) || (dtoConferences.Length == 0))
          {
            oResult.ChangeTo("No valid DTOs", "");
          }
          else
          {
            ((ServiceResultArgs)oResult).ChangeTo(true);
          }
        }
      }
      catch (System.Exception oException)
      {
        oResult.ChangeTo(oException);
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      TWL("GetConferencesForUserEx", oResult);
      return oResult;
    }

		/// <summary>
		/// Begins an asynchronous call to the getConferenceUser web service method.
		/// </summary>
		/// <param name="conferenceId">The conference identifier.</param>
		/// <param name="sUserId">The user identifier.</param>
		public void GetConferenceUserAsync(string conferenceId, string sUserId)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("GetConferenceUserAsync-->", "SYCFE");
			}
			try
			{
				if (PrepareServiceParameter())
				{
					GetConferenceUserRequest Request = new GetConferenceUserRequest();
					Request.conferenceId = conferenceId;
					Request.userId = sUserId;
					// Dispatches only; the user arrives through GetConferenceUserCompleted.
					m_ConferencingService.getConferenceUserAsync(Request);
				}
			}
			catch (System.Exception oException)
			{
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("GetConferenceUserAsync--<", "SYCFE");
			}
		}

		/// <summary>
		/// Gets the web connector user properties.
		/// </summary>
		/// <param name="connectorId">The connector identifier.</param>
		/// <param name="locale">The locale.</param>
		/// <param name="userId">The user identifier.</param>
		/// <returns>GetWebConnectorUserPropertiesResultArgs.</returns>
		public GetWebConnectorUserPropertiesResultArgs GetWebConnectorUserProperties(int connectorId, string locale, string userId)
    {
      // connectorId is turned into text with ToString for the entry trace; the request carries it
      // as an int.
      TWE("GetWebConnectorUserProperties", "ConnectorId = '" + connectorId.ToString() + "' - Locale = '" + locale + "' - UserId = '" + userId + "'");
      GetWebConnectorUserPropertiesResultArgs oResult = new GetWebConnectorUserPropertiesResultArgs();
      GetWebConnectorUserPropertiesReply oReply = null;
      try
      {
        if (PrepareServiceParameter())
        {
          GetWebConnectorUserPropertiesRequest Request = new GetWebConnectorUserPropertiesRequest();
          Request.connectorId = connectorId;
          Request.locale = locale;
          Request.userId = userId;
          oReply = m_ConferencingService.getWebConnectorUserProperties(Request);
          // The whole reply object is handed to the result, which decides how to read it.
          oResult.ChangeTo(oReply);
        }
      }
      catch (System.Exception oException)
      {
        oResult.ChangeTo(oException);
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      TWL("GetWebConnectorUserProperties", oResult);
      return oResult;
    }

		/// <summary>
		/// Sets the web connector user properties.
		/// </summary>
		/// <param name="connectorId">The connector identifier.</param>
		/// <param name="properties">The properties.</param>
		/// <param name="userId">The user identifier.</param>
		/// <returns>ServiceResultArgs.</returns>
		public ServiceResultArgs SetWebConnectorUserProperties(int connectorId, ConfigurationPropertyDTO[] properties, string userId)
    {
      // properties must not be null, because ToString is called on it for the trace before the try
      // block. For an array this prints the type name, not the elements.
      TWE("SetWebConnectorUserProperties", "ConnectorId = '" + connectorId.ToString() + "' - Properties = '" + properties.ToString() + "' - UserId = '" + userId + "'");
      ServiceResultArgs oResult = new ServiceResultArgs(false);
      SetWebConnectorUserPropertiesReply oReply = null;
      try
      {
        if (PrepareServiceParameter())
        {
          SetWebConnectorUserPropertiesRequest Request = new SetWebConnectorUserPropertiesRequest();
          Request.connectorId = connectorId;
          Request.properties = properties;
          Request.userId = userId;
          oReply = m_ConferencingService.setWebConnectorUserProperties(Request);
          // The outcome is the reply's connectorValid flag. A reply that arrives with
          // connectorValid false is therefore reported as unsuccessful.
          oResult.ChangeTo(oReply.connectorValid);
        }
      }
      catch (System.Exception oException)
      {
        oResult.ChangeTo(oException);
        Siemens.Diagnostics.Failure.DoStackTrace(oException);
        ServiceInfo = null;
      }
      TWL("SetWebConnectorUserProperties", oResult);
      return oResult;
    }

		/// <summary>
		/// Gets all conferences for user.
		/// </summary>
		/// <param name="userId">The user identifier.</param>
		/// <returns>ConferenceLightDTO[].</returns>
		public ConferenceLightDTO[] GetConferencesForUser(string userId)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("GetConferencesForUser-->", "SYCFE");
			}
			// Stays null when no server was prepared or the call threw. Otherwise it holds
			// whatever array the server returned, which may be empty.
			ConferenceLightDTO[] ConferencesForUserInfoArray = null;
			try
			{
				if (PrepareServiceParameter())
				{
					GetConferencesForUserRequest Request = new GetConferencesForUserRequest();
					Request.userId = userId;
					ConferencesForUserInfoArray = m_ConferencingService.getConferencesForUser(Request);
				}
			}
			catch (System.Exception oException)
			{
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}

			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("GetConferencesForUser--<", "SYCFE");
			}
			return ConferencesForUserInfoArray;
		}

		/// <summary>
		/// Begins an asynchronous call to the getConferencesForUser web service method.
		/// </summary>
		/// <param name="userId">The user identifier.</param>
		public void GetConferencesForUserAsync(string userId)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("GetConferencesForUserAsync-->", "SYCFE");
			}
			try
			{
				if (PrepareServiceParameter())
				{
					GetConferencesForUserRequest Request = new GetConferencesForUserRequest();
					Request.userId = userId;
					// Dispatches only; the array arrives through GetConferencesForUserCompleted.
					m_ConferencingService.getConferencesForUserAsync(Request);
				}
			}
			catch (System.Exception oException)
			{
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("GetConferencesForUserAsync--<", "SYCFE");
			}
		}

		/// <summary>
		/// Locks or unlocks a conference
		/// </summary>
		/// <param name="conferenceId">The conference identifier.</param>
		/// <param name="bLock">true = conference should be lock<br />
		/// false = conference should be unclock.</param>
		/// <returns>true = if conference could be locked</returns>
		public bool LockConference(string conferenceId, bool bLock)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("LockConference-->", "SYCFE");
			}
			LockConferenceReply lockConferenceReplyValue = null;
			try
			{
				if (PrepareServiceParameter())
				{
					LockConferenceRequest Request = new LockConferenceRequest();
					Request.conferenceId = conferenceId;
					// The @ prefix lets the generated field named lock, a C# keyword, be used as
					// an identifier. The same bLock value either locks or unlocks the conference.
					Request.@lock = bLock;
					lockConferenceReplyValue = m_ConferencingService.lockConference(Request);
				}
			}
			catch (System.Exception oException)
			{
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}

			// Unlocking goes through the same check, so true means a reply arrived, not that the
			// conference is now locked.
			if (lockConferenceReplyValue == null)
			{
				TWL("LockConference", false);
				return false;
			}
			TWL("LockConference", true);
			return true;
		}

		/// <summary>
		/// Locks the conference ex.
		/// </summary>
		/// <param name="sConferenceId">The s conference id.</param>
		/// <param name="bLock">if set to <c>true</c> [b lock].</param>
		/// <returns>ServiceResultArgs.</returns>
		public ServiceResultArgs LockConferenceEx(string sConferenceId, bool bLock)
		{
			TWE("LockConferenceEx", "ConferenceId = '" + sConferenceId + "'");
			// Starts as unsuccessful, so false is returned when no server can be prepared.
			ServiceResultArgs oResult = new ServiceResultArgs(false);
			LockConferenceReply lockConferenceReplyValue = null;
			try
			{
				if (PrepareServiceParameter())
				{
					LockConferenceRequest Request = new LockConferenceRequest();
					Request.conferenceId = sConferenceId;
					Request.@lock = bLock;
					lockConferenceReplyValue = m_ConferencingService.lockConference(Request);
					// Success is judged only by whether a reply arrived, for both lock and unlock
					// requests.
					oResult.ChangeTo(lockConferenceReplyValue != null);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("LockConferenceEx", oResult);
			return oResult;
		}

		/// <summary>
		/// Begins an asynchronous call to the lockConference web service method.
		/// </summary>
		/// <param name="conferenceId">The conference identifier.</param>
		/// <param name="bLock">if set to <c>true</c> [b lock].</param>
		public void LockConferenceAsync(string conferenceId, bool bLock)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("LockConferenceAsync-->", "SYCFE");
			}
			try
			{
				if (PrepareServiceParameter())
				{
					LockConferenceRequest Request = new LockConferenceRequest();
					Request.conferenceId = conferenceId;
					Request.@lock = bLock;
					// Dispatches only; completion is reported through LockConferenceCompleted.
					m_ConferencingService.lockConferenceAsync(Request);
				}
			}
			catch (System.Exception oException)
			{
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("LockConferenceAsync--<", "SYCFE");
			}
		}

		/// <summary>
		/// Mutes or unmutes the conference
		/// </summary>
		/// <param name="conferenceId">The conference identifier.</param>
		/// <param name="bMute">true = conference should be muted<br />
		///   false = conference should be unmuted</param>
		/// <returns>true = if conference could be muted or unmuted</returns>
		public bool MuteConference(string conferenceId, bool bMute)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("MuteConference-->", "SYCFE");
			}
			MuteConferenceReply muteConferenceReplyValue = null;
			try
			{
				if (PrepareServiceParameter())
				{
					MuteConferenceRequest Request = new MuteConferenceRequest();
					Request.conferenceId = conferenceId;
					Request.mute = bMute;
					// bMute selects muting or unmuting within the same request type.
					muteConferenceReplyValue = m_ConferencingService.muteConference(Request);
				}
			}
			catch (System.Exception oException)
			{
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}

			// A non-null reply counts as success for both mute and unmute.
			if (muteConferenceReplyValue == null)
			{
				TWL("MuteConference", false);
				return false;
			}
			TWL("MuteConference", true);
			return true;
		}

		/// <summary>
		/// Mutes the conference ex.
		/// </summary>
		/// <param name="sConferenceId">The s conference id.</param>
		/// <param name="bMute">if set to <c>true</c> [b mute].</param>
		/// <returns>ServiceResultArgs.</returns>
		public ServiceResultArgs MuteConferenceEx(string sConferenceId, bool bMute)
		{
			TWE("MuteConferenceEx", "ConferenceId = '" + sConferenceId + "'");
			ServiceResultArgs oResult = new ServiceResultArgs(false);
			MuteConferenceReply muteConferenceReplyValue = null;
			try
			{
				if (PrepareServiceParameter())
				{
					MuteConferenceRequest Request = new MuteConferenceRequest();
					Request.conferenceId = sConferenceId;
					Request.mute = bMute;
					muteConferenceReplyValue = m_ConferencingService.muteConference(Request);
					// A non-null reply is the only success test.
					oResult.ChangeTo(muteConferenceReplyValue != null);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("MuteConferenceEx", oResult);
			return oResult;
		}

		/// <summary>
		/// Begins an asynchronous call to the muteConference web service method.
		/// </summary>
		/// <param name="conferenceId">The conference identifier.</param>
		/// <param name="bMute">if set to <c>true</c> [b mute].</param>
		public void MuteConferenceAsync(string conferenceId, bool bMute)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("MuteConferenceAsync-->", "SYCFE");
			}
			try
			{
				if (PrepareServiceParameter())
				{
					MuteConferenceRequest Request = new MuteConferenceRequest();
					Request.conferenceId = conferenceId;
					Request.mute = bMute;
					// Dispatches only; the reply reaches subscribers of MuteConferenceComplete.
					m_ConferencingService.muteConferenceAsync(Request);
				}
			}
			catch (System.Exception oException)
			{
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("MuteConferenceAsync--<", "SYCFE");
			}
		}

		/// <summary>
		/// Mutes or unmutes a conference participant
		/// </summary>
		/// <param name="conferenceId">The conference identifier.</param>
		/// <param name="participantId">The participant identifier.</param>
		/// <param name="bMute">true = the participant should be muted<br />
		/// false = the participsnt should be unmuted</param>
		/// <returns>true = if the participant could be muted or unmuted</returns>
		public bool MuteParticipant(
				string conferenceId,
				string participantId,
				bool bMute)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("MuteParticipant-->", "SYCFE");
			}
			MuteParticipantReply muteParticipantReplyValue = null;
			try
			{
				if (PrepareServiceParameter())
				{
					MuteParticipantRequest Request = new MuteParticipantRequest();
					Request.conferenceId = conferenceId;
					// The participant id is sent in the request's userId field.
					Request.userId = participantId;
					Request.mute = bMute;
					muteParticipantReplyValue = m_ConferencingService.muteParticipant(Request);
				}
			}
			catch (System.Exception oException)
			{
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}

			// A null reply, whether from no server or from a failed call, gives false.
			if (muteParticipantReplyValue == null)
			{
				TWL("MuteParticipant", false);
				return false;
			}
			TWL("MuteParticipant", true);
			return true;
		}


		/// <summary>
		/// Mutes the participant ex.
		/// </summary>
		/// <param name="sConferenceId">The s conference id.</param>
		/// <param name="sParticipantId">The s participant id.</param>
		/// <param name="bMute">if set to <c>true</c> [b mute].</param>
		/// <returns>ServiceResultArgs.</returns>
		public ServiceResultArgs MuteParticipantEx(string sConferenceId, string sParticipantId, bool bMute)
		{
			TWE("MuteParticipantEx", "ConferenceId = '" + sConferenceId + "' - ParticipantId = '" + sParticipantId + "'");
			ServiceResultArgs oResult = new ServiceResultArgs(false);
			MuteParticipantReply muteParticipantReplyValue = null;
			try
			{
				if (PrepareServiceParameter())
				{
					MuteParticipantRequest Request = new MuteParticipantRequest();
					Request.conferenceId = sConferenceId;
					Request.userId = sParticipantId;
					Request.mute = bMute;
					// Sends the same userId mapping as MuteParticipant, and success again means
					// only that a reply arrived.
					muteParticipantReplyValue = m_ConferencingService.muteParticipant(Request);
					oResult.ChangeTo(muteParticipantReplyValue != null);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("MuteParticipantEx", oResult);
			return oResult;
		}

		/// <summary>
		/// Begins an asynchronous call to the muteParticipant web service method.
		/// </summary>
		/// <param name="conferenceId">The conference identifier.</param>
		/// <param name="participantId">The participant identifier.</param>
		/// <param name="bMute">if set to <c>true</c> [b mute].</param>
		public void MuteParticipantAsync(
				string conferenceId,
				string participantId,
				bool bMute)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("MuteParticipantAsync-->", "SYCFE");
			}
			try
			{
				if (PrepareServiceParameter())
				{
					MuteParticipantRequest Request = new MuteParticipantRequest();
					Request.conferenceId = conferenceId;
					Request.userId = participantId;
					Request.mute = bMute;
					// Dispatches only; completion is reported through MuteParticipantCompleted.
					m_ConferencingService.muteParticipantAsync(Request);
				}
			}
			catch (System.Exception oException)
			{
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("MuteParticipantAsync--<", "SYCFE");
			}
		}

		/// <summary>
		/// Terminates the conference.
		/// </summary>
		/// <param name="sConferenceId">The s conference id.</param>
		/// <returns>ServiceResultArgs.</returns>
		public ServiceResultArgs TerminateConferenceEx(string sConferenceId)
		{
			TWE("TerminateConferenceEx", "ConferenceId = '" + sConferenceId + "'");
			ServiceResultArgs oResult = new ServiceResultArgs(false);
			TerminateConferenceReply terminateConferenceReplyValue = null;
			try
			{
				if (PrepareServiceParameter())
				{
					TerminateConferenceRequest Request = new TerminateConferenceRequest();
					Request.conferenceId = sConferenceId;
					terminateConferenceReplyValue = m_ConferencingService.terminateConference(Request);
					// Success means a reply arrived; the reply itself is not kept.
					oResult.ChangeTo(terminateConferenceReplyValue != null);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("TerminateConferenceEx", oResult);
			return oResult;
		}

		/// <summary>
		/// Terminates the conference asynchronous ex.
		/// </summary>
		/// <param name="sConferenceId">The s conference id.</param>
		/// <returns>ServiceResultArgs.</returns>
		public ServiceResultArgs TerminateConferenceAsyncEx(string sConferenceId)
		{
			TWE("TerminateConferenceAsyncEx", "ConferenceId = '" + sConferenceId + "'");
			ServiceResultArgs oResult = new ServiceResultArgs(false);
			try
			{
				if (PrepareServiceParameter())
				{
					TerminateConferenceRequest Request = new TerminateConferenceRequest();
					Request.conferenceId = sConferenceId;
					// Dispatches only. The server's answer arrives later through
					// TerminateConferenceCompleted.
					m_ConferencingService.terminateConferenceAsync(Request);
					// Success set here means the request was handed to the proxy, not that the
					// conference has ended.
					oResult.ChangeTo(true);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("TerminateConferenceAsyncEx", oResult);
			return oResult;
		}


		/// <summary>
		/// Add's a webconference to an oven conference.
		/// </summary>
		/// <param name="conferenceId">conference-Id</param>
		/// <param name="requesterId">user Id making the change</param>
		/// <param name="webConference">WebData object</param>
		/// <returns>AddWebConferenceReply object</returns>
		public AddWebConferenceResultArgs AddWebConference(string conferenceId, string requesterId, WebDataDTO webConference)
		{
			TWE("AddWebConference", "");
			// Stays null unless the call returns; it is then passed to the result as a whole.
			AddWebConferenceReply addWebConferenceReplyValue = null;
			AddWebConferenceResultArgs oResult = new AddWebConferenceResultArgs();
			try
			{
				if (PrepareServiceParameter())
				{
					AddWebConferenceRequest Request = new AddWebConferenceRequest();
					Request.conferenceId = conferenceId;
					Request.requesterId = requesterId;
					Request.webData = webConference;
					addWebConferenceReplyValue = m_ConferencingService.addWebConference(Request);
					// The full reply goes into the result. A null reply is passed on unchanged,
					// and the result decides how to interpret it.
					oResult.ChangeTo(addWebConferenceReplyValue);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			// Traces the result through its ToString rather than passing the object to TWL.
			TWL("AddWebConference", oResult.ToString());
			return oResult;
		}


		/// <summary>
		/// Begins an asynchronous call to the addWebConference
		/// </summary>
		/// <param name="conferenceId">conference-Id</param>
		/// <param name="requesterId">user Id making the change</param>
		/// <param name="webConference">WebData object</param>
		public ServiceResultArgs AddWebConferenceAsync(string conferenceId, string requesterId, WebDataDTO webConference)
		{
			TWE("AddWebConferenceAsync", "");
			// Built with the parameterless constructor, so the no-server path returns that initial
			// state.
			ServiceResultArgs oResult = new ServiceResultArgs();
			try
			{
				if (PrepareServiceParameter())
				{
					AddWebConferenceRequest Request = new AddWebConferenceRequest();
					Request.conferenceId = conferenceId;
					Request.requesterId = requesterId;
					Request.webData = webConference;
					// Dispatches only; the reply is delivered through AddWebConferenceCompleted.
					m_ConferencingService.addWebConferenceAsync(Request);
					// True here only confirms that the request was dispatched.
					oResult.ChangeTo(true);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("AddWebConferenceAsync", oResult.Successful);
			return oResult;
		}


		/// <summary>
		/// Updates a conference.
		/// </summary>
		/// <param name="conference">The ConferenceData object</param>
		/// <param name="requesterId">user Id making the change</param>
		/// <returns>UpdateConferenceReply object</returns>
		public ConferenceDtoResultArgs UpdateConference(ConferenceDataDTO conference, string requesterId)
		{
			TWE("UpdateConference", "");
			UpdateConferenceReply updateConferenceReplyValue = null;
			ConferenceDtoResultArgs oResult = new ConferenceDtoResultArgs();
			try
			{
				if (PrepareServiceParameter())
				{
					UpdateConferenceRequest Request = new UpdateConferenceRequest();
					Request.data = conference;
					Request.requesterId = requesterId;
					updateConferenceReplyValue = m_ConferencingService.updateConference(Request);
					// The result takes the reply's updatedConference, so the caller sees the
					// server's copy after the change.
					oResult.ChangeTo(updateConferenceReplyValue.updatedConference);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("UpdateConference", oResult.ToString());
			return oResult;
		}

		/// <summary>
		/// Begins an asynchronous call to the updateConference
		/// </summary>
		/// <param name="conference">The ConferenceData object</param>
		/// <param name="requesterId">user Id making the change</param>
		public ServiceResultArgs UpdateConferenceAsync(ConferenceDataDTO conference, string requesterId)
		{
			TWE("UpdateConferenceAsync", "");
			ServiceResultArgs oResult = new ServiceResultArgs();
			try
			{
				if (PrepareServiceParameter())
				{
					UpdateConferenceRequest Request = new UpdateConferenceRequest();
					Request.data = conference;
					Request.requesterId = requesterId;
					// The constructor relays no updateConference completion, so the outcome of
					// this request does not reach any event of this class.
					m_ConferencingService.updateConferenceAsync(Request);
					// True means the request was dispatched; it says nothing about whether the
					// update succeeded.
					oResult.ChangeTo(true);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("UpdateConferenceAsync", oResult.Successful);
			return oResult;
		}


		/// <summary>
		/// Updates the data of one occurrence of a conference. If a single occurrence of a series is updated the recurrence pattern changed to exemtion. All other previously updated occurences will be overwritten.
		/// </summary>
		/// <param name="conferenceId">conference Id</param>
		/// <param name="calenderData">Byte array of new occurrence data</param>
		/// <param name="recurrenceId">The recurrence-ID to identify the occurrence</param>
		/// <param name="requesterId">user Id making the change</param> 
		/// <returns></returns>
		public ConferenceDtoResultArgs UpdateOccurrence(string conferenceId, byte[] calenderData, string recurrenceId, string requesterId)
		{
			TWE("UpdateOccurrence", "");
			UpdateOccurrenceReply updateOccurrenceReplyValue = null;
			ConferenceDtoResultArgs oResult = new ConferenceDtoResultArgs();
			try
			{
				if (PrepareServiceParameter())
				{
					UpdateOccurrenceRequest Request = new UpdateOccurrenceRequest();
					Request.conferenceId = conferenceId;
					// The byte array is passed through unchanged into the request's calendarData
					// field.
					Request.calendarData = calenderData;
					Request.requesterId = requesterId;
					Request.recurrenceId = recurrenceId;
					updateOccurrenceReplyValue = m_ConferencingService.updateOccurrence(Request);
					// Only whether a reply came back is recorded; no conference data is passed
					// into the result.
					oResult.ChangeTo(updateOccurrenceReplyValue != null);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("UpdateOccurrence", oResult.ToString());
			return oResult;
		}

		/// <summary>
		/// Begins an asynchronous call to the updateOccurrence web service method.
		/// </summary>
		/// <param name="conferenceId">The conference id.</param>
		/// <param name="calenderData">The calender data.</param>
		/// <param name="recurrenceId">The recurrence id.</param>
		/// <param name="requesterId">The requester id.</param>
		public ServiceResultArgs UpdateOccurrenceAsync(string conferenceId, byte[] calenderData, string recurrenceId, string requesterId)
		{
			TWE("UpdateOccurrenceAsync", "");
			ServiceResultArgs oResult = new ServiceResultArgs();
			try
			{
				if (PrepareServiceParameter())
				{
					UpdateOccurrenceRequest Request = new UpdateOccurrenceRequest();
					Request.conferenceId = conferenceId;
					Request.calendarData = calenderData;
					Request.requesterId = requesterId;
					Request.recurrenceId = recurrenceId;
					// No updateOccurrence completion is relayed by the constructor, so this class
					// raises no event for the result.
					m_ConferencingService.updateOccurrenceAsync(Request);
					// True only confirms dispatch.
					oResult.ChangeTo(true);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("UpdateOccurrenceAsync", oResult.Successful);
			return oResult;
		}


		/// <summary>
		/// Deletes an Occurrence
		/// </summary>
		/// <param name="sConferenceId">confernceId</param>
		/// <param name="sRecurrenceId">recurrentId</param>
		/// <param name="sRequesterId">requesterId</param>
		/// <returns>reply of removeOccurrence in serviceResultArgs</returns>
		public ServiceResultArgs DeleteOccurrence(string sConferenceId, string sRecurrenceId, string sRequesterId)
		{
			// Entry and exit are traced under the name DeleteOccurrenceEx.
			TWE("DeleteOccurrenceEx", " ConferenceId = '" + sConferenceId + "'; RecurrenceId = '" + sRecurrenceId + "'; RequesterId = '" + sRequesterId + "'");
			// Starts as unsuccessful, so the no-server path reports false.
			ServiceResultArgs oResult = new ServiceResultArgs(false);
			DeleteOccurrenceReply deleteOccurrenceReplyValue = null;
			try
			{
				if (PrepareServiceParameter())
				{
					DeleteOccurrenceRequest Request = new DeleteOccurrenceRequest();
					Request.conferenceId = sConferenceId;
					Request.recurrenceId = sRecurrenceId;
					Request.requesterId = sRequesterId;
					deleteOccurrenceReplyValue = m_ConferencingService.deleteOccurrence(Request);
					// Success means a reply arrived; the reply's contents are not used.
					oResult.ChangeTo(deleteOccurrenceReplyValue != null);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("DeleteOccurrenceEx", oResult);
			return oResult;
		}

		/// <summary>
		/// Begins an asynchronous call to the deleteOccurrence web service method.
		/// </summary>
		/// <param name="sConferenceId">The parameter conferenceId.</param>
		/// <param name="sRecurrenceId">The parameter recurrent id.</param>
		/// <param name="sRequesterId">The parameter requester id.</param>
		public void DeleteOccurrenceAsync(string sConferenceId, string sRecurrenceId, string sRequesterId)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("DeleteOccurrenceAsync-->", "SYCFE");
			}
			try
			{
				if (PrepareServiceParameter())
				{
					DeleteOccurrenceRequest Request = new DeleteOccurrenceRequest();
					Request.conferenceId = sConferenceId;
					Request.recurrenceId = sRecurrenceId;
					Request.requesterId = sRequesterId;
					// No deleteOccurrence completion is relayed, so callers of this method receive
					// no event for it from this class.
					m_ConferencingService.deleteOccurrenceAsync(Request);
				}
			}
			catch (System.Exception oException)
			{
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("DeleteOccurrenceAsync--<", "SYCFE");
			}
		}

		/// <summary>
		/// Activates the conference.
		/// </summary>
		/// <param name="sConferenceId">The s conference id.</param>
		/// <returns>ServiceResultArgs.</returns>
		public ServiceResultArgs ActivateConference(string sConferenceId)
		{
			TWE("ActivateConference", "ConferenceId = '" + sConferenceId + "'");
			ServiceResultArgs oResult = new ServiceResultArgs(false);
			ActivateConferenceReply activateConferenceReplyValue = null;
			try
			{
				if (PrepareServiceParameter())
				{
					ActivateConferenceRequest Request = new ActivateConferenceRequest();
					Request.conferenceId = sConferenceId;
					activateConferenceReplyValue = m_ConferencingService.activateConference(Request);
					// Success is judged only by whether a reply arrived.
					oResult.ChangeTo(activateConferenceReplyValue != null);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("ActivateConference", oResult);
			return oResult;
		}

		/// <summary>
		/// Begins an asynchronous call to the activateConference web service method.
		/// </summary>
		/// <param name="conferenceId">The conference identifier.</param>
		public void ActivateConferenceAsync(string conferenceId)
		{
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("ActivateConferenceAsync-->", "SYCFE");
			}
			try
			{
				if (PrepareServiceParameter())
				{
					ActivateConferenceRequest Request = new ActivateConferenceRequest();
					Request.conferenceId = conferenceId;
					// No activateConference completion is relayed by the constructor, so no event
					// of this class reports this result.
					m_ConferencingService.activateConferenceAsync(Request);
				}
			}
			catch (System.Exception oException)
			{
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			if (Siemens.Diagnostics.Trace.Active)
			{
				Siemens.Diagnostics.Trace.WriteLine("ActivateConferenceAsync--<", "SYCFE");
			}
		}

		/// <summary>
		/// Gets the conference notification.
		/// </summary>
		/// <param name="notificationType">Type of the notification.</param>
		/// <param name="triggerType">Type of the trigger.</param>
		/// <param name="conferenceId">The conference identifier.</param>
		/// <param name="userId">The user identifier.</param>
		/// <param name="locale">The locale.</param>
		/// <param name="mediaTypes">The media types.</param>
		/// <returns>GetConferenceNotificationResultArgs.</returns>
		public GetConferenceNotificationResultArgs GetConferenceNotification(int notificationType, int triggerType, string conferenceId, string userId, string locale, int[] mediaTypes)
		{
			// The int arguments are turned into text for the entry trace; the request carries them
			// as ints.
			TWE("GetConferenceNotification", "NotificationType = '" + notificationType.ToString() + "' - TriggerType = '" + triggerType.ToString() + "'' - ConferenceId = '" + conferenceId + "'' - UserId = '" + userId + "'' - Locale = '" + locale + "'");
			GetConferenceNotificationResultArgs oResult = new GetConferenceNotificationResultArgs();
			GetConferenceNotificationReply oReply = null;
			try
			{
				if (PrepareServiceParameter())
				{
					GetConferenceNotificationRequest Request = new GetConferenceNotificationRequest();
					Request.conferenceId = conferenceId;
					Request.notificationType = notificationType;
					Request.userId = userId;
					Request.triggerType = triggerType;
					Request.locale = locale;
					// The media type array is passed through as given, including null.
					Request.mediaTypes = mediaTypes;
					oReply = m_ConferencingService.getConferenceNotification(Request);
					// The whole reply is handed to the result, which decides how to read it.
					oResult.ChangeTo(oReply);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("GetConferenceNotification", oResult);
			return oResult;
		}

		/// <summary>
		/// Gets the conference occurrence notification.
		/// </summary>
		/// <param name="notificationType">Type of the notification.</param>
		/// <param name="triggerType">Type of the trigger.</param>
		/// <param name="conferenceId">The conference identifier.</param>
		/// <param name="recurrenceId">The recurrence identifier.</param>
		/// <param name="userId">The user identifier.</param>
		/// <param name="locale">The locale.</param>
		/// <returns>GetConferenceOccurrenceNotificationResultArgs.</returns>
		public GetConferenceOccurrenceNotificationResultArgs GetConferenceOccurrenceNotification(int notificationType, int triggerType, string conferenceId, string recurrenceId, string userId, string locale)
		{
			TWE("GetConferenceOccurrenceNotification", "NotificationType = '" + notificationType.ToString() + "' - TriggerType = '" + triggerType.ToString() + "'' - ConferenceId = '" + conferenceId + "' - RecurrenceId = '" + recurrenceId + "'' - UserId = '" + userId + "'' - Locale = '" + locale + "'");
			GetConferenceOccurrenceNotificationResultArgs oResult = new GetConferenceOccurrenceNotificationResultArgs();
			GetConferenceOccurrenceNotificationReply oReply = null;
			try
			{
				if (PrepareServiceParameter())
				{
					GetConferenceOccurrenceNotificationRequest Request = new GetConferenceOccurrenceNotificationRequest();
					Request.conferenceId = conferenceId;
					Request.notificationType = notificationType;
					Request.userId = userId;
					Request.triggerType = triggerType;
					Request.locale = locale;
					Request.recurrenceId = recurrenceId;
					// Unlike GetConferenceNotification, this request carries a recurrence id and
					// no media types.
					oReply = m_ConferencingService.getConferenceOccurrenceNotification(Request);
					// The full reply goes into the result as received.
					oResult.ChangeTo(oReply);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("GetConferenceOccurrenceNotification", oResult);
			return oResult;
		}

		/// <summary>
		/// Gets the conference notification localized.
		/// </summary>
		/// <param name="notificationType">Type of the notification.</param>
		/// <param name="triggerType">Type of the trigger.</param>
		/// <param name="conferenceId">The conference identifier.</param>
		/// <param name="locales">The locales.</param>
		/// <param name="mediaTypes">The media types.</param>
		/// <returns>GetConferenceNotificationLocalizedResultArgs.</returns>
		public GetConferenceNotificationLocalizedResultArgs GetConferenceNotificationLocalized(int notificationType, int triggerType, string conferenceId, string[] locales, int[] mediaTypes)
		{
			// A null locales array is traced as empty text, because concatenating a null string
			// adds nothing. A non-null array prints its type name, not its locales.
			TWE("GetConferenceNotificationLocalized", "NotificationType = '" + notificationType.ToString() + "' - TriggerType = '" + triggerType.ToString() + "'' - ConferenceId = '" + conferenceId + "'' - Locales = '" + (null == locales ? null : locales.ToString()) + "'");
			GetConferenceNotificationLocalizedResultArgs oResult = new GetConferenceNotificationLocalizedResultArgs();
			GetConferenceNotificationLocalizedReply oReply = null;
			try
			{
				if (PrepareServiceParameter())
				{
					GetConferenceNotificationLocalizedRequest Request = new GetConferenceNotificationLocalizedRequest();
					Request.conferenceId = conferenceId;
					Request.notificationType = notificationType;
					Request.triggerType = triggerType;
					Request.mediaTypes = mediaTypes;
					// Several locales are sent in one request, and no user id is set on it.
					Request.locales = locales;
					oReply = m_ConferencingService.getConferenceNotificationLocalized(Request);
					// The reply is passed to the result as a whole.
					oResult.ChangeTo(oReply);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("GetConferenceNotification", oResult);
			return oResult;
		}

		/// <summary>
		/// Gets the web conference link.
		/// </summary>
		/// <param name="conferenceId">The conference identifier.</param>
		/// <param name="userId">The user identifier.</param>
		/// <returns>GetWebConferenceLinkResultArgs.</returns>
		public GetWebConferenceLinkResultArgs GetWebConferenceLink(string conferenceId, string userId)
		{
			TWE("GetWebConferenceLink", "ConferenceId = '" + conferenceId + "' - UserId = '" + userId + "'");
			GetWebConferenceLinkResultArgs oResult = new GetWebConferenceLinkResultArgs();
			GetWebConferenceLinkReply oReply = null;
			try
			{
				if (PrepareServiceParameter())
				{
					GetWebConferenceLinkRequest Request = new GetWebConferenceLinkRequest();
					Request.conferenceId = conferenceId;
					Request.userId = userId;
					// Both ids are sent, and the reply is passed into the result as a whole.
					oReply = m_ConferencingService.getWebConferenceLink(Request);
					oResult.ChangeTo(oReply);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("GetWebConferenceLink", oResult);
			return oResult;
		}

		/// <summary>
		/// Gets the available web connectors.
		/// </summary>
		/// <returns>GetAvailableWebConnectorsResultArgs.</returns>
		public GetAvailableWebConnectorsResultArgs GetAvailableWebConnectors()
		{
			TWE("GetAvailableWebConnectors", "");
			GetAvailableWebConnectorsResultArgs oResult = new GetAvailableWebConnectorsResultArgs();
			WebConnectorDTO[] oReply = null;
			try
			{
				if (PrepareServiceParameter())
				{
					GetAvailableWebConnectorsRequest Request = new GetAvailableWebConnectorsRequest();
					// The request is sent with no fields set, so the server answers with its full
					// list of connectors.
					oReply = m_ConferencingService.getAvailableWebConnectors(Request);
					// The connector array goes into the result as returned, whether null, empty or
					// filled.
					oResult.ChangeTo(oReply);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("GetAvailableWebConnectors", oResult);
			return oResult;
		}

		/// <summary>
		/// Gets the bridge numbers.
		/// </summary>
		/// <returns>GetBridgeNumbersResultArgs.</returns>
		public GetBridgeNumbersResultArgs GetBridgeNumbers()
		{
			TWE("GetBridgeNumbers", "");
			GetBridgeNumbersResultArgs oResult = new GetBridgeNumbersResultArgs();
			GetBridgeNumbersReply oReply = null;
			try
			{
				if (PrepareServiceParameter())
				{
					GetBridgeNumbersRequest Request = new GetBridgeNumbersRequest();
					// The request carries no fields, and the reply is stored in the result as a
					// whole.
					oReply = m_ConferencingService.getBridgeNumbers(Request);
					oResult.ChangeTo(oReply);
				}
			}
			catch (System.Exception oException)
			{
				oResult.ChangeTo(oException);
				Siemens.Diagnostics.Failure.DoStackTrace(oException);
				ServiceInfo = null;
			}
			TWL("GetBridgeNumbers", oResult);
			return oResult;
		}

		/// <summary>
		/// Gives derived classes the same proxy instance, so their calls use the URL, proxy and
		/// header that SetParameter last set.
		/// </summary>
		protected Siemens.Symphonia.Services.ConferencingWebService.Conferencing_Service WebService
		{
			get
			{
				return m_ConferencingService;
			}
		}

		/// <summary>
		/// Writes an entry trace line. For example, TWE("GetConferenceEx", "ConferenceId = '7'")
		/// writes "GetConferenceEx (E) - ConferenceId = '7'", while an empty parameter text writes
		/// just "GetConferenceEx (E)". The text is built even when tracing is off.
		/// </summary>
		private void TWE(string sName, string sParameters)
		{
			if (string.IsNullOrEmpty(sParameters))
			{
				TW(sName + " (E)");
			}
			else
			{
				TW(sName + " (E) - " + sParameters);
			}
		}

		/// <summary>
		/// Writes an exit trace line. For example, TWL("StartConference", true) writes
		/// "StartConference (L) - Return = True", and a null return value writes "StartConference
		/// (L)".
		/// </summary>
		private void TWL(string sName, object oReturn)
		{
			if (oReturn == null)
			{
				TW(sName + " (L)");
			}
			else
			{
				TW(sName + " (L) - Return = " + oReturn.ToString());
			}
		}

    /// <summary>
    /// Checks Trace.Active itself, so TWE and TWL can call it without checking first. Lines go to
    /// the SYCFE category.
    /// </summary>
    private void TW(string sText)
    {
      if (!Siemens.Diagnostics.Trace.Active)
      {
        return;
      }
			Siemens.Diagnostics.Trace.WriteLine(sText, "SYCFE");
    }
  }
}
