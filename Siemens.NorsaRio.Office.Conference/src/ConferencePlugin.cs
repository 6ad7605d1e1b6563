/*
 * Wraps every Outlook inspector window opened while the plugin runs, keeps those wrappers in one
 * process-wide table, and drops them again when their windows close. The plugin registers for
 * Outlook's new-inspector event, creates a wrapper per window, stores it under its GUID string,
 * and removes it through the wrapper's closed event. The same handler also carries a time proposal
 * across two windows: opening a tentative or decline response saves the proposed UTC times and
 * subject in plugin fields, and opening an appointment with that subject later writes those times
 * into it. A registry flag read once at type load and a plain result holder for created
 * conferences complete the file.
 */
using System;
using System.Linq;
using System.Resources;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using Microsoft.Win32;
using PridaLor.Logger;
using Siemens.NorsaRio.Office.Resources;
using Siemens.NorsaRio.Office.Common;

namespace Siemens.NorsaRio.Office.Conference
{
    #region InspectorTable
    //thread-safe singleton pattern
    class InspectorTable
    {
        /// <summary>
        /// Shared with ConferencePlugin so that stop only unsubscribes the event handler when
        /// initOutlook has actually subscribed it.
        /// </summary>
        volatile bool newInspectorEventRegistered = false;
        /// <summary>
        /// Created by the static initializer before first use, so every caller of Instance gets the
        /// same object without any locking.
        /// </summary>
        volatile static InspectorTable instance = new InspectorTable();
        bool initialized = false;
        /// <summary>
        /// Keyed by the wrapper's GUID as a string; UnwrapInspector uses the same ToString form of
        /// the GUID, so both sides must keep that format for removal to find the entry.
        /// </summary>
        System.Collections.Generic.Dictionary<string, InspectorWrapper> wrappersById = new System.Collections.Generic.Dictionary<string, InspectorWrapper>();
        LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;
        /// <summary>
        /// Guards the dictionary and the initialized flag; every read or write of wrappersById
        /// happens inside this lock.
        /// </summary>
        readonly object locker = new object();

        private InspectorTable() { }

        //use this method to get the single instance of InspectorTable in your code
        public static InspectorTable Instance
        {
            get
            {
                return instance;
            }
        }

        public bool NewInspectorEventRegistered
        {
            get
            {
                return this.newInspectorEventRegistered;
            }
            set
            {
                newInspectorEventRegistered = value;
            }
        }

        /// <summary>
        /// Idempotent: only the first call sets the flag and logs, and later calls return at once.
        /// </summary>
        public void Initialize()
        {
            lock (locker)
            {
                if (initialized)
                    return;

                initialized = true;

                log.verbose("InspectorTable singleton instance initializing");
            }
        }

        /// <summary>
        /// A null wrapper is ignored. Adding a wrapper whose GUID is already present replaces the
        /// stored entry instead of throwing.
        /// </summary>
        public void Add(InspectorWrapper newInspector)
        {
            if (newInspector == null)
                return;

            lock (locker)
            {
                this.wrappersById[newInspector.getGuid.ToString()] = newInspector;
                log.verbose("count of active inspectors: " + this.wrappersById.Keys.Count);
            }
        }

        /// <summary>
        /// Returns the argument itself rather than the stored entry, and null when nothing under
        /// that GUID is present, so callers can use the result to tell whether anything was
        /// removed.
        /// </summary>
        public InspectorWrapper Remove(InspectorWrapper closedInspector)
        {
            if (closedInspector == null)
                return null;

            lock (locker)
            {
                if (!this.wrappersById.ContainsKey(closedInspector.getGuid.ToString()))
                    return null;

                this.wrappersById.Remove(closedInspector.getGuid.ToString());
                log.verbose("count of active inspectors: " + this.wrappersById.Keys.Count);

                return closedInspector;
            }
        }

        /// <summary>
        /// Removal by GUID string returns the stored wrapper so the caller can detach its events;
        /// an unknown or null id gives null.
        /// </summary>
        public InspectorWrapper Remove(String inspectorId)
        {
            if (inspectorId == null)
                return null;

            lock (locker)
            {
                if (!this.wrappersById.ContainsKey(inspectorId))
                    return null;

                InspectorWrapper wrapper = this.wrappersById[inspectorId];
                this.wrappersById.Remove(inspectorId);
                log.verbose("count of active inspectors: " + this.wrappersById.Keys.Count);

                return wrapper;
            }
        }

