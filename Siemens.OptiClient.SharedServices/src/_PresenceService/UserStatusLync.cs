using System;
using System.Collections.Generic;
using System.Linq;

using Siemens.Symphonia.Services.PresenceService;
using UserStatus = Siemens.Symphonia.Services.PresenceService.PresenceManagement31.UserStatus;
using DeploymentMode = Siemens.Symphonia.Services.PresenceService.PresenceManagement31.DeploymentMode;

using Siemens.Diagnostics;
using Siemens.Diagnostics.Logging;

//
// Namespace where interoperability classes for Microsoft.Lync.Model namespace are located.
//
using Microsoft.Lync.Model;

namespace Siemens.OptiClient.SharedServices._PresenceService
{
    /// <summary>
    /// Synchronizes the User Status with the Lync Status.
    /// </summary>
    class UserStatusLync : IDisposable
    {
        /// <summary>
        /// The Lync client.
        /// </summary>
        private LyncClient lyncClient;

        /// <summary>
        /// The owning UserStatusService object.
        /// </summary>
        private PresenceService.UserStatusService parent;

        /// <summary>
        /// Whether the object has been disposed.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the UserStatusLync class.
        /// </summary>
        /// <param name="parent">Reference the UserStatusService object.</param>
        public UserStatusLync(PresenceService.UserStatusService parent)
        {

            // The constructor does not contact Lync. The client is obtained later, on demand, by
            // CheckLyncConnection.
            this.parent = parent;
            try
            {
                // A null parent makes ToString throw here. The exception is caught and traced, and
                // the instance is still created.
                TWE("UserStatusLync", "Parent:" + parent.ToString());
                TWL("UserStatusLync", null);
            }
            catch (Exception ex)
            {
                TW("UserStatusLync Exception: " + ex.ToString());
            }
        }

        /// <summary>
        /// Gets the Lync Client.
        /// </summary>
        private void GetLyncClient()
        {
            // Reset first so that any failure leaves the field null. CheckLyncConnection depends
            // on that null to try again on its next call.
            lyncClient = null;
            try
            {
                lyncClient = Microsoft.Lync.Model.LyncClient.GetClient();
            }
            catch (System.SystemException ex)
            {
                // Only the system exception types listed in IsLyncException are absorbed. Every
                // other SystemException propagates to the caller.
                if (IsLyncException(ex))
                {
                    TW("Error: " + ex.ToString());
                }
                else
                {
                    // rethrow
                    throw;
                }
            }
            catch (Microsoft.Lync.Model.ClientNotFoundException e1)
            {
                TW(e1.ToString());
            }
            catch (Microsoft.Lync.Model.NotStartedByUserException e2)
            {
                TW(e2.ToString());
            }
            catch (Microsoft.Lync.Model.LyncClientException e3)
            {
                TW(e3.ToString());
            }
        }

        /// <summary>
        /// Listens the lync event.
        /// </summary>
        private void ListenLyncEvents()
        {
            TWE("ListenLyncEvents", null);
            try
            {
                // StateChanged is subscribed in every case. The availability listener is attached
                // now only if the client is already signed in, and otherwise in
                // Client_StateChanged when sign-in happens.
                lyncClient.StateChanged += new EventHandler<ClientStateChangedEventArgs>(Client_StateChanged);
                lyncClient.ClientDisconnected += new EventHandler(Client_Disconnected);

                // If Lync starts/connect or works then it is time to listen to the events; else, it will be done while Lync connects
                if (lyncClient.State == ClientState.SignedIn)
                {
                    TW("ClientState is SignedIn, listen the lync events");
                    lyncClient.Self.Contact.ContactInformationChanged += new EventHandler<ContactInformationChangedEventArgs>(SelfContact_ContactInformationChanged);
                }
                TWL("ListenLyncEvents", null);
            }
            catch (System.SystemException ex)
            {
                if (IsLyncException(ex))
                {
                    TW("Error: " + ex.ToString());
                }
                else
                {
                    // rethrow
                    throw;
                }
            }
            catch (Microsoft.Lync.Model.ClientNotFoundException e1)
            {
                TW(e1.ToString());
            }
            catch (Microsoft.Lync.Model.NotStartedByUserException e2)
            {
                TW(e2.ToString());
            }
            catch (Microsoft.Lync.Model.LyncClientException e3)
            {
                TW(e3.ToString());
            }
        }

