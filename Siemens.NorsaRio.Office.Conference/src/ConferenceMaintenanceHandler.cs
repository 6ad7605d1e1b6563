/*
 * Ties Outlook appointment deletion to deletion of the server-side conference stored on that
 * appointment. searchAndAddOldAppointmentsWithPridaLorConference scans calendar items that overlap
 * the last 60 days, unless a registry flag disables it. Each appointment carrying a conference id
 * gets a BeforeDelete handler and is kept in a hashtable under that id. When such an appointment
 * is deleted, the handler asks the ConferenceManager to delete the conference. The handler cancels
 * the deletion while the conference is running, and asks the user whether to go on when the server
 * cannot be reached. The registry flag is read once per constructor into a static field.
 */
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using PridaLor.Logger;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Siemens.NorsaRio.Office.Conference {
    partial class ConferenceMaintenanceHandler : IConferenceMaintenance {
        private LogDispatcher log = LogDispatcher.Instance;

        private ConferenceManager confManager;

        /// <summary>
        /// Conference id to AppointmentItem, one entry per id. An entry is removed only after the
        /// manager reports a successful conference deletion.
        /// </summary>
        private Hashtable appointmentsWithPridaLorConferenceHashTable = new Hashtable();
        /// <summary>
        /// Static, so the value read by the most recently constructed handler applies to every
        /// instance.
        /// </summary>
        private static Boolean bDisableSearchOldAppointments;

        Microsoft.Office.Interop.Outlook.NameSpace outlookNS;

        public ConferenceMaintenanceHandler(ConferenceManager cfgManager) {
            this.confManager = cfgManager;
            bDisableSearchOldAppointments = getDisableSearchOldAppointments();
        }

        /// <summary>
        /// Lookup order is a per-user value first, then a system value in the default registry
        /// view, else the system value in the 64-bit view with "1" as fallback. Any value other
        /// than "0" disables the search, so the scan is off unless "0" is set. If reading throws,
        /// the warning is logged and true is returned, because the local keeps its initial value.
        /// </summary>
        private Boolean getDisableSearchOldAppointments() {
            Boolean bDisableSearchOldAppointments = true;
            try {
                if (Common.RegistryWrapper.ValueExistsForUser(@"Software\Siemens\PridaLor", "bDisableSearchOldAppointments", RegistryView.Default)) {
                    // "0" gives false (search enabled); "1" or any other text gives true.
                    bDisableSearchOldAppointments = Common.RegistryWrapper.GetValueForUser(@"Software\Siemens\PridaLor", "bDisableSearchOldAppointments", "1", RegistryView.Default).ToString() == "0" ? false : true;
                }
                else if (Common.RegistryWrapper.ValueExistsForSystem(@"Software\Siemens\PridaLor", "bDisableSearchOldAppointments", RegistryView.Default)) {
                    bDisableSearchOldAppointments = Common.RegistryWrapper.GetValueForSystem(@"Software\Siemens\PridaLor", "bDisableSearchOldAppointments", "1", RegistryView.Default).ToString() == "0" ? false : true;
                }
                else {
                    bDisableSearchOldAppointments = Common.RegistryWrapper.GetValueForSystem(@"Software\Siemens\PridaLor", "bDisableSearchOldAppointments", "1", RegistryView.Registry64).ToString() == "0" ? false : true;
                }
            }
            catch (System.Exception e) {
                log.warning("Problem trying to read registrykey bDisableSearchOldAppointments: " + e.Message);
            }
            return bDisableSearchOldAppointments;
        }

        /// <summary>
        /// Outlook's BeforeDelete handler; setting Cancel to true keeps the appointment. It acts
        /// only on appointments that carry a conference id. A running conference blocks the
        /// deletion. Otherwise the conference is deleted first. If the manager returns false, the
        /// appointment is still deleted and its table entry is kept. Exceptions other than the
        /// server-connection one are logged, and the deletion goes ahead.
        /// </summary>
        private void itemEvents_10_BeforeDelete(object Item, ref bool Cancel) {
            try {
                log.debug("start");
                if (Item is AppointmentItem) {
                    AppointmentItem appointmentItem = (AppointmentItem)Item;
                    log.debug("itemEvents_10_BeforeDelete : outlookItem is Outlook.AppointmentItem");
                    if (checkAppointmentForExistingConference(appointmentItem)) {
                        log.debug("itemEvents_10_BeforeDelete : conferenceIsAdded=true");
                        try {
                            log.debug("itemEvents_10_BeforeDelete : delete existing conference");
                            // The id is read before deleting so it can still serve as the table
                            // key afterwards.
                            String conferenceId = Common.AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointmentItem);
                            if (!Common.AppointmentUserPropertyManager.checkAppointmentForAlreadyStartedConference(appointmentItem)) {
                                if (confManager.deleteConference(appointmentItem)) {
                                    log.debug("remove conference : "+ conferenceId + " from appointmentsWithPridaLorConferenceHashTable");
                                    appointmentsWithPridaLorConferenceHashTable.Remove(conferenceId);
                                }
                            }
                            else {
                                MessageBox.Show(Resources.AddinResources.DeleteConferenceMessageBox_Failure_ConferenceRunning, Resources.AddinResources.MessageBoxCaptionProblem, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                Cancel = true;
                            }
                        }
                        catch (Common.NoOSCServerConnectionException e) {
                            log.error("can not delete the conference, because the PridaLor Server is not reachable inside your network {0}", e);
                            String callOutText = Resources.AddinResources.DeleteConferenceMessageBox_Failure_NoOSCServerConnection + "\n\n" + Resources.AddinResources.DeleteConferenceMessageBox_Failure_Continue;
                            // Cancel becomes true only when the user answers No; Yes lets the
                            // appointment go while the conference stays on the server.
                            Cancel = (System.Windows.Forms.MessageBox.Show(callOutText, Resources.AddinResources.DeleteConferenceMessageBox_Failure, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No);
                        }
                        catch (System.Exception e) {
                            log.error("unexpected error during delete conference {0}", e);
                        }
                    }
                }
            }
            catch (System.Exception e) {
                log.error("Exception during execute itemEvents_10_BeforeDelete {0}", e);
            }
        }

        /// <summary>
        /// Public entry point; exceptions are logged here so none reach the caller.
        /// </summary>
        public void searchAndAddOldAppointmentsWithPridaLorConference() {
            try {
                appendEventHandlerForDelete();
            }
            catch (System.Exception e) {
                log.error("unexpected exception during searchAndAddOldAppointmentsWithPridaLorConference, may be the network connection is lost. {0}", e);
            }
        }

        private void appendEventHandlerForDelete() {
            log.debug("appendEventHandlerForDelete - start");
            // Returns before any Outlook access, so no appointment is hooked and the table stays
            // empty.
            if (bDisableSearchOldAppointments) {
                log.debug("The Search of OLD Appointments is disabled.");
                return;
            }

            try {
                Microsoft.Office.Interop.Outlook.NameSpace outlookNS = Common.AddinUtil.OutlookInstance.GetNamespace("MAPI");


                // If the MAPI namespace is null this returns null, and the Count access below
                // throws into this method's catch.
                Microsoft.Office.Interop.Outlook.Items outlookItems = getCalendarItemsToBeSearchedForOldConferences();
                log.debug("start search for appointments with PridaLor Conferences. Total number of appointments considered for this search: " + outlookItems.Count + " appointments");

                // These counters serve only the closing debug line: appointments seen, and those
                // carrying a conference.
                Int32 allappointments = 0;
                Int32 allappointments_withconf = 0;


                foreach (object outlookItem in outlookItems) {
                    if (outlookItem is AppointmentItem) {
                        allappointments = allappointments + 1;

                        AppointmentItem appointmentItem = outlookItem as AppointmentItem;

                        if (checkAppointmentForExistingConference(appointmentItem) == true) {
                            allappointments_withconf = allappointments_withconf + 1;
                            // Only appointments with a stored conference id get the delete
                            // handler.
                            addToBeforeDelete(appointmentItem);
                        }
                    }
                }
                log.debug("end search for appointments with PridaLor Conferences : " + allappointments + " : " + allappointments_withconf);
            } catch (System.Exception e) {
                log.error("unexpected exception during appendEventHandlerForDelete {0}", e);
            }
        }

        /// <summary>
        /// Checks whether the appointment already carries the id of an issued conference.
        /// </summary>
        /// <param name="appointment">the appointment item </param>
        /// <returns>true if the stored conference id is available and not empty, otherwise false.</returns>
        private Boolean checkAppointmentForExistingConference(_AppointmentItem appointment) {
            bool conferenceIsAdded = false;
            if (String.IsNullOrEmpty(Common.AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointment))) {
                conferenceIsAdded = false;
            }
            else {
                conferenceIsAdded = true;
            }
            return conferenceIsAdded;
        }

        /// <summary>
        /// Deleting the appointment deletes its conference (itemEvents_10_BeforeDelete). The item is
        /// kept by conference id, so its events stay hooked.
        /// </summary>
        private void addToBeforeDelete(AppointmentItem appointmentItem) {
            // If the id is already in the table, the new item is neither stored nor hooked. This
            // keeps a repeated search from attaching the handler twice, and the first item found
            // for an id stays the hooked one.
            String conferenceId = Common.AppointmentUserPropertyManager.checkAppointmentForAlreadyIssuedConference(appointmentItem);
            if (!appointmentsWithPridaLorConferenceHashTable.ContainsKey(conferenceId)) {
                appointmentItem.BeforeDelete += itemEvents_10_BeforeDelete;
                appointmentsWithPridaLorConferenceHashTable[conferenceId] = appointmentItem;
            }
        }

        /// <summary>
        /// The handlers read this field when they fire, so a replacement applies to appointments
        /// hooked earlier too.
        /// </summary>
        public void setConferenceManager(ConferenceManager cfgManager) {
            this.confManager = cfgManager;
        }

        private Microsoft.Office.Interop.Outlook.Items getCalendarItemsToBeSearchedForOldConferences() {
            Microsoft.Office.Interop.Outlook.Items outlookItems = null;

            log.debug("getCalendarItemsToBeSearchedForOldConferences - start");
            // Stored in the field, unlike the local namespace in appendEventHandlerForDelete.
            outlookNS = Common.AddinUtil.OutlookInstance.GetNamespace("MAPI");
            if (outlookNS != null) {
                Microsoft.Office.Interop.Outlook.MAPIFolder calendarFolder = outlookNS.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
                /* Search all appointments from the past which are no older than 60 days */
                DateTime now = new DateTime();
                now = DateTime.Today;
                // 60 days, 0 hours, 0 minutes, 0 seconds.
                TimeSpan timeInPast = new TimeSpan(60, 0, 0, 00);
                DateTime past = now.Subtract(timeInPast);
                // Keeps appointments starting at or before today's midnight and ending after
                // midnight 60 days earlier. An appointment starting later today is excluded. Dates
                // use the current culture's "g" (short date and time) pattern.
                string pastMaiSearchfilter = "[Start] <= '" + now.ToString("g")
                       + "' AND [End] > '" + past.ToString("g") + "'";

                outlookItems = calendarFolder.Items;
                // Sorted ascending by start before the restriction is applied.
                outlookItems.Sort("[Start]", false);
                outlookItems = outlookItems.Restrict(pastMaiSearchfilter);
            }
            return outlookItems;
        }

    }
}