        /// <summary>
        /// Resolves a ribbon callback to its wrapper through the control's Context; a context that
        /// is not an Inspector becomes null and yields null.
        /// </summary>
        public InspectorWrapper Find(Microsoft.Office.Core.IRibbonControl control)
        {
            if (control == null)
                return null;

            return Find(control.Context as Outlook.Inspector);
        }

        /// <summary>
        /// Two passes run under one lock: the first matches the COM object's hash code against each
        /// stored inspector, and only if none matches does a second pass compare window handles.
        /// With several matches, the first one the dictionary enumerates wins.
        /// </summary>
        public InspectorWrapper Find(Microsoft.Office.Interop.Outlook.Inspector inspector)
        {
            if (inspector == null)
                return null;

            lock (locker)
            {
                //first try to compare objects by hash code (fast)
                InspectorWrapper inspectorFoundByHashCode = this.wrappersById.Values.Where(
                    wrapper => wrapper != null && wrapper.getInspector() != null && wrapper.getInspector().GetHashCode() == inspector.GetHashCode()).FirstOrDefault();

                //if not found, try to compare objects by window handle (slow)
                if (inspectorFoundByHashCode == null)
                {
                    log.verbose("comparing inspectors by hash code failed. trying by window handles.");
                    InspectorWrapper inspectorFoundByWindowHandle = this.wrappersById.Values.Where(
                        wrapper => wrapper != null && wrapper.getInspector() != null && wrapper.WindowHandleEquals(inspector)).FirstOrDefault();
                    return inspectorFoundByWindowHandle;
                }

                return inspectorFoundByHashCode;
            }
        }
    }
    #endregion

    #region ConferencePlugin
    /// <summary>
    /// Plugin entry for conference handling; it owns the conference manager, the maintenance
    /// handler and the Outlook Inspectors collection whose event it listens to.
    /// </summary>
    public class ConferencePlugin : Common.AddinModule
    {
        private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;
        private ConferenceManager confManager;
        /// <summary>
        /// Held in a field so the same collection object the handler was attached to is the one it
        /// is detached from in stop.
        /// </summary>
        private Outlook.Inspectors applicationInspectors;
        private IConferenceMaintenance conferenceMaintenance;

        private static string assemblyTitle = AddinUtil.getAssemblyTitle();

        public string RequiredPermission { get { return "PERM-PLANNED_CONFERENCE"; } }

        /// <summary>
        /// Read from the registry once when the type loads; changing the value takes effect only
        /// after the plugin's process restarts.
        /// </summary>
        private static bool bFindAdditionalPhoneNumbers = getAdditionalPhoneNumbersEnabled();

        /// <summary>
        /// These three fields pass a proposed new time from the response window that stores it to
        /// the appointment window that applies it; an empty globalSubject means nothing is pending.
        /// </summary>
        private DateTime globalstartTime;
        private DateTime globalendTime;
        private string globalSubject;

        public ConferencePlugin()
        {
            try
            {
                log.debug("start");
                globalSubject = "";
                globalstartTime = DateTime.Today;
                globalendTime = DateTime.Today;

                confManager = new ConferenceManager();

                log.debug("create new ConferenceMaintenanceHandler");
                conferenceMaintenance = new ConferenceMaintenanceHandler(confManager);
                // Failures while building the manager or scanning old appointments are logged
                // only; initOutlook below sits outside the try and runs in either case.
                conferenceMaintenance.searchAndAddOldAppointmentsWithPridaLorConference();
            }
            catch (Exception ex)
            {
                log.error("unexpected Exception during start ConferencePlugin {0}", ex);
            }
            this.initOutlook();
        }

        /// <summary>
        /// Every inspector Outlook opens from now on is wrapped (InspectorsEvents_NewInspectorEventHandler).
        /// </summary>
        private void initOutlook()
        {
            InspectorTable.Instance.Initialize();
            applicationInspectors = AddinUtil.OutlookInstance.Inspectors;
            // Only inspectors opened after this subscription get wrappers; windows already open
            // are not wrapped here.
            applicationInspectors.NewInspector += InspectorsEvents_NewInspectorEventHandler;
            InspectorTable.Instance.NewInspectorEventRegistered = true;
        }

