/*
 * Holds the state of one observation of a user and reports it to registered listeners. Setting the
 * observation id or the communication address schedules a background notification of every
 * listener in a snapshot of the list, while adding a listener schedules a notification of that
 * listener alone. Each notification reports activation with the current presence, voice media
 * state, notification type and address when the observation id is non-empty, and deactivation
 * otherwise. An exception from one listener is caught and logged, so the remaining listeners are
 * still notified.
 */
using System;
using System.Collections.Generic;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider {
    public class TellMeWhenObservationEntry
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        private readonly string observedUser;
        private string observationId;
        private NotificationType notificationType;
        private ICommunicationAddress communicationAddress;
        private VoiceMediaState voiceMediaState;
        private UserPresenceState userPresenceState;
        /// <summary>
        /// Starts true and is read only by isPopupAllowed and toString, so clearing it through
        /// setSelfCreated blocks popups for this entry.
        /// </summary>
        private bool selfCreated = true;

        /// <summary>
        /// addListener keeps this list free of duplicates, and both setters copy it before handing
        /// it to the background loop, so that loop walks the copy rather than the live list.
        /// </summary>
        private readonly List<ITellMeWhenProviderListener> listeners = new List<ITellMeWhenProviderListener>();


        public TellMeWhenObservationEntry(string userId) {
            log.debug("TellMeWhenObservationEntry new Entry: " + userId);

            observedUser = userId;
        }

        public string getObservedUser() {
            return observedUser;
        }



        public void setSelfCreated(bool selfCreated) {
            this.selfCreated = selfCreated;
        }

        public bool isSelfCreated() {
            return selfCreated;
        }

        /// <summary>
        /// All three conditions must hold: the type is Event, an observation id is set (null or
        /// empty counts as unset), and the entry is self-created. Example: an Event entry with an
        /// id, after setSelfCreated(false), returns false.
        /// </summary>
        public bool isPopupAllowed() {
            var ret = false;
            if (getNotificationType().Equals(NotificationType.Event) && (!string.IsNullOrEmpty(observationId)) &&
                isSelfCreated()) {
                ret = true;
            }

            return ret;
        }

        public string getObservationId() {
            return observationId;
        }

        public bool hasListener() {
            if (listeners.Count > 0) {
                return true;
            }

            return false;
        }



        /// <summary>
        /// Listeners are notified on every call, including one that sets null or empty, which they
        /// receive as deactivation; nothing is scheduled when no listener is registered.
        /// </summary>
        public void setObservationId(string observationId) {
            this.observationId = observationId;

            if (hasListener()) {
                var currentListeners = new List<ITellMeWhenProviderListener>(listeners);
                ThreadHelper.getInstance().runInBackground("TellMeWhenProvider.notifyTellMeWhenEventListenersOfTellMeWhen",
                    notifyTellMeWhenEventListenersOfTellMeWhen, currentListeners);
            }
        }

        public NotificationType getNotificationType() {
            return notificationType;
        }

        public void setNotificationType(NotificationType notificationType) {
            this.notificationType = notificationType;
        }

        public ICommunicationAddress getCommunicationAddress() {
            return communicationAddress;
        }

        public void setCommunicationAddress(ICommunicationAddress communicationAddress) {
            this.communicationAddress = communicationAddress;

            // Unlike setObservationId, this notifies only when an id is not null; an empty id
            // still notifies, and listeners then get deactivation.
            if (observationId != null && hasListener()) {
                var currentListeners = new List<ITellMeWhenProviderListener>(listeners);
                ThreadHelper.getInstance().runInBackground("TellMeWhenProvider.notifyTellMeWhenEventListenersOfTellMeWhen",
                    notifyTellMeWhenEventListenersOfTellMeWhen, currentListeners);
            }
        }

        public VoiceMediaState getVoiceMediaState() {
            return voiceMediaState;
        }

        /// <summary>
        /// This setter and the presence and notification type setters notify no one; their values
        /// are sent out only with the next notification.
        /// </summary>
        public void setVoiceMediaState(VoiceMediaState voiceMediaState) {
            this.voiceMediaState = voiceMediaState;
        }

        public UserPresenceState getUserPresenceState() {
            return userPresenceState;
        }

        public void setUserPresenceState(UserPresenceState userPresenceState) {
            this.userPresenceState = userPresenceState;
        }

        /// <summary>
        /// The notification is scheduled even when the listener was already registered, so adding
        /// it again sends it the current state once more.
        /// </summary>
        public void addListener(ITellMeWhenProviderListener listener) {
            if (!listeners.Contains(listener)) {
                listeners.Add(listener);
            }

            ThreadHelper.getInstance().runInBackground("TellMeWhenProvider.notifySingleTellMeWhenEventListener",
                notifySingleTellMeWhenEventListener, listener);
        }

        /// <summary>
        /// Removal does not affect a notification pass already scheduled, because that pass walks
        /// its own copy of the list.
        /// </summary>
        public void removeListener(ITellMeWhenProviderListener listener) {
            if (listeners.Contains(listener)) {
                listeners.Remove(listener);
            }
        }

        public void removeListener() {
            listeners.Clear();
        }

        /// <summary>
        /// Address details are added only when an address is set, since each one is read from that
        /// object.
        /// </summary>
        public string toString() {

            if (getCommunicationAddress() != null) {
                return "TellMeWhenObservationEntry: " + observedUser +
                    ", observationId = " + observationId +
                    ", notificationType = " + notificationType +
                    ", presenceState = " + userPresenceState +
                    ", voiceMediaState = " + voiceMediaState +
                    ", selfCreated = " + selfCreated +
                    ", numberOfPhoneNumbers = " + communicationAddress.getPhoneNumbers().Count +
                    ", communicationAddress.chatAddress = " + communicationAddress.getChatAddress() +
                    ", communicationAddress.pridaLorAddress = " + communicationAddress.getPridaLorAddress() +
                    ", communicationAddress.Name = " + communicationAddress.getName() +
                    ", communicationAddress.email = " + communicationAddress.getEmailAddress();
            }

            return "TellMeWhenObservationEntry: " + observedUser +
                ", observationId = " + observationId +
                ", notificationType =" + notificationType +
                ", presenceState = " + userPresenceState +
                ", voiceMediaState = " + voiceMediaState +
                ", selfCreated = " + selfCreated;
        }

        /// <summary>
        /// Runs in the background with the listener passed as an object; anything that is not a
        /// listener is ignored. The fields are read when this runs, not when it was scheduled, so a
        /// setter called in between changes what is reported.
        /// </summary>
        private void notifySingleTellMeWhenEventListener(object listener) {
            var l = listener as ITellMeWhenProviderListener;

            if (l != null) {
                try {
                    if (string.IsNullOrEmpty(getObservationId())) {
                        l.observationDeactivated(observedUser);
                    } else {
                        l.observationActivated(observedUser, userPresenceState, voiceMediaState,
                            notificationType, communicationAddress);
                    }
                } catch (Exception exception) {
                    log.error(exception.Message);
                }
            }
        }

        /// <summary>
        /// The id and state are read again for each listener, so if a setter runs during the loop,
        /// listeners in the same pass can receive different values.
        /// </summary>
        private void notifyTellMeWhenEventListenersOfTellMeWhen(object obj) {
            foreach (var l in obj as List<ITellMeWhenProviderListener>) {
                if (l != null) {
                    try {
                        if (string.IsNullOrEmpty(getObservationId())) {
                            l.observationDeactivated(observedUser);
                        } else {
                            l.observationActivated(observedUser, userPresenceState, voiceMediaState, notificationType,
                                communicationAddress);
                        }
                    } catch (Exception exception) {
                        log.error(exception.Message);
                    }
                }
            }
        }
    }
}
