using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Text.RegularExpressions;

using Logger = PridaLor.Logger;
using ConfigMngr = Siemens.NorsaRio.Office.Common.ConfigurationManager;
using Siemens.NorsaRio.Office.Common;
using Siemens.NorsaRio.Office.Resources;
using PridaLor.Connector.Dto;
using PridaLor.Connector;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using static Redemption.RedemptionLoader;
using System.Runtime.InteropServices;

namespace Siemens.NorsaRio.Office.Conference
{
    internal partial class InspectorWrapper
    {
        /// <summary>
        /// One dispatcher instance shared by every wrapper and by the static helpers
        /// CreateParticipant, CreateParticipant_OLD and resolveRecipientLists, which have no
        /// instance of their own to log through.
        /// </summary>
        private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;

        // Custom event delegate   
        internal delegate void InspectorClosedDelegate(Guid inspectorId);
        /// <summary>
        /// Handlers receive a Guid that identifies the inspector; getGuid exposes the value
        /// initWrapper creates for this wrapper.
        /// </summary>
        public event InspectorClosedDelegate InspectorClosed;

        /// <summary>
        /// Display name of the appointment organizer, read by initWrapper through returnOrganizer;
        /// it stays null when the item is not an appointment or the lookup throws.
        /// joinWebConferenceButtonIsVisible, checkAppointmentForExistingWebConference and the Send
        /// handler's addUccDataFile call use this cached value instead of asking the item again.
        /// </summary>
        private string _organizer;
        public string Organizer
        {
            get
            {
                return _organizer;
            }
        }
        /// <summary>
        /// Snapshot of start and end that the Send handler writes after the server accepted an
        /// update; the same handler's undo paths write these values back onto the item, and the
        /// Write handler compares the item against them.
        /// </summary>
        private DateTime _startTime;
        private DateTime _endTime;
        /// <summary>
        /// Compared with the item's current subject in the Write handler to detect a rename while
        /// the conference is running.
        /// </summary>
        private string _subject;
        /// <summary>
        /// Static, so one address list is shared by every wrapper in the process; initWrapper loads
        /// it the first time an appointment opens with the additional-phone-numbers option on, and
        /// findAddressEntryInGAL searches it.
        /// </summary>
        static AddressList globalAddressList = null;
        /// <summary>
        /// Generated anew in initWrapper for every wrapper, so it identifies this instance rather
        /// than the Outlook item or its window.
        /// </summary>
        private Guid guid;
        public Guid getGuid
        {
            get { return guid; }
        }
        /// <summary>
        /// Whatever inspector.CurrentItem returned, kept regardless of type; outlookItem is the
        /// same object cast to AppointmentItem, or null when that cast fails.
        /// </summary>
        private object genericItem;
        /// <summary>
        /// Null when the inspector shows something other than an appointment. Most getters and
        /// operations below dereference it directly and so expect an appointment inspector; the
        /// Send and Write handlers return early when it is null.
        /// </summary>
        protected AppointmentItem outlookItem = null;
        /// <summary>
        /// Set by the Send handler to the conference id stored on the item before it contacts the
        /// server.
        /// </summary>
        private string previousConfID = string.Empty;
        /// <summary>
        /// createBodyTxt declares a local with the same name, which hides this field inside that
        /// method.
        /// </summary>
        private string conferenceText = string.Empty;
        private string tempHtmlFile = string.Empty;
        /// <summary>
        /// The Outlook inspector handed to the constructor; WindowHandleEquals compares against its
        /// native window and createToolBar adds the command bar to it.
        /// </summary>
        private Inspector inspector;
        public Inspector getInspector()
        {
            return inspector;
        }

        private object eventLocker = new object();
        private bool itemOpenEventAlreadyRun;

        /// <summary>
        /// Command bar and buttons of this inspector. createToolBar creates the bar; enableButtons
        /// dereferences the buttons without null checks, so it may run only after they exist.
        /// </summary>
        private CommandBar cmdBar = null;
        private CommandBarButton oneClickConferenceButton = null;
        private CommandBarButton startConferenceButton = null;
        private CommandBarButton startWebConferenceButton = null;
        private CommandBarButton joinConferenceButton = null;
        private CommandBarButton joinWebConferenceButton = null;
        private CommandBarButton editConferenceButton = null;
        /// <summary>
        /// Assigned in initWrapper whenever the inspector has a current item, even a
        /// non-appointment one; it stays null when the inspector or its item is null, a case
        /// groupIsVisible and buttonsJoinAreEnabled test for.
        /// </summary>
        private ConferenceManager conferenceManager = null;
        private IConferenceMaintenance conferenceMaintenance = null;

        /// <summary>
        /// Windows Forms timer used as a lockout after a web conference start: startWebConference
        /// ignores clicks while it is enabled and its Tick handler stops it. Ticks arrive through
        /// the UI message loop, not a worker thread.
        /// </summary>
        private System.Windows.Forms.Timer doubleClickPreventTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Cached result of checkConferenceIsOnTimeRange. Each enabled check asks the server only
        /// while this is UNKNOWN and afterwards reuses the stored value, so one query serves all
        /// buttons.
        /// </summary>
        private ConfTime status = ConfTime.UNKNOWN;
        /// <summary>
        /// Calendar ownership of the appointment, computed in the constructor through
        /// AddinUtil.GetAppointmentOwnershipCode; it keeps the enum's default value when
        /// outlookItem is null. Every visibility and permission check below branches on it.
        /// </summary>
        private AppointmentOwnershipCode ownershipcode;

        /// <summary>
        /// Snapshot of the visibility getters below, filled by compute_ribbon_visibility; readers
        /// see the values from the last recompute, not live state.
        /// </summary>
        public bool isvisible_group;
        public bool isvisible_add_button;
        public bool isvisible_start_button;
        public bool isvisible_del_button;
        public bool isvisible_edit_button;
        public bool isvisible_join_button;
        public bool isvisible_joinweb_button;
        public bool isvisible_startweb_button;

        /// <summary>
        /// Decides whether two Inspector references denote the same window by comparing native
        /// window handles obtained through IOleWindow, because separate COM wrappers for one window
        /// need not be the same .NET object. Returns false as soon as either side is null or does
        /// not expose IOleWindow.
        /// </summary>
        public bool WindowHandleEquals(Inspector compare)
        {
            log.verbose("start");
            if (compare == null)
            {
                return false;
            }
            else
            {
                log.verbose("compare is not null");
                if (inspector == null)
                {
                    return false;
                }
                else
                {
                    log.verbose("inspector is not null");
                    // The as-cast performs a QueryInterface on the COM object; null means the
                    // interface is not offered.
                    IOleWindow compareWindow = compare as IOleWindow;
                    if (compareWindow == null)
                    {
                        return false;
                    }
                    else
                    {
                        log.verbose("compare window is not null");
                        IOleWindow inspectorWindow = inspector as IOleWindow;
                        if (inspectorWindow == null)
                        {
                            return false;
                        }
                        else
                        {
                            log.verbose("inspector window is not null");
                            IntPtr compareHwnd;
                            // GetWindow writes the window handle into the out parameter; the two
                            // handles are equal only for the same window.
                            compareWindow.GetWindow(out compareHwnd);
                            log.verbose("compare handle: " + compareHwnd.ToString());
                            IntPtr inspectorHwnd;
                            inspectorWindow.GetWindow(out inspectorHwnd);
                            log.verbose("inspector handle: " + inspectorHwnd.ToString());
                            return inspectorHwnd == compareHwnd;
                        }
                    }
                }
            }
        }

        public InspectorWrapper(Inspector outlookInspector, ConferenceManager confManager, IConferenceMaintenance confMaintenance)
        {
            // Order matters: initWrapper must fill inspector, outlookItem and conferenceManager
            // before the ownership code is computed, and both must be in place before
            // compute_ribbon_visibility reads them. Any exception is logged and swallowed, so a
            // wrapper can survive half initialised, for example with a null outlookItem.
            try
            {
                log.debug("create new InspectorWrapper : " + GetHashCode().ToString() + " : " + outlookInspector.GetHashCode().ToString());
                conferenceMaintenance = confMaintenance;
                // 5000 ms: a second web-start click within five seconds of a completed first one
                // is ignored.
                doubleClickPreventTimer.Interval = 5000;
                doubleClickPreventTimer.Tick += new EventHandler(doubleClickPreventTimer_Tick);
                initWrapper(outlookInspector, confManager);

                // Ownership is computed only for appointments; otherwise ownershipcode keeps its
                // default.
                if (outlookItem != null)
                {
                    log.debug("Outlook item is valid: go ahead");
                    ownershipcode = AddinUtil.GetAppointmentOwnershipCode(outlookItem);
                    log.debug("ownershipcode " + ownershipcode.ToString());
                }
                // Evaluated last because every getter reads ownershipcode and outlookItem; the
                // results are frozen into the isvisible_ fields.
                compute_ribbon_visibility();
            }
            catch (System.Exception ex)
            {
                log.error("Exception during InspectorWrapper {0}", ex);
            }
        }

        private void compute_ribbon_visibility()
        {
            // Each getter may call ConferenceManager for moderator and participant status, so one
            // recompute can trigger several such calls; the answers are stored rather than
            // recomputed on every read.
            isvisible_group = groupIsVisible;
            isvisible_add_button = addConferenceButtonIsVisible;
            isvisible_start_button = startConferenceButtonIsVisible;
            isvisible_del_button = deleteConferenceButtonIsVisible;
            isvisible_edit_button = editConferenceButtonIsVisible;
            isvisible_join_button = joinConferenceButtonIsVisible;
            isvisible_joinweb_button = joinWebConferenceButtonIsVisible;
            isvisible_startweb_button = startWebConferenceButtonIsVisible;
        }

        public bool conferenceIsAdded
        {
            get
            {
                // True exactly when AppointmentUserPropertyManager finds a non-empty conference id
                // on the item; the item is read again on every access.
                return checkAppointmentForExistingConference(outlookItem);
            }
        }