        /// <summary>
        /// Determines whether the system exception is of Lync type.
        /// </summary> 
        /// <param name="ex">The ex.</param>
        /// <returns>
        /// True if the exceptions is of Lync type, otherwise false.
        /// </returns>
        private bool IsLyncException(System.SystemException ex)
        {
            // Exception types treated as recoverable Lync faults. They are traced instead of
            // rethrown by every Lync call in this class.
            return (
                ex is NotImplementedException ||
                ex is ArgumentException ||
                ex is NullReferenceException ||
                ex is NotSupportedException ||
                ex is ArgumentOutOfRangeException ||
                ex is IndexOutOfRangeException ||
                ex is InvalidOperationException ||
                ex is TypeLoadException ||
                ex is TypeInitializationException ||
                ex is System.Runtime.InteropServices.InvalidComObjectException ||
                ex is InvalidCastException);

        }

        /// <summary>
        /// Gets the lync state.
        /// </summary>
        /// <returns>ContactAvailability state value</returns>
        public ContactAvailability GetLyncState()
        {
            TWE("GetLyncState", null);
            // Get actual Lync state
            ContactAvailability currentAvailability = ContactAvailability.None;
            // Returns None when there is no client or when reading the availability fails.
            if (lyncClient != null)
            {
                try
                {
                    // The SDK returns the availability as an object, so it is cast to the enum.
                    currentAvailability = (ContactAvailability)lyncClient.Self.Contact.GetContactInformation(ContactInformationType.Availability);
                }
                catch (System.SystemException ex)
                {
                    if (IsLyncException(ex))
                    {
                        TW("Error: " + ex.ToString());
                    }
                    else
                    {
                        // rethrow
                        throw;
                    }
                }
                catch (LyncClientException e)
                {
                    TW(e.ToString());
                }
                TWL("GetLyncState", "currentAvailability: " + currentAvailability.ToString());
            }
            return currentAvailability;
        }

        /// <summary>
        /// Changes the Lync availability.
        /// </summary>
        /// <param name="newState">New enum state</param>
        public void ChangeAvailability(Microsoft.Lync.Model.ContactAvailability newState)
        {
            TWE("ChangeAvailability", "ContactAvailability: " + newState.ToString());
            if (lyncClient != null)
            {
                Dictionary<PublishableContactInformationType, object> newInformation = new Dictionary<PublishableContactInformationType, object>();

                newInformation.Add(PublishableContactInformationType.Availability, newState);
                try
                {
                    // The publish is asynchronous. A failure that surfaces only on completion
                    // appears in PublishContactInformationCallback and is not caught here.
                    lyncClient.Self.BeginPublishContactInformation(newInformation, new AsyncCallback(PublishContactInformationCallback), null);
                }
                catch (System.SystemException ex)
                {
                    if (IsLyncException(ex))
                    {
                        TW("Error: " + ex.ToString());
                    }
                    else
                    {
                        // rethrow
                        throw;
                    }
                }
                catch (LyncClientException e)
                {
                    TW(e.ToString());
                }
                TWL("ChangeAvailability", null);
            }
        }

