/*
 * Carries the settings chosen for a conference through the add-in: recording, moderation, web and
 * video add-ons, languages, title, call-out and the participants. The three constructors differ
 * only in where participants come from: an attendee list, conference users plus Outlook
 * recipients, or recipients alone. Whichever of those sources a constructor does not take stays
 * null. Each constructor logs the new object through ToString after all fields are set. Most
 * setters are internal, and only the title and attendees can be replaced publicly.
 */
using Microsoft.Office.Interop.Outlook;
using PridaLor.Connector.Dto;
using PridaLor.Logger;
using System.Collections.Generic;

namespace Siemens.NorsaRio.Office.Conference {
    public class ConferenceFormData {
        /// <summary>
        /// Shared logger instance used by the constructors for their debug line.
        /// </summary>
        private LogDispatcher log = LogDispatcher.Instance;

        private bool nameRecording;
        private bool moderatedConference;
        private bool addWebConference;
        private bool addVideoConference;
        private int defaultLanguage;
        /// <summary>
        /// Language ids as ints, called lcids by the setter and the CSV method; the CSV method
        /// walks this list.
        /// </summary>
        private List<int> invitationTextLanguages;
        private List<int> availableLanguages;
        private string conferenceTitle;
        private List<ConferenceSettingsParticipant> attendees;
        /// <summary>
        /// Outlook recipients collection, set only by the second and third constructors.
        /// </summary>
        private Recipients recipients;
        private ConferenceUserDTO[] users;
        private bool callOut;
        /// <summary>
        /// No shown code assigns this, so getCallOutUserControllable returns false.
        /// </summary>
        private bool callOutUserControllable;

        /// <summary>
        /// Attendee-based variant; users and recipients stay null.
        /// </summary>
        public ConferenceFormData(bool nameRecording, bool moderated, bool addVideoConference, bool addWebConference, int defaultLanguage, List<int> invitationTextLanguages, List<int> availableLanguages, string conferenceTitle, List<ConferenceSettingsParticipant> attendees, bool callOut) {
            this.nameRecording = nameRecording;
            this.moderatedConference = moderated;
            this.addWebConference = addWebConference;
            this.addVideoConference = addVideoConference;
            this.defaultLanguage = defaultLanguage;
            // A null list is replaced by a new empty one, so the CSV method has a list to walk
            // after construction. A non-null list is stored as the caller's own instance, and
            // later changes to it show here.
            this.invitationTextLanguages = invitationTextLanguages == null ? new List<int>() : invitationTextLanguages;
            this.availableLanguages = availableLanguages == null ? new List<int>() : availableLanguages;
            this.conferenceTitle = conferenceTitle;
            this.attendees = attendees;
            this.callOut = callOut;

            // Logged last so the message reflects the fully initialised fields.
            log.debug("create new ConferenceFormData (using attendees): " + ToString());
        }

        /// <summary>
        /// Users-plus-recipients variant; attendees stay null.
        /// </summary>
        public ConferenceFormData(bool nameRecording, bool moderated, bool addVideoConference, bool addWebConference, int defaultLanguage, List<int> invitationTextLanguages, List<int> availableLanguages, string conferenceTitle, ConferenceUserDTO[] users, Recipients recipients, bool callOut) {
            this.nameRecording = nameRecording;
            this.moderatedConference = moderated;
            this.addWebConference = addWebConference;
            this.addVideoConference = addVideoConference;
            this.defaultLanguage = defaultLanguage;
            this.invitationTextLanguages = invitationTextLanguages == null ? new List<int>() : invitationTextLanguages;
            this.availableLanguages = availableLanguages == null ? new List<int>() : availableLanguages;
            this.conferenceTitle = conferenceTitle;
            this.users = users;
            this.recipients = recipients;
            this.callOut = callOut;

            log.debug("create new ConferenceFormData (using users + recipients): " + ToString());
        }