        public bool startConferenceButtonIsVisible
        {
            get
            {
                // Visible when a conference exists and the user is a moderator or the calendar is
                // OWNED or SHARED_BOSS. SHARED_DELEGATE does not qualify here, unlike the edit and
                // delete checks, and the login state is not tested. The moderator query runs
                // before the cheaper ownership test.
                if (checkAppointmentForExistingConference(outlookItem))     // Conference was added...
                {
                    // Is the caller... A moderator?
                    bool bIsMod = conferenceManager.userIsModerator(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem);
                    if (bIsMod)
                    {
                        return true;
                    }
                    // Is the organizer...
                    if (this.ownershipcode == AppointmentOwnershipCode.OWNED ||
                        this.ownershipcode == AppointmentOwnershipCode.SHARED_BOSS)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private bool addConferenceButtonIsVisible
        {
            get
            {
                // Visible only while logged in and while no conference id is stored on the item;
                // ownership and recurrence are not looked at here, they are enforced by
                // buttonCreateIsEnabled.
                log.debug("start");
                // First check if we are connected...
                if (!OpenSOANetworkAccess.IsLogged())
                {
                    log.debug("button should not be visible, we arent logged on pridaLor yet or we lost the connection to it.");
                    return false;
                }

                bool addConfButtonVisible = !checkAppointmentForExistingConference(outlookItem);

                log.debug("result: " + addConfButtonVisible.ToString());
                return addConfButtonVisible;
            }
        }

        private bool deleteConferenceButtonIsVisible
        {
            get
            {
                // Requires login, a stored conference, an item that is not an occurrence or
                // exception of a series, and a calendar that is OWNED, SHARED_DELEGATE or
                // SHARED_BOSS. Example: a master appointment with a conference on a
                // SHARED_READONLY calendar passes the recurrence test but reaches the final return
                // false.
                log.debug("start");
                // First check if we are connected...
                if (!OpenSOANetworkAccess.IsLogged())
                {
                    log.debug("button should not be visible, we arent logged on pridaLor yet or we lost the connection to it.");
                    return false;
                }

                if (!checkAppointmentForExistingConference(outlookItem))
                {
                    log.debug("deleteConferenceButtonIsVisible: There is no conference in this appointment, delete button should not be visible");
                    return false;
                }
                // Occurrences and exceptions of a series get false; only a single appointment or
                // the series master can show the button.
                if ((outlookItem.RecurrenceState != OlRecurrenceState.olApptException)
                     && (outlookItem.RecurrenceState != OlRecurrenceState.olApptOccurrence))
                {
                    if (this.ownershipcode == AppointmentOwnershipCode.OWNED
                     || this.ownershipcode == AppointmentOwnershipCode.SHARED_DELEGATE
                     || this.ownershipcode == AppointmentOwnershipCode.SHARED_BOSS)
                    {
                        log.debug("deleteButton should be visible!!");
                        return true;
                    }
                }
                else
                {
                    log.debug("This is an occurrence of a recurrent conference, delete button should not be visible");
                    return false;
                }
                return false;
            }
        }

        public bool webConferenceIsAdded
        {
            get
            {
                // Requires more than a stored web conference: the user must also be a moderator or
                // the calendar must be OWNED, SHARED_DELEGATE or SHARED_BOSS. The web id lookup is
                // keyed by the cached Organizer.
                if (checkAppointmentForExistingWebConference(outlookItem))  // Try to join...
                {
                    // Is the caller... A moderator?
                    if (conferenceManager.userIsModerator(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem))
                    {
                        return true;
                    }
                    if (this.ownershipcode == AppointmentOwnershipCode.OWNED ||
                        this.ownershipcode == AppointmentOwnershipCode.SHARED_DELEGATE ||
                        this.ownershipcode == AppointmentOwnershipCode.SHARED_BOSS)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private bool editConferenceButtonIsVisible
        {
            get
            {
                // Requires login and a stored conference on an item that is not an occurrence or
                // exception. The ownership test runs before the moderator query, so for OWNED,
                // SHARED_DELEGATE or SHARED_BOSS calendars the moderator query is skipped.
                log.debug("start");
                // First check if we are connected...
                if (!OpenSOANetworkAccess.IsLogged())
                {
                    log.debug("button should not be visible, we arent logged on pridaLor yet or we lost the connection to it.");
                    return false;
                }

                if (checkAppointmentForExistingConference(outlookItem))     // Conference was added...
                {
                    // Returns false for an occurrence or exception even when the user owns the
                    // calendar.
                    if ((outlookItem.RecurrenceState == OlRecurrenceState.olApptException) || (outlookItem.RecurrenceState == OlRecurrenceState.olApptOccurrence))
                    {
                        return false;
                    }

                    // Is the organizer...
                    if (this.ownershipcode == AppointmentOwnershipCode.OWNED ||
                        this.ownershipcode == AppointmentOwnershipCode.SHARED_DELEGATE ||
                        this.ownershipcode == AppointmentOwnershipCode.SHARED_BOSS)
                    {
                        return true;
                    }
                    // Is the caller... A moderator?
                    if (conferenceManager.userIsModerator(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private bool joinConferenceButtonIsVisible
        {
            get
            {
                // Visible for a logged-in participant of an existing conference who is neither the
                // organizer nor a moderator; the start button covers those two. The organizer test
                // compares display names, CurrentUserName against the organizer read from the
                // item, not SMTP addresses.
                log.debug("start");
                // First check if we are connected...
                if (!OpenSOANetworkAccess.IsLogged())
                {
                    log.debug("button should not be visible, we arent logged on pridaLor yet or we lost the connection to it.");
                    return false;
                }

                if (checkAppointmentForExistingConference(outlookItem))     // Conference was added...
                {
                    if (conferenceManager.userIsConferenceParticipant(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem))     // Am I one of the participants?
                    {
                        if (AppointmentUserPropertyManager.CurrentUserName == AppointmentUserPropertyManager.returnOrganizer(outlookItem))
                        {
                            return false; // organizer doesn't need to join... He's the one who starts the conference...
                        }

                        if (!conferenceManager.userIsModerator(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem))
                        {
                            // Is the caller... A moderator?
                            return true;  // check first :)
                        }
                    }
                }
                return false;
            }
        }

        private bool joinWebConferenceButtonIsVisible
        {
            get
            {
                // First check if we are connected...
                if (!OpenSOANetworkAccess.IsLogged())
                {
                    log.debug("button should not be visible, we arent logged on pridaLor yet or we lost the connection to it.");
                    return false;
                }

                // With WebRTC screen sharing enabled both web buttons are hidden whatever the
                // conference state; the flag is fetched from the connector after login and then
                // cached.
                if (WebRtcEnableScreenSharing) // WebRTC screen share enabled?
                {
                    log.debug("button should not be visible, WebRTC Screen Sharing is enabled.");
                    return false;
                }

                if (checkAppointmentForExistingWebConference(outlookItem))     // Conference was added...
                {
                    if (conferenceManager.userIsConferenceParticipant(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem))     // Am I one of the participants?
                    {
                        // Compares with the Organizer cached at construction, whereas
                        // joinConferenceButtonIsVisible rereads the organizer from the item; an
                        // organizer change during the session is seen only by the latter.
                        if (AppointmentUserPropertyManager.CurrentUserName == Organizer)
                        {
                            return false; // organizer doesn't need to join... He's the one who starts the web conference...
                        }

                        if (!conferenceManager.userIsModerator(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem))
                        {
                            // Is the caller... A moderator?
                            return true;  // check first :)
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Visible for a logged-in participant of an item with a web conference who is either the
        /// organizer by display name or a moderator; screen sharing hides it exactly as it hides
        /// the join-web button.
        /// </summary>
        private bool startWebConferenceButtonIsVisible
        {
            get
            {
                // First check if we are connected...
                if (!OpenSOANetworkAccess.IsLogged())
                {
                    log.debug("button should not be visible, we arent logged on pridaLor yet or we lost the connection to it.");
                    return false;
                }

                if (WebRtcEnableScreenSharing) // WebRTC screen share enabled?
                {
                    log.debug("button should not be visible, WebRTC Screen Sharing is enabled.");
                    return false;
                }

                if (checkAppointmentForExistingWebConference(outlookItem))     // Conference was added...
                {
                    if (conferenceManager.userIsConferenceParticipant(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem))     // Am I one of the participants?
                    {
                        if (AppointmentUserPropertyManager.CurrentUserName == AppointmentUserPropertyManager.returnOrganizer(outlookItem))
                        {
                            return true; // organizer only needs to start the conference... Not an end state...
                        }

                        // Is the caller... A moderator?
                        if (conferenceManager.userIsModerator(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem))
                        {
                            return true;  // check first... not an end state...
                        }
                    }
                }
                return false;
            }
        }

        private bool groupIsVisible
        {
            get
            {
                // Folds the checks into one flag: with no conference the group shows for any
                // logged-in user so one can be added; with a conference the user must be a
                // participant, OWNED/SHARED_DELEGATE/SHARED_BOSS, or a moderator. Example: logged
                // in, conference present, SHARED_READONLY, not a participant, not a moderator
                // gives (true && false) || false, so the group is hidden.
                log.debug("start");
                // First check if we are connected...
                if (!OpenSOANetworkAccess.IsLogged())
                {
                    log.debug("buttons should not be visible, we arent logged on pridaLor yet or we lost the connection to it.");
                    return false;
                }

                bool bIsBoss = (ownershipcode == AppointmentOwnershipCode.OWNED
                             || ownershipcode == AppointmentOwnershipCode.SHARED_DELEGATE
                             || ownershipcode == AppointmentOwnershipCode.SHARED_BOSS);
                bool bConfExists = checkAppointmentForExistingConference(outlookItem);
                // Unlike the other getters this one tolerates a null conferenceManager, treating
                // the user as neither participant nor moderator.
                bool bUserIsParticipant = ((conferenceManager != null) && conferenceManager.userIsConferenceParticipant(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem)); // Am I one of the participants?
                // Organizer status is taken to be the same as the ownership test above.
                bool bIsOrganizer = bIsBoss;
                bool bIsModerator = ((conferenceManager != null) && conferenceManager.userIsModerator(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem));
                // && binds tighter than ||, so this evaluates as (exists && role) || !exists.
                bool bShowGroup = (bConfExists && (bUserIsParticipant || bIsOrganizer || bIsModerator) || !bConfExists);
                log.debug("end - group visible? " + bShowGroup.ToString());
                return bShowGroup;
            }
        }

        public bool conferenceIsSent
        {
            get
            {
                // Stored as a yes/no user property on the item; a missing property reads as false.
                // The Send handler sets it after a conference send that was not cancelled.
                UserProperty confIsAdded = outlookItem.UserProperties.Find("ConferenceSent");
                if (confIsAdded == null)
                {
                    return false;
                }
                else
                {
                    return (bool)confIsAdded.Value;
                }
            }
            set
            {
                // Writes the property with yes/no type so the getter's bool cast holds; the item
                // itself is not saved here.
                UserProperty userProp = outlookItem.UserProperties.Add("ConferenceSent", OlUserPropertyType.olYesNo, null, 1);
                userProp.Value = value;
            }
        }
        internal bool WebRtcEnableScreenSharing
        {
            get
            {
                // Lazily cached server setting. Before the connector is logged in it returns false
                // and caches nothing, so the next read tries again; once fetched, the value is
                // kept for the wrapper's life. A nested read during the fetch sees the provisional
                // true and does not start a second fetch.
                if ((webRtcEnableScreenSharing == null) && ResolveConnector.Instance.IsLogged)
                {
                    webRtcEnableScreenSharing = true; // initialize to true for UI recursion...
                    webRtcEnableScreenSharing = ResolveConnector.Instance.GetWebRtcEnableScreenSharing();
                }
                return webRtcEnableScreenSharing.GetValueOrDefault();
            }
        }
        private bool? webRtcEnableScreenSharing = null;

        internal bool IsUCV11OrHigher
        {
            get
            {
                // Same lazy pattern as WebRtcEnableScreenSharing with a provisional false;
                // CreateParticipant receives this flag and forces dial-out off when it is true.
                if ((bIsUCV11OrHigher == null) && ResolveConnector.Instance.IsLogged)
                {
                    bIsUCV11OrHigher = false; // initialize to false for UI recursion...
                    bIsUCV11OrHigher = ResolveConnector.Instance.GetIsUCV11OrHigher();
                }
                return bIsUCV11OrHigher.GetValueOrDefault();
            }
        }
        private bool? bIsUCV11OrHigher = null;

        internal bool ConferenceInviteHTMLMode
        {
            get
            {
                // Same lazy pattern; when true, createBodyTxt turns the line breaks of the server
                // text into <br> tags.
                if ((bConferenceInviteHTMLMode == null) && ResolveConnector.Instance.IsLogged)
                {
                    bConferenceInviteHTMLMode = false; // initialize to false for UI recursion...
                    bConferenceInviteHTMLMode = ResolveConnector.Instance.GetConferenceInviteHTMLMode();
                }
                return bConferenceInviteHTMLMode.GetValueOrDefault();
            }
        }
        private bool? bConferenceInviteHTMLMode = null;

        /* * * anchor: Event methods * * */

        private void doubleClickPreventTimer_Tick(object sender, EventArgs e)
        {
            // Stopping on the first tick makes the timer one-shot: Enabled turns false five
            // seconds after startWebConference started it, which re-allows clicks.
            doubleClickPreventTimer.Stop();
        }

        /// <summary>
        /// Initializes a ConferencePluginWrapper for the given Outlook inspector.
        /// </summary>
        /// <param name="outlookInspector"></param>
        private void initWrapper(Inspector outlookInspector, ConferenceManager confManager)
        {
            // Creates a fresh Guid, stores the inspector, subscribes its events and, when the
            // current item is an appointment, loads the shared address list if needed, subscribes
            // item events and caches the organizer. A null inspector or item is logged and leaves
            // the dependent fields unset.
            guid = Guid.NewGuid();
            log.debug("new Guid created -> " + guid.ToString());

            inspector = outlookInspector;
            if (inspector != null)
            {
                log.debug("This inspector is valid - go ahead");
                // Inspector events are subscribed before the item is examined, so they are
                // attached even for non-appointment items.
                inspectorEventSubscriptions(true);

                genericItem = inspector.CurrentItem;
                if (genericItem != null)
                {
                    // Used only for logging: TypeDescriptor returns the COM class name of the
                    // item.
                    String type_string = TypeDescriptor.GetClassName(genericItem);
                    log.debug("an outlook item of type {0} was opened", type_string);
                    outlookItem = genericItem as AppointmentItem;
                    if (outlookItem != null)
                    {
                        log.debug("The inspector's item is an Outlook.AppointmentItem");
                        try
                        {
                            //fill up the globalAddressList only if it's null (first time) and 
                            // only if the corporate option is set
                            if (ConferencePlugin.getFindAdditionalPhoneNumbersEnabled() && globalAddressList == null)
                            {
                                globalAddressList = AddinUtil.OutlookInstance.Session.GetGlobalAddressList();
                            }
                            // Item events are subscribed only in this appointment branch; for
                            // other item types no item handlers are attached here.
                            itemEventSubscriptions(true);

                            log.debug("Get the current appointment organizer");
                            // If loading the address list or subscribing throws, this line is
                            // skipped and Organizer stays null, while the catch keeps initWrapper
                            // going.
                            _organizer = AppointmentUserPropertyManager.returnOrganizer(outlookItem);
                        }
                        catch (System.Exception ex)
                        {
                            log.error("Exception during create InspectorWrapper {0}", ex);
                        }
                    }
                    else
                    {
                        log.verbose("item is probably not an appointment");
                    }
                    // Assigned for any current item, so conferenceManager is non-null even when
                    // outlookItem is null.
                    conferenceManager = confManager;
                }
                else
                {
                    log.error("Could not get the inspector current item");
                }
            }
            else
            {
                log.error("Could not get the Olk inspector");
            }
        }

        private void itemEvents_CloseEventHandler(ref bool Cancel)
        {
            // Drops the item event subscriptions when the item closes; Cancel is not changed, so
            // closing goes ahead.
            log.debug("itemEvents_CloseEventHandler called : Cancel = " + Cancel.ToString());
            itemEventSubscriptions(false);
        }

        private void itemEvents_10_BeforeDeleteEventHandler(object Item, ref bool Cancel)
        {
            // Deleting the appointment also deletes its server conference through
            // deleteConference, which acts only for OWNED or SHARED_BOSS calendars. Failures,
            // including the connection error deleteConference rethrows, are logged, and the
            // Outlook deletion proceeds because Cancel is left alone.
            log.debug("itemEvents_10_BeforeDeleteEventHandlercalled : Cancel = " + Cancel.ToString());
            try
            {
                deleteConference();
            }
            catch (System.Exception ex)
            {
                log.error("unexpected error during itemEvents_10_BeforeDeleteEventHandler {0}", ex);
            }
        }

        private void itemEvents_SendEventHandler(ref Boolean Cancel)
        {
            if (outlookItem == null) { return; } //outlookItem can be null if disposal
            log.verbose("itemEvents_SendEventHandler called : Cancel = " + Cancel.ToString());
            try
            {
                // Owners (OWNED or SHARED_BOSS) sending an item with a conference, and moderators,
                // take the update path; anyone else sending an item with a conference is stopped
                // by the else-if below. SHARED_DELEGATE is not in this list, so a delegate who is
                // not a moderator cannot send changes to a conferenced item.
                if ((conferenceIsAdded && (ownershipcode == AppointmentOwnershipCode.OWNED || ownershipcode == AppointmentOwnershipCode.SHARED_BOSS))
                         || (conferenceManager.userIsModerator(AppointmentUserPropertyManager.CurrentUserSmtpAddress, outlookItem)))
                {
                    // Get the conferenceId from the previous conference...
                    log.debug("User is sending a voice conference");
                    previousConfID = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(outlookItem);
                    // catch the case if we were disconnected/disconnecting from pridaLor
                    if (!OpenSOANetworkAccess.IsLogged())
                    {
                        // Thrown inside the try so the NoOSCServerConnectionException catch asks
                        // the user: No cancels the send, Yes lets Outlook send without touching
                        // the server.
                        throw new NoOSCServerConnectionException("Plugin is not logged.");
                    }
                    // Check the mode... Is it cancelled?
                    if (outlookItem.MeetingStatus == OlMeetingStatus.olMeetingCanceled)
                    {
                        // Cancel conference...
                        log.debug("meeting cancelled");
                        // If deletion fails the cursor is restored and DeleteConferenceException
                        // is thrown; its catch shows the message and cancels the send, so the
                        // cancellation notice does not go out while the server conference remains.
                        Cursor.Current = Cursors.WaitCursor;
                        if (!deleteConference())
                        {
                            Cursor.Current = Cursors.Default;
                            throw new DeleteConferenceException(Siemens.NorsaRio.Office.Resources.AddinResources.DeleteConferenceMessageBox_Failure);
                        }
                        Cursor.Current = Cursors.Default;
                    }
                    // Is it an update?
                    else if (outlookItem.MeetingStatus == OlMeetingStatus.olMeeting ||
                             outlookItem.MeetingStatus == OlMeetingStatus.olNonMeeting)
                    {
                        // A zero-length meeting is blocked silently: Cancel is set with only a log
                        // entry and no message to the user.
                        if (outlookItem.Duration == 0)
                        {
                            Cancel = true;
                            log.debug("cancelling (duration 0)");
                        }
                        else if (!(System.DateTime.Now < outlookItem.Start) &&
                            conferenceManager.checkConferenceStarted(outlookItem))
                        {
                            // Reached when now is not before Start and the server reports the
                            // conference running: only newly added recipients are passed on, and
                            // times and subject are not updated on the server.
                            log.debug("Meeting is running. Lets see if there are user to add");
                            conferenceManager.checkForAdditionalParticipants(outlookItem);
                        }
                        else
                        {
                            log.debug("Meeting Request has changed, update it");
                            //Not a all day event message
                            if (outlookItem != null && outlookItem.Start == outlookItem.Start.Date && outlookItem.End == outlookItem.Start.AddDays(1))
                            {
                                // The all-day test needs a start at midnight and an end exactly
                                // one day later, e.g. 00:00 to 00:00 the next day; such items are
                                // refused and the send is cancelled. A span of two whole days
                                // fails the end test and is handled as a normal meeting.
                                log.info("this is an all day event. Cannot modify conference");
                                MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.AllDayEventWarning, Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                Cancel = true;
                                return;
                            }

                            //Not a distribution list
                            if (!AddinUtil.CachedMode && checkIfIsDistributionList())
                            {
                                // The distribution-list check runs only outside cached mode; in
                                // cached mode the send continues and resolveRecipientLists expands
                                // the lists.
                                log.info("this is a distribution list. Cannot create conference");
                                MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.DistListWarning,
                                    Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                Cancel = true;
                                return;
                            }

                            // The splash stays up until SplashForm.Stop at the end of the update
                            // or in one of the catches.
                            SplashForm.ShowSplashScreen(Siemens.NorsaRio.Office.Resources.AddinResources.UpdateConferenceSplashText, 1000);
                            // Resolves names, expands distribution lists and removes duplicate
                            // attendees on the item before the participant list is derived from
                            // it.
                            resolveRecipientLists(outlookItem);
                            ConfigurationData conf_config = ConfigMngr.Instance.LastLoadedConfiguration;

                            List<int> invitationLanguages = new List<int>();
                            // InvitationTextLcid holds comma-separated LCIDs; e.g. "1031,1033"
                            // gives [1031, 1033]. Empty pieces from an empty value or a trailing
                            // comma are skipped. A non-numeric piece makes int.Parse throw
                            // FormatException, which lands in the general catch that only logs, so
                            // the send continues.
                            foreach (string lcid in AppointmentUserPropertyManager.getUccDataValue(outlookItem, "InvitationTextLcid").Split(','))
                            {
                                if (!string.IsNullOrEmpty(lcid))
                                {
                                    invitationLanguages.Add(int.Parse(lcid));
                                }
                            }

                            // With no stored language the configured default becomes the only
                            // invitation language.
                            if (invitationLanguages.Count == 0)
                            {
                                invitationLanguages.Add(conf_config.DefaultLcid);
                            }

                            // Creates the item's data file, tied to the cached organizer, when the
                            // appointment lacks one, before the conference id is read.
                            if (!AppointmentUserPropertyManager.hasUccDataFile(outlookItem))
                            {
                                AppointmentUserPropertyManager.addUccDataFile(outlookItem, Organizer);
                            }

                            // A null id is raised as ConferenceNotFoundException and answered by
                            // the three-way dialog in its catch.
                            string confId = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(outlookItem);

                            if (confId == null)
                            {
                                log.error("Conf Id Not Found!");
                                throw new ConferenceNotFoundException("There is no conferenceId saved on this appointment");
                            }
                            else
                            {
                                log.debug("contacting uc server to get the conference object");
                                // The server copy is required: its Dto supplies the
                                // name-recording, moderation, video and web flags below and the
                                // subject used for undo.
                                ConferenceDtoResultArgs result = conferenceManager.publicGetConference(confId);
                                if ((result != null) && result.Successful)
                                {
                                    log.debug("Conference found on server!");
                                }
                                else
                                {
                                    log.error("Conference not found on server!");
                                    throw new ConferenceNotFoundException("There is no conference on server");
                                }

                                // Participants are built from the item's recipients together with
                                // the server conference Dto.
                                List<ConferenceSettingsParticipant> participants = conferenceManager
                                    .createConferenceUsersForExistingConference(outlookItem, result.Dto);
                                if (string.IsNullOrEmpty(outlookItem.Subject))
                                {
                                    // An empty subject is replaced by a generated one in the
                                    // default language before it goes into the form data.
                                    outlookItem.Subject = ConferenceManager.createSubjectForConference(conf_config.DefaultLcid);
                                }

                                // Video is on when the server conference has video data. For web,
                                // checkLyncForChat picks the source: when true,
                                // checkWebConferenceExists on the item decides, otherwise the
                                // presence of webData in the Dto. Call-out is read back from the
                                // stored string, which must equal "True", the result of
                                // true.ToString().
                                ConferenceFormData conferenceFormData = new ConferenceFormData(result.Dto.voiceData.hasNameRecording,
                                    result.Dto.isModerated,
                                    (result.Dto.videoData != null),
                                    conferenceManager.checkLyncForChat() ? conferenceManager
                                    .checkWebConferenceExists(outlookItem) : (result.Dto.webData != null),
                                    conf_config.DefaultLcid,
                                    invitationLanguages,
                                    conf_config.AvailableLanguages,
                                    outlookItem.Subject,
                                    participants,
                                    AppointmentUserPropertyManager.getUccDataValue(outlookItem, "CallOut") == true.ToString());



                                log.debug("contacting uc server to update the conference");
                                CreateConferenceResult res = conferenceManager.updateConference(outlookItem, conferenceFormData, true);

                                // When the server reports that the user does not own the
                                // conference, start and end are restored from the snapshot, the
                                // subject from the server copy, the item is saved and the send is
                                // cancelled.
                                if (res.getNotConfOwner())
                                {
                                    //undo changes
                                    log.debug("undo");
                                    outlookItem.Start = _startTime;
                                    outlookItem.End = _endTime;
                                    outlookItem.Subject = result.Dto.subject;

                                    outlookItem.Save();
                                    Cancel = true;

                                    return;
                                }

                                //save start/end times in case it will be necessary to undo the changes
                                _startTime = outlookItem.Start;
                                // Taken only after the server accepted the update, so the snapshot
                                // holds the last times the server knows.
                                _endTime = outlookItem.End;

                                log.debug("create new body text");
                                // Form data for the body is regenerated from the id returned by
                                // the update and the invitation languages; then the old conference
                                // text is stripped from the body and the new text added, in that
                                // order.
                                ConferenceFormData conferenceData = conferenceManager.CreateConferenceFormDataToConference(res.getConferenceID(), outlookItem, invitationLanguages);
                                // strip the appointment body from the conference text
                                removeConferenceFromBody(outlookItem);

                                //add text back to the bodytext
                                addBodyText(outlookItem, conferenceData, res);

                                // The subject is replaced by the conference title of the
                                // regenerated data.
                                outlookItem.Subject = conferenceData.getConferenceTitle();

                                SplashForm.Stop();
                            }
                        }
                    }
                    // The sent flag is written once, only when the send is still going ahead and
                    // the meeting is not a cancellation.
                    if (!Cancel && outlookItem.MeetingStatus != OlMeetingStatus.olMeetingCanceled && !conferenceIsSent)
                    {
                        // Necessary for cached mode...
                        conferenceIsSent = true;
                    }
                }
                else if (checkAppointmentForExistingConference(outlookItem))
                {
                    // Users who are neither owner nor moderator cannot send changes to an item
                    // carrying a conference; the warning is shown and the send cancelled.
                    MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.UpdateAppointmentNotAllowed,
                        Siemens.NorsaRio.Office.Resources.AddinResources.OperationNotAllowedTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    Cancel = true;
                }


                return;

            }
            catch (NoOSCServerConnectionException)
            {
                // Also reached when deleteConference maps a network error to this exception while
                // a meeting is cancelled.
                log.error("No Osc Connection, setting bLogged to false");
                SplashForm.Stop();
                // Yes continues the send without server changes; No cancels it.
                Cancel = MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.NoOScConnectionAlert,
                                        Siemens.NorsaRio.Office.Resources.AddinResources.NoOscConnectionAlertTitle,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No;
            }
            catch (UpdateConferenceException ex2)
            {
                log.error("Error while updating conference {0}", ex2);
                // reset changes made to start/end time
                log.debug("undo");
                // Rolls the times back to the last accepted snapshot and saves before the send is
                // cancelled, so the item no longer shows the rejected times.
                outlookItem.Start = _startTime;
                outlookItem.End = _endTime;
                outlookItem.Save();
                SplashForm.Stop();
                MessageBox.Show(ex2.Message, Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cancel = true;
            }
            catch (DeleteConferenceException ex4)
            {
                log.error("Error while deleting conference {0}", ex4);
                MessageBox.Show(ex4.Message, Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cancel = true;
            }
            catch (ConferenceNotFoundException)
            {
                log.error("Error conference not found");
                SplashForm.Stop();
                DialogResult dialogResult = MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.UpdateConferenceMessageBox_Failure_ConferenceNotFound + "\n\n" +
                                Siemens.NorsaRio.Office.Resources.AddinResources.UpdateConferenceMessageBox_Failure_Continue,
                                Siemens.NorsaRio.Office.Resources.AddinResources.UpdateConferenceMessageBox_Failure,
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                // Cancel stops the send; Yes removes the conference through deleteConference and
                // then sends; No sends the item with its conference data unchanged.
                if (dialogResult == DialogResult.Cancel)
                {
                    Cancel = true;
                }
                else if (dialogResult == DialogResult.Yes)
                {
                    deleteConference();
                }
            }
            catch (System.Exception ex)
            {
                // Any other failure is only logged; Cancel is not touched here, so the send
                // proceeds unless it was already cancelled.
                log.error("Exception during create itemEvents_SendEventHandler {0}", ex);
                SplashForm.Stop();
            }
            finally
            {
                log.verbose("");
            }
        }

        /// <summary>
        /// Runs when the item is saved. It refuses changes to times or subject of a conference that
        /// is running, and deletes the conference of a shared-calendar item whose recipients were
        /// all removed.
        /// </summary>
        private void itemEvents_10_WriteEventHandler(ref bool Cancel)
        {
            if (outlookItem == null) { return; } //outlookItem can be null if disposal
            log.verbose("");
            // True for SHARED_DELEGATE and SHARED_BOSS; an OWNED calendar does not count as sender
            // here.
            bool bCurrentUserIsSender = (ownershipcode == AppointmentOwnershipCode.SHARED_DELEGATE) || (ownershipcode == AppointmentOwnershipCode.SHARED_BOSS);
            bool isBoss = (ownershipcode == AppointmentOwnershipCode.OWNED || ownershipcode == AppointmentOwnershipCode.SHARED_DELEGATE || ownershipcode == AppointmentOwnershipCode.SHARED_BOSS);
            log.debug("bCurrentUserIsSender: " + bCurrentUserIsSender.ToString());
            bool bConfExists = checkAppointmentForExistingConference(outlookItem);
            if (bConfExists)
            {
                // Compares now with the snapshot start; only when now is at or past it is the
                // server asked whether the conference is running.
                if (DateTime.Compare(DateTime.Now, _startTime) >= 0)
                {
                    if (conferenceManager.checkConferenceStarted(outlookItem))
                    {
                        log.debug("Meeting is running. Lets see if start/end times or subject were changed");
                        DateTime newStartTime = outlookItem.Start;
                        DateTime newEndTime = outlookItem.End;
                        string newSubject = outlookItem.Subject;
                        // Any difference from the snapshot in start, end or subject is refused
                        // while running; e.g. moving the end from 10:00 to 10:30 during the
                        // meeting cancels the save with an error message.
                        if (DateTime.Compare(_startTime, newStartTime) != 0 || DateTime.Compare(_endTime, newEndTime) != 0 || string.Compare(_subject, newSubject) != 0)
                        {
                            MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.UpdateConferenceMessageBox_Failure_ConferenceRunning,
                                           Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text,
                                           MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Cancel = true;
                            return;
                        }
                    }
                }
            }
            // Entered when there is no conference or the calendar is shared; combined with the
            // bConfExists requirement inside, deletion happens only for SHARED_DELEGATE or
            // SHARED_BOSS items, never for OWNED ones.
            if (!bConfExists || bCurrentUserIsSender)
            {
                // A null Recipients collection counts as zero recipients.
                if ((outlookItem != null && outlookItem.Recipients != null ? outlookItem.Recipients.Count : 0) == 0 && bConfExists && isBoss)
                {
                    log.error("Deleting conference from this appointment since all recipients were removed.");
                    MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.NoAttendeesPresent_InfoBoxTxt, AddinUtil.getAssemblyProduct(),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // If the server delete succeeds the conference text is stripped and the item
                    // saved at once; the visibility flags are recomputed whatever the outcome.
                    if (conferenceManager.deleteConference(outlookItem))
                    {
                        removeConferenceFromBody(outlookItem);
                        log.debug("successful delete conference");
                        // immediately save the delegate appointment (possible change has been made by the "conferenceManager.deleteConference")
                        AppointmentUserPropertyManager.SaveAppointment(outlookItem);
                    }
                    compute_ribbon_visibility();
                }
            }

            log.verbose("");
        }

        /* * * anchor: Command bar methods * * */

        /// <summary>
        /// Creates and initializes the PridaLor Toolbar for a given Outlook Inspector instance.
        /// </summary>
        private void createToolBar()
        {
            // An earlier bar of this wrapper is removed first, so repeated calls leave one bar.
            // The bar is added as temporary (last argument true), placed at the top and hidden,
            // and then loadCommandBarSettings overrides position and visibility with the saved
            // layout. Exceptions are only logged.
            log.debug("createToolBar - start");
            try
            {
                CommandBars cmdBars = inspector.CommandBars;
                log.debug("createToolBar : guid=" + getGuid.ToString() + "oldCount=" + cmdBars.Count);
                if (this.cmdBar != null)
                {
                    log.warning("removing old commandbar to prevent double commandbar: guid=" + getGuid.ToString());
                    this.removeCmdBar();
                }
                this.cmdBar = cmdBars.Add("PridaLorToolbar", Missing.Value, Missing.Value, true);
                cmdBar.Position = MsoBarPosition.msoBarTop;
                cmdBar.Visible = false;

                loadCommandBarSettings();

                log.debug("createToolBar count_new=" + cmdBars.Count);
            }
            catch (System.Exception ex)
            {
                log.error("Exception during createToolBar {0}", ex);
            }
        }

        /* * * anchor: Button enable/disable methods * * */

        private void enableButtons()
        {
            // Needs the bar and its buttons to exist, since none are null-checked. The one-click
            // button serves two purposes, so its current caption decides whether the delete or the
            // create rule applies. The join-web button copies the voice join state, and the edit
            // button is not touched here.
            log.debug("enableButtons - start");

            bool bEnableStartButton = buttonStartIsEnabled();
            // ensure that we use a clickable button to create conference...
            if (this.oneClickConferenceButton.Caption == AddinResources.OneClickButton_Caption_Delete)
            {
                this.oneClickConferenceButton.Enabled = buttonDeleteIsEnabled();
            }
            else
            {
                this.oneClickConferenceButton.Enabled = buttonCreateIsEnabled();
            }
            this.startConferenceButton.Enabled = bEnableStartButton;
            this.startWebConferenceButton.Enabled = buttonStartWebIsEnabled();
            this.joinConferenceButton.Enabled = buttonsJoinAreEnabled();
            this.joinWebConferenceButton.Enabled = this.joinConferenceButton.Enabled;
        }

        /* * * anchor: Button is enabled? methods * * */

        /// <summary>
        /// 'Start conference now' button IS enabled?
        /// </summary>
        public bool buttonStartIsEnabled()
        {
            // First check if we are connected...
            if (!OpenSOANetworkAccess.IsLogged())
            {
                log.debug("button should not be enabled, we arent logged on pridaLor yet or we lost the connection to it.");
                return false;
            }

            // After login, a configuration with the PERM-PLANNED_CONFERENCE license and a stored
            // conference, the button needs a user who has not joined, a cached status that is
            // neither TIME_EXPIRED nor FUTURE, and a voice conference that exists and is not
            // terminated. Example: status ONTIME, not joined, voice conference alive gives true.
            log.debug("buttonStartIsEnabled - start");

            // A missing configuration or license list disables the button just like a missing
            // license.
            ConfigurationData config = ConfigMngr.Instance.LastLoadedConfiguration;
            if (config == null || config.Licenses == null) return false;
            if (!config.Licenses.Contains("PERM-PLANNED_CONFERENCE")) return false;

            bool bEnableStartButton = conferenceIsAdded;
            if (bEnableStartButton)
            {
                if (conferenceManager.checkUserHasJoined(outlookItem))
                {
                    bEnableStartButton = false;
                    log.debug("conference is already started, disable button start conference");
                }
                else
                {
                    // Filled only while UNKNOWN; all enabled checks share this cached value.
                    if (status == ConfTime.UNKNOWN)
                        status = conferenceManager.checkConferenceIsOnTimeRange(outlookItem);
                    if (status == ConfTime.TIME_EXPIRED)
                    {
                        bEnableStartButton = false;
                        log.debug("conference is in the past, disable button start conference");
                    }
                    else if (status == ConfTime.FUTURE)
                    {
                        bEnableStartButton = false;
                        log.debug("conference is in the future, disable button start conference");
                    }
                    // Checked even when an earlier test already disabled the button; it can only
                    // turn true into false.
                    if (!conferenceManager.checkVoiceConferenceExistsAndNotTerminated(outlookItem))
                    {
                        bEnableStartButton = false;
                    }
                }
            }
            return bEnableStartButton;
        }

        /// <summary>
        /// 'Add/Delete conference' button IS enabled?
        /// </summary>
        public bool buttonCreateIsEnabled()
        {
            // First check if we are connected...
            if (!OpenSOANetworkAccess.IsLogged())
            {
                log.debug("button should not be enabled, we arent logged on pridaLor yet or we lost the connection to it.");
                return false;
            }

            // Enabled for logged-in, licensed users on an item without a conference that is not an
            // occurrence or exception of a series, and only when the calendar is OWNED or
            // SHARED_BOSS. Example: a SHARED_DELEGATE calendar fails the final test even though
            // addConferenceButtonIsVisible shows the button.
            ConfigurationData config = ConfigMngr.Instance.LastLoadedConfiguration;
            if (config == null || config.Licenses == null) return false;
            if (!config.Licenses.Contains("PERM-PLANNED_CONFERENCE")) return false;

            if (conferenceIsAdded)
            {
                log.debug("Item already has a conference");
                return false;
            }
            else
            {
                if ((outlookItem.RecurrenceState == OlRecurrenceState.olApptOccurrence) ||
                    (outlookItem.RecurrenceState == OlRecurrenceState.olApptException))
                {
                    log.info("Item is just one occurence - hide");
                    return false;
                }
            }
            log.debug(String.Format("My Calendar: {0} Boss Calendar: {1} - Current code: {2}", ownershipcode == AppointmentOwnershipCode.OWNED
                                                                                             , ownershipcode == AppointmentOwnershipCode.SHARED_BOSS,
                                                                                               ownershipcode.ToString()));
            return ownershipcode == AppointmentOwnershipCode.OWNED || ownershipcode == AppointmentOwnershipCode.SHARED_BOSS;
        }

        /// <summary>
        /// 'Add/Delete conference' button IS enabled?
        /// </summary>
        public bool buttonDeleteIsEnabled()
        {
            // First check if we are connected...
            if (!OpenSOANetworkAccess.IsLogged())
            {
                log.debug("button should not be enabled, we arent logged on pridaLor yet or we lost the connection to it.");
                return false;
            }

            // Enabled for a licensed user while a conference is stored and the user has not joined
            // it; ownership is not tested here, deleteConference checks it.
            log.debug("buttonDeleteIsEnabled - start");

            ConfigurationData config = ConfigMngr.Instance.LastLoadedConfiguration;
            if (config == null || config.Licenses == null) return false;
            if (!config.Licenses.Contains("PERM-PLANNED_CONFERENCE")) return false;

            bool bDeleteButtonEnabled = conferenceIsAdded;
            if (bDeleteButtonEnabled)
            {
                if (conferenceManager.checkUserHasJoined(outlookItem))
                {
                    bDeleteButtonEnabled = false;
                    log.debug("conference is already started, disable button delete conference");
                }
            }
            return bDeleteButtonEnabled;
        }

        /// <summary>
        /// 'Edit conference' button IS enabled?
        /// </summary>
        public bool buttonEditIsEnabled()
        {
            // First check if we are connected...
            if (!OpenSOANetworkAccess.IsLogged())
            {
                log.debug("button should not be enabled, we arent logged on pridaLor yet or we lost the connection to it.");
                return false;
            }

            // Enabled while a conference is stored and not started. With the cached status
            // TIME_EXPIRED it is disabled; with ONTIME it is disabled for SHARED_BOSS,
            // SHARED_DELEGATE and SHARED_READONLY calendars; FUTURE leaves it enabled.
            ConfigurationData config = ConfigMngr.Instance.LastLoadedConfiguration;
            if (config == null || config.Licenses == null) return false;
            if (!config.Licenses.Contains("PERM-PLANNED_CONFERENCE")) return false;

            log.debug("buttonDeleteIsEnabled - start");

            bool bEditButtonEnabled = conferenceIsAdded;
            if (bEditButtonEnabled)
            {
                // Uses checkConferenceStarted, whereas the start and delete checks use
                // checkUserHasJoined.
                if (conferenceManager.checkConferenceStarted(outlookItem))
                {
                    bEditButtonEnabled = false;
                    log.debug("conference is already started, disable button edit conference");
                }
                else
                {
                    if (status == ConfTime.UNKNOWN)
                        status = conferenceManager.checkConferenceIsOnTimeRange(outlookItem);
                    if (status == ConfTime.TIME_EXPIRED)
                    {
                        bEditButtonEnabled = false;
                        log.debug("conference is in the past, disable button edit conference");
                    }
                    else if (status == ConfTime.ONTIME)
                    {
                        if (ownershipcode == AppointmentOwnershipCode.SHARED_BOSS ||
                            ownershipcode == AppointmentOwnershipCode.SHARED_DELEGATE ||
                            ownershipcode == AppointmentOwnershipCode.SHARED_READONLY)
                        {
                            bEditButtonEnabled = false;
                            log.debug("disable edit button, conference is on time, and this user is the 'secretary'. Plugin can't check if conference has started");
                        }
                    }
                }
            }
            return bEditButtonEnabled;
        }

        /// <summary>
        /// 'Start web conference' button IS enabled?
        /// </summary>
        public bool buttonStartWebIsEnabled()
        {
            // First check if we are connected...
            if (!OpenSOANetworkAccess.IsLogged())
            {
                log.debug("button should not be enabled, we arent logged on pridaLor yet or we lost the connection to it.");
                return false;
            }

            // Enabled for a licensed user when a conference is stored, the cached status is
            // neither TIME_EXPIRED nor FUTURE, and a web conference exists and is not terminated;
            // no ownership test is made.
            ConfigurationData config = Siemens.NorsaRio.Office.Common.ConfigurationManager.Instance.LastLoadedConfiguration;
            if (config == null || config.Licenses == null) return false;
            if (!config.Licenses.Contains("PERM-PLANNED_CONFERENCE")) return false;

            log.debug("buttonStartWebIsEnabled - start");

            bool bStartWebButtonEnabled = conferenceIsAdded;
            if (bStartWebButtonEnabled)
            {
                if (status == ConfTime.UNKNOWN)
                    status = conferenceManager.checkConferenceIsOnTimeRange(outlookItem);
                if (status == ConfTime.TIME_EXPIRED)
                {
                    bStartWebButtonEnabled = false;
                    log.debug("conference is in the past, disable button start web conference");
                }
                else if (status == ConfTime.FUTURE)
                {
                    bStartWebButtonEnabled = false;
                    log.debug("conference is in the future, disable button start web conference");
                }
                if (!conferenceManager.checkWebConferenceExistsAndNotTerminated(outlookItem))
                {
                    bStartWebButtonEnabled = false;
                }
            }
            return bStartWebButtonEnabled;
        }

        /// <summary>
        /// (Both) 'Join conference'/'Join web conference' buttons ARE enabled?
        /// </summary>
        public bool buttonsJoinAreEnabled()
        {
            // First check if we are connected...
            if (!OpenSOANetworkAccess.IsLogged())
            {
                log.debug("button should not be enabled, we arent logged on pridaLor yet or we lost the connection to it.");
                return false;
            }

            //We only check for valid conference
            if (conferenceManager == null) return false;

            // Enabled while a conference is stored, the cached status is not TIME_EXPIRED and the
            // voice conference is alive; a FUTURE conference can be joined, unlike started.
            // enableButtons applies this result to the join-web button too.
            bool bJoinButtonsEnabled = conferenceIsAdded;
            if (bJoinButtonsEnabled)
            {
                if (status == ConfTime.UNKNOWN)
                    status = conferenceManager.checkConferenceIsOnTimeRange(outlookItem);
                if (status == ConfTime.TIME_EXPIRED)
                {
                    log.debug("Conference is in the past, disable Join Buttons.");
                    bJoinButtonsEnabled = false;
                }
                if (!conferenceManager.checkVoiceConferenceExistsAndNotTerminated(outlookItem))
                {
                    bJoinButtonsEnabled = false;
                }
            }
            return bJoinButtonsEnabled;
        }

        /* * * anchor: conference button calls * * */

        /// <summary>
        /// Creates/Deletes a new conference...
        /// </summary>
        public void oneClickConference()
        {
            // Toggles a conference: with a stored conference on an OWNED or SHARED_BOSS calendar
            // it asks for confirmation and deletes it; otherwise it validates the item and creates
            // one, either straight from the configuration when OneClickConference is set or
            // through OneClickConferenceForm. Each refusal shows a message and returns without
            // changing the item.
            log.verbose("start");
            // remember the moderator
            string ModeratorMail = null;

            ConfigurationData config = ConfigMngr.Instance.LastLoadedConfiguration;

            log.debug("oneClickConference - start");

            if (conferenceIsAdded &&
                (this.ownershipcode == AppointmentOwnershipCode.OWNED || ownershipcode == AppointmentOwnershipCode.SHARED_BOSS)) // In order to be able to *CANCEL* conference...
            {
                // First check if we are connected...
                if (!OpenSOANetworkAccess.IsLogged())
                {
                    log.error("can not delete the conference, because plugin is not logged yet or OSC connection was lost.");
                    MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.DeleteConferenceMessageBox_Failure_NoOSCServerConnection);
                    return;
                }
                // The wait cursor is set before the try and reset after the catches, none of which
                // rethrows.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    log.debug("delete existing conference");
                    if (!OpenSOANetworkAccess.IsLogged())
                    {
                        throw new NoOSCServerConnectionException("plugin lost connection with OSC server.");
                    }
                    // Only an explicit Yes deletes; No leaves the conference in place without a
                    // message.
                    if (MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.DeleteConferenceMessageBox_Confirm, Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Ask the conference manager to delete the current conference if any is attached this appointment.
                        if (conferenceManager.deleteConference(outlookItem))
                        {
                            // After a successful server delete: strip the conference text, refresh
                            // the visibility flags, save the item at once and report success; a
                            // false result is only logged.
                            removeConferenceFromBody(outlookItem);
                            compute_ribbon_visibility();
                            log.debug("successful delete conference");
                            // immediately save the delegate cal appointment (changes have been made by the conferenceManager.deleteConference method)
                            AppointmentUserPropertyManager.SaveAppointment(outlookItem);
                            MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.DeleteConferenceMessageBox_Success,
                            Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text);
                        }
                        else
                        {
                            log.debug("can not delete conference ");
                        }
                    }
                }
                catch (NoOSCServerConnectionException ex)
                {
                    log.error("can not delete the conference, because the PridaLor Server is not reachable inside your network {0}", ex);
                    MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.DeleteConferenceMessageBox_Failure_NoOSCServerConnection);
                }
                catch (System.Exception ex)
                {
                    log.error("unexpected error during delete conference {0}", ex);
                    MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.UnexpectedExceptionDuringDeleteConference_ErrorBoxTxt);
                }
                Cursor.Current = Cursors.Default;

            }
            else
            { // No conference attached... Create a new one...
                // First check if we are connected...
                if (!OpenSOANetworkAccess.IsLogged())
                {
                    log.error("can not create the conference, because plugin is not logged yet or OSC connection was lost.");
                    MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.NoOSCServerConnectionException_ErrorBoxTxt);
                    return;
                }

                // Creation is refused while the Outlook session is offline.
                if (outlookItem.Application.Session.Offline)
                {
                    log.debug("Cannot create conference when Outlook is offline.");

                    MessageBox.Show(AddinResources.ErrorOutlookOffline,
                        AddinUtil.getAssemblyProduct(),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                log.debug("no conference data found, add new conference");
                //Not a all day event message
                if (outlookItem != null && outlookItem.Start == outlookItem.Start.Date && outlookItem.End == outlookItem.Start.AddDays(1))
                {
                    log.info("this is an all day event. Cannot create conference");
                    MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.AllDayEventWarning, Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                //Not a valid smtp email address
                if (this.ownershipcode == AppointmentOwnershipCode.SHARED_BOSS)
                {
                    string appointmentOwnerSmtpAddress = null;
                    try
                    {
                        // For a boss calendar the owner must be known to the server: if the
                        // owner's SMTP address resolves but GetTelNumbers returns null, creation
                        // is refused. If the lookup throws, the address becomes an empty string
                        // and this check is skipped.
                        appointmentOwnerSmtpAddress = AddinUtil.GetSmtpOfAddressEntry(AddinUtil.GetAppointmentOwnerAddressEntry(outlookItem));
                    }
                    catch (System.Exception e)
                    {
                        log.warning("failed to get smtpOfAppointmentOwner: {0}", e);
                        appointmentOwnerSmtpAddress = "";
                    }
                    if (!string.IsNullOrEmpty(appointmentOwnerSmtpAddress)
                        && null == ResolveConnector.Instance.GetTelNumbers(appointmentOwnerSmtpAddress))
                    {
                        log.info("calendar owner {0} is not an UC user", appointmentOwnerSmtpAddress);
                        MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.SharedCalendarOwnerWarning,
                        Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }

                //Not a distribution list
                if (!AddinUtil.CachedMode && checkIfIsDistributionList())
                {
                    log.info("this is a distribution list. Cannot create conference");
                    MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.DistListWarning,
                        Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // In one-click mode recipients are resolved and lists expanded before they are
                // counted; with the form the item's recipients are counted as they are.
                if (config.OneClickConference)
                {
                    SplashForm.ShowSplashScreen(Siemens.NorsaRio.Office.Resources.AddinResources.CreateConferenceSplashText, 1000);
                    resolveRecipientLists(outlookItem);
                }

                // Example: a meeting whose only recipient is the organizer counts 1,
                // CreateParticipant marks that recipient as organizer, the count drops to 0 and
                // the no-attendees message follows. This reduction happens only in one-click mode.
                int recipients = outlookItem.Recipients.Count;
                // singe participant not already managing appointment must be orginizer...
                if (recipients == 1)
                {
                    log.debug("check if the only one participant is not the organizer");
                    if (config.OneClickConference)
                    {
                        foreach (Recipient mailRecipient in outlookItem.Recipients)
                        {
                            // The first read of IsUCV11OrHigher may trigger its lazy server query
                            // here.
                            if (CreateParticipant(mailRecipient, outlookItem, conferenceManager.getDialOutModeratorRequired(), ownershipcode, IsUCV11OrHigher).getIsOrganizer())
                            {
                                log.info("The unique participant is the own conference organizer - invalid conferece data");
                                recipients -= 1;
                            }
                        }
                    }
                }
                if (recipients > 0)
                {
                    string nonResolvedRecips = null;
                    if (config.OneClickConference)
                    {
                        log.debug("resolve attendees");

                        // foundOrganizer decides whether the organizer must be added later;
                        // bExceptionOcurred and nonResolvedRecips collect recipients whose COM
                        // lookup failed, for a single warning after the loop.
                        bool foundOrganizer = false;
                        bool bExceptionOcurred = false;

                        List<ConferenceSettingsParticipant> participants = new List<ConferenceSettingsParticipant>();

                        foreach (Recipient r in outlookItem.Recipients)
                        {
                            try
                            {
                                ConferenceSettingsParticipant participant = CreateParticipant(r, outlookItem, conferenceManager.getDialOutModeratorRequired(), ownershipcode, IsUCV11OrHigher);
                                participants.Add(participant);
                                if (participant.getIsManager())
                                {
                                    // CreateParticipant sets the manager flag only after finding
                                    // the owner's address in the participant's e-mail list, so
                                    // index 0 exists here.
                                    ModeratorMail = participant.getEMails()[0];
                                }
                                if (participant.getIsOrganizer())
                                {
                                    foundOrganizer = true;
                                }
                            }
                            catch (COMException exception)
                            {
                                log.warning("### Probably Outlook Auto Complete List cache is corrupted for the contact: " + r.Name);
                                log.debug("Exception when creating conference user: " + exception);
                                bExceptionOcurred = true;
                                // Failed recipients are left out of the participant list; their
                                // names are joined with "; ", e.g. "A; B", for the warning.
                                if (string.IsNullOrEmpty(nonResolvedRecips))
                                {
                                    nonResolvedRecips = r.Name;
                                }
                                else
                                {
                                    nonResolvedRecips += "; " + r.Name;
                                }
                            }
                            catch (System.Exception e)
                            {
                                // Any other exception drops the recipient with only a log entry.
                                log.error("Problem with finding rdoAddressEntry:" + e.ToString());
                            }
                        }
                        // Add meeting organizer as a participant because outlook doesn't include him into recipients list
                        if (!foundOrganizer && ownershipcode != AppointmentOwnershipCode.SHARED_BOSS)
                        {
                            // Skipped when the organizer was among the recipients or the calendar
                            // is SHARED_BOSS; the manager adds the organizer to the list and its
                            // return value replaces any moderator address found in the loop.
                            ModeratorMail = conferenceManager.addOganizer(participants, outlookItem);
                        }
                        if (bExceptionOcurred)
                        {
                            MessageBox.Show(string.Format(Siemens.NorsaRio.Office.Resources.AddinResources.AutoCompleteListCacheProblem_Message, nonResolvedRecips),
                                Siemens.NorsaRio.Office.Resources.AddinResources.AutoCompleteListCacheProblem_Caption,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        // Video and web are forced on when WebRTC screen sharing is enabled; the
                        // other options come straight from the configuration.
                        ConferenceFormData oneClickConferenceData = new ConferenceFormData(config.NameRecording,
                                                                                             config.ModeratedConference,
                                                                                             (WebRtcEnableScreenSharing || config.AddVideoConference),
                                                                                             (WebRtcEnableScreenSharing || config.AddWebConference),
                                                                                             config.DefaultLcid,
                                                                                             config.InvitationLcids,
                                                                                             config.AvailableLanguages,
                                                                                             outlookItem.Subject,
                                                                                             participants,
                                                                                             config.CallOut);
                        log.debug("one click conference without popup : " + oneClickConferenceData);
                        createConference(oneClickConferenceData, ModeratorMail);
                        SplashForm.Stop();
                    }
                    else
                    {
                        OneClickConferenceForm form = null;
                        try
                        {
                            // A null form means the constructor failed inside
                            // createDefaultConferenceForm, which already logged it; the user then
                            // sees the no-form message.
                            form = createDefaultConferenceForm();
                            if (form != null)
                            {
                                form.ShowDialog();
                                // Only OK creates the conference, with the form's data and the
                                // manager address chosen in it.
                                if (form.DialogResult == DialogResult.OK)
                                {
                                    log.debug("Leave OneClickConferenceForm with OK : " + form.getConfigData());
                                    SplashForm.ShowSplashScreen(Siemens.NorsaRio.Office.Resources.AddinResources.CreateConferenceSplashText, 1000);
                                    createConference(form.getConfigData(), form.getManagerEmail());
                                    SplashForm.Stop();
                                }
                                else
                                {
                                    log.debug("Cancel OneClickConferenceForm");
                                }
                            }
                            else
                            {
                                string text = AddinResources.CreateConferenceException_ErrorBoxTxt_NoForm;
                                log.warning(text);
                                MessageBox.Show(text);
                            }
                        }
                        catch (NoOSCServerConnectionException)
                        {
                            // createDefaultConferenceForm rethrows connection errors so they reach
                            // this message; other failures are only logged.
                            SplashForm.Stop();
                            log.error("No OSC Server Connection exception");
                            MessageBox.Show(AddinResources.NoOSCServerConnectionException_ErrorBoxTxt);
                        }
                        catch (System.Exception)
                        {
                            SplashForm.Stop();
                            log.error("Unexpected exception during createDefaultConferenceForm");
                        }
                    }
                }
                else
                {
                    // The splash was shown only in one-click mode, so it is stopped only then.
                    if (config.OneClickConference)
                    {
                        SplashForm.Stop();
                    }
                    log.warning("Canceling conference creation: It's not allowed to create a conference without attendees");
                    MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.NoAttendeesAdded_ErrorBoxTxt,
                        AddinUtil.getAssemblyProduct(),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            log.verbose("end");
        }

        private void conferenceButton_CommandBarButtonEvents_ClickEventHandler(CommandBarButton cmdBarbutton, ref bool cancel)
        {
            // Each button handler only logs and delegates; cancel is left unchanged.
            log.debug("conferenceButton_CommandBarButtonEvents_ClickEventHandler " +
                            cmdBarbutton.Caption + " : " + cmdBarbutton.Tag);
            /* * anchor: conference start/end clicked * */
            oneClickConference();
        }

        private void startConferenceButton_CommandBarButtonEvents_ClickEventHandler(CommandBarButton cmdBarbutton, ref bool cancel)
        {
            log.debug("startConferenceButton_CommandBarButtonEvents_ClickEventHandler " +
                            cmdBarbutton.Caption + " : " + cmdBarbutton.Tag);
            /* * anchor: start now clicked * */
            startConference();
        }

        private void startWebConferenceButton_CommandBarButtonEvents_ClickEventHandler(CommandBarButton cmdBarbutton, ref bool cancel)
        {
            log.debug("startWebConferenceButton_CommandBarButtonEvents_ClickEventHandler " +
                            cmdBarbutton.Caption + " : " + cmdBarbutton.Tag);
            /* * anchor: start web clicked * */
            startWebConference();
        }

        private void editConferenceButton_CommandBarButtonEvents_ClickEventHandler(CommandBarButton cmdBarbutton, ref bool cancel)
        {
            log.debug("editConferenceButton_CommandBarButtonEvents_ClickEventHandler " +
                            cmdBarbutton.Caption + " : " + cmdBarbutton.Tag);
            /* * anchor: edit clicked * */
            editConference();
        }

        /* * * anchor: Operation methods * * */

        /// <summary>
        /// Asks the conference manager to and if the deletion of a conference associated to the current meeting request. 
        /// </summary>
        /// <returns>True if enter in delete conference mode and deletion succeeded.</returns>
        private bool deleteConference()
        {
            // Deletes the server conference only for an item that carries one on an OWNED or
            // SHARED_BOSS calendar, then strips the body text, and returns true only in that case.
            // Network-type failures (NoOSCServerConnectionException, WebException,
            // SocketException) are rethrown as a new NoOSCServerConnectionException for the caller
            // to report; anything else is logged and gives false.
            bool result = false;

            log.debug("deleteConference - start");
            try
            {
                log.info("An appointment/meeting request will be deleted. Check for attached conferences...");

                if (conferenceIsAdded &&
                   (ownershipcode == AppointmentOwnershipCode.OWNED || ownershipcode == AppointmentOwnershipCode.SHARED_BOSS))
                {// In order to be able to *CANCEL* conference...
                    // Ask the conference manager to delete the current conference if any is attached this appointment.
                    if (conferenceManager.deleteConference(outlookItem))
                    {
                        removeConferenceFromBody(outlookItem);
                        log.info("Deleted a VCC conference template associated with the canceled appointment.");
                        result = true;
                    }
                    else
                    {
                        log.debug("Deleted an appointment NOT associated with a VCC conference template.");
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (ex is NoOSCServerConnectionException ||
                    ex is System.Net.WebException ||
                    ex is System.Net.Sockets.SocketException)
                {
                    log.error("can not delete the conference, because the PridaLor Server is not reachable inside your network {0}", ex);
                    // Propagate this exception to be reported to the end user
                    throw new NoOSCServerConnectionException();
                }
                log.error("unexpected error during delete conference {0}", ex);
            }
            return result;
        }

        /// <summary>
        /// start web conference from this meeting request if any is attached to this appointment.
        /// </summary>
        public void startWebConference()
        {
            // The lockout timer starts after every call that returns, whether the server reported
            // success or not, so any second click within five seconds is ignored. If the call
            // throws, the timer is not started and the user can retry at once. The not-found catch
            // may call deleteConference, whose connection error is not caught here and reaches the
            // caller.
            AppointmentItem appointment = this.outlookItem;
            string exceptionStr = "";
            try
            {
                if (doubleClickPreventTimer.Enabled == false)
                {
                    if (conferenceManager.startWebConference(appointment))
                    {
                        log.debug("web conference started");
                    }
                    doubleClickPreventTimer.Start();
                }
                else
                {
                    log.debug("ignoring double click at the button");
                }
            }
            catch (NoOSCServerConnectionException ex)
            {
                exceptionStr = Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_NoOSCServerConnectionException;
                log.error(exceptionStr + " {0}", ex);
                MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_ErrorBoxTxt + "\n\n" + exceptionStr);
            }
            catch (ConferenceNotFoundException)
            {
                if (MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_ConferenceNotFoundException + "\n\n" +
                                        Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_ConferenceNotFoundException_RemoveConference,
                                        Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_ErrorBoxTxt, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    deleteConference();
                }
            }
            catch (System.Exception ex)
            {
                exceptionStr = Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_UnexpectedException;
                log.error(exceptionStr + " {0}", ex);
                MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_ErrorBoxTxt + "\n\n" + exceptionStr);
            }

        }

        /// <summary>
        /// Edit conference from this meeting request if any is attached to this appointment.
        /// </summary>
        public void editConference()
        {
            // Validates the item as the Send path does, builds form data from the stored
            // conference id and invitation languages, and on OK updates the server, rewrites body
            // and subject, stores the chosen languages and saves. Failures stop the splash; only
            // connection-type errors produce a message.
            log.verbose("");
            if (outlookItem != null && outlookItem.Start == outlookItem.Start.Date && outlookItem.End == outlookItem.Start.AddDays(1))
            {
                log.info("this is an all day event. Cannot modify conference");
                MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.AllDayEventWarning, Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (!AddinUtil.CachedMode && checkIfIsDistributionList())
            {
                log.info("this is a distribution list. Cannot create conference");
                MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.DistListWarning,
                    Siemens.NorsaRio.Office.Resources.AddinResources.OneClickConferenceForm_Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            ConfigurationData config = ConfigMngr.Instance.LastLoadedConfiguration;
            OneClickConferenceForm form = null;
            try
            {
                List<int> invitationLanguages = new List<int>();
                // Same comma-separated LCID parsing as in the Send handler; a malformed entry
                // throws into the catch below and the edit ends without a message.
                foreach (string lcid in AppointmentUserPropertyManager.getUccDataValue(outlookItem, "InvitationTextLcid").Split(','))
                {
                    if (!string.IsNullOrEmpty(lcid))
                    {
                        invitationLanguages.Add(int.Parse(lcid));
                    }
                }

                if (invitationLanguages.Count == 0)
                {
                    invitationLanguages.Add(config.DefaultLcid);
                }

                string confId = AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(outlookItem);

                if (confId != null)
                {
                    int recipients = outlookItem.Recipients.Count;
                    // Editing is refused when the item has no recipients left; the count is taken
                    // without resolving or expanding lists.
                    if (recipients == 0)
                    {
                        log.error("Trying to edit a conference after remove all attendees, this is not possible.");
                        MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.NoAttendeesPresentOnEdit_ErrorBoxTxt, AddinUtil.getAssemblyProduct(),
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    log.debug("Edit conference allowed, {0} attendees present.", recipients);


                    var conferenceData = conferenceManager.CreateConferenceFormDataToConference(confId,
                                                                               outlookItem,
                                                                               invitationLanguages);
                    // The form opens in existing-conference mode; it is non-null unless its
                    // constructor throws, which lands in the catch below.
                    form = createConferenceFormForExistingConference(conferenceData);
                    if (form != null)
                    {
                        form.ShowDialog();

                        if (form.DialogResult == DialogResult.OK)
                        {
                            log.debug("leave OneClickConferenceForm with OK : " + form.getConfigData());
                            SplashForm.ShowSplashScreen(Siemens.NorsaRio.Office.Resources.AddinResources.UpdateConferenceSplashText);

                            // The body and subject are rewritten only after updateConference
                            // returns; an exception from it leaves the item's text untouched.
                            CreateConferenceResult res = conferenceManager.updateConference(outlookItem, form.getConfigData(), true);
                            // strip the appointment body from the conference text
                            removeConferenceFromBody(outlookItem);

                            //add update appointment body with new conference information
                            addBodyText(outlookItem, form.getConfigData(), res);

                            outlookItem.Subject = form.getConfigData().getConferenceTitle();
                            // Stores the languages chosen in the form as comma-separated LCIDs
                            // under InvitationTextLcid and saves the item right away.
                            AppointmentUserPropertyManager.SetUserProperty(outlookItem, "InvitationTextLcid", form.getConfigData().getInvitationTextLanguagesCSV());
                            AppointmentUserPropertyManager.SaveAppointment(outlookItem);

                            SplashForm.Stop();
                        }
                        else
                        {
                            log.debug("cancel OneClickConferenceForm");
                        }
                    }
                    else
                    {
                        string text = AddinResources.CreateConferenceException_ErrorBoxTxt_NoForm;
                        log.warning(text);
                        MessageBox.Show(text);
                    }
                }
                else
                {
                    log.error("No conference ID found on this appointment...");
                }
            }
            catch (System.Exception ex)
            {
                SplashForm.Stop();
                log.error("unexpected exception during createDefaultConferenceForm: " + ex.Message);
                if (ex is NoOSCServerConnectionException ||
                    ex is System.Net.WebException ||
                    ex is System.Net.Sockets.SocketException)
                {
                    MessageBox.Show(AddinResources.NoOSCServerConnectionException_ErrorBoxTxt);
                }
            }
            log.verbose("");
        }

        /// <summary>
        /// Starts an already existing audio conference from this meeting request if any is attached to this appointment.
        /// </summary>
        public void startConference()
        {
            // Asks the manager to start the voice conference and on success records
            // ConferenceStarted as true on the item, without saving it. Not-found offers deletion,
            // JoinConferenceException shows a generic error, and connection-type and other errors
            // show messages with different detail texts. A connection error from the
            // deleteConference call in the not-found catch is not caught here.
            string exceptionStr = "";
            try
            {
                if (conferenceManager.startConference(outlookItem))
                {
                    AppointmentUserPropertyManager.SetBoolUserProperty(outlookItem, "ConferenceStarted", true);
                    log.debug("conference started");
                }
            }
            catch (ConferenceNotFoundException)
            {
                if (MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_ConferenceNotFoundException + "\n\n" +
                                        Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_ConferenceNotFoundException_RemoveConference,
                                        Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_ErrorBoxTxt, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    deleteConference();
                }
            }
            catch (JoinConferenceException exception)
            {
                log.warning("{0}", exception);
                MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_ErrorBoxTxt);
            }
            catch (System.Exception ex)
            {
                if (ex is NoOSCServerConnectionException ||
                    ex is System.Net.WebException ||
                    ex is System.Net.Sockets.SocketException)
                {
                    exceptionStr = Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_NoOSCServerConnectionException;
                    log.error(exceptionStr + " {0}", ex);
                    MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_ErrorBoxTxt + "\n\n" + exceptionStr);
                }
                else
                {
                    exceptionStr = Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_UnexpectedException;
                    log.error(exceptionStr + " {0}", ex);
                    MessageBox.Show(Siemens.NorsaRio.Office.Resources.AddinResources.StartConference_ErrorBoxTxt + "\n\n" + exceptionStr);
                }
            }
        }

        /// <summary>
        /// Builds the creation dialog from configuration defaults and the item's raw Recipients
        /// collection, after giving a null or empty subject a generated one. Returns null when
        /// anything other than a connection error fails, so callers must check it; connection
        /// errors are rethrown to oneClickConference.
        /// </summary>
        private OneClickConferenceForm createDefaultConferenceForm()
        {
            OneClickConferenceForm form = null;
            ConfigurationData config = ConfigMngr.Instance.LastLoadedConfiguration;

            log.debug("create the DefaultConferenceForm");
            try
            {
                log.debug("Subject: " + outlookItem.Subject);
                log.debug("Recipients: " + outlookItem.Recipients.Count);

                //check if the appointment subject is empty. In that case an default one will be created
                if (outlookItem.Subject == null || outlookItem.Subject.Length <= 0)
                {
                    log.debug("create default subject");
                    outlookItem.Subject = ConferenceManager.createSubjectForConference(
                        config.DefaultLcid);
                }

                log.debug("create conference form");
                // false opens the form for a new conference;
                // createConferenceFormForExistingConference passes true.
                form = new OneClickConferenceForm(new ConferenceFormData(config.NameRecording,
                                                                        config.ModeratedConference,
                                                                        (WebRtcEnableScreenSharing || config.AddVideoConference),
                                                                        (WebRtcEnableScreenSharing || config.AddWebConference),
                                                                        config.DefaultLcid,
                                                                        config.InvitationLcids,
                                                                        config.AvailableLanguages,
                                                                        outlookItem.Subject,
                                                                        outlookItem.Recipients,
                                                                        config.CallOut),
                                                                        false,
                                                                        conferenceManager.getDialOutModeratorRequired(),
                                                                        outlookItem, conferenceManager);
                // check if selected licenses allow to use some of the features
                form.checkLicensing(config.Licenses);
            }
            catch (NoOSCServerConnectionException ex1)
            {
                log.error("Exception on createDefaultConferenceForm: NoOSCServerConnection. {0}", ex1);
                throw;
            }
            catch (System.Exception ex3)
            {
                log.error("unexpected Exception during createDefaultConferenceForm {0}", ex3);
            }
            return form;
        }

        /// <summary>
        /// Starts from a participant with every role and dial-out false, adds the recipient's SMTP
        /// address, collects phone numbers and then assigns organizer or manager roles. In cached
        /// mode the Outlook address book is tried first and the server only when that gave no
        /// number; otherwise the server comes first and Outlook is used only when the server
        /// returns null.
        /// </summary>
        public static ConferenceSettingsParticipant CreateParticipant(Recipient recipient, AppointmentItem appointment, bool bDialOutModeratorRequired
                                                                      , AppointmentOwnershipCode ownershipCode, bool isUCV11OrHigher)
        {
            log.debug("processing reccipient " + recipient.Name);

            ConfigurationData config = ConfigMngr.Instance.LastLoadedConfiguration;
            // At most one address, the recipient's SMTP, is added below, so the e-mail list set
            // later has zero or one entry.
            HashSet<string> newParticipantEmails = new HashSet<string>();
            HashSet<PhoneNumber> telephonenumbers = new HashSet<PhoneNumber>();

            ConferenceSettingsParticipant newParticipant = new ConferenceSettingsParticipant();
            newParticipant.setName(recipient.Name);
            newParticipant.setIsModerator(false);
            newParticipant.setIsManager(false);
            newParticipant.setIsOrganizer(false);
            newParticipant.setIsDialOut(false);
            string smtpaddr = AddinUtil.GetSmtpOfRecipient(recipient);
            if (!string.IsNullOrEmpty(smtpaddr))
            {
                newParticipantEmails.Add(smtpaddr);

                if (AddinUtil.CachedMode)
                {
                    Microsoft.Office.Interop.Outlook.AddressEntry addr = recipient.AddressEntry;
                    // ExchangeUser takes precedence over a contact; GetExchangeUser and GetContact
                    // return null when the entry is not of that kind.
                    if (addr.GetExchangeUser() is Microsoft.Office.Interop.Outlook.ExchangeUser exusr)
                    {
                        log.verbose("recipient is an exchange user: " + exusr.Name);
                        telephonenumbers = GetTelNumbers(exusr);
                    }
                    else if (addr.GetContact() is Microsoft.Office.Interop.Outlook.ContactItem contactusr)
                    {
                        log.verbose("recipient is a contact user: " + contactusr.FullName);
                        telephonenumbers = GetTelNumbers(contactusr);
                    }
                    if (telephonenumbers.Count == 0)
                    {
                        // Server fallback when neither Outlook source supplied a number.
                        GetTelNumbersResultArgs result = ResolveConnector.Instance.GetTelNumbers(smtpaddr);
                        if (result != null)
                        {
                            log.verbose("recipient is an UC user: " + recipient.Name);
                            foreach (GetTelnumbersReply tnr in result.TelNumbers)
                            {
                                if (tnr != null && !string.IsNullOrEmpty(tnr.phoneNumber))
                                {
                                    // The reply's numeric type is cast straight into
                                    // PhoneNumber.PhoneType.
                                    telephonenumbers.Add(new PhoneNumber((PhoneNumber.PhoneType)tnr.phoneType, tnr.phoneNumber));
                                }
                            }
                        }
                    }
                }
                else // not CachedMode
                {
                    // A non-null result, even one without numbers, rules out the Outlook fallback
                    // in the else branch.
                    GetTelNumbersResultArgs result = ResolveConnector.Instance.GetTelNumbers(smtpaddr);
                    if (result != null)
                    {
                        log.verbose("recipient is an UC user: " + recipient.Name);
                        foreach (GetTelnumbersReply tnr in result.TelNumbers)
                        {
                            if (tnr != null && !string.IsNullOrEmpty(tnr.phoneNumber))
                            {
                                telephonenumbers.Add(new PhoneNumber((PhoneNumber.PhoneType)tnr.phoneType, tnr.phoneNumber));
                            }
                        }
                    }
                    else // UC connection problem: get telephone numbers from Outlook entries
                    {
                        Microsoft.Office.Interop.Outlook.AddressEntry addr = recipient.AddressEntry;
                        if (addr.GetExchangeUser() is Microsoft.Office.Interop.Outlook.ExchangeUser exusr)
                        {
                            log.verbose("recipient is an exchange user: " + exusr.Name);
                            telephonenumbers = GetTelNumbers(exusr);
                        }
                        else if (addr.GetContact() is Microsoft.Office.Interop.Outlook.ContactItem contactusr)
                        {
                            log.verbose("recipient is a contact user: " + contactusr.FullName);
                            telephonenumbers = GetTelNumbers(contactusr);
                        }
                    }
                }
            }

            // E-Mail addresses
            if (newParticipantEmails.Count > 0)
            {
                // Without an address setEMails is not called and the participant keeps whatever
                // default list its class gives it.
                newParticipant.setEMails(new List<string>(newParticipantEmails));
            }
            // Telephone numbers
            if (telephonenumbers.Count > 0)
            {
                var telnums = new List<PhoneNumber>(telephonenumbers);
                newParticipant.setTelNumber(telnums);
                // The first entry of the list copied from the set becomes the selected dial
                // number.
                newParticipant.setSelectedNumber(telnums[0].getNumber());
                
                // Dial-out is forced off when IsUCV11OrHigher is true and otherwise follows
                // config.CallOut; participants without numbers keep dial-out false from the
                // defaults above.
                if (isUCV11OrHigher)
                {
                    log.debug("setIsDialOut should be dial out, IsUCV11OrHigher.");
                    newParticipant.setIsDialOut(false);
                }
                else
                {
                    newParticipant.setIsDialOut(config.CallOut);
                }
            }

            // The current user on their own calendar becomes organizer; dial-out and moderator
            // settings apply only when they have a number. Example: OWNED, the user's own address,
            // one number, IsUCV11OrHigher false and moderator dial-out required gives organizer,
            // dial-out true, moderator as configured.
            if (ownershipCode == AppointmentOwnershipCode.OWNED &&
                !string.IsNullOrEmpty(AppointmentUserPropertyManager.CurrentUserSmtpAddress) &&
                newParticipantEmails.Contains(AppointmentUserPropertyManager.CurrentUserSmtpAddress))
            {
                newParticipant.setIsManager(false);
                newParticipant.setIsOrganizer(true);
                if (telephonenumbers.Count > 0)
                {
                    if (isUCV11OrHigher)
                    {
                        log.debug("setIsDialOut should be dial out, IsUCV11OrHigher.");
                        newParticipant.setIsDialOut(false);
                    }
                    else
                    {
                        newParticipant.setIsDialOut(bDialOutModeratorRequired);
                    }
                    newParticipant.setIsModerator(config.ModeratedConference);
                }
            }
            else if (ownershipCode == AppointmentOwnershipCode.SHARED_BOSS)
            {
                string appointmentOwnerSmtpAddress = null;
                try
                {
                    // On a boss calendar the participant whose address equals the owner's becomes
                    // manager, not organizer. A failed lookup yields "", which no address added
                    // above can equal, so nobody becomes manager.
                    appointmentOwnerSmtpAddress = AddinUtil.GetSmtpOfAddressEntry(AddinUtil.GetAppointmentOwnerAddressEntry(appointment));
                }
                catch (System.Exception e)
                {
                    log.warning("failed to get smtpOfAppointmentOwner: {0}", e);
                    appointmentOwnerSmtpAddress = "";
                }
                if ((newParticipant.getEMails().Count > 0) && newParticipant.getEMails().Contains(appointmentOwnerSmtpAddress))
                {
                    newParticipant.setIsManager(true);
                    newParticipant.setIsOrganizer(false);
                    if (telephonenumbers.Count > 0)
                    {
                        newParticipant.setIsModerator(config.ModeratedConference);
                        if (isUCV11OrHigher)
                        {
                            log.debug("setIsDialOut should be dial out, IsUCV11OrHigher.");
                            newParticipant.setIsDialOut(false);
                        }
                        else
                        {
                            newParticipant.setIsDialOut(bDialOutModeratorRequired);
                        }
                    }
                }
            }
            return newParticipant;
        }

        /// <summary>
        /// Collects up to two numbers from an ExchangeUser, business then mobile; empty fields are
        /// skipped and an empty set is possible.
        /// </summary>
        private static HashSet<PhoneNumber> GetTelNumbers(Microsoft.Office.Interop.Outlook.ExchangeUser exusr)
        {
            HashSet<PhoneNumber> result = new HashSet<PhoneNumber>();

            if (!string.IsNullOrEmpty(exusr.BusinessTelephoneNumber))
            {
                result.Add(new PhoneNumber(PhoneNumber.PhoneType.business, exusr.BusinessTelephoneNumber));
            }

            if (!string.IsNullOrEmpty(exusr.MobileTelephoneNumber))
            {
                result.Add(new PhoneNumber(PhoneNumber.PhoneType.mobile, exusr.MobileTelephoneNumber));
            }
            return result;
        }

        private static HashSet<PhoneNumber> GetTelNumbers(Microsoft.Office.Interop.Outlook.ContactItem contactusr)
        {
            HashSet<PhoneNumber> result = new HashSet<PhoneNumber>();

            // ?? falls back to Business2 only when BusinessTelephoneNumber is null; an empty
            // string is kept and then skipped by the IsNullOrEmpty test.
            string phone = contactusr.BusinessTelephoneNumber ?? contactusr.Business2TelephoneNumber;
            if (!string.IsNullOrEmpty(phone))
            {
                result.Add(new PhoneNumber(PhoneNumber.PhoneType.business, phone));
            }
            if (!string.IsNullOrEmpty(contactusr.MobileTelephoneNumber))
            {
                result.Add(new PhoneNumber(PhoneNumber.PhoneType.mobile, contactusr.MobileTelephoneNumber));
            }
            // Same null-only fallback for the two home numbers.
            phone = contactusr.HomeTelephoneNumber ?? contactusr.Home2TelephoneNumber;
            if (!string.IsNullOrEmpty(phone))
            {
                result.Add(new PhoneNumber(PhoneNumber.PhoneType.home, phone));
            }
            if (!string.IsNullOrEmpty(contactusr.OtherTelephoneNumber))
            {
                result.Add(new PhoneNumber(PhoneNumber.PhoneType.other, contactusr.OtherTelephoneNumber));
            }
            return result;

        }

        /**
         * @deprecated
         */
        public static ConferenceSettingsParticipant CreateParticipant_OLD(Recipient recipient, AppointmentItem appointment, bool bDialOutModeratorRequired)
        {
            // Builds a participant through a Redemption RDOSession attached to Outlook's MAPI
            // session, branching on the address entry type: EX entries get numbers, optional extra
            // numbers from the global address list and a role; SMTP entries are looked up in the
            // default Contacts folder; any other type, or a missing Contacts folder, gives null.
            ConfigurationData config = ConfigMngr.Instance.LastLoadedConfiguration;
            Redemption.RDOSession oRDOSession = new_RDOSession();
            // Handing over Outlook's MAPIOBJECT makes the RDO session use the profile Outlook is
            // already logged on to.
            oRDOSession.MAPIOBJECT = AddinUtil.OutlookInstance.Session.MAPIOBJECT;
            Redemption.RDOAddressEntry addEntry = oRDOSession.GetAddressEntryFromID(recipient.EntryID);

            ConferenceSettingsParticipant participant = new ConferenceSettingsParticipant();

            HashSet<string> email = new HashSet<string>();
            HashSet<PhoneNumber> telephonenumber = new HashSet<PhoneNumber>();

            string name = "";
            string smtpAddress = addEntry.SMTPAddress;
            string entryID = addEntry.EntryID;
            string aeName; // Microsoft.Office.Interop.Outlook.AddressEntry.Name
            aeName = addEntry.Name;
            if (!string.IsNullOrEmpty(aeName))
            {
                name = aeName;
            }
            log.debug(">>Name: "  + name);
            // IsNullOrWhiteSpace drops blank numbers and addresses before they enter the sets.
            if (!string.IsNullOrWhiteSpace(addEntry.BusinessTelephoneNumber))
            {
                telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.business, addEntry.BusinessTelephoneNumber));
            }
            if (!string.IsNullOrWhiteSpace(addEntry.MobileTelephoneNumber))
            {
                telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.mobile, addEntry.MobileTelephoneNumber));
            }
            if (!string.IsNullOrWhiteSpace(smtpAddress))
            {
                log.debug("Adding email: " + smtpAddress);
                email.Add(smtpAddress);
            }

            participant.setName(name);
            if (email.Count > 0)
            {
                participant.setEMails(new List<string>(email));
            }
            if (telephonenumber.Count > 0)
            {
                participant.setTelNumber(new List<PhoneNumber>(telephonenumber));
            }

            if (addEntry.Type == "EX")
            {
                log.debug("address type EX");
                if (!string.IsNullOrEmpty(addEntry.BusinessTelephoneNumber))
                {
                    telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.business, addEntry.BusinessTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(addEntry.MobileTelephoneNumber))
                {
                    telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.mobile, addEntry.MobileTelephoneNumber));
                }
                if (!string.IsNullOrEmpty(smtpAddress))
                {
                    log.debug("Adding email: " + addEntry.SMTPAddress);
                    email.Add(smtpAddress);
                }

                // for got global addresslist containing more phone numbers
                if (ConferencePlugin.getFindAdditionalPhoneNumbersEnabled())
                {
                    // Runs only when the option is enabled, which is also the condition under
                    // which initWrapper loads the shared list searched here; the recipient is
                    // matched by display name.
                    Microsoft.Office.Interop.Outlook.AddressEntry addr = findAddressEntryInGAL(recipient.AddressEntry);

                    if (addr != null)
                    {
                        try
                        {
                            // Reads a multi-valued string property and adds each non-empty element
                            // as a business number. A missing property or a value of another type
                            // raises an exception that the catch logs, leaving the set unchanged.
                            string[] phoneNumbers = (string[])addr.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x3A1B101F");
                            foreach (string r in phoneNumbers)
                            {
                                r.Trim();
                                if (!string.IsNullOrEmpty(r))
                                {
                                    telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.business, r));
                                }
                            }
                        }
                        catch (SystemException)
                        {
                            log.debug("Recipient has no Business2TelephoneNumber");
                        }
                        try
                        {
                            // A single string property read the same way and added as a home
                            // number.
                            string phone = (string)addr.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x3A09101F");
                            phone.Trim();
                            if (!string.IsNullOrEmpty(phone))
                            {
                                telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.home, phone));
                            }
                        }
                        catch (SystemException)
                        {
                            log.debug("Recipient has no HomeTelephoneNumber");
                        }
                    }
                    else
                    {
                        log.warning("recipient not found on GlobalAddressList search.");
                    }
                }

                // Add this meeting organizer as a participant if not already in
                string currentSmtpAddress = oRDOSession.CurrentUser.SMTPAddress;
                log.debug("currentUser.SMTPAddress:<" + currentSmtpAddress + "> addressEntry.SMTPAddress:<" + smtpAddress + ">");
                // The ownership code is recomputed from the appointment rather than passed in. On
                // a boss calendar the recipient whose name equals the appointment's Organizer
                // becomes moderator, manager and organizer; dial-out is on when a moderator
                // dial-out is required and otherwise follows config.CallOut.
                if (AddinUtil.GetAppointmentOwnershipCode(appointment) == AppointmentOwnershipCode.SHARED_BOSS &&
                    appointment.Organizer == name)
                {
                    log.debug("This is attendant creating conference for manager...");
                    if (bDialOutModeratorRequired)
                    {
                        participant.setIsDialOut(true);
                    }
                    else
                    {
                        participant.setIsDialOut(config.CallOut);
                    }
                    participant.setIsModerator(true);
                    participant.setIsManager(true);
                    participant.setIsOrganizer(true);
                }
                else if (!string.IsNullOrEmpty(currentSmtpAddress) && currentSmtpAddress.Equals(smtpAddress))
                {

                    // The current user, matched by SMTP address, becomes organizer; moderator only
                    // when the configuration asks for moderated conferences, with the same
                    // dial-out rule as above.
                    log.debug("This is the organizer...");

                    participant.setIsOrganizer(true);
                    if (config.ModeratedConference)
                    {
                        participant.setIsModerator(true);
                        if (bDialOutModeratorRequired)
                        {
                            participant.setIsDialOut(true);
                        }
                        else
                        {
                            participant.setIsDialOut(config.CallOut);
                        }
                    }
                    else
                    {
                        participant.setIsDialOut(config.CallOut);
                    }
                }
                else
                {
                    // Everyone else is an invitee whose dial-out follows the configuration.
                    log.debug("This is the an invitee...");
                    participant.setIsDialOut(config.CallOut);
                }

                participant.setEMails(new List<string>(email));
                participant.setTelNumber(new List<PhoneNumber>(telephonenumber));
                participant.setName(name);
                return participant;
            }
            else if (addEntry.Type == "SMTP")
            {
                log.debug("address type SMTP");
                Microsoft.Office.Interop.Outlook.ContactItem contactItem = null;
                // SMTP entries are matched against the default Contacts folder by Email1, then
                // Email2, then Email3; the first hit wins.
                Microsoft.Office.Interop.Outlook.MAPIFolder contactsFolder = AddinUtil.OutlookInstance.GetNamespace("MAPI").GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);
                if (contactsFolder != null)
                {
                    //Action 1: Search contacts by actual email address (smtp).
                    string someAddress = smtpAddress.Replace("'", "''").Replace("\"", "\"\"");
                    // The filter wraps the value in single quotes, so quotes inside the address
                    // are doubled beforehand; e.g. o'neil@host becomes o''neil@host. The empty
                    // catches treat any Find failure as no match.
                    try
                    {
                        contactItem = contactsFolder.Items.Find(string.Format("[Email1Address]='{0}'", someAddress)) as Microsoft.Office.Interop.Outlook.ContactItem;
                    }
                    catch
                    {
                    }
                    if (contactItem == null)
                    {
                        log.debug("Email1 is empty");
                        try
                        {
                            contactItem = contactsFolder.Items.Find(string.Format("[Email2Address]='{0}'", someAddress)) as Microsoft.Office.Interop.Outlook.ContactItem;
                        }
                        catch
                        {
                        }
                        if (contactItem == null)
                        {
                            log.debug("Email2 is empty");
                            try
                            {
                                contactItem = contactsFolder.Items.Find(String.Format("[Email3Address]='{0}'", someAddress)) as Microsoft.Office.Interop.Outlook.ContactItem;
                            }
                            catch
                            {
                            }
                            // With no contact and an @ in the display name, the address is taken
                            // from the name itself; this path returns a participant without phone
                            // numbers.
                            if (contactItem == null && recipient.Name.Contains("@"))
                            {
                                log.debug("Email3 is also empty but name contains @");
                                log.debug("Extracting email address from: " + recipient.Name);
                                string cleanString;
                                cleanString = recipient.Name;
                                if (cleanString != null)
                                {
                                    // Surrounding single quotes, double quotes and spaces are
                                    // trimmed before matching.
                                    cleanString = cleanString.Trim('\'', '"', ' ');
                                }
                                Match regularExpMatch = Regex.Match(cleanString, "[^(<;]*@[^'>);]*");
                                if (regularExpMatch.Success)
                                {
                                    string result = regularExpMatch.ToString();
                                    log.debug("    result: " + result);
                                    email.Add(result);
                                }
                                else
                                {
                                    // Without a regex match the whole name, minus single quotes,
                                    // is used as the address.
                                    string address = recipient.Name.Replace("'", "");
                                    email.Add(address);
                                    log.debug("Added email: {0}", address);
                                }
                                participant.setEMails(new List<string>(email));
                                if (string.IsNullOrWhiteSpace(participant.getName()))
                                {
                                    participant.setName(recipient.Name.Substring(0, recipient.Name.IndexOf("@")).Replace("'", ""));
                                }
                                participant.setIsDialOut(config.CallOut);
                                return participant;
                            }
                        }
                    }
                    if (contactItem != null)
                    {
                        // A matched contact contributes each non-empty phone field, mapped to
                        // business, mobile, home or other.
                        if (!string.IsNullOrEmpty(contactItem.BusinessTelephoneNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.business, contactItem.BusinessTelephoneNumber));
                        }
                        if (!string.IsNullOrEmpty(contactItem.Business2TelephoneNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.business, contactItem.Business2TelephoneNumber));
                        }
                        if (!string.IsNullOrEmpty(contactItem.MobileTelephoneNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.mobile, contactItem.MobileTelephoneNumber));
                        }
                        if (!string.IsNullOrEmpty(contactItem.HomeTelephoneNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.home, contactItem.HomeTelephoneNumber));
                        }
                        if (!string.IsNullOrEmpty(contactItem.Home2TelephoneNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.home, contactItem.Home2TelephoneNumber));
                        }
                        if (!string.IsNullOrEmpty(contactItem.CallbackTelephoneNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.other, contactItem.CallbackTelephoneNumber));
                        }
                        if (!string.IsNullOrEmpty(contactItem.CarTelephoneNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.mobile, contactItem.CarTelephoneNumber));
                        }
                        if (!string.IsNullOrEmpty(contactItem.CompanyMainTelephoneNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.other, contactItem.CompanyMainTelephoneNumber));
                        }
                        if (!string.IsNullOrEmpty(contactItem.OtherTelephoneNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.other, contactItem.OtherTelephoneNumber));
                        }
                        if (!string.IsNullOrEmpty(contactItem.PrimaryTelephoneNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.business, contactItem.PrimaryTelephoneNumber));
                        }
                        if (!string.IsNullOrEmpty(contactItem.RadioTelephoneNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.other, contactItem.RadioTelephoneNumber));
                        }
                        if (!string.IsNullOrEmpty(contactItem.ISDNNumber))
                        {
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.other, contactItem.ISDNNumber));
                        }
                        // no check for existing email
                        if (!string.IsNullOrEmpty(contactItem.Email1Address))
                        {
                            // The address added is the entry's SMTP address; the contact's Email1
                            // field only has to be non-empty.
                            log.debug("Using email1: " + smtpAddress);
                            email.Add(smtpAddress);
                        }
                        if (!string.IsNullOrEmpty(contactItem.FullName))
                        {
                            name = contactItem.FullName;
                        }
                        participant.setEMails(new List<string>(email));
                        participant.setTelNumber(new List<PhoneNumber>(telephonenumber));
                        participant.setName(name);

                        if (telephonenumber.Count == 0)
                        {
                            //a participant without a number is not allowed to be a moderator or dial out
                            participant.setIsDialOut(false);
                        }
                        else
                        {
                            participant.setIsDialOut(config.CallOut);
                        }

                        return participant;
                    }
                    else
                    {
                        // No contact and no @ in the name: the name comes from the recipient, and
                        // address and numbers from the RDO entry.
                        participant.setName(recipient.Name);
                        string newAddress = addEntry.SMTPAddress;
                        if (!string.IsNullOrEmpty(newAddress))
                        {
                            email.Add(newAddress);
                            log.debug("SMTP email found: " + newAddress);
                            participant.setEMails(new List<string>(email));
                        }
                        string telnumber = addEntry.BusinessTelephoneNumber;
                        if (!string.IsNullOrEmpty(telnumber))
                        {
                            log.debug("Business Telephone Number found: " + telnumber);
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.business, telnumber));
                        }
                        telnumber = addEntry.MobileTelephoneNumber;
                        if (!string.IsNullOrEmpty(telnumber))
                        {
                            log.debug("Mobile Telephone Number found: " + telnumber);
                            telephonenumber.Add(new PhoneNumber(PhoneNumber.PhoneType.mobile, telnumber));
                        }
                        participant.setTelNumber(new List<PhoneNumber>(telephonenumber));