        /// <summary>
        /// Converts the status from Lync status to UC status.
        /// </summary>
        /// <param name="currentAvailability">The current Lync availability.</param>
        /// <returns>Value of the UC internal status (IDB)</returns>
        public UserStatus ConvertLyncStatusToUCStatus(
            Microsoft.Lync.Model.ContactAvailability currentAvailability)
        {
            TWE("ConvertLyncStatusToUCStatus", "currentAvailability: " + currentAvailability.ToString());
            UserStatus ucStatus;
            // The fallback status depends on the deployment mode. It is returned when there is no
            // client, for Invalid, and for values that no case handles.
            if (parent.DeploymentMode == DeploymentMode.CEBP)
            {
                ucStatus = UserStatus.UCCustom1;
            }
            else
            {
                ucStatus = UserStatus.Unknown;
            }

            if (lyncClient != null)
            {
                switch (currentAvailability)
                {
                    case ContactAvailability.Invalid:// Will not ever be returned by GetContactInformation.
                        {
                            if (parent.DeploymentMode == DeploymentMode.CEBP)
                            {
                                ucStatus = UserStatus.UCCustom1;
                            }
                            else
                            {
                                ucStatus = UserStatus.Unknown;
                            }
                        }
                        break;

                    case ContactAvailability.Free: // Maps to Lync Online.
                        {
                            if (parent.DeploymentMode == DeploymentMode.CEBP)
                            {
                                ucStatus = UserStatus.Online;
                            }
                            else
                            {
                                ucStatus = UserStatus.Available;
                            }
                        }
                        break;

                    // Busy and BusyIdle are folded together, so the idle variant is lost in the UC
                    // status.
                    case ContactAvailability.Busy:// Maps to Lync Busy
                    case ContactAvailability.BusyIdle:
                        {
                            if (parent.DeploymentMode == DeploymentMode.CEBP)
                            {
                                ucStatus = UserStatus.CEBPBusy;
                            }
                            else
                            {
                                ucStatus = UserStatus.Busy;
                            }
                        }
                        break;

                    case ContactAvailability.DoNotDisturb:
                        {
                            if (parent.DeploymentMode == DeploymentMode.CEBP)
                            {
                                ucStatus = UserStatus.CEBPDoNotDisturb;
                            }
                            else
                            {
                                ucStatus = UserStatus.DND;
                            }
                        }
                        break;

                    case ContactAvailability.TemporarilyAway:// Maps to Lync Be Right Back
                        {
                            if (parent.DeploymentMode == DeploymentMode.CEBP)
                            {
                                ucStatus = UserStatus.Custom1;
                            }
                            else
                            {
                                ucStatus = UserStatus.BeRightBack; 
                            }
                        }
                        break;

                    // FreeIdle, an idle client that is otherwise free, is reported as Away and not
                    // as Available.
                    case ContactAvailability.Away:// Maps to Lync Away
                    case ContactAvailability.FreeIdle:
                        {
                            if (parent.DeploymentMode == DeploymentMode.CEBP)
                            {
                                ucStatus = UserStatus.CEBPAway;
                            }
                            else
                            {
                                ucStatus = UserStatus.Away;
                            }
                        }
                        break;

                    // Outside CEBP there is no Offline target, so an offline Lync user appears as
                    // Away. For example, Offline becomes Away in the non-CEBP mode and Offline in
                    // CEBP.
                    case ContactAvailability.Offline:// Maps to Lync Offline
                    case ContactAvailability.None:
                        {
                            if (parent.DeploymentMode == DeploymentMode.CEBP)
                            {
                                ucStatus = UserStatus.Offline;
                            }
                            else
                            {
                                ucStatus = UserStatus.Away;
                            }
                        }
                        break;

                    // Unhandled values keep the mode-dependent fallback chosen above.
                    default:
                        break;
                }
                TWL("ConvertLyncStatusToUCStatus ", "ucStatus: " + ucStatus.ToString());
            }
            return ucStatus;
        }