        /// <summary>
        /// Recipients-only variant; attendees and users stay null.
        /// </summary>
        public ConferenceFormData(bool nameRecording, bool moderated, bool addVideoConference, bool addWebConference, int defaultLanguage, List<int> invitationTextLanguages, List<int> availableLanguages, string conferenceTitle, Recipients recipients, bool callOut) {
            this.nameRecording = nameRecording;
            this.moderatedConference = moderated;
            this.addWebConference = addWebConference;
            this.addVideoConference = addVideoConference;
            this.defaultLanguage = defaultLanguage;
            this.invitationTextLanguages = invitationTextLanguages == null ? new List<int>() : invitationTextLanguages;
            this.availableLanguages = availableLanguages == null ? new List<int>() : availableLanguages;
            this.conferenceTitle = conferenceTitle;
            this.recipients = recipients;
            this.callOut = callOut;

            log.debug("create new ConferenceFormData (using recipients): " + ToString());
        }

        public bool getNameRecording() {
            return this.nameRecording;
        }

        internal void setNameRecording(bool value) {
            nameRecording = value;
        }

        public bool getModeratedConference() {
            return this.moderatedConference;
        }

        internal void setModeratedConference(bool value) {
            moderatedConference = value;
        }

        public bool getAddVideoConference() {
            return this.addVideoConference;
        }

        internal void setAddVideoConference(bool value) {
            addVideoConference = value;
        }

        public bool getAddWebConference() {
            return this.addWebConference;
        }

        internal void setAddWebConference(bool value) {
            this.addWebConference = value;
        }

        public int getDefaultLanguage() {
            return defaultLanguage;
        }

        public List<int> getInvitationTextLanguages() {
            return invitationTextLanguages;
        }

        public List<int> getAvailableLanguages() {
            return availableLanguages;
        }

        /// <summary>
        /// Stores the list as given, without the null replacement the constructors apply.
        /// </summary>
        internal void setInvitationTextLanguages(List<int> lcids) {
            this.invitationTextLanguages = lcids;
        }

        public string getConferenceTitle() {
            return this.conferenceTitle;
        }

        public void setConferenceTitle(string conferenceTitle) {
            this.conferenceTitle = conferenceTitle;
        }

        public List<ConferenceSettingsParticipant> getAttendees() {
            return this.attendees;
        }

        public void setAttendees(List<ConferenceSettingsParticipant> attendees) {
            this.attendees = attendees;
        }

        public ConferenceUserDTO[] getUsers() {
            return this.users;
        }

        public Recipients getRecipients() {
            return this.recipients;
        }

        public bool getCallOutOption() {
            return this.callOut;
        }
        public bool getCallOutUserControllable() {
            return this.callOutUserControllable;
        }

        internal void setCallOutOption(bool iscallout) {
            this.callOut = iscallout;
        }


        /// <summary>
        /// Appends each id followed by a comma, then drops the final comma: [1031, 1033] gives
        /// "1031,1033", and an empty list gives "".
        /// </summary>
        public string getInvitationTextLanguagesCSV() {
            string csv = "";
            foreach (int lcid in this.invitationTextLanguages) {
                csv += lcid.ToString() + ",";
            }
            if (csv.Length > 0) {
                csv = csv.Remove(csv.Length - 1, 1);
            }
            return csv;
        }

        /// <summary>
        /// The languages part uses List's own ToString, which prints the list's type name rather
        /// than its ids. Title, default language and participants are not included.
        /// </summary>
        public override string ToString() {
            return "ConferenceFormData : nameRecording=" + this.getNameRecording().ToString() + " moderatedConference=" + this.getModeratedConference().ToString() + " addWebConference=" + this.getAddWebConference().ToString() + " addVideoConference=" + this.getAddVideoConference().ToString() + " invitationTextLanguages=" + this.getInvitationTextLanguages()?.ToString() + " callOut="+this.getCallOutOption().ToString();
        }
    }
}