                        if (telephonenumber.Count == 0)
                        {
                            //a participant without a number is not allowed to be a moderator or dial out
                            participant.setIsDialOut(false);
                        }
                        else
                        {
                            participant.setIsDialOut(config.CallOut);
                        }

                        return participant;
                    }
                }

            }

            // Reached for entry types other than EX and SMTP, or when the Contacts folder could
            // not be opened.
            return null;
        }

        /// <summary>
        /// Binary search of the shared global address list by display name using culture-sensitive
        /// string.Compare, so it is reliable only for a list ordered the same way. Example with 5
        /// entries: indices 0..4, first probe 2; a smaller name sets right to 1 and probes 0.
        /// Returns the first exact match probed, or null. globalAddressList must already be loaded,
        /// and each probe is a COM call.
        /// </summary>
        private static Microsoft.Office.Interop.Outlook.AddressEntry findAddressEntryInGAL(Microsoft.Office.Interop.Outlook.AddressEntry addEntry)
        {
            bool found = false;
            int myMid = 0;

            int left = 0;
            int right = globalAddressList.AddressEntries.Count - 1;

            while (!found && left <= right)
            {
                myMid = (left + right) / 2;

                int compareResult = string.Compare(addEntry.Name, globalAddressList.AddressEntries[myMid].Name);

                if (compareResult < 0)
                {
                    right = myMid - 1;
                }
                else if (compareResult > 0)
                {
                    left = myMid + 1;
                }
                else
                {
                    return globalAddressList.AddressEntries[myMid];
                }
            }
            return null;
        }
        /// <summary>
        /// Called from the Send handler and oneClickConference. Names are resolved first, then
        /// distribution lists on the item are expanded and duplicate attendees removed, all on the
        /// appointment itself.
        /// </summary>
        public static void resolveRecipientLists(AppointmentItem appointment)
        {
            log.debug("resolve recipient lists");
            appointment.Recipients.ResolveAll();
            ConferenceManager.expandDistList(appointment);
            ConferenceManager.removeDuplicatedAttendee(appointment);
        }

        private OneClickConferenceForm createConferenceFormForExistingConference(ConferenceFormData conferenceData)
        {
            // true opens the form in existing-conference mode; license limits are applied before
            // it is shown. A constructor exception reaches the catch in editConference.
            OneClickConferenceForm form = new OneClickConferenceForm(conferenceData,
                                                                    true,
                                                                    conferenceManager.getDialOutModeratorRequired(),
                                                                    outlookItem,
                                                                    conferenceManager);

            // check if selected licenses allow to use some of the features
            form.checkLicensing(ConfigMngr.Instance.LastLoadedConfiguration.Licenses);
            return form;
        }

        /* * * anchor: Conference data API * * */

        /// <summary>
        /// Checks the subject (body) of the current appointment in order to detect if an already created voice conference exists.
        /// </summary>
        /// <param name="appointment">The current appointment.</param>
        /// <returns>True if such a conference exists, false otherwise.</returns>
        private bool checkAppointmentForExistingConference(AppointmentItem appointment)
        {
            // An empty id counts as no conference, the same as a missing one; the web variant
            // below follows the same rule.
            return (!string.IsNullOrEmpty(AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment)));
        }

        private bool checkAppointmentForExistingWebConference(AppointmentItem appointment)
        {
            // The web lookup depends on the organizer cached at construction.
            return (!string.IsNullOrEmpty(AppointmentUserPropertyManager.checkAppointmentForWebConference(appointment, this.Organizer)));
        }

        /* * * anchor: Mail body API * * */
        /// <summary>
        /// Create conference body for voice conference
        /// </summary>
        /// <param name="appointmentItem">the appointment item</param>
        /// <param name="result">the result of the conference creation</param>
        /// <param name="conferenceFormData">the conference form data</param>
        /// <param name="langid">the language of the invitation text</param>
        /// <returns>conference body for this conference</returns>
        private string createBodyTxt(AppointmentItem appointmentItem, CreateConferenceResult result, ConferenceFormData conferenceFormData, int langid)
        {
            // map neutral German to de-DE
            if (langid == 7)
            {
                langid = 1031;
            }

            // Fetches the invitation text for one language and prepares it for the body. The LCID
            // becomes a culture name with an underscore; e.g. 1031 gives "de-DE" and then "de_DE".
            // In HTML mode each newline becomes <br>. Two newlines are prepended; with HTML mode
            // off, a null server text yields just those two newlines.
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(langid);
            string lang = cultureInfo.Name.Replace('-', '_');

            // add the text of the invitation itself together with the subject
            string conferenceText = conferenceManager.getConferenceNotification(appointmentItem, result, lang);

            if (string.IsNullOrEmpty(conferenceText))
            {
                log.error("server didn't provide any conference text");
            }
            if (ConferenceInviteHTMLMode)
            {
                conferenceText = Regex.Replace(conferenceText, @"(\n)", "<br>");
            }

            conferenceText = "\n\n" + conferenceText;
            return conferenceText;
        }

        /// <summary>
        /// Create location for conference in appointment
        /// </summary>
        /// <param name="appointmentItem">appointment item to host location</param>
        /// <param name="result">the result of the conference creation</param>
        /// <returns>the conference text</returns>
        private string createLocationTxt(AppointmentItem appointmentItem, CreateConferenceResult result)
        {
            // Builds the location from DialOption: 0 gives the short bridge text, " : ", the PIN
            // label and the PIN; 1 gives only the PIN label and PIN; any other value gives "".
            // When IsUCConnectorInstalled is true the result is empty regardless, and the registry
            // is read on each call.
            string location = "";
            ConfigurationData config = ConfigMngr.Instance.LastLoadedConfiguration;

            if (config.DialOption == 0)
            {
                location += Siemens.NorsaRio.Office.Resources.AddinResources.conferenceDataBody_AudioConferenceBridge;
                location += createAudioBridgeText(result.getConferenceBridge(),true) + " : ";
                location += Siemens.NorsaRio.Office.Resources.AddinResources.conferenceDataBody_AudioConferencePIN + ": ";
                location += result.getConferencePin();
            }

            if (config.DialOption == 1)
            {
                location += Siemens.NorsaRio.Office.Resources.AddinResources.conferenceDataBody_AudioConferencePIN + ": ";
                location += result.getConferencePin();
            }
            if(IsUCConnectorInstalled)
            {
                location = "";
            }

            return location;
        }

        /// <summary>
        /// Formats the bridge string through AudioConferenceBridgeResultParser. The short form puts
        /// toll-free, toll and a single other number on one line, each followed by two spaces, and
        /// omits other numbers when there are several. The long form starts toll-free and toll on
        /// new tabbed lines when several other numbers exist and lists each of them on its own
        /// double-tabbed line. With neither toll-free nor other numbers only the toll number is
        /// printed.
        /// </summary>
        private string createAudioBridgeText(string audioBridge, bool small)
        {
            AudioConferenceBridgeResultParser parser = new AudioConferenceBridgeResultParser(audioBridge);

            string output = "";

            if (small)
            {
                if (parser.getBridgeTollFree() != null || parser.getBridgeOther() != null)
                {
                    if (parser.getBridgeTollFree() != null)
                    {
                        output += Siemens.NorsaRio.Office.Resources.AddinResources.audioBridgeTollfree;
                        output += parser.getBridgeTollFree() + "  ";
                    }

                    if (parser.getBridgeToll() != null)
                    {
                        output += Siemens.NorsaRio.Office.Resources.AddinResources.audioBridgeToll;
                        output += parser.getBridgeToll() + "  ";
                    }

                    //only one additional bridge number is added
                    if (parser.getBridgeOther() != null && parser.isMultipleBridgeOther() == false)
                    {
                        output += Siemens.NorsaRio.Office.Resources.AddinResources.audioBridgeOther;
                        output += parser.getBridgeOther();
                    }
                }
                else
                {
                    // Appending null adds nothing, so a missing toll number gives an empty string.
                    output += parser.getBridgeToll();
                }
            }
            else
            {
                if (parser.getBridgeTollFree() != null || parser.getBridgeOther() != null)
                {
                    if (parser.getBridgeTollFree() != null)
                    {
                        if (parser.isMultipleBridgeOther())
                        {
                            output += "\n\t";
                        }

                        output += Siemens.NorsaRio.Office.Resources.AddinResources.audioBridgeTollfree;
                        output += parser.getBridgeTollFree() + "  ";
                    }
                    if (parser.getBridgeToll() != null)
                    {
                        if (parser.isMultipleBridgeOther())
                        {
                            output += "\n\t";
                        }

                        output += Siemens.NorsaRio.Office.Resources.AddinResources.audioBridgeToll;
                        output += parser.getBridgeToll() + "  ";
                    }
                    if (parser.getBridgeOther() != null)
                    {
                        //multiple additional bridge numbers are added per vca
                        if (parser.isMultipleBridgeOther())
                        {
                            // Several other numbers get a plural heading on a new line, then one
                            // double-tabbed line each.
                            output += "\n\t";
                            output += Siemens.NorsaRio.Office.Resources.AddinResources.audioBridgeOther_Plural;

                            foreach (string bridgeOther in parser.getMultipleBridgeOther())
                            {
                                output += "\n\t\t" + bridgeOther;
                            }
                        }
                        else
                        {
                            //one additional bridge number is added per vca or per smtp
                            output += Siemens.NorsaRio.Office.Resources.AddinResources.audioBridgeOther;
                            output += parser.getBridgeOther();
                        }
                    }
                }
                else
                {
                    output += parser.getBridgeToll();
                }
            }

            return output;
        }

        private static bool IsUCConnectorInstalled
        {
            get
            {
                // Reads the 32-bit registry view of HKLM, so a 64-bit process looks at the same
                // key a 32-bit one would; both keys are disposed by the using blocks, and a
                // missing key gives false.
                using (RegistryKey localMachine32 = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32))
                {
                    if (localMachine32 != null)
                    {
                        using (RegistryKey pridaLorKey = localMachine32.OpenSubKey(@"Software\Elmerio\PridaLor", false))
                        {
                            if (pridaLorKey != null)
                            {
                                // A missing ProductName counts as empty. The match is
                                // case-insensitive through ToUpper, so for example "PridaLor UC
                                // Connector" matches.
                                string prodName = (pridaLorKey.GetValue("ProductName", null) ?? string.Empty).ToString();
                                if (prodName.ToUpper().Contains("UC CONNECTOR"))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }

        /* * * anchor: Settings methods * * */

        private void loadCommandBarSettings()
        {
            // Applies the persisted layout (position, row, top, left, visibility) from the
            // application settings to this wrapper's bar; without a bar nothing happens. The
            // stored position is an int cast back to MsoBarPosition.
            log.debug("loadCommandBarSettings - start");
            if (this.cmdBar != null)
            {
                MsoBarPosition pos = (MsoBarPosition)Properties.Settings.Default.CommandBarPosition;
                this.cmdBar.Position = pos;
                this.cmdBar.RowIndex = Properties.Settings.Default.CommandBarRowIndex;
                this.cmdBar.Top = Properties.Settings.Default.CommandBarTop;
                this.cmdBar.Left = Properties.Settings.Default.CommandBarLeft;
                this.cmdBar.Visible = Properties.Settings.Default.CommandBarVisible;

                log.debug("CommandBarTop: " + this.cmdBar.Top.ToString());
                log.debug("CommandBarLeft: " + this.cmdBar.Left.ToString());
                log.debug("CommandBarVisible: " + this.cmdBar.Visible.ToString());
                log.debug("CommandBarPosition: " + this.cmdBar.Position.ToString());
                log.debug("CommandBarRowIndex: " + this.cmdBar.RowIndex.ToString());
            }
        }

        private void saveCommandBarSettings()
        {
            log.debug("saveCommandBarSettings - start");
            // Counterpart of loadCommandBarSettings. The settings object is shared by all
            // wrappers, so the last wrapper that saves decides the layout every later bar loads.
            if (this.cmdBar != null)
            {
                Properties.Settings.Default.CommandBarTop = this.cmdBar.Top;
                Properties.Settings.Default.CommandBarLeft = this.cmdBar.Left;
                Properties.Settings.Default.CommandBarVisible = this.cmdBar.Visible;
                Properties.Settings.Default.CommandBarPosition = (int)this.cmdBar.Position;
                Properties.Settings.Default.CommandBarRowIndex = this.cmdBar.RowIndex;

                log.debug("CommandBarTop: " + Properties.Settings.Default.CommandBarTop.ToString());
                log.debug("CommandBarLeft: " + Properties.Settings.Default.CommandBarLeft.ToString());
                log.debug("CommandBarVisible: " + Properties.Settings.Default.CommandBarVisible.ToString());
                log.debug("CommandBarPosition: " + Properties.Settings.Default.CommandBarPosition.ToString());
                log.debug("CommandBarRowIndex: " + Properties.Settings.Default.CommandBarRowIndex.ToString());

                // Save writes the user-scoped settings to disk; without it the values last only
                // for the current process.
                Properties.Settings.Default.Save();
            }
        }

        /* * * anchor: User* methods * * */

        public bool checkIfIWasRemovedFromThisConference()
        {
            // True only when the IWasRemoved user property is exactly "YES", compared
            // case-sensitively; a missing or empty value gives false.
            string aux = (string)AppointmentUserPropertyManager.GetUserProperty(this.outlookItem, "IWasRemoved");
            if (string.IsNullOrEmpty(aux) || !aux.Equals("YES"))
            {
                return false;
            }
            return true;
        }

        private bool checkIfIsDistributionList()
        {
            // Returns true at the first recipient whose address entry is a distribution list or a
            // private distribution list; recipients without an address entry are skipped and an
            // item without recipients gives false. AddressEntry is fetched from COM again on each
            // access in the test.
            Recipients recips = outlookItem.Recipients;
            foreach (Recipient recip in recips)
            {
                if (recip.AddressEntry != null)
                {
                    if (recip.AddressEntry.DisplayType == Microsoft.Office.Interop.Outlook.OlDisplayType.olDistList ||
                        recip.AddressEntry.DisplayType == OlDisplayType.olPrivateDistList)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