        /// <summary>
        /// Converts the status from UC status to Lync status.
        /// </summary>
        /// <param name="ucStatus">The UC status (IDB).</param>
        /// <returns>Value of the Lync available (ContactAvailability)</returns>
        public Microsoft.Lync.Model.ContactAvailability ConvertUCStatusToLyncStatus(UserStatus ucStatus)
        {
            TWE("ConvertUCStatusToLyncStatus", null);
            // This is not the exact inverse of ConvertLyncStatusToUCStatus. Unknown, UCCustom1 and
            // Offline all map to None. For example, in non-CEBP mode UC Offline becomes None, and
            // converting that back gives Away.
            ContactAvailability lyncAvailability = ContactAvailability.None;
            if (lyncClient != null)
            {
                string sAvailability = null;
                switch (ucStatus)
                {
                    case UserStatus.Unknown:
                    case UserStatus.UCCustom1:
                        sAvailability = "Unknown";
                        lyncAvailability = ContactAvailability.None;
                        break;

                    case UserStatus.DND:
                    case UserStatus.CEBPDoNotDisturb:
                        sAvailability = "DoNotDisturb";
                        lyncAvailability = ContactAvailability.DoNotDisturb;
                        break;

                    case UserStatus.BeRightBack:
                    case UserStatus.Custom1:
                        sAvailability = "BeRightBack";
                        lyncAvailability = ContactAvailability.TemporarilyAway;
                        break;

                    case UserStatus.Away:
                    case UserStatus.CEBPAway:
                        sAvailability = "Away";
                        lyncAvailability = ContactAvailability.Away;
                        break;

                    case UserStatus.Busy:
                    // OnThePhone has no Lync equivalent of its own and is published as Busy.
                    case UserStatus.OnThePhone:
                    case UserStatus.CEBPBusy:
                        sAvailability = "Busy";
                        lyncAvailability = ContactAvailability.Busy;
                        break;

                    case UserStatus.Available:
                    case UserStatus.Online:
                        sAvailability = "Available";
                        lyncAvailability = ContactAvailability.Free;
                        break;

                    case UserStatus.Offline:
                        sAvailability = "Offline";
                        lyncAvailability = ContactAvailability.None;
                        break;

                    // Unmapped statuses give None, and the trace then shows an empty UC state.
                    default:
                        break;
                }

                TWL("ConvertUCStatusToLyncStatus ", "UC State: " + sAvailability + " Lync convert Status: " + lyncAvailability.ToString());
            }

            return lyncAvailability;
        }

        /// <summary>
        /// Self contact information changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The ContactInformationChangedEventArgs.</param>
        private void SelfContact_ContactInformationChanged(object sender, ContactInformationChangedEventArgs e)
        {
            TWE("SelfContact_ContactInformationChanged", null);

            // Only a change of ContactInformationType.Availability is synchronized
            if ((lyncClient.State == ClientState.SignedIn) && (e.ChangedContactInformation.Contains(ContactInformationType.Availability)))
            {
                parent.SynchronizeUCWithLyncStatus();
            }
            TWL("SelfContact_ContactInformationChanged", null);
        }

        /// <summary>
        /// Client state changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">ClientStateChangedEventArgs</param>
        private void Client_StateChanged(object sender, ClientStateChangedEventArgs e)
        {
            TWE("Client_StateChanged", null);
            if (lyncClient.State == ClientState.SignedIn)
            {
                // Client state change to SignIn, listen the lync events
                TW("ClientState is SignedIn, listen the lync events");
                // Each transition to SignedIn attaches the availability listener and then runs the
                // parent's SynchronizeLyncWithUCStatus. The other direction is used by
                // SelfContact_ContactInformationChanged.
                lyncClient.Self.Contact.ContactInformationChanged += new EventHandler<ContactInformationChangedEventArgs>(SelfContact_ContactInformationChanged);
                // Synchronize the status at this moment
                parent.SynchronizeLyncWithUCStatus();
            }
            else
            {
                TW("ClientState is not SignedIn state: " + lyncClient.State.ToString() );
            }
            TWL("Client_StateChanged", null);
        }

        /// <summary>
        /// Client disconnected.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The argument of EventArgs.</param>
        private void Client_Disconnected(object source, EventArgs e)
        {
            TWE("Client_Disconnected", null);
            TWL("Client_Disconnected", null);
        }

        /// <summary>
        /// Lyncs publish contact information callback.
        /// </summary>
        /// <param name="result">The AsyncResult.</param>
        private void PublishContactInformationCallback(IAsyncResult result)
        {
            TWE("PublishContactInformationCallback", null);
            // Calling End completes the asynchronous publish. Any exception it raises is traced
            // here on the callback thread.
            LyncClient client = lyncClient;
            if (client != null)
            {
                try
                {
                    client.Self.EndPublishContactInformation(result);
                }
                catch (Exception ex)
                {
                    TW("PublishContactInformationCallback Exception: " + ex.ToString());
                }
            }
            TWL("PublishContactInformationCallback", null);
        }