        /// <summary>
        /// New inspectors are no longer wrapped; the windows wrapped already keep their wrappers
        /// until they close.
        /// </summary>
        public override void stop()
        {
            log.info("stop");
            // Both checks are needed: applicationInspectors is null if initOutlook never ran, and
            // the flag stops a second stop call from detaching twice.
            if (applicationInspectors != null && InspectorTable.Instance.NewInspectorEventRegistered)
            {
                applicationInspectors.NewInspector -= InspectorsEvents_NewInspectorEventHandler;
                InspectorTable.Instance.NewInspectorEventRegistered = false;
            }
        }

        public static bool getFindAdditionalPhoneNumbersEnabled()
        {
            return bFindAdditionalPhoneNumbers;
        }

        /// <summary>
        /// Wrappers created before this call keep the manager they were built with, because
        /// wrapInspector passes confManager at construction; only the maintenance handler and later
        /// wrappers use the new one.
        /// </summary>
        public override void refresh()
        {
            log.info("refresh");
            confManager = new ConferenceManager();
            conferenceMaintenance.setConferenceManager(confManager);
        }

        private void InspectorsEvents_NewInspectorEventHandler(Microsoft.Office.Interop.Outlook.Inspector newInspector)
        {
            try
            {
                log.debug("InspectorsEvents_NewInspectorEventHandler");
                // Wrapping happens before the item checks, so the window is registered even if
                // reading the item below throws.
                this.wrapInspector(newInspector);

                //Check if there is a pendind propose new time (the subject is filled in this case) and write the time of the original appointment on this appointment
                Outlook.AppointmentItem appointmentItem = newInspector.CurrentItem as Outlook.AppointmentItem;
                // Any appointment with an EntryID and subject clears a pending proposal, whether
                // it matches or not, so a saved time applies to at most one appointment opened
                // next.
                if (appointmentItem != null && appointmentItem.EntryID != null && appointmentItem.Subject != null)
                {
                    log.debug("Working with the Appoitment: " + appointmentItem.Subject);

                    // Example: a proposal saved from "Tentative: Team call" stores "Team call", so
                    // only an appointment whose subject is exactly "Team call" gets the saved
                    // times.
                    if (!string.IsNullOrEmpty(globalSubject) && appointmentItem.Subject.Equals(globalSubject))
                    {
                        log.debug("Fix the timestamp of the Appoitment: " + appointmentItem.Subject);

                        //Attention: Microsoft changes the day and time, but with marks as a different timeZone....then it is necessary to force the correct TimeZone
                        Outlook.TimeZone startTimeZone = appointmentItem.StartTimeZone;
                        log.debug("Timezone (start) diference: " + appointmentItem.StartTimeZone.Bias.ToString() +
                                        " TimeZone Name:" + appointmentItem.StartTimeZone.Name + " TZ ID: " + appointmentItem.StartTimeZone.ID);
                        // Each end keeps its own zone; the saved values are UTC and are converted
                        // into the appointment's start and end zones separately.
                        TimeZoneInfo tzStartTime = TimeZoneInfo.FindSystemTimeZoneById(startTimeZone.ID);
                        Outlook.TimeZone endTimeZone = appointmentItem.EndTimeZone;
                        log.debug("Timezone (end) diference: " + appointmentItem.EndTimeZone.Bias.ToString() +
                             " TimeZone Name:" + appointmentItem.EndTimeZone.Name + " TZ ID: " + appointmentItem.EndTimeZone.ID);
                        TimeZoneInfo tzEndTime = TimeZoneInfo.FindSystemTimeZoneById(endTimeZone.ID);

                        //conversão para hora local
                        appointmentItem.Start = TimeZoneInfo.ConvertTimeFromUtc(globalstartTime, tzStartTime);
                        appointmentItem.End = TimeZoneInfo.ConvertTimeFromUtc(globalendTime, tzEndTime);
                        log.debug("Set start appointment time: " + appointmentItem.Start.ToString());
                        log.debug("Set end appointment time: " + appointmentItem.End.ToString());
                        globalSubject = "";

                    }
                    else
                    {
                        log.debug("Clearing the subject anyway");
                        globalSubject = "";
                    }
                }

                //Check if there is a notification for a new proposed time by other participant and store for future use
                Outlook.MeetingItem meetingItem = newInspector.CurrentItem as Outlook.MeetingItem;
                if (meetingItem != null)
                {
                    if (meetingItem.EntryID != null)
                    {
                        if (meetingItem.MessageClass != null)
                        {
                            log.debug("Check meeting type: " + meetingItem.MessageClass);
                            // Only tentative and decline responses are handled, compared without
                            // case; acceptances and other meeting items leave the pending state
                            // untouched.
                            if (meetingItem.MessageClass.Equals("IPM.Schedule.Meeting.Resp.Tent", StringComparison.InvariantCultureIgnoreCase) ||
                                meetingItem.MessageClass.Equals("IPM.Schedule.Meeting.Resp.Neg", StringComparison.InvariantCultureIgnoreCase))
                            {
                                log.debug("Working with the New Time Proposal (of tentative / or decline): " + meetingItem.Subject + " from " + meetingItem.SenderName);
                                Outlook.PropertyAccessor oPropColl = meetingItem.PropertyAccessor;
                                //Saves the UTC date for the timestamp 
                                globalstartTime = (DateTime)oPropColl.GetProperty("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82500040");
                                globalendTime = (DateTime)oPropColl.GetProperty("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82510040");
                                // Example: "Tentative: Team call" gives subPos 9, and
                                // Substring(11) skips the colon and the following space to keep
                                // "Team call". A colon at index 0 or no colon saves no subject, so
                                // no appointment will later match.
                                int subPos = meetingItem.Subject.IndexOf(":");

                                log.debug("Saving the local appoitment time in the UTC format: " + globalstartTime.ToString());
                                log.debug("Saving end local appoitment time in the UTC format: " + globalendTime.ToString());

                                //Save the messages to use on others communications
                                if (subPos > 0)
                                {
                                    globalSubject = meetingItem.Subject.Substring(subPos + 2);
                                    log.debug("Subject saved: " + globalSubject);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A meeting item without an EntryID drops any pending proposal.
                        globalSubject = "";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the handler clears the pending subject so stale times are not
                // applied to a later appointment.
                globalSubject = "";
                log.error("Exception during InspectorsEvents_NewInspectorEventHandler - it is probably a meeting response declined without a new time proposal {0}", ex);
            }
        }

        private void wrapInspector(Microsoft.Office.Interop.Outlook.Inspector Inspector)
        {
            log.debug("wrapInspector - Start");

            try
            {
                // Each wrapper shares this plugin's current manager and maintenance handler.
                InspectorWrapper inspWrapper = new InspectorWrapper(Inspector, this.confManager, conferenceMaintenance);
                // Subscribing before Add means the closed event can already remove the entry,
                // since UnwrapInspector looks it up by GUID.
                inspWrapper.InspectorClosed += new InspectorWrapper.InspectorClosedDelegate(UnwrapInspector);
                InspectorTable.Instance.Add(inspWrapper);
                log.debug("WrapInspector added : guid=" + inspWrapper.getGuid.ToString());
                bool cancelEvent = false;
                // The open handler is called directly with cancel set to false, and the result
                // left in cancelEvent is not read afterwards.
                inspWrapper.itemEvents_10_OpenEventHandler(ref cancelEvent);
            }
            catch (Exception ex)
            {
                log.error("Exception during WrapInspector {0}", ex);
            }
        }

        private void UnwrapInspector(System.Guid explorerId)
        {
            try
            {
                log.debug("UnwrapInspector guid=" + explorerId.ToString());
                // Removal by GUID string matches the key format Add uses, so a second close event
                // for the same window finds nothing and does nothing.
                InspectorWrapper inspectorWrapper = InspectorTable.Instance.Remove(explorerId.ToString());
                if (inspectorWrapper != null)
                {
                    log.debug("inspectorsHashTable key found : guid=" + explorerId.ToString());
                    // Detaching the handler drops the table's last link to the wrapper from this
                    // side; GC.Collect then forces a collection so the dropped wrapper and the
                    // Outlook references it holds are released now rather than at a later
                    // collection.
                    inspectorWrapper.InspectorClosed -= new InspectorWrapper.InspectorClosedDelegate(UnwrapInspector);
                    //see: http://support.microsoft.com/kb/317109/en-us
                    inspectorWrapper = null;
                    GC.Collect();
                }

            }
            catch (Exception ex)
            {
                log.error("Exception during UnwrapInspector: guid={0} # {1}", explorerId.ToString(), ex);
            }

            log.debug("End");
        }

        /// <summary>
        /// Check if the registry key bFindAdditionalPhoneNumbers exists. It indicates, if the plugin should try to find additional phone number attributes. This might cause perfom issues with large outlook addressbooks.
        /// </summary>
        private static bool getAdditionalPhoneNumbersEnabled()
        {
            try
            {
                // The 64-bit path is read first with null as the default, so a missing value there
                // falls through to the Wow6432Node path.
                var name = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Siemens\\PridaLor", "bFindAdditionalPhoneNumbers", null);
                if (name == null)
                {
                    // Check the 32-bit registry
                    name = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Siemens\\PridaLor", "bFindAdditionalPhoneNumbers", false);
                }
                // Integer registry values convert as non-zero is true; string values must be
                // "True" or "False" in any case, and any other text throws into the catch.
                if (Convert.ToBoolean(name))
                {
                    log.debug("***=== Find for Additional phone numbers enabled ===**");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                log.debug("Problem trying to read registrykey bFindAdditionalPhoneNumbers: " + e.Message);
            }
            // Reached only after an exception, so a value that cannot be read or converted enables
            // the lookup.
            return true;
        }

    }
    #endregion

    /// <summary>
    /// Plain holder for a created conference's details, filled through setters; the constructor
    /// sets only the optional web, PIN and floor-control fields to null and the owner flag to
    /// false, leaving ID, bridge, video flag and owner user id at their defaults.
    /// </summary>
    public class CreateConferenceResult
    {
        private string conferenceID;
        private string conferenceBridge;
        private string conferencePin;
        private string webConferenceURL;
        private string webConferenceWebURL;
        private string webConferenceID;
        private bool   videoConference;
        private string floorControlURL;
        private bool   notConfOwner;
        private string userIdfromConfOwner;

        public CreateConferenceResult()
        {
            this.conferencePin = null;
            this.webConferenceURL = null;
            this.webConferenceID = null;
            this.webConferenceWebURL = null;
            this.floorControlURL = null;
            this.notConfOwner = false;
        }

        public void setConferenceID(string confID)
        {
            this.conferenceID = confID;
        }

        public void setConferenceBridge(string confBridge)
        {
            this.conferenceBridge = confBridge;
        }

        public void setConferencePin(string confPin)
        {
            this.conferencePin = confPin;
        }

        public void setWebConferenceURL(string webURL)
        {
            this.webConferenceURL = webURL;
        }

        public void setWebConferenceWebURL(string webURL)
        {
            this.webConferenceWebURL = webURL;
        }

        public void setWebConferenceID(string webID)
        {
            this.webConferenceID = webID;
        }

        public void setVideoConference(bool isVideoConference)
        {
            videoConference = isVideoConference;
        }

        public void setFloorControlURL(string fcURL)
        {
            this.floorControlURL = fcURL;
        }

        public void setUserIdFromConfOwner(string userId)
        {
            userIdfromConfOwner = userId;
        }

        public void setNotConfOwner(bool bValue)
        {
            notConfOwner = bValue;
        }

        public string getConferenceID()
        {
            return this.conferenceID;
        }

        public string getConferenceBridge()
        {
            return this.conferenceBridge;
        }

        public string getConferencePin()
        {
            return this.conferencePin;
        }

        public string getWebConferenceURL()
        {
            return this.webConferenceURL;
        }

        public string getWebConferenceWebURL()
        {
            return this.webConferenceWebURL;
        }

        public string getWebConferenceID()
        {
            return this.webConferenceID;
        }

        public bool getVideoConference()
        {
            return this.videoConference;
        }

        public string getFloorControlURL()
        {
            return this.floorControlURL;
        }

        public string getUserIdFromConfOwner()
        {
            return userIdfromConfOwner;
        }

        public bool getNotConfOwner()
        {
            return notConfOwner;
        }
    }
}
