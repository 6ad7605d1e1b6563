/*
 * Tracks each watched user's phone media status as a presence service. Every user id is mapped to
 * one of the statuses registered in the constructor. Connect events from the provider, or from its
 * user presence service when one exists, start a thread that checks the license, connects with
 * randomized retry delays and then subscribes the own user followed by all auto-subscriptions.
 * Disconnect events run a separate stop thread. During fast startup, subscription requests are
 * collected and sent as one batch, with per-id subscriptions as the fallback. Status changes come
 * in through event broker notifications and through direct server queries.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.Plugins;
using Siemens.Platform.Licensing;
using Siemens.Platform.Services;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.EventBrokerWebService;
using Siemens.Symphonia.Services.Exceptions;
using Siemens.Symphonia.Services.PresenceService;
using Siemens.Symphonia.Services.PresenceWebService31;
using Siemens.OptiClient.Runtime;
using Registry = Siemens.OptiClient.Runtime.Registry;

namespace Siemens.OptiClient.SharedServices.PresenceService
{
  /// <summary>
  /// Subscriptions from the base class arrive through SubscribePresenceStatus and
  /// UnsubscribePresenceStatus. Statuses are keyed by lower-cased ids, and each update is applied
  /// with SetStatus.
  /// </summary>
  public class MediaPresenceService : Siemens.OptiClient.PresenceService.PresenceService
  {
    #region Lng
    /// <summary>
    /// Display texts for the statuses registered in the constructor.
    /// </summary>
    private static readonly string l_sMediaPresenceStatusTextAvailable = Lng.GetString("MediaPresenceService", "statusMediaPresence.Available.Text", "Verfügbar");
    private static readonly string l_sMediaPresenceStatusTextBusy      = Lng.GetString("MediaPresenceService", "statusMediaPresenceService.Busy.Text", "Besetzt");
    private static readonly string l_sMediaPresenceStatusTextOffline   = Lng.GetString("MediaPresenceService", "statusMediaPresenceService.Offline.Text", "Offline");
    private static readonly string l_sMediaPresenceStatusTextUnknown   = Lng.GetString("MediaPresenceService", "statusMediaPresence.Unknown.Text", "Unbekannt");

    /// <summary>
    /// Warning texts for the info item while the connection is down and a reconnect is pending.
    /// </summary>
    private static readonly string l_sDisconnectText                   = Lng.GetString("MediaPresenceService", "DisconnectText.Text", "MediaPresenceService is not connected");
    private static readonly string l_sDisconnectSolutionText           = Lng.GetString("MediaPresenceService", "DisconnectSolutionText.Text", "Reconnect for this service is started");

    private static readonly string l_sPridaLorMediaStatusText         = Lng.GetString("MediaPresenceService", "Text", "PridaLor Media Status beobachten");
    private static readonly string l_sConnectionProblemText            = Lng.GetString("MediaPresenceService", "ConnectionProblemText.Text", "MediaPresenceService service has lost the connection to the PridaLor server.");

    /// <summary>
    /// Texts for the license outcomes handled in Start.
    /// </summary>
    private static string l_sErrorNoLicensePluginText                  = Lng.GetString("MediaPresenceService", "errorNoLicensePlugin.Text", "Das Lizensierungsmodul konnte nicht gefunden werden.");
    private static string l_sErrorNoLicensePluginSolution              = Lng.GetString("MediaPresenceService", "errorNoLicensePlugin.Solution", "Fügen Sie das Lizensierungsmodul hinzu.");
    private static string l_sErrorNoLicenseText                        = Lng.GetString("MediaPresenceService", "errorNoLicense.Text", "Die Lizenz ist nicht verfügbar oder gültig.");
    
    /// <summary>
    /// Used as the warning when the server rejects a subscription for exceeding its limit; the two
    /// counters are appended as (successful/total).
    /// </summary>
    private static string l_sErrorSubscriptionLimitReachedText         = Lng.GetString("MediaPresenceService", "errorSubscriptionLimitReached.Text", "Die maximale Anzahl an Media-Status-Beobachtungen wurde überschritten.");
    #endregion

    private SharedServicesProvider m_provider                                       = null;
    /// <summary>
    /// Server-side presence connection. It is null until the first start and is cleaned up and
    /// replaced on every connect attempt in InitializeMediaPresence.
    /// </summary>
    private PresenceManagement31 m_managementPresence                               = null;
    /// <summary>
    /// Created once in the constructor and started on every Connected event; Stopp stops it.
    /// </summary>
    private StartDelegateThread m_StartDelegateThread                               = null;
    private EventBrokerService m_serviceEventBroker                                 = null;
    private InfoItem m_infoitemMediaPresenceService                                 = null;
    /// <summary>
    /// One handler instance is shared by every event broker subscription and is passed unchanged to
    /// UnSubscribe. It stays null until InitializeMediaPresence subscribes the own user, and
    /// SubscribeMediaStatus does nothing while it is null.
    /// </summary>
    private EventHandler<EventBrokerEventArgs> m_eventhandlerMediaStatusChanged     = null;

    /// <summary>
    /// Kept so SetStatusForAll can reset every watched id in one call.
    /// </summary>
    private Status m_statusUnknown                                                  = null;
    private Status m_statusUndefined                                                = null;

    /// <summary>
    /// Non-null only while StartAutoSubscriptions runs during fast startup; in that window
    /// SubscribePresenceStatus adds ids here instead of subscribing them.
    /// </summary>
    private List<string> m_listStartupSubscriptions                                 = null; // first startup at start the user roster did not exist - so we store the user ids and after startup we subscribe there
    /// <summary>
    /// Both counters are reset to zero after each successful connect and appear only in the
    /// subscription-limit warning.
    /// </summary>
    private Int32 m_iSubscriptions                                                  = 0;
    private Int32 m_iSubscriptionsSuccessfull                                       = 0;

    /// <summary>
    /// Set only when the license state is Passed; while false, SubscribePresenceStatus refuses
    /// every id.
    /// </summary>
    private bool m_bLicensed                                                        = false;

    /// <summary>
    /// Registers the statuses and hooks up the connection events. Nothing connects here, because
    /// the start thread is only created. Exceptions go to Failure.DoException instead of
    /// propagating.
    /// </summary>
    public MediaPresenceService(SharedServicesProvider provider, EventBrokerService serviceEventBroker) 
      : base(provider, false, null, "mediapresence", "PridaLorMediaStatus", l_sPridaLorMediaStatusText)
    {
      try
      {
        this.ServiceState = States.Undefined;
        m_provider = provider;
        base.StateChanged += new EventHandler(MediaPresenceService_StateChanged);

        // Connection events come from the provider itself when it has no user presence service,
        // otherwise from that service.
        if (m_provider.UserPresenceService == null)
        {
          m_provider.Connected    += new EventHandler(Provider_Connected);
          m_provider.Disconnected += new EventHandler(Provider_Disconnected);
        }
        else
        {
          m_provider.UserPresenceService.Connected    += new EventHandler(Provider_Connected);
          m_provider.UserPresenceService.Disconnected += new EventHandler(Provider_Disconnected);
        }

        // Status keys are lower-cased enum names, so later lookups written as
        // enum.ToString().ToLowerInvariant() find them; for example, MediaStatus.Busy gives
        // "busy".
        m_statusUndefined = AddStatus(false, "Undefined", "");
        m_statusUnknown = AddStatus(false, PresenceManagement31.MediaStatus.Unknown.ToString().ToLowerInvariant(), l_sMediaPresenceStatusTextUnknown);

        AddStatus(true, PresenceManagement31.MediaStatus.Available.ToString().ToLowerInvariant(), l_sMediaPresenceStatusTextAvailable);
        AddStatus(true, PresenceManagement31.MediaStatus.Busy.ToString().ToLowerInvariant(), l_sMediaPresenceStatusTextBusy);
        AddStatus(false, PresenceManagement31.MediaStatus.Offline.ToString().ToLowerInvariant(), l_sMediaPresenceStatusTextOffline);

        m_serviceEventBroker = serviceEventBroker;
        
        // Not started here; Provider_Connected starts it, so Start runs once per connect.
        m_StartDelegateThread = new StartDelegateThread("MediaPresenceServiceStartDelegateThread", System.Threading.ThreadPriority.BelowNormal, 2300, new MethodDelegate(Start), null);
      } 
      catch (Exception exc)
      {
        Failure.DoException(exc);
      }
    }

    /// <summary>
    /// Runs on the start thread in this order: register the info item, find the license service,
    /// request the license, then switch on its state. Only Passed marks the service licensed and
    /// connects. A missing license service returns without changing the state.
    /// </summary>
    private void Start()
    {
      try
      {
        TWE("Start", null);

        m_provider.AddInfoItem(m_infoitemMediaPresenceService);

        Siemens.Platform.Licensing.ILicenseService service = Siemens.Platform.Services.Service.GetService(typeof(Siemens.Platform.Licensing.ILicenseService)) as Siemens.Platform.Licensing.ILicenseService;
        if (service == null)
        {
          TWL("Start", "No LicenseService");
          return;
        }

        // A null license is reported as an error on the info item, and the service stays
        // unlicensed.
        License license = service.RequestLicense("Siemens.OptiClient.SharedServicesProvider.PresenceService");
        if (license == null)
        {
          m_infoitemMediaPresenceService.ChangeTo(ComponentStates.Error, l_sErrorNoLicensePluginText, l_sErrorNoLicensePluginSolution);
          TWL("Start", "license is null " + l_sErrorNoLicensePluginText);
          return;
        }

        switch (license.State)
        {
          case LicenseState.Passed:
            m_bLicensed = true;
            // NotReady is set before the connect loop, which can retry for a long time. Ready
            // follows only when InitializeMediaPresence returns true.
            this.ServiceState = States.NotReady;

            if (InitializeMediaPresence())
            {
              this.ServiceState = States.Ready;
            }

            SystemInfo3.LogMemoryUsage("MediaPresenceService started");
            TWL("Start", null);
            break;

          case LicenseState.FeatureNotSupported:
            // The info item shows Ok here, but m_bLicensed stays false, so all subscriptions are
            // refused.
            m_infoitemMediaPresenceService.ChangeTo(ComponentStates.Ok, l_sErrorNoLicensePluginText, l_sErrorNoLicenseText);
            TWL("Start", "FeatureNotSupported");
            break;

          default:
            m_infoitemMediaPresenceService.ChangeTo(ComponentStates.Error, l_sErrorNoLicensePluginText, l_sErrorNoLicenseText);
            TWL("Start", l_sErrorNoLicensePluginText);
            break;
        }
      }
      catch(ThreadAbortException)
      {
        // A thread abort is only traced, so aborting the start thread ends Start quietly.
        TWL("Start", "System.Threading.ThreadAbortException");
      }
      catch (System.Exception exc)
      {
        Failure.DoException(exc);
      }
    }

    /// <summary>
    /// Runs on its own stop thread. Unless the application is shutting down, it first resets every
    /// watched id to Unknown, then marks the service disconnected and stops the start thread as
    /// well.
    /// </summary>
    private void Stopp()
    {
      TWE("Stopp", null);

      m_provider.RemoveInfoItem(m_infoitemMediaPresenceService);

      if (!Application.ShutingDown)
      {
        SetStatusForAll(m_statusUnknown);
      }

      this.IsConnected = false;

      m_StartDelegateThread.Stop();

      TWL("Stopp", null);
    }

    private void Provider_Disconnected(object sender, EventArgs e)
    {
      TWE("Provider_Disconnected", null);

      // A new thread is created for each disconnect, so the event handler returns without waiting
      // for Stopp.
      new StartDelegateThread("MediaPresenceServiceStoppDelegateThread", System.Threading.ThreadPriority.BelowNormal, 2300, new MethodDelegate(Stopp), null).Start();

      TWL("Provider_Disconnected", null);
    }

    private void Provider_Connected(object sender, EventArgs e)
    {
      TWE("Provider_Connected", null);
      // The same thread object is started again on each connect.
      m_StartDelegateThread.Start();
      TWL("Provider_Connected", null);
    }

    /// <summary>
    /// Maps service states to bulk status resets: Undefined sets every id to the undefined status,
    /// and Starting, Stopping and NotReady set them to Unknown. Every other state leaves statuses
    /// as they are, and nothing is reset during shutdown.
    /// </summary>
    private void MediaPresenceService_StateChanged(object sender, EventArgs e)
    {
      switch (this.State)
      {
        case States.Undefined:
          if (Application.ShutingDown)
            return;

          SetStatusForAll(m_statusUndefined);
          break;

        case States.Starting:
        case States.Stopping:
        case States.NotReady:
          if (Application.ShutingDown)
            return;

          SetStatusForAll(m_statusUnknown);
          break;
      }
    }

    /// <summary>
    /// Connect loop followed by subscription setup. It returns true once the server start succeeds,
    /// even if the connection then reports not connected and no subscriptions are made. It returns
    /// false when a single attempt fails with KeepConnected off, and on exceptions.
    /// </summary>
    private bool InitializeMediaPresence()
    {
      bool lOk = false;
      TWE("InitializeMediaPresence", null);

      try
      {
        ServiceResultArgs resultArgs;
        int iCounter = 1;
        int iMinWaitingTimeMS = 3000;
        int iMaxWaitingTimeMS = 60000;
        Random rnd = new Random();

        do
        {
          // Each attempt starts with a fresh management object, after the previous one has been
          // cleaned up.
          if (m_managementPresence != null)
          {
            m_managementPresence.CleanUp();
            m_managementPresence = null;
          }

          m_managementPresence = new PresenceManagement31();

          this.ServiceState = States.Starting;

          resultArgs = m_managementPresence.Start(m_provider.Parameters.Connection.Server, 
                                                    m_provider.Parameters.Connection.Port, 
                                                    m_provider.Parameters.Connection.Userid, 
                                                    m_provider.Parameters.Connection.PasswordDecrypt, 
                                                    m_provider.Parameters.Connection.UseHttps, 
                                                    m_provider.Parameters.Connection.UseStandardProxy, 
                                                    m_provider.Parameters.Connection.SingleSignOn);
          if (!resultArgs.Successful)
          {
            this.ServiceState = States.NotReady;

            // Without KeepConnected there is exactly one attempt.
            if(!m_provider.KeepConnected)
            {
              break;
            }

            m_infoitemMediaPresenceService.ChangeTo(ComponentStates.Warning, l_sDisconnectText, l_sDisconnectSolutionText);

            // The delay grows with the attempt count, scaled by a random factor in [0, 1). Attempt
            // 1 gives 0 to 2999 ms and attempt 5 gives 0 to 14999 ms. From attempt 21 on, the
            // product (for example 21 * 3000 = 63000) can exceed 60000 and is capped there.
            int delayTime = (int)((iCounter++) * iMinWaitingTimeMS * rnd.NextDouble());
            if (delayTime > iMaxWaitingTimeMS)
            {
              delayTime = iMaxWaitingTimeMS;
            }

            if(Trace.Active)TW("delayTime for reconnect = "+delayTime.ToString());

            // The value passed on is a tenth of delayTime; for example, 12000 becomes 1200.
            int iMinWaitingTimeSec = delayTime / 10;

            m_managementPresence.WaitingForReconnect(iMinWaitingTimeSec);
          }
        }
        while (!resultArgs.Successful && m_provider.KeepConnected);

        // Reached on success, or after a single failed attempt without KeepConnected; the success
        // check skips the setup in the second case.
        if (m_managementPresence != null && resultArgs.Successful)
        {
          try
          {
            // The info item follows the connection state only from here on, after a successful
            // start.
            m_managementPresence.ConnectedChanged += new EventHandler(ManagementPresence_ConnectedChanged);
            // A failure while setting the busy-call limit is reported but does not stop
            // initialization.
            m_managementPresence.SetUserPreferenceMaxCalls(m_provider.Parameters.Connection.SymUserId, m_provider.Parameters.Presence.BusyCalls);
            if (Trace.Active) TWE("InitializeMediaPresence", "Set the max Number of Calls to make the user Busy = [" + m_provider.Parameters.Presence.BusyCalls.ToString() + "]");
          }
          catch (ThreadAbortException)
          {
            TW("InitializeMediaPresence Thread Abort1");
          }
          catch (System.Exception exc)
          {
            Failure.DoException(exc);
          }

          // Subscriptions are set up only on a live connection.
          if (m_managementPresence != null && m_managementPresence.Connected)
          {
            // The own user is subscribed first. This also creates the shared handler that
            // SubscribeMediaStatus requires to be non-null.
            m_eventhandlerMediaStatusChanged = new EventHandler<EventBrokerEventArgs>(EventBrokerService_MediaStatusChanged);
            string sId = m_serviceEventBroker.Subscribe("V2PresenceStatusUpdateEvent", m_provider.Parameters.Connection.SymUserId, m_eventhandlerMediaStatusChanged);
            RequestMediaStatusFromServer(m_provider.Parameters.Connection.SymUserId);

            // Running auto-subscriptions are stopped and cleared before they are restarted, so a
            // reconnect does not add them twice.
            base.StoppAutoSubscriptions();
            base.ClearAutoSubscriptions();
            m_iSubscriptions = 0;
            m_iSubscriptionsSuccessfull = 0;

            m_infoitemMediaPresenceService.ChangeTo(ComponentStates.Ok, "");

            // the platform is able to save the roster after updates so the startup of the service could be speeded up
            if (Registry.ReadInt32("MediaPresenceServiceFastStartup", 1) == 1)
            {
              // we want to subscribe in one event
              m_listStartupSubscriptions = new List<string>();

              // first all autosubscriptions and all addressbook ids are put into the list (list will be != null now)
              StartAutoSubscriptions(true);

              // The field is set to null before the batch is sent, so any later
              // SubscribePresenceStatus call subscribes directly instead of adding to a list
              // nobody reads.
              List<string> listIds = m_listStartupSubscriptions;
              m_listStartupSubscriptions = null; // now subscribe normal again
              
              // A batch is sent only when at least one id was collected.
              if (listIds.ToArray().Length > 0)
              {
                SubscribeMediaStatusAll(listIds.ToArray(), PresenceManagement31.StatusTypes.All);
              }
            }
            else
            {
              StartAutoSubscriptions(true);
            }

            this.ServiceState = States.Ready;
          }

          // Reached whenever the server start succeeded, whether or not subscriptions were set up.
          lOk = true;
        }
      }
      catch (ThreadAbortException)
      {
        TW("InitializeMediaPresence Thread Abort");
      }
      catch (System.Exception e)
      {
        // Other exceptions are reported only while tracing is active; the method then returns
        // false.
        if (Trace.Active)
        {
          Failure.DoException(e);
        }

        lOk = false;
      }

      TWL("InitializeMediaPresence", lOk);
      return lOk;
    }

    /// <summary>
    /// Shows the connection state on the info item: Ok when connected, otherwise a warning with
    /// reconnect text.
    /// </summary>
    private void ManagementPresence_ConnectedChanged(object sender, EventArgs e)
    {
      if (m_managementPresence.Connected)
      {
        m_infoitemMediaPresenceService.ChangeTo(ComponentStates.Ok);
      }
      else
      {
        m_infoitemMediaPresenceService.ChangeTo(ComponentStates.Warning, l_sConnectionProblemText, l_sDisconnectSolutionText);
      }
    }

    /// <summary>
    /// Event broker callback for status updates. The user id is lower-cased to match the keys used
    /// at subscription. Each phone entry (type 0) is mapped to a registered status and applied, so
    /// with several phone entries the last one wins. IM entries (type 1) and unknown types are only
    /// traced.
    /// </summary>
    public void EventBrokerService_MediaStatusChanged(object sender, Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs e)
    {
      TWE("EventBrokerService_MediaStatusChanged","");

      V2PresenceStatusUpdateEvent eventtype = e.EventDto as V2PresenceStatusUpdateEvent;
      if(eventtype == null)
      {
        Failure.DoDevelopmentRequest("EventBrokerService_MediaStatusChanged - EventDTO not convertible");
        return;
      }

      string sUserId = eventtype.userId.ToLowerInvariant();
      int iMediastatus = 0;
      foreach (Siemens.Symphonia.Services.EventBrokerWebService.PresenceMediaStatus pms in eventtype.mediaStatus)
      {
        switch (pms.type)
        {
          case 0: // Phone
            iMediastatus = pms.status;
            Status status = this.GetStatus(PresenceManagement31.GetMediaStatus(iMediastatus).ToString().ToLowerInvariant());

            TW("EventBrokerService_MediaStatusChanged Phonestatus - Presentity = '" + sUserId + "' - MediaStatus = " + PresenceManagement31.GetMediaStatus(iMediastatus).ToString());
            this.SetStatus(sUserId, status, "");
            break;

          case 1: // IM
            TW("EventBrokerService_MediaStatusChanged IM Status - Presentity = '" + sUserId + "' - MediaStatus = " + iMediastatus.ToString() + " is not supported!");
            break;

          default:
            TW("EventBrokerService_MediaStatusChanged - Unkown MediaType = " + pms.type.ToString());
            break;
        }
      }

      TWL("EventBrokerService_MediaStatusChanged", null);
    }

    /// <summary>
    /// Checks run in this order: null or blank address, then the license, each returning false. The
    /// id is then set to Unknown. During fast startup it is only collected and true is returned.
    /// When not Ready it returns false; otherwise it subscribes. In async mode, true is returned
    /// before the subscription has been tried.
    /// </summary>
    protected override bool SubscribePresenceStatus(CommAddr commaddr)
    {
      if(commaddr == null)
      {
        return false;
      }

      string sUserId = commaddr.Address.Trim().ToLowerInvariant();
      if (string.IsNullOrEmpty(sUserId))
      {
        return false;
      }

      if(!m_bLicensed)
      {
        return false;
      }

      // The id shows Unknown until the server reports its status.
      SetStatus(sUserId, m_statusUnknown);

      if (m_listStartupSubscriptions != null)
      { // in case we start the startup, the manager preferences could not be loaded so we cannot use manager subscribe without user roster
        // Always true after the earlier blank check; the id goes into the startup batch.
        if (!String.IsNullOrEmpty(sUserId))
        { // with valid user id - buffer it
          TW("UserId is buffered for mediapresence-subscription - UserId = '" + sUserId + "'");
          m_listStartupSubscriptions.Add(sUserId);
        }
        return true;
      }

      #region the North America problem
      if (this.State != States.Ready)
      { // the problem here is, that the change to Ready is much later to the update roster event. with this the UpdateChildrenState cannot find a subscribable commaddr, because 
        // the subscribe flag is set there to false
        return false;
      }
      #endregion

        // breaks thread between optiadmin and OC (manager not responding) # conn85200
      if (Registry.ReadInt32("SharedServicesProvider.MediaPresenceService.Async", 1) == 1)
      {
        // Background threads do not keep the process alive, and Lowest priority keeps the many
        // per-id threads out of the way.
        Thread threadSubscribeMediaStatus = new Thread(SubscribeMediaStatus);
        threadSubscribeMediaStatus.IsBackground               = true;
        threadSubscribeMediaStatus.Priority                   = ThreadPriority.Lowest;
        threadSubscribeMediaStatus.Name                       = "SubscribeMediaStatus.Thread - Id = '" + sUserId + "'";
        threadSubscribeMediaStatus.Start(sUserId);
        return true;
      }
      else
      {
        return SubscribeMediaStatus(sUserId);
      }
    }

    /// <summary>
    /// Thread entry point. It catches every exception, because an exception left unhandled on a
    /// background thread ends the process.
    /// </summary>
    private void SubscribeMediaStatus(object oId)
    {
      try
      {
        string sUserId = oId as string;
        if (String.IsNullOrEmpty(sUserId))
        {
          Failure.DoDevelopmentRequest("No user id for SubscribeMediaStatus");
          return;
        }

        // Resolves to the string overload, because sUserId is typed string.
        SubscribeMediaStatus(sUserId);
      }
      catch (System.Exception exc)
      {
        Failure.DoDevelopmentRequest(exc);
      }
    }

    /// <summary>
    /// Does nothing and returns false unless the broker, connection, shared handler and a non-empty
    /// id are all present and the connection is live. On success it subscribes on the server, then
    /// in the event broker, then asks the server for the current status.
    /// </summary>
    internal bool SubscribeMediaStatus(string sId)
    {
      TWE("SubscribeMediaStatus", "Id = '" + sId + "'");
      bool lOk = false;

      try
      {
        if (m_serviceEventBroker != null && m_managementPresence != null && m_eventhandlerMediaStatusChanged != null && sId != "" && m_managementPresence.Connected)
        {
          ServiceResultArgs resultArgs = m_managementPresence.Subscribe(sId, m_provider.Parameters.Connection.SymUserId);
          if (resultArgs.Successful)
          {
            SubscribeInEventBroker(sId, "V2PresenceStatusUpdateEvent");
            lOk = true;

            RequestMediaStatusFromServer(sId);
            lOk = true;
          }
          else 
          {
            // A subscription limit error only changes the info item to a warning; every other
            // failure is reported as a development request.
            SymphoniaException symphoniaException = resultArgs.Exception as SymphoniaException;
            if (symphoniaException == null)
            {
              Failure.DoDevelopmentRequest("Subscribing the media status of " + sId + " was not successful", resultArgs.ProblemText);
            }
            else if (symphoniaException.ErrorType == SymphoniaException.ErrorTypes.System_MaxNumberSubscriptionReached)
            {
              // Status-Indikator auf WARNUNG setzen
              m_infoitemMediaPresenceService.ChangeTo(ComponentStates.Warning, l_sErrorSubscriptionLimitReachedText + "(" + m_iSubscriptionsSuccessfull.ToString() + "/" + m_iSubscriptions.ToString() + ")");
            }
            else
            {
              Failure.DoDevelopmentRequest("Subscribing the media status of " + sId + " was not successful", resultArgs.ProblemText);
            }
          }
        }
      }
      catch(ThreadAbortException)
      {
        TW("SubscribeMediaStatus Thread Abort");
      }
      catch (System.Exception exc)
      {
        Failure.DoDevelopmentRequest(exc);
      }
      TWL("SubscribeMediaStatus", lOk);
      return lOk;
    }

    /// <summary>
    /// Sends one server subscription for all ids. Only the ids the server returns are joined into a
    /// comma-separated event broker filter, but the status query covers every requested id. For
    /// example, ["a","b"] builds ",a,b", and Substring(1) gives "a,b". eStatusType is only traced.
    /// If the batch fails, each id is subscribed on its own.
    /// </summary>
    private void SubscribeMediaStatusAll(string[] asId, PresenceManagement31.StatusTypes eStatusType)
    {
      if (Trace.Active) TWE("SubscribeMediaStatusAll", "Id.Count = " + asId.Length.ToString() + " - Type = " + eStatusType.ToString());

      string sPresentitiesCommaList = "";

      try
      {
        SubscribeListResultArgs resultArgs = m_managementPresence.SubscribeList(asId, m_provider.Parameters.Connection.SymUserId);
        if (resultArgs.Successful)
        {
          foreach (string sId in resultArgs.Presentities)
          {
            sPresentitiesCommaList = sPresentitiesCommaList + "," + sId;
          }

          // An empty result leaves the string empty (length 0), so no broker subscription or query
          // is made.
          if (sPresentitiesCommaList.Length > 1)
          {
            SubscribeInEventBroker(sPresentitiesCommaList.Substring(1), "V2PresenceStatusUpdateEvent");
            GetAllMediaStatusFromServer(asId);
          }
        }
        else
        {
          TW("SubscribeMediaStatusAll failed - switch to normal startup"); // Bugticket 384367 - OC find the timeout error and start the normal subscription process

          // The fallback runs on the calling thread and subscribes the ids one after another.
          foreach (string sId in asId)
          {
            SubscribeMediaStatus(sId);
          }
        }
      }
      catch(ThreadAbortException)
      {
        TW("SubscribeMediaStatusAll Thread Abort");
      }
      catch (System.Exception exc)
      {
        Failure.DoException(exc);
      }

      TWL("SubscribeMediaStatusAll", null);
    }

    /// <summary>
    /// Uses the same path as UnsubscribeMediaStatus.
    /// </summary>
    protected override bool UnsubscribePresenceStatus(CommAddr commaddr)
    {
      return UnsubscribeMediaStatus(commaddr);
    }

    /// <summary>
    /// Removes the event broker subscription for the lower-cased id. Only when that succeeds is the
    /// id set back to Unknown. A null or empty address returns false.
    /// </summary>
    internal bool UnsubscribeMediaStatus(CommAddr commaddr)
    {
      if ((commaddr == null) || string.IsNullOrEmpty(commaddr.Address))
      {
        return false;
      }

      string sUserId = commaddr.Address.Trim().ToLowerInvariant();

      if (Trace.Active)
      {
        TWE("UnsubscribeMediaStatus", "Id = '" + sUserId + "'");
      }

      // break the relation to the Event subscription
      bool lOk = UnSubscribeInEventBroker(sUserId, "V2PresenceStatusUpdateEvent");
      if (lOk)
      {
        // Looks up the same "unknown" key that m_statusUnknown was registered under.
        SetStatus(sUserId, GetStatus(PresenceManagement31.MediaStatus.Unknown.ToString().ToLowerInvariant()));
      }

      TWL("UnsubscribeMediaStatus", lOk);
      return lOk;
    }

    /// <summary>
    /// Registers the shared handler for the given filter id, or comma-separated ids, and returns
    /// the broker's subscription id.
    /// </summary>
    private string SubscribeInEventBroker(string sId, string sEventClass)
    {
      string sSubscriptionId = "";
      
      sSubscriptionId = m_serviceEventBroker.Subscribe(sEventClass, sId, m_eventhandlerMediaStatusChanged);

      return sSubscriptionId;
    }

    /// <summary>
    /// Any exception from the broker is reported and turned into a false result.
    /// </summary>
    private bool UnSubscribeInEventBroker(string sFilter, string sEventClass)
    {
      bool lOk = false;

      try
      {
        m_serviceEventBroker.UnSubscribe(sFilter, sEventClass, m_eventhandlerMediaStatusChanged, false);
        lOk = true;
      }
      catch (System.Exception exc)
      {
        Failure.DoDevelopmentRequest(exc);
      }

      return lOk;
    }

    /// <summary>
    /// Queries one id and applies the result. If no registered status matches, the id keeps its
    /// current status. A failed query yields Unknown, which is registered, so the id is set to
    /// Unknown.
    /// </summary>
    private void RequestMediaStatusFromServer(string sId)
    {
      if (Trace.Active)
      {
        TWE("RequestMediaStatusFromServer", "Id = '" + sId + "'");
      }

      PresenceManagement31.MediaStatus eMediaStatus = PresenceManagement31.MediaStatus.Unknown;

      try
      {
        eMediaStatus = GetMediaStatus(sId);

        Status statusMediaStatus = GetStatus(eMediaStatus.ToString().ToLowerInvariant());
        if (statusMediaStatus == null)
        {
          TWL("RequestMediaStatusFromServer", "Status is unknown or was not found in own statusses");
          return;
        }

        SetStatus(sId, statusMediaStatus);
      }
      catch (ThreadAbortException)
      {
        TW("RequestMediaStatusFromServer Thread Abort");
      }
      catch (System.Exception exc)
      {
        Failure.DoException(exc);
      }

      // The trace is also written after an exception and then shows the last known value.
      if (Trace.Active)
      {
        TWL("RequestMediaStatusFromServer", "MediaStatus of '" + sId + "' was changed to " + eMediaStatus.ToString() + "");
      }
    }

    /// <summary>
    /// Queries all ids in one call and applies each phone entry to the user id it came with. If the
    /// call fails, each id is queried on its own. Without a live connection nothing happens.
    /// </summary>
    private void GetAllMediaStatusFromServer(string[] sIds)
    {
      try
      {
        if (Trace.Active) TWE("GetAllMediaStatusFromServer", "# Ids = '" + sIds.Length.ToString() + "'");

        PresenceManagement31.MediaStatus eMediaStatus = PresenceManagement31.MediaStatus.Unknown;

        if (m_managementPresence != null && m_managementPresence.Connected)
        {
          // Eingehende Events sind: Availablity(Phone) | IM-Status

          GetMediaPresenceStatusResultArgs31 getmedresa = m_managementPresence.GetMediaPresenceStatus(sIds, m_provider.Parameters.Connection.SymUserId);
          if (getmedresa.Successful)
          {
            foreach(PresenceAggMediaStatus pm in getmedresa.PresenceAggMediaStates)
            {
              foreach (Siemens.Symphonia.Services.PresenceWebService31.PresenceMediaStatus pms in pm.aggMediaPresence)
              {
                switch (pms.type)
                {
                  case 0: // Phone
                    eMediaStatus = PresenceManagement31.GetMediaStatus(pms.status);

                    Status status = GetStatus(eMediaStatus.ToString().ToLowerInvariant());
                    if (status == null)
                    {
                      TW("Status is unknown or was not found in own states");
                      // This break leaves only the switch, so the remaining entries are still
                      // processed.
                      break;
                    }

                    SetStatus(pm.userId, status);
                    break;

                  case 1: // IM
                    break;

                  default:
                    Failure.DoStackTrace("Unknown type in Siemens.Symphonia.Services.PresenceService.PresenceWebService31.PresenceMediaStatus = " + pms.type.ToString());
                    break;
                }
              }
            }
          }
          else
          {
            // The fallback issues one request per id, so a long list means as many round trips.
            TW("GetAllMediaStatusFromServer failed - switch to normal startup"); // Bugticket 384367 - OC find the timeout error and start the normal subscription process

            foreach (string sId in sIds)
            {
              RequestMediaStatusFromServer(sId);
            }
          }
        }
      }
      catch(ThreadAbortException)
      {
        TW("GetAllMediaStatusFromServer Thread Abort");
      }
      catch (System.Exception exc)
      {
        Failure.DoException(exc);
      }

      TWL("GetAllMediaStatusFromServer", null);
    }
        
    /// <summary>
    /// Queries the server for a single id and returns the status of its phone entry. The result is
    /// Unknown when there is no live connection, the query fails, no phone entry exists or an
    /// exception occurs. Entries for other user ids are ignored.
    /// </summary>
    private PresenceManagement31.MediaStatus GetMediaStatus(string sId)
    {
      if (Trace.Active)
      {
        TWE("GetMediaStatus", "Id = '" + sId + "'");
      }

      PresenceManagement31.MediaStatus eMediaStatus = PresenceManagement31.MediaStatus.Unknown;

      try
      {
        if (m_managementPresence != null && m_managementPresence.Connected)
        {
          GetMediaPresenceStatusResultArgs31 getmedresa = null;
          List<string> listUsers = new List<string>();
          listUsers.Add(sId);
          getmedresa = m_managementPresence.GetMediaPresenceStatus(listUsers.ToArray(), m_provider.Parameters.Connection.SymUserId);
          if (getmedresa.Successful)
          {
            foreach(PresenceAggMediaStatus pm in getmedresa.PresenceAggMediaStates)
            {
              if (pm.userId == sId) // guard - but we only send the id!
              {
                foreach (Siemens.Symphonia.Services.PresenceWebService31.PresenceMediaStatus pms in pm.aggMediaPresence)
                {
                  switch (pms.type)
                  {
                    case 0: // Phone
                      eMediaStatus = PresenceManagement31.GetMediaStatus(pms.status);
                      break;

                    case 1: // IM
                      break;

                    default:
                      if (Trace.Active)
                      {
                        Failure.DoDevelopmentRequest("Unknown type in Siemens.Symphonia.Services.PresenceService.PresenceWebService31.PresenceMediaStatus = " + pms.type.ToString());
                      }
                      break;
                  }
                }
              }
              else
              {
                if (Trace.Active)
                {
                  Failure.DoDevelopmentRequest("pres.UserId '" + pm.userId + "' does not match specified userid '" + sId + "'");
                }
              }
            }
          }
          else
          {
            // A failed query without an exception object leaves Unknown silently.
            if (getmedresa.Exception != null)
            {
              Failure.DoStackTrace(getmedresa.Exception);
            }
          }
        }
      }
      catch (System.Exception exc)
      {
        Failure.DoDevelopmentRequest(exc);
      }

      if (Trace.Active)
      {
        TWL("GetMediaStatus", "MediaStatus of '" + sId + "' is " + eMediaStatus.ToString());
      }
      return eMediaStatus;
    }
    
    /// <summary>
    /// Formats entry traces, for example "Start (E)" or "SubscribeMediaStatus (E) - Id = 'x'".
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
    /// Formats exit traces, for example TWL("X", true) gives "X (L) - Return = True"; a null return
    /// value is left out.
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
    /// Writes only while tracing is active, always under the same category.
    /// </summary>
    private void TW(string sText)
    {
      if (Trace.Active)
      {
        Trace.WriteLine(sText, "SSMPS");
      }
    }
  }
}
