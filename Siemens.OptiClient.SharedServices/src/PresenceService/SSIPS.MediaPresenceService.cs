/*
 * Maintains an instant-messaging presence status for contacts, fed by a presence management
 * connection and by aggregated media update events from the event broker. Each provider Connected
 * event starts a start thread that checks the license, picks the address format from the installed
 * chat connection service and registers the statuses. It then connects the management object,
 * retrying with a randomized, growing delay, and subscribes to update events. Subscription
 * requests that arrive during a fast startup are buffered and sent as one list; later ones go one
 * by one, by default on a background thread. Every Disconnected event runs Stopp on its own
 * thread, which resets all statuses to unknown.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common;
using ComponentInfo = Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Runtime;
using Siemens.Platform.Licensing;
using Siemens.Platform.Services;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.EventBrokerWebService;
using Siemens.Symphonia.Services.Exceptions;
using Siemens.Symphonia.Services.PresenceService;


namespace Siemens.OptiClient.SharedServices.PresenceService
{
  public class InstantMessagingPresenceService : Siemens.OptiClient.PresenceService.PresenceService
  {
    /// <summary>
    /// Source of the connection parameters, the KeepConnected flag and the info item list; set once
    /// in the constructor and read by nearly every method.
    /// </summary>
    private SharedServicesProvider        m_provider                  = null;
    /// <summary>
    /// Replaced on each connect attempt in InitializeInstantMessagingPresence, and the previous
    /// instance is cleaned up first; stays null until the first attempt.
    /// </summary>
    private PresenceManagement31          m_managementPresence        = null;
    /// <summary>
    /// Built once in the constructor with Start as its delegate; started on every Connected event
    /// and stopped by Stopp.
    /// </summary>
    private StartDelegateThread           m_StartDelegateThread       = null;
    private EventBrokerService            m_serviceEventBroker        = null;
    /// <summary>
    /// One handler instance is reused for every broker Subscribe and UnSubscribe call. It stays
    /// null until the management connection is up, and SubscribeInstantMessagingStatus refuses to
    /// subscribe while it is null.
    /// </summary>
    private EventHandler<EventBrokerEventArgs>
                                          m_eventhandlerInstantMessagingStatusChanged  = null;
    /// <summary>
    /// Both statuses are registered in Start. Unknown covers the Closing, Initializing and Closed
    /// states, pending subscriptions and Stopp; Undefined covers the Uninitialized state.
    /// </summary>
    private Siemens.OptiClient.PresenceService.Status m_statusUnknown = null;
    private Siemens.OptiClient.PresenceService.Status m_statusUndefined = null;
    /// <summary>
    /// Non-null only while StartAutoSubscriptions runs during a fast startup; during that time
    /// SubscribePresenceStatus collects IDs here instead of subscribing.
    /// </summary>
    private List<string>                  m_listStartupSubscriptions  = null;
    /// <summary>
    /// Reset to zero on each successful initialization; both counters appear in the subscription
    /// limit warning as "(successful/total)".
    /// </summary>
    private int                           m_iSubscriptions = 0;
    private int                           m_iSubscriptionsSuccessfull = 0;

    /// <summary>
    /// Shown in the provider's component info: added in Start, removed in Stopp, and switched
    /// between Information, Warning and Error for license and connection problems.
    /// </summary>
    private ComponentInfo.InfoItem        m_infoitemInstantMessagingPresenceService = new ComponentInfo.InfoItem("SSIPS", ComponentInfo.ComponentStates.Information, "", "");

    /// <summary>
    /// Set only once the license is Active; until then SubscribePresenceStatus rejects every
    /// request.
    /// </summary>
    private bool                          m_bLicensed = false;

    /// <summary>
    /// Localized texts are read once per type through Lng.GetString, using a section name, a key
    /// and a default text.
    /// </summary>
    static private readonly string        l_sMediaPresenceStatusTextAvailable         = Lng.GetString("InstantMessagingPresenceService", "statusInstantMessagingPresence.Available.Text", "Verfügbar");
    static private readonly string        l_sMediaPresenceStatusTextUnavailable       = Lng.GetString("InstantMessagingPresenceService", "statusInstantMessagingPresenceService.Unavailable.Text", "nicht Verfügbar");
    static private readonly string        l_sMediaPresenceStatusTextUnknown           = Lng.GetString("InstantMessagingPresenceService", "statusInstantMessagingPresence.Unknown.Text", "Unbekannt");
    static private readonly string        l_sDisconnectText                           = Lng.GetString("InstantMessagingPresenceService", "DisconnectText.Text", "MediaPresenceService is not connected");
    static private readonly string        l_sDisconnectSolutionText                   = Lng.GetString("InstantMessagingPresenceService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
    static private readonly string        l_sPridaLorMediaStatusText                 = Lng.GetString("InstantMessagingPresenceService", "Text", "PridaLor Instant Messaging Status beobachten");
    static private readonly string        l_sConnectionProblemText                    = Lng.GetString("InstantMessagingPresenceService", "ConnectionProblemText.Text", "InstantMessagingPresenceService service has lost the connection to the PridaLor server.");
    static private string                 l_sErrorNoLicensePluginText                 = Lng.GetString("InstantMessagingPresenceService", "errorNoLicensePlugin.Text", "Das Lizensierungsmodul konnte nicht gefunden werden.");
    static private string                 l_sErrorNoLicensePluginSolution             = Lng.GetString("InstantMessagingPresenceService", "errorNoLicensePlugin.Solution", "Fügen Sie das Lizensierungsmodul hinzu.");
    static private string                 l_sErrorNoLicenseText                       = Lng.GetString("InstantMessagingPresenceService", "errorNoLicense.Text", "Die Lizenz ist nicht verfügbar oder gültig.");
    static private string                 l_sErrorSubscriptionLimitReachedText        = Lng.GetString("InstantMessagingPresenceService", "errorSubscriptionLimitReached.Text", "Die maximale Anzahl an Instant-Messaging-Status-Beobachtungen wurde überschritten.");

    // **********************************************************************
    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    // **********************************************************************
    public InstantMessagingPresenceService(SharedServicesProvider provider, EventBrokerService serviceEventBroker)
      : base(provider, false, null, "im", "PridaLorInstantMessagingStatus", l_sPridaLorMediaStatusText)
    {
      try
      {
        this.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Uninitialized;
        m_provider = provider;
        this.StateChanged += MediaPresenceService_StateChanged;
        // When the provider exposes a MediaPresenceService, the service follows that object's
        // connect events instead of the provider's own.
        if (m_provider.MediaPresenceService == null)
        {
          m_provider.Connected += Provider_Connected;
          m_provider.Disconnected += Provider_Disconnected;
        }
        else
        {
          m_provider.MediaPresenceService.Connected += Provider_Connected;
          m_provider.MediaPresenceService.Disconnected += Provider_Disconnected;
        }
        m_serviceEventBroker = serviceEventBroker;
        // Created here but not started; Provider_Connected starts it, so Start always runs off the
        // event-raising thread.
        m_StartDelegateThread = new StartDelegateThread("InstantMessagingPresenceServiceStartDelegateThread"
                                    , System.Threading.ThreadPriority.BelowNormal
                                    , 2300
                                    , new Siemens.Runtime.Threading.MethodDelegate(Start)
                                    , null);


      }
      catch (Exception ex)
      {
        // Exceptions are reported instead of thrown, so the object is still built even if event
        // wiring fails partway.
        Failure.DoException(ex);
      }
    }

    // **********************************************************************
    /// <summary>
    /// Checks the license, registers the states and initializes the management and event broker access.
    /// </summary>
    // **********************************************************************
    private void Start()
    {
      try
      {
        TWE("Start", null);
        m_provider.AddInfoItem(m_infoitemInstantMessagingPresenceService);
        // Without a license service, Start returns early. ServiceState stays Uninitialized and
        // m_bLicensed stays false, so no subscription is ever accepted.
        ILicenseService licenseService = Siemens.Platform.Services.Service.GetService(typeof(ILicenseService)) as ILicenseService;

        if (licenseService == null)
        {
          TWL("Start", "No LicenseService");
          return;
        }

        // The Xmp feature is requested first and the Ocs feature second; the error state is set
        // only when both requests return null.
        string strFeature = "Siemens.OptiClient.XmpProvider.XmpProvider";

        License license = licenseService.RequestLicense(strFeature);
        if (license == null)
        {
          TW("no license for Xmp provider available");
          strFeature = "Siemens.OptiClient.OcsProvider.OcsProvider";

          license = licenseService.RequestLicense(strFeature);
          if (license == null)
          {
            TW("no license for OCS provider available");
            m_infoitemInstantMessagingPresenceService.ChangeTo(ComponentInfo.ComponentStates.Error, l_sErrorNoLicensePluginText, l_sErrorNoLicensePluginSolution);
            TWL("Start", "license is null " + l_sErrorNoLicensePluginText);
            return;
          }
        }
        // Only Active continues. FeatureNotSupported sets the Information state with the
        // no-license texts, and any other state sets Error; both of those return with m_bLicensed
        // still false.
        switch (license.State)
        {
          case LicenseState.Active: m_infoitemInstantMessagingPresenceService.ChangeTo(ComponentInfo.ComponentStates.Information, "", "");
            TW("Licensed");
            break;
          case LicenseState.FeatureNotSupported: m_infoitemInstantMessagingPresenceService.ChangeTo(ComponentInfo.ComponentStates.Information, l_sErrorNoLicensePluginText, l_sErrorNoLicenseText);
            TWL("Start", "FeatureNotSupported");
            return;
          default: m_infoitemInstantMessagingPresenceService.ChangeTo(ComponentInfo.ComponentStates.Error, l_sErrorNoLicensePluginText, l_sErrorNoLicenseText);
            TWL("Start", l_sErrorNoLicensePluginText);
            return;
        }

        m_bLicensed = true;
        // Stays Closed until the connection succeeds; through StateChanged this sets every status
        // to Unknown unless the application is shutting down.
        this.ServiceState = Plugin.States.Closed;

        bool            isOcsSupported = false;
        Siemens.OptiClient.Plugins.Services.ServiceCollection services;
        // The loop stops at the first matching connection service, so when both kinds are
        // installed, collection order decides the format. The flag becomes true for either kind.
        services = PluginManager.GetServices<Siemens.OptiClient.Base.ConnectionService>();
        foreach (Siemens.OptiClient.Plugins.Services.Service serv1 in services)
        {
          if (serv1.Id == "Connection.XmpChat")
          {
            this.SetFormat("xmp");
            isOcsSupported = true;
            TW("OpenFire (Xmpp) chat provider installed");
            break;
          }
          if (serv1.Id == "Connection.OcsChat")
          {
            this.SetFormat("ocs");
            isOcsSupported = true; 
            TW("Office Communication (Ocs) chat provider installed");
            break;
          }
        }
        if (!isOcsSupported)
        {
          TW("no supported chat provider installed");
          return;
        }



        // Statuses are registered under lower-case enum names so that the
        // GetStatus(x.ToString().ToLowerInvariant()) lookups in the event and query paths find
        // them. Only Online gets true as the first argument.
        m_statusUndefined = base.AddStatus(false, "Undefined", "");
        m_statusUnknown = base.AddStatus(false, PresenceManagement31.InstantMessagingStatus.Unknown.ToString().ToLowerInvariant(), l_sMediaPresenceStatusTextUnknown);
        base.AddStatus(true, PresenceManagement31.InstantMessagingStatus.Online.ToString().ToLowerInvariant(), l_sMediaPresenceStatusTextAvailable);
        base.AddStatus(false, PresenceManagement31.InstantMessagingStatus.Offline.ToString().ToLowerInvariant(), l_sMediaPresenceStatusTextUnavailable);
        // On success, Operation is set again here; InitializeInstantMessagingPresence may already
        // have set it.
        if (InitializeInstantMessagingPresence())
        {
          this.ServiceState = Plugin.States.Operation;
        }
        SystemInfo3.LogMemoryUsage("InstantMessagingPresenceService started");
        TWL("Start", null);
      }
      catch (ThreadAbortException)
      {
        // A thread abort only ends the start run with a trace line; ServiceState keeps whatever
        // value it had reached.
        TWL("Start", "System.Threading.ThreadAbortException");
      }
      catch (Exception ex)
      {
       Failure.DoException(ex);
      }
    }

    private void Stopp()
    {
      TWE("Stopp", null);
      m_provider.RemoveInfoItem(m_infoitemInstantMessagingPresenceService);
      // During application shutdown the statuses are left as they are; otherwise every contact is
      // set to Unknown.
      if (!Siemens.OptiClient.Runtime.Application.ShutingDown)
      {
        this.SetStatusForAll(m_statusUnknown);
      }
      this.IsConnected = false;
      m_StartDelegateThread.Stop();
      TWL("Stopp", null);
    }

    private void Provider_Disconnected(object sender, EventArgs e)
    {
      TWE("Provider_Disconnected", null);
      // A new thread is created for each disconnect, so the event handler returns at once while
      // Stopp runs separately.
      StartDelegateThread stopServiceThread = new StartDelegateThread("InstantMessagingPresenceServiceStoppDelegateThread"
                                  , System.Threading.ThreadPriority.BelowNormal
                                  , 2300
                                  , new Siemens.Runtime.Threading.MethodDelegate(Stopp)
                                  , null);
      stopServiceThread.Start();
      TWL("Provider_Disconnected", null);
    }
    private void Provider_Connected(object sender, EventArgs e)
    {
      TWE("Provider_Connected", null);
      // The same start thread object is reused for each connect.
      m_StartDelegateThread.Start();
      TWL("Provider_Connected", null);
    }

    // ************************************************************************
    /// <summary>
    /// Reacts on changed ServiceState-Property of this service.
    /// </summary>
    /// <param name="sender">See event description.</param>
    /// <param name="e">See event description.</param>
    // ************************************************************************
    private void MediaPresenceService_StateChanged(object sender, EventArgs e)
    {
      // Uninitialized maps to Undefined; Closing, Initializing and Closed map to Unknown; any
      // other state, such as Operation, leaves the statuses alone. Nothing changes while the
      // application is shutting down.
      switch (this.State)
      {
        case Siemens.OptiClient.Plugins.Plugin.States.Uninitialized:
          {
            if (!Siemens.OptiClient.Runtime.Application.ShutingDown)
            {
              this.SetStatusForAll(m_statusUndefined);
            }
            return;
          }
        case Siemens.OptiClient.Plugins.Plugin.States.Closing:
        case Siemens.OptiClient.Plugins.Plugin.States.Initializing:
        case Siemens.OptiClient.Plugins.Plugin.States.Closed:
          {
            if (Siemens.OptiClient.Runtime.Application.ShutingDown)
            {
              return;
            }
            this.SetStatusForAll(m_statusUnknown);
            return;
          }
        default:
          {
            return;
          }
      }
    }

    // ************************************************************************
    private bool InitializeInstantMessagingPresence()
    // ************************************************************************
    {
      bool result = false;
      TWE("InitializeInstantMessagingPresence", null);

      try
      {
        ServiceResultArgs arg;
        // Retry parameters: the delay scale grows by one each failed pass, with a base of 3000 and
        // a cap of 60000.
        int iPower = 1;
        int iBaseTime = 3000;
        int iMaxTime = 60000;
        Random random = new Random();
        do
        {
          // Each pass cleans up and drops the previous management object before creating a new
          // one, so a failed attempt never carries over into the next one.
          if (m_managementPresence != null)
          {
            m_managementPresence.CleanUp();
            m_managementPresence = null;
          }
          m_managementPresence = new PresenceManagement31();
          // Initializing makes StateChanged set all statuses to Unknown while the attempt runs.
          this.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Initializing;
          arg = m_managementPresence.Start( m_provider.Parameters.Connection.Server
                                          , m_provider.Parameters.Connection.Port
                                          , m_provider.Parameters.Connection.Userid
                                          , m_provider.Parameters.Connection.PasswordDecrypt
                                          , m_provider.Parameters.Connection.UseHttps
                                          , m_provider.Parameters.Connection.UseStandardProxy
                                          , m_provider.Parameters.Connection.SingleSignOn);
          if (!arg.Successful)
          {
            this.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Closed;
            // Without KeepConnected there is exactly one attempt: the loop breaks with state
            // Closed and the method returns false.
            if (!m_provider.KeepConnected)
            {
              break;
            }
            m_infoitemInstantMessagingPresenceService.ChangeTo(ComponentInfo.ComponentStates.Warning, l_sDisconnectText, l_sDisconnectSolutionText);

            // iPower is used and then incremented. On pass 1 the delay is 1*3000*r with r in
            // [0,1), so 0 to 2999; on pass 3 it is up to 8999. From pass 21 on, 63000*r can exceed
            // 60000 and is capped. The cast truncates toward zero.
            int iMillSecsToWait = (int)(iPower++ * iBaseTime * random.NextDouble());
            if (iMillSecsToWait > iMaxTime)
            {
              iMillSecsToWait = iMaxTime;
            }
            if (Trace.Active)
            {
              TW("delayTime for reconnect = " + iMillSecsToWait.ToString());
            }
            // The delay is divided by ten before being passed on; for example, 4500 becomes 450.
            int iCycleTimeInThousands = iMillSecsToWait / 10;

            m_managementPresence.WaitingForReconnect(iCycleTimeInThousands);
          }
        }
        while (!arg.Successful && m_provider.KeepConnected);

        // result becomes true whenever the start succeeded. If Connected is false by then, no
        // subscriptions are made and Operation is not set in this block.
        if (m_managementPresence != null && arg.Successful)
        {
          try
          {
            m_managementPresence.ConnectedChanged += new EventHandler(ManagementPresence_ConnectedChanged);
            if (Trace.Active)
            {
              TWE("InitializeInstantMessagingPresence", "Set the max Number of Calls to make the user Busy = [" + m_provider.Parameters.Presence.BusyCalls.ToString() + "]");
            }
          }
          catch (Exception ex)
          {
            Failure.DoException(ex);
          }
          if ((m_managementPresence != null) && m_managementPresence.Connected)
          {
            // The shared handler is created here, and the user's own SymUserId is subscribed
            // first; the returned subscription id is not kept.
            m_eventhandlerInstantMessagingStatusChanged = new EventHandler<EventBrokerEventArgs>(EventBrokerService_MediaStatusChanged);
            string subscriptionId = m_serviceEventBroker.Subscribe("V2PresenceAggregatedMediaUpdateEvent", m_provider.Parameters.Connection.SymUserId, m_eventhandlerInstantMessagingStatusChanged);
 
            // Fetches the user's own status right away, so it is set without waiting for an update
            // event.
            RequestInstantMessagingStatusFromServer(m_provider.Parameters.Connection.SymUserId);
            // Auto subscriptions are stopped, cleared and restarted, so every contact goes through
            // SubscribePresenceStatus again against the new connection.
            this.StoppAutoSubscriptions();
            this.ClearAutoSubscriptions();
            m_iSubscriptions = 0;
            m_iSubscriptionsSuccessfull = 0;
            m_infoitemInstantMessagingPresenceService.ChangeTo(ComponentInfo.ComponentStates.Information, "");
            // A registry value of 1, which is also the default, selects fast startup.
            if (Siemens.OptiClient.Runtime.Registry.ReadInt32("InstantMessagingPresenceServiceFastStartup", 1) == 1)
            {
              // A non-null list switches SubscribePresenceStatus into buffering for the duration
              // of StartAutoSubscriptions(true). Buffering is checked before the Operation check
              // there, so it works while the state is still Initializing.
              m_listStartupSubscriptions = new List<string>();

              this.StartAutoSubscriptions(true);
              List<string> listStartupSubscriptions; 
              // The list is detached and the field set to null before sending, so calls made after
              // this point subscribe directly.
              listStartupSubscriptions = m_listStartupSubscriptions; 
              m_listStartupSubscriptions = null; 
              if (listStartupSubscriptions.ToArray().Length != 0)
              {
                // One SubscribeList call covers all buffered IDs, and nothing is sent when none
                // were buffered.
                this.SubscribeInstantMessagingStatusAll(listStartupSubscriptions.ToArray(), PresenceManagement31.StatusTypes.Media);
              }
            }
            else
            {
              this.StartAutoSubscriptions(true);
            }
            this.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Operation;
          }
          result = true;
        }
      }
      catch (Exception ex)
      {
        // An exception is reported only while tracing is active; the method still returns false.
        if (Trace.Active)
        {
          Failure.DoException(ex);
        }
        result = false;
      }
      TWL("InitializeInstantMessagingPresence", result);
      return result;
    }

    void ManagementPresence_ConnectedChanged(object sender, EventArgs e)
    {
      // Mirrors the connection state only in the info item; ServiceState and the statuses are not
      // changed here.
      if (m_managementPresence.Connected)
      {
        m_infoitemInstantMessagingPresenceService.ChangeTo(ComponentInfo.ComponentStates.Information);
      }
      else
      {
        m_infoitemInstantMessagingPresenceService.ChangeTo(ComponentInfo.ComponentStates.Warning, l_sConnectionProblemText, l_sDisconnectSolutionText);
      }
    }

    // ************************************************************************
    private string GetInstantMessagingUserId(string sSymUserId)
    // ************************************************************************
    {
      TWE("GetInstantMessagingUserId", "SymUserId = '" + sSymUserId + "'");

      // if contact has a InstantMessaging address, return address. Otherwise return SymUserId.
      Contact[] contacts = Siemens.OptiClient.Base.Contacts.ContactManager.Contacts.GetItemByCustomFields("SymUserId", sSymUserId);
      if (contacts != null && contacts.Length > 0)
      {
        CommAddr[] addresses = Siemens.OptiClient.Base.Contacts.ContactManager.CommAddrs.GetItemsByContact(contacts[0].Cnt);
        if (addresses != null)
        {
          // look for Instant Messaging address
          foreach (CommAddr addr in addresses)
          {
            if (addr.Format == "ocs" || addr.Format == "xmp")
            { 
              TWL("GetInstantMessagingUserId", "InstantMessagingId = '" + addr.InternationalValue + "'");
              return addr.InternationalValue;
            }
          }
        }
      }

      // With no matching contact or no such address, the ID is returned unchanged; for example,
      // "abc" maps to "abc".
      TWL("GetInstantMessagingUserId", "SymUserIdId = '" + sSymUserId + "'");
      return sSymUserId;
    }
    #region AggregatedMediaChanged-Event ("EventClass":"V2PresenceAggregatedMediaUpdateEvent")

    /// <summary>
    /// Reacts on changed aggregated media presence events by updating the instant messaging status of the user.
    /// </summary>
    public void EventBrokerService_MediaStatusChanged(object sender, EventBrokerEventArgs e)
    {
      TWE("EventBrokerService_MediaStatusChanged", "");

      // A payload of any other type is reported and ignored.
      V2PresenceAggregatedMediaUpdateEvent eventDto = e.EventDto as V2PresenceAggregatedMediaUpdateEvent;
      if (eventDto == null)
      {
        Failure.DoDevelopmentRequest("EventBrokerService_MediaStatusChanged - EventDTO not convertible");
        return;
      }

      // Lower-cased to match the lower-cased IDs used in SubscribePresenceStatus.
      string strPresentity = eventDto.userId.ToLowerInvariant();
      int mediaStatus = 0;
      // Type 0 entries are skipped, type 1 entries carry the instant messaging status, and other
      // types are only traced. When several type 1 entries arrive, each sets the status in turn,
      // so the last one wins.
      foreach (PresenceMediaStatus mediaStateadData in eventDto.aggMediaPresence)
      {
        switch (mediaStateadData.type)
        {
          case 0:
            {
              break;
            }
          case 1:
            {
              mediaStatus = mediaStateadData.status;
              PresenceManagement31.InstantMessagingStatus instantMessagingStatus = PresenceManagement31.GetInstantMessagingStatus(mediaStatus);
              TW("EventBrokerService_MediaStatusChanged IM Status - Presentity = '" + strPresentity + "' - MediaStatus = " + instantMessagingStatus.ToString());
              // Found by the lower-case enum name registered in Start.
              Status presencestatus = this.GetStatus(instantMessagingStatus.ToString().ToLowerInvariant());
              this.SetStatus(GetInstantMessagingUserId(strPresentity), presencestatus, "");
              break;
            }
          default:
            {
              TW("EventBrokerService_MediaStatusChanged - Unkown MediaType = " + mediaStateadData.type.ToString());
              break;
            }
        }
      }
      TWL("EventBrokerService_MediaStatusChanged", null);
    }
    #endregion AggregatedMediaChanged-Event ("EventClass":"V2PresenceAggregatedMediaUpdateEvent")

    protected override bool SubscribePresenceStatus(CommAddr commaddr)
    {
      if (commaddr == null)
      {
        return false;
      }

      // The subscription ID comes from the contact's SymUserId custom field, lower-cased, not from
      // the address itself.
      string strId = commaddr.Contact.CustomFields["SymUserId"].ToLowerInvariant();
      if (string.IsNullOrEmpty(strId))
      {
        return false;
      }
      if (!m_bLicensed)
      {
        return false;
      }

      // The contact shows Unknown until a real status arrives through an event or a query.
      SetStatus(strId, m_statusUnknown);

      // During a fast startup the ID is only buffered; true is returned before any server call
      // happens.
      if (m_listStartupSubscriptions != null)
      {
        if (!string.IsNullOrEmpty(strId))
        {
          TW("UserId is buffered for mediapresence-subscription - UserId = '" + strId + "'");
          m_listStartupSubscriptions.Add(strId);
        }
        return true;
      }

      // Outside buffering, subscriptions are accepted only in Operation.
      if (this.State != Siemens.OptiClient.Plugins.Plugin.States.Operation)
      {
        return false;
      }

      // With the registry default of 1, each contact gets its own lowest-priority background
      // thread, and true is returned before the outcome is known; otherwise the synchronous result
      // is returned.
      if (Siemens.OptiClient.Runtime.Registry.ReadInt32("SharedServicesProvider.InstantMessagingPresenceService.Async", 1) == 1)
      {
        Thread thread = new Thread(new ParameterizedThreadStart(SubscribeInstantMessagingStatus));
        thread.IsBackground = true;
        thread.Priority = ThreadPriority.Lowest;
        thread.Name = "SubscribeMediaStatus.Thread - Id = '" + strId + "'";
        thread.Start(strId);
        return true;
      }
      return SubscribeInstantMessagingStatus(strId);
    }

    // ************************************************************************
    private void SubscribeInstantMessagingStatus(object oId)
    // ************************************************************************
    {
      // Thread entry point: all exceptions are caught here because nothing above this thread would
      // catch them.
      try
      {
        string strId = oId as string;
        if (string.IsNullOrEmpty(strId))
        {
          Failure.DoDevelopmentRequest("No user id for SubscribeInstantMessagingStatus");
          return;
        }
        SubscribeInstantMessagingStatus(strId);
      }
      catch (Exception ex)
      {
        Failure.DoDevelopmentRequest(ex);
      }
    }

    // ************************************************************************
    internal bool SubscribeInstantMessagingStatus(string sId)
    // ************************************************************************
    {
      TWE("SubscribeInstantMessagingStatus", "Id = '" + sId + "'");

      bool result = false;
      try
      {
        // If any prerequisite is missing, the method returns false without reporting anything.
        // That covers an empty ID, a missing handler, or a management object that is missing or
        // not connected.
        if ((m_serviceEventBroker != null) && (m_managementPresence != null) && (m_eventhandlerInstantMessagingStatusChanged != null) && (sId != "") && m_managementPresence.Connected)
        {
          // The order is: the server subscription first, then the event broker filter, then an
          // immediate status fetch so the contact leaves Unknown without waiting for an event.
          ServiceResultArgs sresult = m_managementPresence.Subscribe(sId, m_provider.Parameters.Connection.SymUserId);
          if (sresult.Successful)
          {
            SubscribeInEventBroker(sId, "V2PresenceAggregatedMediaUpdateEvent");
            result = true;
            RequestInstantMessagingStatusFromServer(sId);
            result = true;
          }
          else
          {
            SymphoniaException exSymphonia = sresult.Exception as SymphoniaException;
            // Hitting the server's subscription limit turns into a user-visible warning with the
            // counters; any other failure is reported as a development request.
            if (exSymphonia != null && exSymphonia.ErrorType == SymphoniaException.ErrorTypes.PresenceSubscriptionsLimitReached)
            {
              m_infoitemInstantMessagingPresenceService.ChangeTo(ComponentInfo.ComponentStates.Warning, l_sErrorSubscriptionLimitReachedText + "(" + m_iSubscriptionsSuccessfull.ToString() + "/" + m_iSubscriptions.ToString() + ")");
            }
            else
            {
              Failure.DoDevelopmentRequest("Subscribing the InstantMessaging status of " + sId + " was not successful", sresult.ProblemText);
            }
          }
        }
      }
      catch (ThreadAbortException)
      {
        TW("SubscribeInstantMessagingStatus Thread Abort");
      }
      catch (Exception ex)
      {
        Failure.DoDevelopmentRequest(ex);
      }

      TWL("SubscribeInstantMessagingStatus", result);
      return result;
    }

    private void SubscribeInstantMessagingStatusAll(string[] asId, PresenceManagement31.StatusTypes eStatusType)
    {
      if (Trace.Active)
      {
        TWE("SubscribeInstantMessagingStatusAll", "Id.Count = " + asId.Length.ToString() + " - Type = " + eStatusType.ToString());
      }
      string filter = "";

      try
      {
        // A single list subscription on the server; the presentities it returns decide the broker
        // filter.
        SubscribeListResultArgs result = m_managementPresence.SubscribeList(asId, m_provider.Parameters.Connection.SymUserId);
        if (result.Successful)
        {
          foreach (string strPresentity in result.Presentities)
          {
            // Builds a comma list with a leading comma that Substring(1) removes. For example, a
            // and b give ",a,b" and then "a,b". A length of 1 or less means no presentities came
            // back.
            filter = filter + "," + strPresentity;
          }

          if (filter.Length > 1)
          {
            SubscribeInEventBroker(filter.Substring(1), "V2PresenceAggregatedMediaUpdateEvent");
            // The statuses are fetched for every requested ID, not only for the presentities
            // returned.
            GetAllInstantMessagingStatusFromServer(asId);
          }
        }
        else
        {
          // If the list call fails, each ID is subscribed synchronously on this thread.
          TW("SubscribeInstantMessagingStatusAll failed - switch to normal startup");
          foreach(string strId in asId)
          {
            SubscribeInstantMessagingStatus(strId);
          }
        }
      }
      catch(Exception ex)
      {
        Failure.DoException(ex);
      }

      TWL("SubscribeInstantMessagingStatusAll", null);
    }

    protected override bool UnsubscribePresenceStatus(CommAddr commaddr)
    {
      // The base class's unsubscribe hook; this override only forwards the call.
      return UnsubscribeInstantMessagingStatus(commaddr);
    }

    // ************************************************************************
    internal bool UnsubscribeInstantMessagingStatus(CommAddr commaddr)
    // ************************************************************************
    {
      if ((commaddr == null) || string.IsNullOrEmpty(commaddr.Address))
      {
        return false;
      }
      // Here the ID is taken from the address, trimmed and lower-cased.
      string strId = commaddr.Address.Trim().ToLowerInvariant();
      if (Trace.Active)
      {
        TWE("UnsubscribeInstantMessagingStatus", "Id = '" + strId + "'");
      }
      // Only the event broker subscription is removed. The status goes back to unknown only if
      // UnSubscribe did not throw.
      bool result = UnSubscribeInEventBroker(strId, "V2PresenceAggregatedMediaUpdateEvent");
      if (result)
      {
        this.SetStatus(strId, this.GetStatus(PresenceManagement31.MediaStatus.Unknown.ToString().ToLowerInvariant()));
      }
      TWL("UnsubscribeInstantMessagingStatus", result);
      return result;
    }

    // ************************************************************************
    private string SubscribeInEventBroker(string sId, string sEventClass)
    // ************************************************************************
    {
      string filter = "";
      // Uses the shared handler and returns the broker's subscription result to the caller.
      filter = m_serviceEventBroker.Subscribe(sEventClass, sId, m_eventhandlerInstantMessagingStatusChanged);
      return filter;
    }

    // ************************************************************************
    private bool UnSubscribeInEventBroker(string sFilter, string sEventClass)
    // ************************************************************************
    {
      bool bResult = false;
      try
      {
        // Any exception is reported and turned into false, so callers never see it.
        m_serviceEventBroker.UnSubscribe(sFilter, sEventClass, m_eventhandlerInstantMessagingStatusChanged, false);
        bResult = true;
      }
      catch (Exception ex)
      {
        Failure.DoDevelopmentRequest(ex);
      }
      return bResult;
    }

    // ************************************************************************
    private void RequestInstantMessagingStatusFromServer(string sId)
    // ************************************************************************
    {
      if (Trace.Active)
      {
        TWE("RequestInstantMessagingStatusFromServer", "Id = '" + sId + "'");
      }

      PresenceManagement31.InstantMessagingStatus imStatus = PresenceManagement31.InstantMessagingStatus.Unknown;
      try
      {
        // A single-ID query that yields Unknown whenever the connection, the call or the response
        // gives no type 1 entry.
        imStatus = GetInstantMessagingStatus(sId);

        Status status = GetStatus(imStatus.ToString().ToLowerInvariant());
        // Null when that status name was never registered, for example before Start has run.
        if (status == null)
        {
          TWL("RequestInstantMessagingStatusFromServer", "Status is unknown or was not found in own statusses");
          return;
        }
        // Stored under the contact's instant messaging address, if one exists.
        SetStatus(GetInstantMessagingUserId(sId), status);
      }
      catch (ThreadAbortException)
      {
        TW("RequestInstantMessagingStatusFromServer Thread Abort");
      }
      catch(Exception ex)
      {
        Failure.DoException(ex);
      }

      if (Trace.Active)
      {
        TWL("RequestInstantMessagingStatusFromServer", "IMStatus of '" + sId + "' was changed to " + imStatus.ToString());
      }

    }

    // ************************************************************************
    private void GetAllInstantMessagingStatusFromServer(string[] sIds)
    // ************************************************************************
    {
      try
      {
        if (Trace.Active)
        {
          TWE("GetAllInstantMessagingStatusFromServer", "# Ids = '" + sIds.Length.ToString() + "'");
        }

        PresenceManagement31.InstantMessagingStatus imStatus = PresenceManagement31.InstantMessagingStatus.Unknown;
        // When the connection is down, nothing is fetched and no status changes.
        if ((m_managementPresence != null) && m_managementPresence.Connected)
        {
          GetMediaPresenceStatusResultArgs31 result = m_managementPresence.GetMediaPresenceStatus(sIds, m_provider.Parameters.Connection.SymUserId);
          if (result.Successful)
          {
            // The same type mapping as the event handler: type 0 is skipped, type 1 sets the
            // status, and unknown types are logged with a stack trace.
            foreach (Siemens.Symphonia.Services.PresenceWebService31.PresenceAggMediaStatus pres in result.PresenceAggMediaStates) 
            {
              foreach (Siemens.Symphonia.Services.PresenceWebService31.PresenceMediaStatus mediaPres in pres.aggMediaPresence)
              {
                switch (mediaPres.type)
                {
                  case 0:
                    {
                      break;
                    }
                  case 1:
                    {
                      imStatus = PresenceManagement31.GetInstantMessagingStatus(mediaPres.status);
                      Status status = GetStatus(imStatus.ToString().ToLowerInvariant());
                      if (status == null)
                      {
                        TW("Status is unknown or was not found in own states");
                      }
                      else 
                      {
                        SetStatus(GetInstantMessagingUserId(pres.userId), status);
                      }
                      break;
                    }
                  default:
                    {
                      Failure.DoStackTrace("Unknown type in Siemens.Symphonia.Services.PresenceService.PresenceWebService31.PresenceMediaStatus = " + mediaPres.type.ToString());
                      break;
                    }
                }
              }
            }
          }
          else
          {
            // If the batch query fails, each ID is queried on its own.
            TW("GetAllInstantMessagingStatusFromServer failed - switch to normal startup");
            foreach (string strId in sIds)
            {
              RequestInstantMessagingStatusFromServer(strId);
            }
          }

        }
      }
      catch (ThreadAbortException)
      {
        TW("GetAllInstantMessagingStatusFromServer Thread Abort");
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }
      TWL("GetAllInstantMessagingStatusFromServer", null);
    }

    // ************************************************************************
    private PresenceManagement31.InstantMessagingStatus GetInstantMessagingStatus(string sId)
    // ************************************************************************
    {
      if (Trace.Active)
      {
        TWE("GetInstantMessagingStatus", "Id = '" + sId + "'");
      }

      PresenceManagement31.InstantMessagingStatus imStatus = PresenceManagement31.InstantMessagingStatus.Unknown;
      try
      {
        if ((m_managementPresence != null) && m_managementPresence.Connected)
        {
          GetMediaPresenceStatusResultArgs31 result = null; 
          List<string> list = new List<string>();
          list.Add(sId);
          // The single ID is wrapped in an array because the query takes a list.
          result = m_managementPresence.GetMediaPresenceStatus(list.ToArray(), m_provider.Parameters.Connection.SymUserId);
          if (result.Successful)
          {
            foreach (Siemens.Symphonia.Services.PresenceWebService31.PresenceAggMediaStatus pres in result.PresenceAggMediaStates) 
            {
              // Only entries whose userId equals the requested ID exactly, by case-sensitive
              // string comparison, are used; others are reported while tracing.
              if (pres.userId == sId)
              {
                foreach (Siemens.Symphonia.Services.PresenceWebService31.PresenceMediaStatus mediaPres in pres.aggMediaPresence)
                {
                  switch (mediaPres.type)
                  {
                    case 0:
                      {
                        break;
                      }
                    case 1:
                      {
                        imStatus = PresenceManagement31.GetInstantMessagingStatus(mediaPres.status);
                        break;
                      }
                    default:
                      {
                        if (Trace.Active)
                        {
                          Failure.DoDevelopmentRequest("Unknown type in Siemens.Symphonia.Services.PresenceService.PresenceWebService31.PresenceMediaStatus = " + mediaPres.type.ToString());
                        }
                        break;
                      }
                  }
                }
              }
              else
              {
                if (Trace.Active)
                {
                  Failure.DoDevelopmentRequest("pres.UserId '" + pres.userId + "' does not match specified userid '" + sId + "'");
                }
              }
            }
          }
          else
          {
            // A failed query is logged only when it carries an exception, and the result stays
            // Unknown.
            if (result.Exception != null)
            {
              Failure.DoStackTrace(result.Exception);
            }
          }
        }
      }
      catch (Exception ex)
      {
        Failure.DoDevelopmentRequest(ex);
      }

      if (Trace.Active)
      {
        TWL("GetInstantMessagingStatus", "InstantMessagingStatus of '" + sId + "' is " + imStatus.ToString());
      }
      return imStatus;
    }

    // ************************************************************************
    private void TWE(string sName, string sParameters)
    // ************************************************************************
    {
      // Writes an entry trace line as "name (E)", with the parameters appended when they are not
      // empty.
      if (string.IsNullOrEmpty(sParameters))
      {
        TW(sName + " (E)");
        return;
      }
      TW(sName + " (E) - " + sParameters);
    }

    // ************************************************************************
    private void TWL(string sName, object oReturn)
    // ************************************************************************
    {
      // Writes a leave trace line as "name (L)", appending the return value. For example, a bool
      // true gives "name (L) - Return = True".
      if (oReturn == null)
      {
        TW(sName + " (L)");
        return;
      }
      TW(sName + " (L) - Return = " + oReturn.ToString());
    }

    // ************************************************************************
    private void TW(string sText)
    // ************************************************************************
    {
      // Every trace line goes through this method, which does nothing unless tracing is active and
      // otherwise writes under the category "SSIPS".
      if (!Siemens.Diagnostics.Trace.Active)
      {
        return;
      }
      Siemens.Diagnostics.Trace.WriteLine(sText, "SSIPS");
    }
  }
}
