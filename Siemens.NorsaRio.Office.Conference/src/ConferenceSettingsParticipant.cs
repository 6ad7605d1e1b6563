/*
 * Describes one conference participant: user id, display name, whether the bridge dials out to
 * them, and their organizer and moderator roles. It also holds their e-mail addresses, phone
 * numbers and chosen number. Another flag marks the manager an assistant is creating the
 * conference for. The constructors differ only in how the address and number lists are filled.
 * Getters are public, most setters are internal, and the check field and getUri are read directly.
 */
using Siemens.NorsaRio.Office.Resources;
using System;
using System.Collections.Generic;

namespace Siemens.NorsaRio.Office.Conference {
    public class ConferenceSettingsParticipant {
        string userId;
        string name;
        bool isDialOut;
        bool isOrganizer;
        bool isModerator;
        List<string> eMails;
        List<PhoneNumber> telNumbers;
        string selectedNumber;
        private bool isManagerWhoAssistantIsCreatingConferenceFor;

        /// <summary>
        /// Defaults to dial-out with empty id, name and lists. selectedNumber stays null until
        /// setSelectedNumber is called.
        /// </summary>
        public ConferenceSettingsParticipant() {
            userId = "";
            name = "";
            isDialOut = true;
            isOrganizer = false;
            isModerator = false;
            eMails = new List<string>();
            telNumbers = new List<PhoneNumber>();
            isManagerWhoAssistantIsCreatingConferenceFor = false;
        }

        /// <summary>
        /// The single address and number are wrapped into one-element lists; a null argument
        /// becomes a null entry rather than an empty list.
        /// </summary>
        public ConferenceSettingsParticipant(string userId, string name, bool isDialOut, string email, PhoneNumber telNumber) {
            this.userId = userId;
            this.name = name;
            this.isDialOut = isDialOut;
            eMails = new List<string>();
            eMails.Add(email);
            telNumbers = new List<PhoneNumber>();
            telNumbers.Add(telNumber);
            isOrganizer = false;
            isModerator = false;
            isManagerWhoAssistantIsCreatingConferenceFor = false;
        }

        /// <summary>
        /// Lists are stored as the caller's instances and may be null; getUri tolerates a null
        /// address list, and getTelNumbers returns whatever was passed.
        /// </summary>
        public ConferenceSettingsParticipant(string userId, string name, bool isDialOut, List<string> eMails, List<PhoneNumber> telNumbers) {
            this.userId = userId;
            this.name = name;
            this.isDialOut = isDialOut;
            this.eMails = eMails;
            this.telNumbers = telNumbers;
            isOrganizer = false;
            isModerator = false;
            isManagerWhoAssistantIsCreatingConferenceFor = false;
        }

        public string getUserId() {
            return userId;
        }

        internal void setUserId(string userId) {
            this.userId = userId;
        }

        public string getName() {
            return name;
        }

        internal void setName(string name) {
            this.name = name;
        }

        public bool getIsDialOut() {
            return isDialOut;
        }

        internal void setIsDialOut(bool isDialOut) {
            this.isDialOut = isDialOut;
        }

        public bool getIsOrganizer() {
            return isOrganizer;
        }

        internal void setIsOrganizer(bool isOrganizer) {
            this.isOrganizer = isOrganizer;
        }

        public bool getIsModerator() {
            return isModerator;
        }

        internal void setIsModerator(bool isModerator) {
            this.isModerator = isModerator;
        }

        public List<string> getEMails() {
            return eMails;
        }

        internal void setEMails(List<string> eMails) {
            this.eMails = eMails;
        }


        public List<PhoneNumber> getTelNumbers() {
            return telNumbers;
        }

        /// <summary>
        /// Replaces the whole number list, despite the singular name.
        /// </summary>
        internal void setTelNumber(List<PhoneNumber> telNumbers) {
            this.telNumbers = telNumbers;
        }

        /// <summary>
        /// Null until setSelectedNumber is called; no constructor sets it.
        /// </summary>
        public string getSelectedNumber() {
            return selectedNumber;
        }

        internal void setSelectedNumber(string selectedNumber) {
            this.selectedNumber = selectedNumber;
        }
        /// <summary>
        /// This source is related to the Delegate Feature for secretaries or persons with administration rights for managers.
        /// </summary>
        public bool getIsManager() {
            return this.isManagerWhoAssistantIsCreatingConferenceFor;
        }

        /// <summary>
        /// This source is related to the Delegate Feature for secretaries or persons with administration rights for managers.
        /// </summary>
        internal void setIsManager(bool isManager) {
            this.isManagerWhoAssistantIsCreatingConferenceFor = isManager;
        }

        /// <summary>
        /// Whether the participant is invited (the calendar invitation lists only those).
        /// </summary>
        public bool check = true;

        /// <summary>
        /// Returns "" instead of null so callers always get a string.
        /// </summary>
        public string getHandle() {
            return userId ?? "";
        }

        /// <summary>
        /// The participant's addresses in order; "" past the last one.
        /// </summary>
        public string getUri(int index) {
            // A null list or an index at or past the count gives "". With ["a", "b"], getUri(1)
            // gives "b" and getUri(2) gives "". A negative index reaches the list indexer and
            // throws ArgumentOutOfRangeException.
            return eMails != null && index < eMails.Count ? eMails[index] : "";
        }
    }
}