        /// <summary>
        /// Checks the lync connection.
        /// Tries to connect to lync when this service starts earlier
        /// </summary>
        public bool CheckLyncConnection()
        {
            // Is there a valid connection?
            try
            {
               
                // The client is connected lazily and retried on every call while the field is
                // null. Event listening and the first synchronization happen only once the client
                // is obtained.
                if (lyncClient == null)
                {
                    // No connection, Get new connection
                    GetLyncClient();
                    if (lyncClient != null)
                    {
                        // Set the connection to listen the lync event
                        this.ListenLyncEvents();
                        TWL ("CheckLyncConnection - SynchronizeLyncWithUCStatus", null);
                        // Synchronize the status first time by reading the lync status
                        parent.SynchronizeLyncWithUCStatus();
                    }
                }
                else
                {
                    // There is a connection, is really there a lync client?
                    if (lyncClient.State == ClientState.Invalid)
                    {
                        // By start lync client the lync client object could be not found in the work list
                        // if we try to get the lync state it is a rejected callException
                        lyncClient = null;
                        return false;

                    }
                  
                }
            }
            catch (Exception ex)
            {
                // Every exception is traced and swallowed, so the method then still returns true.
                TW("CheckLyncConnection Exception: " + ex.ToString());
            }
            return true;
        }

        #region IDisposable Members
        /// <summary>
        /// Performs application-defined tasks associated with freeing,
        /// releasing, or resetting unmanaged resources,
        /// including disposing the Lync object.
        /// </summary>
        public void Dispose()
        {
            try
            {
                TWE("Dispose Lync object", null);
                Dispose(true);
                GC.SuppressFinalize(this);
                TWL("Dispose Lync object", null);
            }
            catch (Exception ex)
            {
                TW("Dispose Exception: " + ex.ToString());
            }
        }

        /// <summary>
        /// Dispose the object.
        /// </summary>
        /// <param name="disposing">Disposing = true.</param>
        private void Dispose(bool disposing)
        {
            TWE("Dispose private", null);
            try
            {
                // The flag makes repeated Dispose calls do nothing.
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        if (lyncClient != null)
                        {
                            // The client handlers are detached here before the reference is dropped.
                            lyncClient.StateChanged -= Client_StateChanged;
                            lyncClient.ClientDisconnected -= Client_Disconnected;
                            try
                            {
                                lyncClient.Self.Contact.ContactInformationChanged -= SelfContact_ContactInformationChanged;
                            }
                            catch (Exception e)
                            {
                                TW("Dispose detach Exception : " + e.ToString());
                            }
                            //release the managed object reference
                            lyncClient = null;
                        }
                    }
                    disposed = true;
                }
            }
            catch (Exception ex)
            {
                TW("Dispose disposing Exception : " + ex.ToString());
            }
            TWL("Dispose private", null);
        }
        #endregion

        #region Trace function
        /// <summary>
        /// Traces the enter of the method.
        /// </summary>
        /// <param name="sName">Name of the method or function</param>
        /// <param name="sParameters">Parameters</param>
        private void TWE(string sName, string sParameters)
        {
            if (string.IsNullOrEmpty(sParameters))
            {
                TW(sName + " (E)");
                return;
            }
            TW(sName + " (E) - " + sParameters);
        }

        /// <summary>
        /// Traces the leaving of the method.
        /// </summary>
        /// <param name="sName">Name of the method or function</param>
        /// <param name="oReturn">Return value.</param>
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
        /// Traces the specified text.
        /// </summary>
        /// <param name="sText">Text.</param>
        private void TW(string sText)
        {
            // The message string has already been built by the caller, so an inactive trace skips
            // only the write.
            if (!Trace.Active)
            {
                return;
            }
            // Each entry is prefixed with "Lync: " and written under the category "SSUSS".
            Trace.WriteLine("Lync: " + sText, "SSUSS");
        }
        #endregion

    }
}
