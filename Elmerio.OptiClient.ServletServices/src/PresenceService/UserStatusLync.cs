/*
 * Keeps the desktop Lync client's own presence and the UC user status held by UserStatusService in
 * step. The constructor tries to attach to a signed-in client. If that fails, it starts a timer
 * that retries every 3000 ms until a signed-in client is held; the timer is started again when the
 * client signs out. Once attached, the client's state and contact-information events call back
 * into UserStatusService so that UC follows Lync. ChangeAvailability goes the other way and
 * publishes a UC-chosen status to Lync asynchronously. Reads and publishing return a neutral value
 * or do nothing while no signed-in client is held, and Dispose stops the timer and detaches the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Timers;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Lync.Model;
using Microsoft.Lync.Model.Conversation;
using static Siemens.Symphonia.Services.PresenceService.PresenceManagement31;

namespace Elmerio.OptiClient.ServletServices.PresenceService
{
    internal class UserStatusLync : IDisposable
    {
        /// <summary>
        /// Milliseconds between reconnection attempts; the constructor gives it to
        /// m_TimerLyncReconnection.
        /// </summary>
        private static readonly int RECONNECTION_INTERVAL = 3000;
        private UserStatusService m_UserStatusService;
        /// <summary>
        /// Null means no client is attached. GetLyncClient only keeps a client that was signed in
        /// when fetched, but a kept client can sign out later, which is why members also test
        /// State.
        /// </summary>
        private Microsoft.Lync.Model.LyncClient m_LyncClient = null;
        private bool m_disposed = false;
        /// <summary>
        /// Captured on the constructing thread so that GetLyncClient can move the fetch and the
        /// event wiring onto that thread when it is called from elsewhere, such as a timer thread.
        /// </summary>
        private SynchronizationContext m_SyncContext;
        /// <summary>
        /// Stops SelfContact_ContactInformationChanged from being added twice. It is set wherever
        /// that handler is added and cleared wherever it is removed.
        /// </summary>
        private bool m_ContactInformationChangedSubscribed = false;
        private System.Timers.Timer m_TimerLyncReconnection; //reconnect the Lync client If the Lync Client fails

        public UserStatusLync(UserStatusService userStatusService)
        {
            if(TraceActive) TWE("UserStatusLync", null);
            m_UserStatusService = userStatusService;

            // This must be captured before GetLyncClient runs below, because GetLyncClient
            // compares it with the current context.
            m_SyncContext = SynchronizationContext.Current;
            // System.Timers.Timer raises Elapsed on a pool thread and keeps firing each interval
            // until Stop is called. TimerLyncReconnection_Elapsed stops it once a signed-in client
            // is held.
            m_TimerLyncReconnection = new System.Timers.Timer(RECONNECTION_INTERVAL);
            m_TimerLyncReconnection.Elapsed += new ElapsedEventHandler(TimerLyncReconnection_Elapsed);

            // The first attempt runs synchronously here. The timer is started only when that
            // attempt leaves no signed-in client.
            GetLyncClient(null);
            if ((m_LyncClient == null) || (m_LyncClient.State != ClientState.SignedIn))
            {
                m_TimerLyncReconnection.Start();
            }

            // InactiveActivated starts false. In this class only ConvertLyncStatusToUCStatus sets
            // it, to true, on a FreeIdle availability.
            InactiveActivated = false;

            if(TraceActive) TWL("UserStatusLync", null); 
        }

        /// <summary>
        /// Returns true as soon as any conversation has an audio/video modality in the Connected
        /// state. Conversations without that modality, or with it in any other state, are skipped.
        /// With no signed-in client the result is false.
        /// </summary>
        public bool IsInALyncCall
        {
            get
            {
                if ((m_LyncClient != null) && (m_LyncClient.State == ClientState.SignedIn))
                {
                    foreach (Conversation convit in m_LyncClient.ConversationManager.Conversations)
                    {
                        Modality modality = null;
                        // TryGetValue leaves modality null and returns false for text-only
                        // conversations, so those are passed over without a lookup exception.
                        if (convit.Modalities.TryGetValue(ModalityTypes.AudioVideo, out modality))
                        {
                            if (modality.State == ModalityState.Connected)
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
        }

        public bool IsLyncClientConnected 
        {
            get 
            { 
                return ((m_LyncClient != null) && (m_LyncClient.State == ClientState.SignedIn)); 
            } 
        } 

        /// <summary>
        /// The object parameter lets this method serve as the SendOrPostCallback for Send. It
        /// returns at once while a client is held, so anyone wanting a fresh client must first set
        /// m_LyncClient to null, as the Invalid branch of the timer handler does.
        /// </summary>
        private void GetLyncClient(object state)
        {
            if (m_LyncClient != null)
                return;

            // If both contexts are null, as when no context was captured and the call comes from a
            // pool thread, they compare equal and the fetch runs right here.
            if (m_SyncContext != SynchronizationContext.Current)
            {
                // Send blocks the caller until the captured context has run the nested call. That
                // nested call sees matching contexts and goes on to the fetch.
                m_SyncContext.Send(GetLyncClient, state);
                return;
            }

            try
            {
                // GetClient can throw the Lync exceptions caught below. Those are logged only,
                // leaving m_LyncClient null so that the next timer tick tries again.
                m_LyncClient = Microsoft.Lync.Model.LyncClient.GetClient();
                // Handlers are wired only to a client that is already signed in. A client in any
                // other state gets no handlers.
                if ((m_LyncClient != null) && (m_LyncClient.State == ClientState.SignedIn))
                {
                    m_LyncClient.StateChanged += LyncClient_StateChanged;
                    m_LyncClient.ClientDisconnected += LyncClient_ClientDisconnected;
                    // Pauses the running thread for 500 ms before syncing. When the call was
                    // marshalled, that thread is the captured context's thread, so that thread is
                    // held as well.
                    Thread.Sleep(500);
                    if(TraceActive) TW("GetLyncClient - Synchronize UC with Lync status - SynchronizeUCWithLyncStatusWhenLyncClientSignedIn");
                    m_UserStatusService.SynchronizeUCWithLyncStatusWhenLyncClientSignedIn(); 

                    // This will only register when Lync client is connected on application start up
                    if (!m_ContactInformationChangedSubscribed)
                    {
                        Thread.Sleep(500);
                        if(TraceActive) TW("ClientState is SignedIn, listen to Lync events");
                        m_LyncClient.Self.Contact.ContactInformationChanged += SelfContact_ContactInformationChanged;
                        m_ContactInformationChangedSubscribed = true;
                    }
                }
                else
                {
                    // Dropping a client that is not signed in makes the next constructor or timer
                    // call fetch again. Nothing was attached to it, so nothing needs removing.
                    m_LyncClient = null;
                }
            }
            catch (ClientNotFoundException ex1) //no Lync client is available to use
            {
                if(TraceActive) TW(ex1.ToString());
            }
            catch (NotStartedByUserException ex2)  // client is not running, and is set to not auto start
            {
                if(TraceActive) TW(ex2.ToString());
            }
            catch (LyncClientException ex3) //some other lyncclient exception. Like can't access client 
            {
                if(TraceActive) TW(ex3.ToString());
            }
            catch (SystemException ex4)
            {
                // Kinds that IsLyncException lists are logged and swallowed. Any other
                // SystemException is rethrown to whoever called, which here is the constructor or
                // the timer handler.
                if (IsLyncException(ex4))
                {
                    if(TraceActive) TW("Error: " + ex4.ToString());
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Tells which system exceptions count as Lync failures that may be swallowed. Because `is`
        /// also matches derived types, an ArgumentNullException, for example, counts through
        /// ArgumentException.
        /// </summary>
        private bool IsLyncException(System.SystemException ex)
        {
            if ((ex is System.NotImplementedException) ||
                (ex is System.ArgumentException) ||
                (ex is System.NullReferenceException) ||
                (ex is System.NotSupportedException) ||
                (ex is System.ArgumentOutOfRangeException) ||
                (ex is System.IndexOutOfRangeException) ||
                (ex is System.InvalidOperationException) ||
                (ex is System.InvalidCastException) ||
                (ex is System.TypeLoadException) ||
                (ex is System.TypeInitializationException) ||
                (ex is System.Runtime.InteropServices.InvalidComObjectException))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the signed-in user's own availability, or None when no signed-in client is held
        /// or the read fails with a handled exception.
        /// </summary>
        internal ContactAvailability GetLyncAvailability()
        {
            if(TraceActive) TWE("GetLyncAvailability", null);
            ContactAvailability currentAvailability = ContactAvailability.None;

            if ((m_LyncClient == null) || (m_LyncClient.State != ClientState.SignedIn))
            {
                return currentAvailability;
            }

            try
            {
                // GetContactInformation returns object. If the cast fails, the
                // InvalidCastException is one IsLyncException lists, so it is logged and None is
                // returned.
                currentAvailability = (ContactAvailability)m_LyncClient.Self.Contact.GetContactInformation(ContactInformationType.Availability);
            }
            catch (LyncClientException ex)
            {
                if(TraceActive) TW(ex.ToString());
            }
            catch (SystemException ex)
            {
                if (IsLyncException(ex))
                {
                    if(TraceActive) TW("Error: " + ex.ToString());
                }
                else
                {
                    throw;
                }
            }
            if(TraceActive) TWL("GetLyncAvailability", "currentAvailability: " + currentAvailability.ToString());
            return currentAvailability;
        }

        /// <summary>
        /// Returns the user's own activity as a LyncActivity, or None when no signed-in client is
        /// held, the read fails, or the token is not recognised.
        /// </summary>
        internal LyncActivity GetLyncActivity()
        {
            if(TraceActive) TWE("GetLyncActivity", null);
            LyncActivity currentActivity = LyncActivity.None;

            if ((m_LyncClient == null) || (m_LyncClient.State != ClientState.SignedIn))
            {
                return currentActivity;
            }

            try
            {
                // `as string` gives null for a value that is not a string, and GetLyncActivityEnum
                // turns null into None.
                string activityStr = m_LyncClient.Self.Contact.GetContactInformation(ContactInformationType.ActivityId) as string;
                currentActivity = GetLyncActivityEnum(activityStr);
            }
            catch (LyncClientException ex)
            {
                if(TraceActive) TW(ex.ToString());
            }
            catch (SystemException ex)
            {
                if (IsLyncException(ex))
                {
                    if(TraceActive) TW("Error: " + ex.ToString());
                }
                else
                {
                    throw;
                }
            }
            if(TraceActive) TWL("GetLyncActivity", "currentActivity: " + currentActivity.ToString());
            return currentActivity;
        }

        /// <summary>
        /// Publishes availability and activity together in one request, and does nothing without a
        /// signed-in client. The client is passed as the async state so that
        /// PublishContactInformationCallback can finish the request on that same client.
        /// </summary>
        public void ChangeAvailability(ContactAvailability availability, LyncActivity activity)
        {
            if(TraceActive) TWE("ChangeAvailability", "ContactAvailability: " + availability.ToString() + ", Activity: " + activity.ToString());
            if ((m_LyncClient == null) || (m_LyncClient.State != ClientState.SignedIn))
            {
                return;
            }

            Dictionary<PublishableContactInformationType, object> properties = new Dictionary<PublishableContactInformationType, object>();
            properties.Add(PublishableContactInformationType.Availability, availability);
            // An activity that GetLyncActivityString doesn't list, None for instance, is sent as
            // an empty string.
            properties.Add(PublishableContactInformationType.ActivityId, GetLyncActivityString(activity));

            try
            {
               m_UserStatusService.PendingLyncSyncWithUC++; // if pending Sync from lync to UC, then ignore the uc callback
               m_LyncClient.Self.BeginPublishContactInformation(properties, PublishContactInformationCallback, m_LyncClient);
            }
            catch (LyncClientException ex)
            {
                if(TraceActive) TW(ex.ToString());
            }
            catch (SystemException ex)
            {
                if (IsLyncException(ex))
                {
                    if(TraceActive) TW("Error: " + ex.ToString());
                }
                else
                {
                    throw;
                }
            }
            if(TraceActive) TWL("ChangeAvailability", null);
        }

        /// <summary>
        /// Turns an activity into the token Lync publishes. Eleven activities are listed; some use
        /// capitalised words and others use hyphenated lower case. For example, InAMeeting gives
        /// "in-a-meeting", and GetLyncActivityEnum maps that back to InAMeeting. Unlisted values
        /// give an empty string.
        /// </summary>
        private string GetLyncActivityString(LyncActivity activity)
        {
            switch (activity)
            {
                case LyncActivity.Away:
                    return "Away";
                case LyncActivity.BeRightBack:
                    return "BeRightBack";
                case LyncActivity.Busy:
                    return "Busy";
                case LyncActivity.DoNotDisturb:
                    return "DoNotDisturb";
                case LyncActivity.Free:
                    return "Free";
                case LyncActivity.InAConference:
                    return "in-a-conference";
                case LyncActivity.Inactive:
                    return "Inactive";
                case LyncActivity.InAMeeting:
                    return "in-a-meeting";
                case LyncActivity.InPresentation:
                    return "in-presentation";
                case LyncActivity.OffWork:
                    return "off-work";
                case LyncActivity.OnThePhone:
                    return "on-the-phone";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A switch on a string compares exactly and by case, so "away" or "In-A-Meeting" falls to
        /// the default and returns None.
        /// </summary>
        private LyncActivity GetLyncActivityEnum(string activity)
        {
            if (string.IsNullOrEmpty(activity))
            {
                return LyncActivity.None;
            }

            switch (activity)
            {
                case "Away":
                    return LyncActivity.Away;
                case "BeRightBack":
                    return LyncActivity.BeRightBack;
                case "Busy":
                    return LyncActivity.Busy;
                case "DoNotDisturb":
                    return LyncActivity.DoNotDisturb;
                case "Free":
                    return LyncActivity.Free;
                case "in-a-conference":
                    return LyncActivity.InAConference;
                case "Inactive":
                    return LyncActivity.Inactive;
                case "in-a-meeting":
                    return LyncActivity.InAMeeting;
                case "in-presentation":
                    return LyncActivity.InPresentation;
                case "off-work":
                    return LyncActivity.OffWork;
                case "on-the-phone":
                    return LyncActivity.OnThePhone;
                default:
                    return LyncActivity.None;
            }
        }

        /// <summary>
        /// Each Lync availability maps to two UC statuses: one used when DeploymentMode is UC and
        /// an Express or detailed one used otherwise. The starting value, Locked in UC mode or
        /// Unknown otherwise, is returned unchanged when no client is held, for FreeIdle, and for
        /// unlisted availabilities.
        /// </summary>
        public UserStatus ConvertLyncStatusToUCStatus(ContactAvailability currentAvailability, LyncActivity currentActivity)
        {
            if(TraceActive) TWE("ConvertLyncStatusToUCStatus", "currentAvailability: " + currentAvailability.ToString() + ", currentActivity: " + currentActivity.ToString());
            UserStatus ucStatus;
            if (m_UserStatusService.DeploymentMode == DeploymentMode.UC)
            {
                ucStatus = UserStatus.Locked;
            }
            else
            {
                ucStatus = UserStatus.Unknown;
            }

            // Only null is checked here, not the sign-in state, so a held client that has signed
            // out still lets the passed values be converted.
            if (m_LyncClient == null)
            {
                return ucStatus;
            }
            switch (currentAvailability)
            {
                case ContactAvailability.Away:
                    {
                        if (m_UserStatusService.DeploymentMode == DeploymentMode.UC)
                        {
                            ucStatus = UserStatus.Away;
                        }
                        else
                        {
                            ucStatus = UserStatus.ExpressAway;
                        }
                        break;
                    }
                // Outside UC mode the activity refines Busy: OnThePhone gives OnThePhone,
                // InAMeeting gives InAMeeting, and any other activity also gives OnThePhone. So
                // Busy with InAConference gives OnThePhone. In UC mode every case gives Busy.
                case ContactAvailability.Busy:
                case ContactAvailability.BusyIdle:
                    {
                        if (currentActivity == LyncActivity.OnThePhone)
                        {
                            if (m_UserStatusService.DeploymentMode == DeploymentMode.UC)
                            {
                                ucStatus = UserStatus.Busy;
                            }
                            else
                            {
                                ucStatus = UserStatus.OnThePhone;
                            }
                        }
                        else if (currentActivity == LyncActivity.InAMeeting)
                        {
                            if (m_UserStatusService.DeploymentMode == DeploymentMode.UC)
                            {
                                ucStatus = UserStatus.Busy;
                            }
                            else
                            {
                                ucStatus = UserStatus.InAMeeting;
                            }
                        }
                        else
                        {
                            if (m_UserStatusService.DeploymentMode == DeploymentMode.UC)
                            {
                                ucStatus = UserStatus.Busy;
                            }
                            else
                            {
                                ucStatus = UserStatus.OnThePhone;
                            }
                        }
                        break;
                    }
                case ContactAvailability.DoNotDisturb: //DND
                    {
                        if (m_UserStatusService.DeploymentMode == DeploymentMode.UC)
                        {
                            ucStatus = UserStatus.DoNotDisturb;
                        }
                        else
                        {
                            ucStatus = UserStatus.ExpressDoNotDisturb;
                        }
                        break;
                    }
                case ContactAvailability.Free:
                    {
                        if (m_UserStatusService.DeploymentMode == DeploymentMode.UC)
                        {
                            ucStatus = UserStatus.Available;
                        }
                        else
                        {
                            ucStatus = UserStatus.ExpressAvailable;
                        }
                        break;
                    }
                // Only the flag changes here, so for FreeIdle the method returns the starting
                // value, Locked in UC mode or Unknown otherwise.
                case ContactAvailability.FreeIdle:
                    {
                        InactiveActivated = true;
                        break;
                    }
                // Outside UC mode an offline or unset Lync presence is shown as ExpressAway, not
                // as an offline status.
                case ContactAvailability.None:
                case ContactAvailability.Offline:
                    {
                        if (m_UserStatusService.DeploymentMode == DeploymentMode.UC)
                        {
                            ucStatus = UserStatus.Offline;
                        }
                        else
                        {
                            ucStatus = UserStatus.ExpressAway;
                        }
                        break;
                    }
                case ContactAvailability.TemporarilyAway:
                    {
                        if (m_UserStatusService.DeploymentMode == DeploymentMode.UC)
                        {
                            ucStatus = UserStatus.BeRightBack;
                        }
                        else
                        {
                            ucStatus = UserStatus.ExpressBeRightBack;
                        }
                        break;
                    }
                case ContactAvailability.Invalid:
                    {
                        if (m_UserStatusService.DeploymentMode == DeploymentMode.UC)
                        {
                            ucStatus = UserStatus.Locked;
                        }
                        else
                        {
                            ucStatus = UserStatus.Unknown;
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            if(TraceActive) TWL("ConvertLyncStatusToUCStatus ", "ucStatus: " + ucStatus.ToString());
            return ucStatus;
        }

        /// <summary>
        /// Reverse mapping: the Express and plain forms of each UC status fall on the same
        /// availability, and OnThePhone and InAMeeting become Busy. Unknown, NoChange, Locked and
        /// Offline all give None. ucStatusString is used only in the trace line. Example:
        /// ExpressBeRightBack gives TemporarilyAway.
        /// </summary>
        public ContactAvailability ConvertUCStatusToLyncStatus2(UserStatus ucStatus)
        {
            if(TraceActive) TWE("ConvertUCStatusToLyncStatus", null);
            ContactAvailability lyncStatus = ContactAvailability.None;
            // As in ConvertLyncStatusToUCStatus, only null is tested, not whether the client is
            // signed in.
            if (m_LyncClient == null)
            {
                return lyncStatus;
            }
 
            string ucStatusString = null;
            switch (ucStatus)
            {
                case UserStatus.Unknown:
                case UserStatus.NoChange:
                case UserStatus.Locked:
                {
                    ucStatusString = "Unknown";
                    lyncStatus = ContactAvailability.None;
                    break;
                }
                case UserStatus.ExpressDoNotDisturb:
                case UserStatus.DoNotDisturb:
                {
                    ucStatusString = "DoNotDisturb";
                    lyncStatus = ContactAvailability.DoNotDisturb;
                    break;
                }
                case UserStatus.ExpressBeRightBack:
                case UserStatus.BeRightBack:
                {
                    ucStatusString = "BeRightBack";
                    lyncStatus = ContactAvailability.TemporarilyAway;
                    break;
                }
                case UserStatus.ExpressAway:
                case UserStatus.Away:
                {
                    ucStatusString = "Away";
                    lyncStatus = ContactAvailability.Away;
                    break;
                }
                case UserStatus.OnThePhone:
                case UserStatus.InAMeeting:
                case UserStatus.ExpressBusy:
                case UserStatus.Busy:
                {
                    ucStatusString = "Busy";
                    lyncStatus = ContactAvailability.Busy;
                    break;
                }
                case UserStatus.ExpressAvailable:
                case UserStatus.Available:
                {
                    ucStatusString = "Available";
                    lyncStatus = ContactAvailability.Free;
                    break;
                }
                case UserStatus.Offline:
                {
                    ucStatusString = "Offline";
                    lyncStatus = ContactAvailability.None;
                    break;
                }
                // An unlisted status keeps None, and the trace shows an empty UC state because
                // ucStatusString is still null.
                default:
                {
                    break;
                }
            }
            if(TraceActive) TWL("ConvertUCStatusToLyncStatus ", "UC State: " + ucStatusString + " Lync convert Status: " + lyncStatus.ToString());
            return lyncStatus;
        }
        // ---------- Lync events ---------------------------------------------

        private void SelfContact_ContactInformationChanged(object sender, ContactInformationChangedEventArgs e)
        {
            // Syncs UC from Lync only while the client is signed in and only when Availability is
            // among the changed items. A change that doesn't include Availability, such as
            // activity alone, is ignored.
            if (m_LyncClient.State == ClientState.SignedIn)
            {
                if (e.ChangedContactInformation.Contains(ContactInformationType.Availability))
                {
                    if(TraceActive) TWE("SelfContact_ContactInformationChanged", null);
                    m_UserStatusService.SynchronizeUCWithLyncStatus();
                    if(TraceActive) TWL("SelfContact_ContactInformationChanged", null);
                }
            }
        }

        /// <summary>
        /// Branches on m_LyncClient.State at the time the handler runs, not on e.NewState. Signing
        /// in triggers a sync and, if needed, subscribes to contact changes. Signing out removes
        /// that subscription and starts the reconnection timer.
        /// </summary>
        private void LyncClient_StateChanged(object sender, ClientStateChangedEventArgs e)
        {
            if(TraceActive) TWE("Client_StateChanged", "OldState: " + e.OldState.ToString() + " - NewState: " + e.NewState.ToString());
            if (m_LyncClient.State == ClientState.SignedIn)
            {
                Thread.Sleep(500);
                if(TraceActive) TW("Synchronize Lync with UC status");
                
                m_UserStatusService.SynchronizeUCWithLyncStatusWhenLyncClientSignedIn(); 
                
                // GetLyncClient may already have subscribed, in which case the flag stops a second
                // subscription to the same client.
                if (!m_ContactInformationChangedSubscribed)
                {
                    Thread.Sleep(500);
                    if(TraceActive) TW("ClientState is SignedIn, listen to Lync events");
                    m_LyncClient.Self.Contact.ContactInformationChanged += SelfContact_ContactInformationChanged; 
                    m_ContactInformationChangedSubscribed = true;
                }
            }
            else if ((m_LyncClient.State == ClientState.SigningOut || m_LyncClient.State == ClientState.SignedOut) && !m_TimerLyncReconnection.Enabled)
            {
                // The flag is cleared before the try, so it reads false even if removing the
                // handler then throws.
                m_ContactInformationChangedSubscribed = false;
                try
                {
                    if(TraceActive) TW("ClientState is SigningOut/SignedOut, stop listening to Lync events");
                    if ((m_LyncClient != null) && (m_LyncClient.Self != null) && (m_LyncClient.Self.Contact != null))
                    {
                        m_LyncClient.Self.Contact.ContactInformationChanged -= SelfContact_ContactInformationChanged; 
                    }
                    
                    // Each tick keeps a client that has merely signed out, since only an Invalid
                    // client is replaced, and the timer stops as soon as that client reports
                    // SignedIn again.
                    m_TimerLyncReconnection.Start();

                }
                catch (LyncClientException ex)
                {
                    if(TraceActive) TW(ex.ToString());
                }
                catch (SystemException ex)
                {
                    if(TraceActive) TW(ex.ToString());
                }
                catch (Exception ex)
                {
                    if(TraceActive) TW(ex.ToString());
                }
            }
            if(TraceActive) TWL("Client_StateChanged", null);
        }

        /// <summary>
        /// Traces only: a disconnect changes no state here, and recovery relies on the timer
        /// handler's Invalid branch.
        /// </summary>
        private void LyncClient_ClientDisconnected(object sender, EventArgs e)
        {
            if(TraceActive) TWE("Client_Disconnected", null);
            if(TraceActive) TWL("Client_Disconnected", null);
        }

        /// <summary>
        /// A tick has three outcomes. With no client held, it tries to fetch one. With an Invalid
        /// client, it detaches every handler, drops the client and fetches a new one. With any
        /// other client, it waits. After each path it stops the timer once a signed-in client is
        /// held.
        /// </summary>
        private void TimerLyncReconnection_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (m_LyncClient == null)
            {
                GetLyncClient(null);
            }
            else
            {
                if (m_LyncClient.State == ClientState.Invalid)
                {
                    try
                    {
                        if(TraceActive) TW("ClientState is invalid - Releasing current LyncClient");
                        m_LyncClient.StateChanged -= LyncClient_StateChanged;
                        m_LyncClient.ClientDisconnected -= LyncClient_ClientDisconnected;
                        // The flag is tested so that removal is attempted only when this class
                        // actually added the handler.
                        if (m_ContactInformationChangedSubscribed && (m_LyncClient != null) && (m_LyncClient.Self != null) && (m_LyncClient.Self.Contact != null))
                        {
                            m_LyncClient.Self.Contact.ContactInformationChanged -= SelfContact_ContactInformationChanged;
                            m_ContactInformationChangedSubscribed = false; 
                        }
                        // Clearing the field is required, because GetLyncClient returns at once
                        // while a client is still held.
                        m_LyncClient = null;
                        GetLyncClient(null);
                    }
                    catch (LyncClientException ex)
                    {
                        if(TraceActive) TW(ex.ToString());
                    }
                    catch (SystemException ex)
                    {
                        if(TraceActive) TW(ex.ToString());
                    }
                    catch (Exception ex)
                    {
                        if(TraceActive) TW(ex.ToString());
                    }
                }
            }
            // This check runs after every branch. A tick that leaves no signed-in client keeps the
            // timer firing, one attempt every 3000 ms.
            if ((m_LyncClient != null) && (m_LyncClient.State == ClientState.SignedIn))
            {
                m_TimerLyncReconnection.Stop();
            }            
        }

        /// <summary>
        /// Completes the publish that ChangeAvailability started. The client comes from AsyncState,
        /// not from m_LyncClient, so the publish is ended on the client it began on even if the
        /// field has changed since.
        /// </summary>
        private void PublishContactInformationCallback(IAsyncResult result)
        {
            if(TraceActive) TWE("PublishContactInformationCallback", null);
            Microsoft.Lync.Model.LyncClient client = result.AsyncState as Microsoft.Lync.Model.LyncClient;
            if (client != null)
            {
                client.Self.EndPublishContactInformation(result);
            }
            if(TraceActive) TWL("PublishContactInformationCallback", null);
        }

        /// <summary>
        /// Runs cleanup through Dispose(true); the m_disposed flag makes calls after the first do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if(TraceActive) TWE("Dispose Lync object", null);
            Dispose(true);
            GC.SuppressFinalize(this);
            if(TraceActive) TWL("Dispose Lync object", null);
        }

        /// <summary>
        /// Only the disposing path releases anything: it detaches all three handlers and drops the
        /// client. The reconnection timer is stopped and disposed here. m_disposed makes
        /// repeated calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if(TraceActive) TWE("Dispose private", null);
            if (!m_disposed)
            {
                if (disposing)
                {
                    m_TimerLyncReconnection.Stop();
                    m_TimerLyncReconnection.Dispose();
                    if (m_LyncClient != null)
                    {
                        m_LyncClient.StateChanged -= LyncClient_StateChanged;
                        m_LyncClient.ClientDisconnected -= LyncClient_ClientDisconnected;
                        if ((m_LyncClient != null) && (m_LyncClient.Self != null) && (m_LyncClient.Self.Contact != null))
                        {
                            m_LyncClient.Self.Contact.ContactInformationChanged -= SelfContact_ContactInformationChanged;
                            m_ContactInformationChangedSubscribed = false;
                        }
                        m_LyncClient = null;
                    }
                }
                m_disposed = true;
            }
            if(TraceActive) TWL("Dispose private", null);
        }
        #region Private methods for trace ---------------------------------------
        /// <summary>
        /// Reads the shared trace switch on each use, so every trace call follows the current
        /// setting.
        /// </summary>
        private bool TraceActive
        {
            get
            {
                return Siemens.Diagnostics.Trace.Active;
            }
        }

        /// <summary>
        /// Its public setter lets other code clear the flag after ConvertLyncStatusToUCStatus has
        /// set it on FreeIdle.
        /// </summary>
        public bool InactiveActivated { get; set; }

        /// <summary>
        /// Writes an entry marker. For example, TWE("GetLyncActivity", null) writes "Lync:
        /// GetLyncActivity (E)", and non-empty parameters are added after " - ".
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
        /// Writes an exit marker, adding " - Return = " and the value's ToString() when oReturn is
        /// not null.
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
        /// Every line this class traces passes through here with the "Lync: " prefix and the
        /// "USSTS" category, which lets these lines be filtered together.
        /// </summary>
        private void TW(string sText)
        {
            Siemens.Diagnostics.Trace.WriteLine("Lync: " + sText, "USSTS");
        }


        #endregion

    }
}
