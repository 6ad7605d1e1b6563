/*
 * Keeps an in-memory picture of which observed users have a pending presence or voice-state watch.
 * It turns SDK results into that picture, and turns the picture into dialogs and popups. A
 * settings dialog opened by createObservation is given this object as its callback, and
 * onTellMeWhenOk records the chosen state and runs CreateObservationTask, whose listener stores
 * the returned id. Full observation lists reach addObservationForUsers through
 * GetObservationsTaskListener; they are fetched by a background loop that starts once the
 * lifecycle manager reports availability, and a one-shot timer throttles them, while contact
 * lookups fill in each entry's address afterwards. Compound changes to the two dictionaries happen
 * under syncLock, and start must run before any refresh because it creates the timer and the event
 * adapter.
 */
using System;
using System.Windows.Forms;

using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;

using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.UI.TellMeWhenSettings;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Timers;

using SDKCommunicationAddress = Siemens.NorsaRio.Sdk.Osc.Communication;
using CommunicationAddress = Siemens.NorsaRio.Sdk.Osc.Delegates.Common.CommunicationAddress;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{

    /// <summary>
    /// Plays three roles at once: provider, lifecycle listener and settings-dialog callback. It is
    /// reached only through the single instance returned by getInstance.
    /// </summary>
    public class TellMeWhenProvider : IProvider, IPridaLorLifecycleEventListener, TellMeWhenSettingsCallback
    {
        /// <summary>
        /// Built eagerly when the class is first used; the constructor is private, so every caller
        /// shares this object, its dictionaries and its timer.
        /// </summary>
        private static readonly TellMeWhenProvider INSTANCE = new TellMeWhenProvider();

        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Set by onPridaLorAvailable and cleared by onPridaLorUnavailable, so each of the two runs
        /// its work once per transition, and repeated events of the same kind are ignored.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// Makes the paired updates of usersTellMeWhenObservationEntries and listeners atomic. The
        /// C# lock is re-entrant, so methods such as addObservationForUsers can call
        /// removeObservationForUser while already holding it without blocking.
        /// </summary>
        private object syncLock = new object();
        /// <summary>
        /// Popups currently on screen. onObservationConditionMet adds each one after Show, and
        /// tellMeWhenPopupForm_FormClosed removes it again when the form closes.
        /// </summary>
        private List<TellMeWhenPopupForm> popUpList = new List<TellMeWhenPopupForm>();

        /// <summary>
        /// When set, receives every observation array passed to addObservationForUsers before the
        /// entries are reconciled; it may stay null, which the caller checks.
        /// </summary>
        public TellMeWhenProvider.ISimpleCallback simpleCallback = null;

        /// <summary>
        /// Last array delivered by GetObservationsTask, possibly null. findContactByUserId walks it
        /// on a background thread to look up contact details for each observed user.
        /// </summary>
        private Observation[] observations = null;

        /// <summary>
        /// One observation id per line under the roaming application-data folder.
        /// saveSelfCreatedObservations writes it during stop, and start reads it back through
        /// readSelfCreatedObservations.
        /// </summary>
        private string observationsFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Siemens\Fusion\Outlook\observations.txt";

        /// <summary>
        /// Ids read at start. addObservationForUsers flags any server observation whose id is not
        /// in this list as not created by this client.
        /// </summary>
        private List<String> selfCreatedObservations = new List<string>();

        /// <summary>
        /// Keyed by observed user id. Entries outlive their observation, because removal only
        /// clears the id and the self-created flag, so listeners registered for a user survive
        /// every refresh.
        /// </summary>
        private ConcurrentDictionary<String, TellMeWhenObservationEntry> usersTellMeWhenObservationEntries;

        /// <summary>
        /// Reverse index from each listener to the user ids it was registered for.
        /// removeTellMeWhenEventListener uses it to detach the listener from each of those entries.
        /// </summary>
        private ConcurrentDictionary<ITellMeWhenProviderListener, List<String>> listeners;

        /// <summary>
        /// Null until onPridaLorAvailable obtains it from the factory, and null again after
        /// onPridaLorUnavailable. deleteObservations calls through it directly.
        /// </summary>
        private TellMeWhenDelegate tellMeWhenDelegate;

        private MyTellMeWhenEventAdapter myTellMeWhenEventAdapter;

        private PridaLorLifecycleManager lifecycleManager = null;

        /// <summary>
        /// User targeted by the dialog currently being handled. createObservation sets it and both
        /// onTellMeWhenOk overloads read it, so only one dialog's target is kept at a time.
        /// </summary>
        private string userIdentifier = null;

        /// <summary>
        /// Address of the contact for the current dialog. createDialog reads its name, and the
        /// Email notification text is built from it.
        /// </summary>
        private ICommunicationAddress communicationAddress = null;

        // Every n-seconds all roster members should be reloaded from TellMeWhen observations to avoid inconsistencies or clean up.
        private const int TIME_FOR_WAIT = 60000;

        // Flag getAllObservations
        private bool isGetObservationsActive = false;
        /// <summary>
        /// Raised by stopThreadForGettingAllObservations so that a polling loop started earlier can
        /// tell it has been replaced and exit.
        /// </summary>
        private int getObservationsGeneration;

        // Log specific things that are currently under test
        private bool logEnabled = false;

        // To avoid HTTP request loops to import Roster Members
        // "GetObservations" task is being called after a timer of 30 seconds (a fixed value for now).
        private System.Timers.Timer tellmewhenRefreshTimer = null;
        /// <summary>
        /// True while a refresh may run. startGetObservations clears it, and the timer sets it back
        /// 30 seconds later.
        /// </summary>
        private bool refreshTellMeWhenStatus = true;

        /// <summary>
        /// Builds only the two concurrent dictionaries; the timer, the adapter and the lifecycle
        /// registration wait for start.
        /// </summary>
        private TellMeWhenProvider()
        {
            usersTellMeWhenObservationEntries = new ConcurrentDictionary<String, TellMeWhenObservationEntry>();
            listeners = new ConcurrentDictionary<ITellMeWhenProviderListener, List<String>>();
        }

        /// <summary>
        /// Repeated calls do not register twice or create a second timer, because of the null
        /// checks; a second call only rereads the ids file and replaces selfCreatedObservations.
        /// </summary>
        public void start()
        {
            log.info("Start TellMeWhen Provider");

            // initialize lifecycle event handling
            if (lifecycleManager == null)
            {
                // The adapter must exist before the lifecycle manager can report availability,
                // because onPridaLorAvailable registers this adapter with the SDK delegate.
                myTellMeWhenEventAdapter = new MyTellMeWhenEventAdapter(this);
                lifecycleManager = PridaLorLifecycleManager.getInstance();
                lifecycleManager.addLifecycleEventListener((IPridaLorLifecycleEventListener)this);
            }

            // Read from file - which observations the addin has created itself.
            // This information is needed since it could be that the observations are persistent within PridaLor Enterprise and only the relevant client should be informed and pop up opened
            selfCreatedObservations = readSelfCreatedObservations();

            // Timer to control the sequence of calls of HTTP GetObservations()
            if (tellmewhenRefreshTimer == null)
            {
                // Interval is 60000 / 2 = 30000 ms, so at most one GetObservations call starts in
                // each 30-second window.
                tellmewhenRefreshTimer = new System.Timers.Timer(TIME_FOR_WAIT/2);
                tellmewhenRefreshTimer.Elapsed += new System.Timers.ElapsedEventHandler(tellmewhenTimer_Elapsed);
                // One-shot: the timer fires once each time it is enabled, and only
                // startGetObservations arms it again after it has run a refresh.
                tellmewhenRefreshTimer.AutoReset = false;
                tellmewhenRefreshTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, since System.Timers.Timer has no synchronizing object set
        /// here. It only reopens the refresh gate; the actual fetch happens on the next call to
        /// startGetObservations.
        /// </summary>
        void tellmewhenTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                tellmewhenRefreshTimer.Enabled = false;
                refreshTellMeWhenStatus = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves the self-created ids first, while the entries still carry their flags. It then
        /// leaves the lifecycle events and runs the unavailable path directly, so the polling loop
        /// and the SDK listener are torn down even if no lifecycle event arrives.
        /// </summary>
        public void stop()
        {
            log.info("Stop TellMeWhen Provider");

            saveSelfCreatedObservations();

            // uninitialize event handling
            if (lifecycleManager != null)
            {
                lifecycleManager.removeLifecycleEventListener((IPridaLorLifecycleEventListener)this);
                lifecycleManager = null;
            }
            onPridaLorUnavailable();
            // Cleared only after onPridaLorUnavailable has used it to unregister. A later start
            // builds a fresh adapter, because stop has set lifecycleManager to null.
            myTellMeWhenEventAdapter = null;
        }

        public static TellMeWhenProvider getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// A null listener or an empty userId returns without registering and without any refresh.
        /// Otherwise registration happens under syncLock, and the optional refresh runs outside the
        /// lock, subject to the 30-second gate.
        /// </summary>
        public void addTellMeWhenEventListener(ITellMeWhenProviderListener listener, string userId, bool bStartObservations = true)
        {
            lock (syncLock)
            {
                if (listener == null)
                {
                    log.info("Listener is null, so nothing happens.");
                    return;
                }
                if (String.IsNullOrEmpty(userId))
                {
                    log.info("No UserId supplied for registration.");
                    return;
                }

                // register listener
                registerForTellMeWhenObservation(listener, userId);
            }


            if (bStartObservations)
                startGetObservations();
        }

        /// <summary>
        /// Takes the listener's user list out of listeners, then detaches the listener from the
        /// entry of each of those users; the entries themselves stay in the dictionary. A listener
        /// that is not registered changes nothing.
        /// </summary>
        public void removeTellMeWhenEventListener(ITellMeWhenProviderListener listener)
        {
            lock (syncLock)
            {
                if (listener == null)
                {
                    log.info("Listener is null, so nothing happens.");
                    return;
                }

                List<String> userList = null;
                TellMeWhenObservationEntry usertellMeWhenObservationEntry = null;
                try
                {
                    log.debug("unregister for TellMeWhen: listener = " + listener);
                    // TryRemove both fetches the user list and drops the key, so a second call for
                    // the same listener finds nothing to do.
                    if (listeners.TryRemove(listener, out userList))
                    {
                        foreach (String user in userList)
                        {
                            if (usersTellMeWhenObservationEntries.TryGetValue(user, out usertellMeWhenObservationEntry))
                            {
                                usertellMeWhenObservationEntry.removeListener(listener);
                            }
                        }
                    }
                    dumpUsersTellMeWhenObservationEntries("POST unregisterForTellMeWhenObservation");
                }
                catch (Exception e)
                {
                    log.error("Exception: {0}", e);
                }
            }
        }

        /// <summary>
        /// Replaces the cached array without touching any entry; addObservationForUsers calls it
        /// first with each server result.
        /// </summary>
        public void setObservations(Observation[] observations)
        {
            this.observations = observations;
        }

        /// <summary>
        /// Returns the cached array itself, which may be null; in that case the logged count reads
        /// 0.
        /// </summary>
        public Observation[] getObservations()
        {
            if (observations != null)
            {
                log.debug("Number of existing observations: " + observations.Length);
            }
            else
            {
                log.debug("Number of existing observations: 0");
            }
            return observations;
        }

        #region ITellMeWhenProvider interface methods

        /// <summary>
        /// Opens the settings dialog only when the user has no entry, or has one whose observation
        /// id is null or empty; an active observation only logs. The user and address are stored
        /// first because the dialog's OK callbacks read them from these fields.
        /// </summary>
        public void createObservation(string user, ICommunicationAddress communicationAddress)
        {
            TellMeWhenObservationEntry tellMeWhenObservationEntry = null;
            lock (syncLock)
            {
                userIdentifier = user;
                this.communicationAddress = communicationAddress;
                if (usersTellMeWhenObservationEntries.TryGetValue(user, out tellMeWhenObservationEntry))
                {

                    // An entry can exist without an id: registration creates one that way, and
                    // removeObservationForUser clears the id after a condition is met or an
                    // observation expires.
                    if (String.IsNullOrEmpty(tellMeWhenObservationEntry.getObservationId()))
                    {
                        log.debug("User " + user + " not observed, but tellMeWhenObservationEntry " + tellMeWhenObservationEntry + " exists.");
                        createDialog(user);
                    }
                    else
                    {
                        log.debug("User " + user + " observed, tellMeWhenObservationEntry: " + tellMeWhenObservationEntry);
                        log.debug("Button for TellMeWhen should be disabled");
                    }
                }
                else
                {
                    log.debug("User " + user + " not observed, no tellMeWhenObservationEntry exists.");
                    createDialog(user);
                }
            }
        }

        /// <summary>
        /// Each id is deleted on its own: a failure, including a delegate not yet set by
        /// onPridaLorAvailable, is logged and the loop moves on. A refresh is requested after each
        /// successful delete, but the 30-second gate lets only the first one through; three ids
        /// deleted together cause one fetch.
        /// </summary>
        public void deleteObservations(string[] observationIds)
        {
            foreach (string observationId in observationIds)
            {
                try
                {
                    tellMeWhenDelegate.deleteObservation(observationId);

                    // refresh observations
                    startGetObservations();
                }
                catch (Exception e)
                {
                    log.debug("Exception, when deleting observation: " + observationId + " Exception = " + e);
                }
            }
        }

        #endregion

        #region TellMeWhen Dialog methods

        /// <summary>
        /// Shows a modal settings dialog with the OlkOnly scenario and all availability options
        /// fixed, titled with the name from communicationAddress, and with this object passed as
        /// its callback. The form is disposed once ShowDialog returns.
        /// </summary>
        private void createDialog(string user)
        {
            log.debug("TellMeWhen dialog is to be created for user: " + user);
            FormTellMeWhenSettings.IntegrationScenario integrationScenario = FormTellMeWhenSettings.IntegrationScenario.OlkOnly;
            FormTellMeWhenSettings.AvailabilitySelection availabilityMode = FormTellMeWhenSettings.AvailabilitySelection.all;
            var form = new FormTellMeWhenSettings(communicationAddress.getName(), AddinResources.Culture.Name, integrationScenario, availabilityMode, this, user);
            form.ShowDialog();
            form.Dispose();
        }

        // self created observations are the ones created by this client, so the pop up can be displayed
        public void updateObservationForUser(string userId, string observationId)
        {
        	// Called by CreateObservationTaskListener on success. An existing entry gets the new
        	// id and is flagged self-created, so saveSelfCreatedObservations will persist it.
        	// Without an entry, a new one is added that carries only the id, and its self-created
        	// flag is left at whatever TellMeWhenObservationEntry starts with.
        	lock(syncLock){
	            try
	            {
	                TellMeWhenObservationEntry tellMeWhenObservationEntry = null;
	                if (usersTellMeWhenObservationEntries.TryGetValue(userId, out tellMeWhenObservationEntry))
	                {
	                    tellMeWhenObservationEntry.setObservationId(observationId);
	                    tellMeWhenObservationEntry.setSelfCreated(true);
	                    log.debug("TellMeWhenObservationEntry updated for user: " + userId + " with observationId: " + observationId);
	                }
	                else
	                {
	                    tellMeWhenObservationEntry = new TellMeWhenObservationEntry(userId);
	                    tellMeWhenObservationEntry.setObservationId(observationId);
	
	                    usersTellMeWhenObservationEntries.TryAdd(userId, tellMeWhenObservationEntry);
	                    log.debug("Default TellMeWhenObservationEntry created for user: " + userId + " with observationId: " + observationId);
	                }
	            } catch (Exception e)
	            {
	                log.info("Problems, when updating a user observation: " + e);
	            }
	            dumpUsersTellMeWhenObservationEntries("POST updateObservationForUser");
	        }	            
        }

        #endregion

        #region IUserPresenceProvider listener methods

        /// <summary>
        /// Used by the voice-status OK path. It sets the voice state and clears the presence state,
        /// so an entry carries one kind of condition at a time, and creates the entry when the user
        /// has none.
        /// </summary>
        public void updateObservationForUser(string userId, ICommunicationAddress communicationAddress, NotificationType notificationType, VoiceMediaState voiceMediaState)
        {
        	lock(syncLock){
	            try
	            {
	                TellMeWhenObservationEntry tellMeWhenObservationEntry = null;
	                if (usersTellMeWhenObservationEntries.TryGetValue(userId, out tellMeWhenObservationEntry))
	                {
	                    tellMeWhenObservationEntry.setNotificationType(notificationType);
	                    tellMeWhenObservationEntry.setCommunicationAddress(communicationAddress);
	                    tellMeWhenObservationEntry.setVoiceMediaState(voiceMediaState);
	                    tellMeWhenObservationEntry.setUserPresenceState(null);
	                    log.debug("TellMeWhenObservationEntry updated for user: " + userId + " with notificationType: " + notificationType.ToString() + " and voiceMediaState = " + voiceMediaState.getName());
	                }
	                else
	                {
	                    tellMeWhenObservationEntry = new TellMeWhenObservationEntry(userId);
	                    tellMeWhenObservationEntry.setNotificationType(notificationType);
	                    tellMeWhenObservationEntry.setCommunicationAddress(communicationAddress);
	                    tellMeWhenObservationEntry.setVoiceMediaState(voiceMediaState);
	                    tellMeWhenObservationEntry.setUserPresenceState(null);
	                    usersTellMeWhenObservationEntries.TryAdd(userId, tellMeWhenObservationEntry);
	                    log.debug("Default TellMeWhenObservationEntry created for user: " + userId + " with notificationType: " + notificationType.ToString() + " and voiceMediaState = " + voiceMediaState.getName());
	                }
	            } catch (Exception e)
	            {
	                log.info("Problems, updating a user observation: " + e);
	            }
	            dumpUsersTellMeWhenObservationEntries("POST updateObservationForUser");
	        }
        }

        /// <summary>
        /// Presence counterpart of the overload above: it sets the presence state, clears the voice
        /// state and creates the entry when it is missing.
        /// </summary>
        public void updateObservationForUser(string userId, ICommunicationAddress communicationAddress, NotificationType notificationType, UserPresenceState userPresenceState)
        {
        	lock(syncLock){
	            try
	            {
	                TellMeWhenObservationEntry tellMeWhenObservationEntry = null;
	                if (usersTellMeWhenObservationEntries.TryGetValue(userId, out tellMeWhenObservationEntry))
	                {
	                    tellMeWhenObservationEntry.setNotificationType(notificationType);
	                    tellMeWhenObservationEntry.setCommunicationAddress(communicationAddress);
	                    tellMeWhenObservationEntry.setUserPresenceState(userPresenceState);
	                    tellMeWhenObservationEntry.setVoiceMediaState(null);
	                    log.debug("TellMeWhenObservationEntry updated for user: " + userId + " with notificationType: " + notificationType.ToString() + " and userPresenceState = " + userPresenceState.getName());
	                }
	                else
	                {
	                    tellMeWhenObservationEntry = new TellMeWhenObservationEntry(userId);
	                    tellMeWhenObservationEntry.setNotificationType(notificationType);
	                    tellMeWhenObservationEntry.setCommunicationAddress(communicationAddress);
	                    tellMeWhenObservationEntry.setUserPresenceState(userPresenceState);
	                    tellMeWhenObservationEntry.setVoiceMediaState(null);
	                    usersTellMeWhenObservationEntries.TryAdd(userId, tellMeWhenObservationEntry);
	                    log.debug("Default TellMeWhenObservationEntry created for user: " + userId + " with notificationType: " + notificationType.ToString() + " and userPresenceState = " + userPresenceState.getName());
	                }
	            } catch (Exception e)
	            {
	                log.info("Problems, updating a user observation: " + e);
	            }
	            dumpUsersTellMeWhenObservationEntries("POST updateObservationForUser");
	        }
        }

        /// <summary>
        /// Reconciles the entries with a full server list. Users absent from the list keep their
        /// entry but lose its observation id, and each listed observation overwrites the id,
        /// notification type and state on its user's entry, or adds a new entry. Example: with
        /// entries for a and b and a list for b and c, a is cleared, b is updated in place and c is
        /// added.
        /// </summary>
        public void addObservationForUsers(Observation[] observations)
        {
            TellMeWhenObservationEntry tellMeWhenObservationEntry = null;
            TellMeWhenObservationEntry internalTellMeWhenObservationEntry = null;
            PresenceObservation pObs = null;
            MediaObservation mObs = null;

            // The cache and the callback get the raw array, even when it is null, before any entry
            // changes.
            setObservations(observations);
            if (simpleCallback != null)
            {
                simpleCallback.setObservations(observations);
            }
			// delete none existing observations
	    	lock(syncLock){
	            try
	            {
	                // Copies the keys so that removals below don't change what is being iterated.
	                // A null array leaves every key in this list, so every entry loses its
	                // observation id.
	                List<String> usersToBeDeleted = new List<string>(usersTellMeWhenObservationEntries.Keys);
	                if (observations != null)
	                {
	                    foreach (Observation observation in observations)
	                    {
	                        usersToBeDeleted.Remove(observation.getObservedUser());
	                    }
	                }
	                foreach (String userId in usersToBeDeleted)
	                {
	                    // The nested lock on syncLock is re-entrant, so this call does not block.
	                    removeObservationForUser(userId);
	                }
	                // create all GetObservation entries
	                if (observations != null)
	                {
	                    foreach (Observation observation in observations)
	                    {
	                        // The fresh entry only carries the server values. When the user
	                        // already has an entry, these fields are copied across below instead
	                        // of replacing it.
	                        tellMeWhenObservationEntry = new TellMeWhenObservationEntry(observation.getObservedUser());
	                        tellMeWhenObservationEntry.setObservationId(observation.getId());
	                        tellMeWhenObservationEntry.setNotificationType(observation.getNotificationType());
	                        // update observation to be displayed by this client
	                        if (!selfCreatedObservations.Contains(observation.getId()))
	                        {
	                            // Ids listed in the file read at start count as this client's; for
	                            // all others the flag is set to false. Only the new entry gets
	                            // this flag, because the copy into an existing entry below leaves
	                            // that entry's own flag unchanged.
	                            tellMeWhenObservationEntry.setSelfCreated(false);
	                        }
	                        // Is Presence based?
	                        pObs = (observation as PresenceObservation);
	                        // A presence observation sets the presence state and clears the voice
	                        // state. A media observation with a voice state does the reverse, and
	                        // an unrecognised media state clears both. An unrecognised observation
	                        // type sets neither state.
	                        if (pObs != null)
	                        {
	                            tellMeWhenObservationEntry.setUserPresenceState(pObs.getPresenceState());
	                            tellMeWhenObservationEntry.setVoiceMediaState(null);
	                        }
	                        else
	                        {
	                            // is MediaState based?
	                            mObs = (observation as MediaObservation);
	                            if (mObs != null)
	                            {
	                                tellMeWhenObservationEntry.setUserPresenceState(null);
	                                VoiceMediaState voiceState = mObs.getMediaState() as VoiceMediaState;
	                                if (voiceState != null)
	                                {
	                                    tellMeWhenObservationEntry.setVoiceMediaState(voiceState);
	                                }
	                                else
	                                {
	                                    tellMeWhenObservationEntry.setVoiceMediaState(null);
	                                    log.debug("Unknown mediaState in observation received for user: " + observation.getObservedUser());
	                                }
	                            }
	                            else
	                            {
	                                log.debug("Unknown observation received for user: " + observation.getObservedUser());
	                            }
	                        }
	                        // check, if entry is already there
	                        if (usersTellMeWhenObservationEntries.TryGetValue(observation.getObservedUser(), out internalTellMeWhenObservationEntry))
	                        {
	                            // The existing entry is updated field by field, so its listeners
	                            // and its communication address survive the refresh.
	                            internalTellMeWhenObservationEntry.setNotificationType(tellMeWhenObservationEntry.getNotificationType());
	                            internalTellMeWhenObservationEntry.setObservationId(tellMeWhenObservationEntry.getObservationId());
	                            internalTellMeWhenObservationEntry.setUserPresenceState(tellMeWhenObservationEntry.getUserPresenceState());
	                            internalTellMeWhenObservationEntry.setVoiceMediaState(tellMeWhenObservationEntry.getVoiceMediaState());
	                            log.debug("Not expected that user is already included in list: " + observation.getObservedUser());
	                        }
	                        else
	                        {
	                            usersTellMeWhenObservationEntries.TryAdd(observation.getObservedUser(), tellMeWhenObservationEntry);
	                        }
	                    }
	                }
	            }
	            catch (Exception e)
	            {
	                log.info("Problems, when adding a user observation: " + e);
	            }
	            dumpUsersTellMeWhenObservationEntries("POST addObservationForUsers");
	            // Hands the lookup to a background thread, which walks the array just cached by
	            // setObservations rather than this parameter.
	            startFindContactByUserId();
	        }
        }

        /// <summary>
        /// Builds one communication address from the contacts found for a user and stores it on the
        /// matching entry. Phone numbers from all contacts are merged without duplicates. Email,
        /// chat address and name come from the last contact that has one, and the user id always
        /// comes from the last contact.
        /// </summary>
        public void addObservationForUsers(string user, Contact[] contacts)
        {
        	SDKCommunicationAddress.CommunicationAddress communicationAddress = null;
			System.Collections.Generic.List<PhoneNumber> phoneNumbers = new System.Collections.Generic.List<PhoneNumber>();
            PhoneNumber phoneNumber;
                        
            string email = "";            
            string chatAddress = "";  
            string name = "";           
            string osc_user_id = "";            	
            List<string> Numbers = new List<string>();  
            
            // get the parameters of the first contact
			foreach(Contact contact in contacts)
			{
                log.debug("Contact received: " + contact);
				// Address types map onto SDK phone types. Both work phones and ATA_TelNbr1 map to
				// Work, ATA_TelNbr2 and ATA_TelNbr4 map to PhoneFax, and any type not listed falls
				// back to Work.
				foreach(PhoneAddress phoneAddress in contact.getPhoneAddressList())
				{
				    if(phoneAddress.getAddressType().Equals(CommunicationAddress.AddressType.OfficePhone))
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber(PhoneNumber.Types.Office, phoneAddress.getNumber());
				    }
				    else if(phoneAddress.getAddressType().Equals(CommunicationAddress.AddressType.HomePhone))
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber(PhoneNumber.Types.Home, phoneAddress.getNumber());
				    }
				    else if(phoneAddress.getAddressType().Equals(CommunicationAddress.AddressType.WorkPhone1))
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber(PhoneNumber.Types.Work, phoneAddress.getNumber());
				    }
				    else if(phoneAddress.getAddressType().Equals(CommunicationAddress.AddressType.WorkPhone2))
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber( PhoneNumber.Types.Work, phoneAddress.getNumber());
				    }
				    else if(phoneAddress.getAddressType().Equals(CommunicationAddress.AddressType.CellPhone1))
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber(PhoneNumber.Types.CarPhone, phoneAddress.getNumber());
				    }
				    else if(phoneAddress.getAddressType().Equals(CommunicationAddress.AddressType.CellPhone2))
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber(PhoneNumber.Types.CarPhone2, phoneAddress.getNumber());
				    }
				    else if(phoneAddress.getAddressType().Equals(CommunicationAddress.AddressType.MobilePhone1))
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber(PhoneNumber.Types.Mobile, phoneAddress.getNumber());
				    }
				    else if(phoneAddress.getAddressType().Equals(CommunicationAddress.AddressType.Fax))
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber(PhoneNumber.Types.PhoneFax, phoneAddress.getNumber());
				    }
				    else if(phoneAddress.getAddressType().Equals(CommunicationAddress.AddressType.ATA_TelNbr1))
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber(PhoneNumber.Types.Work, phoneAddress.getNumber());
				    }
				    else if(phoneAddress.getAddressType().Equals(CommunicationAddress.AddressType.ATA_TelNbr2))
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber(PhoneNumber.Types.PhoneFax, phoneAddress.getNumber());
				    }
				    else if(phoneAddress.getAddressType().Equals(CommunicationAddress.AddressType.ATA_TelNbr4))
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber(PhoneNumber.Types.PhoneFax, phoneAddress.getNumber());
				    }
				    else
				    {
				        phoneNumber = new SDKCommunicationAddress.PhoneNumber(PhoneNumber.Types.Work, phoneAddress.getNumber());
				    }
					// Duplicates are detected by FormattedNumber, so the first address type seen
					// wins. For example, one number listed first as OfficePhone and then as
					// MobilePhone1 is kept once, as Office.
					if (! Numbers.Contains(phoneNumber.FormattedNumber))
					{
						phoneNumbers.Add(phoneNumber);
						Numbers.Add(phoneNumber.FormattedNumber);
					}
					
				}

				// single email
				foreach(EmailAddress emailAddress in contact.getEmailAddressList())
				{
				    email = emailAddress.getAddress();
				}
				
				// single im address
				foreach(IMAddress IMaddress in contact.getIMAddressList())
				{
				    chatAddress = IMaddress.getAddress();
				}
				if (contact.getPerson().getDisplayName() != null)
				{
					name = contact.getPerson().getDisplayName();
				}
				
				osc_user_id = contact.getOSCUserIdOfContact();				
			}
			communicationAddress = new SDKCommunicationAddress.CommunicationAddress(phoneNumbers, email, chatAddress, osc_user_id, name);

                TellMeWhenObservationEntry tellMeWhenObservationEntry2 = null;
	    		lock(syncLock){
		            try
		            {
		                // The entry is found by the contact's own user id, not by the user
		                // parameter. A missing entry is only logged, since addresses never create
		                // entries here.
		                if (usersTellMeWhenObservationEntries.TryGetValue(osc_user_id, out tellMeWhenObservationEntry2))
		                {
		                    tellMeWhenObservationEntry2.setCommunicationAddress(communicationAddress);
		                }
		                else
		                {
		                    log.debug("Not expected that user is already deleted from list: " + osc_user_id);
		                }
		            }
		            catch (Exception e)
		            {
		                log.info("Problems, when updating user observation list: " + e);
		            }
		            dumpUsersTellMeWhenObservationEntries("POST addObservationForUsers after findContact");
		        }
        }

        /// <summary>
        /// Under syncLock, queues a popup for the user when an entry exists and allows it, then
        /// always clears that user's observation and requests a refresh. The popup code captures
        /// the entry; removal only clears the id and the self-created flag, so the states and
        /// address it reads are still present.
        /// </summary>
        public void onObservationConditionMet(string observationId, string observedUser)
        {
            log.debug("Condition met for user: " + observedUser + " with observationId = " + observationId);
			lock (syncLock)
			{
                TellMeWhenObservationEntry tellMeWhenObservationEntry = null;
                if (usersTellMeWhenObservationEntries.TryGetValue(observedUser, out tellMeWhenObservationEntry) && tellMeWhenObservationEntry.isPopupAllowed())
                {
                	// WinForms controls must be created and shown on the UI thread, so the whole
                	// popup setup goes through runInUiThread.
                	ThreadHelper.getInstance().runInUiThread(() => {
                    	ICommunicationAddress communicationAddress = tellMeWhenObservationEntry.getCommunicationAddress(); 
                    	TellMeWhenPopupForm popup = new TellMeWhenPopupForm();

                    	System.Collections.Generic.List<PhoneNumber> phoneNumbers = communicationAddress.getPhoneNumbers(); 
                    	TellMeWhenPopupProvider popupProvider = new TellMeWhenPopupProvider(popup);
                 
                    	string stateValue;
                    
                    	// A presence state takes priority over a voice state. The text comes from
                    	// resources under PresenceState_ or VoiceMediaState_ followed by the state
                    	// id; for example, id 3 gives the key PresenceState_3.
                    	if (tellMeWhenObservationEntry.getUserPresenceState() != null)
                    	{
                        	stateValue = AddinResources.ResourceManager.GetString("PresenceState_" + tellMeWhenObservationEntry.getUserPresenceState().getID());
                        	popup.setUserPresencePopUp(true);
                    	}
                    	else if (tellMeWhenObservationEntry.getVoiceMediaState() != null)
                    	{
                        	stateValue = AddinResources.ResourceManager.GetString("VoiceMediaState_" + tellMeWhenObservationEntry.getVoiceMediaState().getID());
                        	popup.setUserPresencePopUp(false);
                        	
                    	}
                    	else
                    	{
                        	log.debug("Unknown Presence state for Popup, should not happen.");
                        	stateValue = "unknown";
                    	}

                    	// configure popup window
                    	popup.setState(stateValue);
                    	popup.setActionProvider(popupProvider);
                    	popup.setName(communicationAddress.getName());
                    	popup.setPhoneNumbers(phoneNumbers);
                    	popup.setIMAddress(communicationAddress.getChatAddress());
                    	popup.setEmailAddress(communicationAddress.getEmailAddress());
                    	// The close handler removes the form from popUpList, so the list holds
                    	// only popups that are still open.
                    	popup.FormClosed += new FormClosedEventHandler(tellMeWhenPopupForm_FormClosed);
                    	popup.Show();

                    	string[] userId = { communicationAddress.getPridaLorAddress() };
                    	if(!popUpList.Contains(popup)){
                    		popUpList.Add(popup);
                    	}
                	});
                }

                removeObservationForUser(observedUser);

                // refresh observations
                startGetObservations();

			}
        }

        /// <summary>
        /// Reached from MyTellMeWhenEventAdapter when the SDK reports an expiry. It clears the
        /// user's observation without any popup and asks for a refresh so the entries match the
        /// server again.
        /// </summary>
        public void observationExpired(string observedUser)
        {
            log.debug("Observation expired for user: " + observedUser);
            removeObservationForUser(observedUser);

            // refresh observations
            startGetObservations();
        }

        /// <summary>
        /// Keeps the entry and its listeners but clears the id and the self-created flag. As a
        /// result, createObservation treats the user as unobserved and saveSelfCreatedObservations
        /// skips the entry. An unknown user is only logged.
        /// </summary>
        public void removeObservationForUser(string userId)
        {
            log.debug("remove observation for user: " + userId);
            lock (syncLock)
            {
                try
                {
                    TellMeWhenObservationEntry tellMeWhenObservationEntry = null;
                    if (usersTellMeWhenObservationEntries.TryGetValue(userId, out tellMeWhenObservationEntry))
                    {
                        tellMeWhenObservationEntry.setObservationId(null);
                        tellMeWhenObservationEntry.setSelfCreated(false);
                    }
                    else
                    {
                        log.debug("Not expected that user is not included in list: " + userId);
                    }
                }
                catch (Exception e)
                {
                    log.info("Problems, when deleting a user observation: " + e);
                }
                dumpUsersTellMeWhenObservationEntries("POST removeObservationForUser");
            }
        }

		#endregion

        #region self created observation handling

        /// <summary>
        /// Returns one id per line of the file. A missing or unreadable file is logged, and the
        /// caller gets an empty list, or the lines read before the failure.
        /// </summary>
        private List<String> readSelfCreatedObservations()
        {
            // What is reflected - for all observations created by this client (before the restart)
            // On start read them in.
            List<string> myObservations = new List<string>();
					
            string observationId = null;
			try{
	            System.IO.StreamReader reader = new System.IO.StreamReader(observationsFileName);
	            while (!reader.EndOfStream)
	            {
	                observationId = reader.ReadLine();
	                myObservations.Add(observationId);
	                log.debug("Self created observationId " + observationId + " read from file.");
	            }
	            reader.Close();
	        }
	        catch(Exception e){
 				log.debug("Unexpected exception, when reading self created observations: " + e);   
	        }
            return myObservations;
        } 
        
        /// <summary>
        /// Recreates the file from scratch, since the StreamWriter path constructor overwrites it,
        /// and writes the id of each entry flagged self-created. Failures are only logged.
        /// </summary>
        private void saveSelfCreatedObservations()
        {
            TellMeWhenObservationEntry tellMeWhenObservationEntry = null;
			try
			{
	            System.IO.StreamWriter writer = new System.IO.StreamWriter(observationsFileName);
	            foreach (KeyValuePair<string,TellMeWhenObservationEntry> entry in usersTellMeWhenObservationEntries)
	            {
	                tellMeWhenObservationEntry = entry.Value; 
	                if (tellMeWhenObservationEntry != null && tellMeWhenObservationEntry.isSelfCreated())
	                {
		                writer.WriteLine(tellMeWhenObservationEntry.getObservationId());
		                log.debug("Self created observationId " + tellMeWhenObservationEntry.getObservationId() + " saved to file.");
	                }
	            }
	            writer.Close();
	        }
	       catch(Exception e){
 				log.debug("Unexpected exception, when saving self created observations: " + e);   
	        }
        } 
        
        #endregion

        #region TellMeWhen methods

        /// <summary>
        /// Called under syncLock by addTellMeWhenEventListener. It records the user under the
        /// listener and adds the listener to the user's entry, creating an entry with no
        /// observation id when none exists.
        /// </summary>
        private void registerForTellMeWhenObservation(ITellMeWhenProviderListener listener, string userId)
        {
            dumpUsersTellMeWhenObservationEntries("Start registerForTellMeWhenObservation");

            try
            {
                // current registered users
                List<string> userList = null;
                // A listener already in listeners returns here unchanged, so a later call with a
                // different user records nothing for that listener.
                if (listeners.ContainsKey(listener))
                {
                    return;
                }

                // Remove and add again to get userList
                if (listeners.TryRemove(listener, out userList))
                {
                    if (!userList.Contains(userId))
                    {
                        userList.Add(userId);
                    }
                    listeners.TryAdd(listener, userList);
                }
                else
                {
                    userList = new List<string>();
                    userList.Add(userId);
                    listeners.TryAdd(listener, userList);
                }

                TellMeWhenObservationEntry tellMeWhenObservationEntry = null;
                if (usersTellMeWhenObservationEntries.TryGetValue(userId, out tellMeWhenObservationEntry))
                {
                    tellMeWhenObservationEntry.addListener(listener);
                }
                else
                {
                    tellMeWhenObservationEntry = new TellMeWhenObservationEntry(userId);
                    tellMeWhenObservationEntry.addListener(listener);
                    usersTellMeWhenObservationEntries.TryAdd(userId, tellMeWhenObservationEntry);
                }
            }
            catch (Exception e)
            {
                log.info("Registration for TellMeWhen events with problem: " + e);
            }
            dumpUsersTellMeWhenObservationEntries("End registerForTellMeWhenObservation");
        }

        /// <summary>
        /// Sets the active flag before the thread starts, so the loop condition holds on its first
        /// check.
        /// </summary>
        private void startThreadForGettingAllObservations()
        {
            isGetObservationsActive = true;
            ThreadHelper.getInstance().runInBackground("GetAllObservations", getAllObservations, 12);
        }

        /// <summary>
        /// Loops every 60 seconds while active and while the generation it captured is still
        /// current. Example: a loop captures generation 0, stop raises it to 1, and a new start
        /// sets the flag again before the old thread wakes. The old loop then sees 0 != 1 and
        /// exits, leaving only the new loop running.
        /// </summary>
        private void getAllObservations()
        {
            //Optional methods to retrieve all Observations in use
            int generation = getObservationsGeneration;
            while (isGetObservationsActive && generation == getObservationsGeneration)
            {
                log.debug("GetAllObservations thread starts the task");
                log.debug("Start the internal adderss entry acessor - this is to improve the first use of Fusion resolve names");

                // Each pass only requests a refresh; the 30-second gate drops it if another caller
                // fetched recently.
                startGetObservations();
                // Thread is sleeping for 60 seconds but it's preferable
                // get tellMeWhen when Tell-Me-When button has been clicked
                System.Threading.Thread.Sleep(TIME_FOR_WAIT);
            }
        }

        /// <summary>
        /// Clearing the flag alone would not stop a sleeping loop if the provider restarts within
        /// 60 seconds; the generation bump covers that case.
        /// </summary>
        private void stopThreadForGettingAllObservations()
        {
            isGetObservationsActive = false;
            getObservationsGeneration++;
        }

        /// <summary>
        /// Runs GetObservationsTask only while refreshTellMeWhenStatus is true, then closes the
        /// gate and arms the one-shot timer that reopens it 30 seconds later. Calls in between are
        /// dropped, not queued: a call at 0 s fetches, one at 10 s does nothing and one at 35 s
        /// fetches. start must already have created the timer.
        /// </summary>
        public void startGetObservations()
        {
            log.info("Getting user observations for tellMeWhen is to be started.");

            //This will import all TellMeWhen contacts into Roster since observations are not completed within OL client
            if (refreshTellMeWhenStatus)
            {
                // setTask is called before run so the listener holds the task it reports on.
                GetObservationsTaskListener taskListener = new GetObservationsTaskListener(this);
                GetTellMeWhenObservationsTask getObservationsTask = new GetTellMeWhenObservationsTask(taskListener);
                taskListener.setTask(getObservationsTask);
                getObservationsTask.run();
                refreshTellMeWhenStatus = false;
                tellmewhenRefreshTimer.Enabled = true;
            }
        }

        private void startFindContactByUserId()
        {
            ThreadHelper.getInstance().runInBackground("FindContactByUserId", findContactByUserId, 1);
        }

        /// <summary>
        /// Starts one FindContactByUserIdTask for each non-null cached observation. Each result
        /// flows through addObservationForUsers(user, contacts) to set the address on that user's
        /// entry.
        /// </summary>
        private void findContactByUserId()
        {
            if (observations != null)
            {
                log.info("Getting Contact for userId for TellMeWhen.");
                foreach (Observation observation in observations)
                {
                    if (observation != null)
                    {
                        FindContactByUserIdTaskListener taskListener = new FindContactByUserIdTaskListener(observation.getObservedUser(), this); 
               				new FindContactByUserIdTask(observation.getObservedUser(), taskListener).run();
                    }
                }
            }
        }

        /// <summary>
        /// Produces output only while logEnabled is true. Enumerating a ConcurrentDictionary does
        /// not throw when other threads change it, so the dump can mix states from different
        /// moments.
        /// </summary>
        private void dumpUsersTellMeWhenObservationEntries(String pre)
        {
            TellMeWhenObservationEntry tellMeWhenObservationEntry = null;
            List<String> listenerList = null;

            if (logEnabled)
            {
                log.debug("=================== TellMeWhenObservationEntries ============================ " + pre);
                ConcurrentDictionary<String, TellMeWhenObservationEntry> tmpusers = usersTellMeWhenObservationEntries;
                ConcurrentDictionary<ITellMeWhenProviderListener, List<String>> tmpListeners = listeners;
                foreach (KeyValuePair<string,TellMeWhenObservationEntry> entry in tmpusers)
                {
                    tellMeWhenObservationEntry = entry.Value; 
                    if (tellMeWhenObservationEntry != null)
                    {
                        log.debug("key (user): " + entry.Key + " -> " + tellMeWhenObservationEntry.toString());

                    }
                    else
                    {
                        log.debug("key (user): " + entry.Key + " -> TellMeWhenObservationEntry: is null");
                    }
                }
                foreach (KeyValuePair<ITellMeWhenProviderListener,List<String>> entry in tmpListeners)
                {
                    listenerList = entry.Value;
                    if (listenerList != null)
                    {
                        log.debug("key (listener): " + entry.Key.ToString() + " listens following users, number = " + listenerList.Count);
                        foreach (String tmpuser in listenerList)
                        {
                            log.debug("tellMeWhenUser = " + tmpuser);
                        }
                    }
                    else
                    {
                        log.debug("key (listener): " + entry.Key.ToString() + " -> userList: is null");
                    }
                }
                log.debug("====================================================================");
            }
        }
        #endregion

        #region TellMeWhenSettingsCallback implementation

        /// <summary>
        /// Cancel only logs; createObservation changed no entry before opening the dialog, so there
        /// is nothing to undo.
        /// </summary>
        public void onTellMeWhenCancel()
        {
            log.info("Invocation of TellMeWhen canceled.");
        }

        /// <summary>
        /// Presence path. It maps the dialog choice to a state, builds the notification and records
        /// both on the entry for userIdentifier before calling the server, then runs
        /// CreateObservationTask. The id arrives later in CreateObservationTaskListener, and the
        /// expiration value is passed on as its decimal string.
        /// </summary>
        public void onTellMeWhenOk(object context, FormTellMeWhenSettings.ActionType actionType, FormTellMeWhenSettings.PresenceStatus presenceStatus, int expirationTime)
        {
            log.info("Invocation of TellMeWhen for user Presence is to be started.");

            UserPresenceState userPresenceState = getUserPresenceState(presenceStatus);
            Notification notification = getNotification(actionType, communicationAddress, userPresenceState);

            updateObservationForUser(userIdentifier, communicationAddress, notification.getNotificationType(), userPresenceState);

            CreateObservationTaskListener taskListener = new CreateObservationTaskListener(this, userIdentifier);
            CreateObservationTask task = new CreateObservationTask(userIdentifier, notification, userPresenceState, expirationTime.ToString(), taskListener);
            taskListener.setTask(task);
            task.run();
        }

        /// <summary>
        /// Voice-state counterpart of the method above: the same sequence with a VoiceMediaState,
        /// which clears any presence state on the entry.
        /// </summary>
        public void onTellMeWhenOk(object context, FormTellMeWhenSettings.ActionType actionType, FormTellMeWhenSettings.VoiceStatus voiceStatus, int expirationTime)
        {
            log.info("Invocation of TellMeWhen for media presence is to be started.");

            VoiceMediaState mediaState = getMediaState(voiceStatus);
            Notification notification = getNotification(actionType, communicationAddress, mediaState);

            updateObservationForUser(userIdentifier, communicationAddress, notification.getNotificationType(), mediaState);

            CreateObservationTaskListener taskListener = new CreateObservationTaskListener(this, userIdentifier);
            CreateObservationTask task = new CreateObservationTask(userIdentifier, notification, mediaState, expirationTime.ToString(), taskListener);
            taskListener.setTask(task);
            task.run();
        }

        /// <summary>
        /// Popup and BlinkingState carry no text, and any other action gives NotificationType.None.
        /// Email builds the subject from the resource prefix plus the contact name, and the body as
        /// name + "'s" + resource text + localized state; for example, state id 2 looks up
        /// PresenceState_2. The Email path needs a non-null address and state.
        /// </summary>
        private Notification getNotification(FormTellMeWhenSettings.ActionType actionType, ICommunicationAddress communicationAddress, UserPresenceState userPresenceState)
        {
            Notification notification;
            if (actionType.Equals(FormTellMeWhenSettings.ActionType.Popup))
            {
                notification = new Notification(NotificationType.Popup);
            }
            else if (actionType.Equals(FormTellMeWhenSettings.ActionType.Email))
            {
                String subject = AddinResources.TellMeWhenEmailNotification_Subject + communicationAddress.getName();
                String body = communicationAddress.getName() + "'s" + AddinResources.TellMeWhenEmailNotification_UserPresenceBody + AddinResources.ResourceManager.GetString("PresenceState_" + userPresenceState.getID().ToString());
                notification = new Notification(NotificationType.Email, subject, body);
            }
            else if (actionType.Equals(FormTellMeWhenSettings.ActionType.BlinkingState))
            {
                notification = new Notification(NotificationType.BlinkingState);
            }
            else
            {
                notification = new Notification(NotificationType.None);
            }
            return notification;
        }

        /// <summary>
        /// Same mapping as the presence overload, using the voice body text and the
        /// VoiceMediaState_ resource keys.
        /// </summary>
        private Notification getNotification(FormTellMeWhenSettings.ActionType actionType, ICommunicationAddress communicationAddress, VoiceMediaState voiceMediaState)
        {
            Notification notification;
            if (actionType.Equals(FormTellMeWhenSettings.ActionType.Popup))
            {
                notification = new Notification(NotificationType.Popup);
            }
            else if (actionType.Equals(FormTellMeWhenSettings.ActionType.Email))
            {
                String subject =AddinResources.TellMeWhenEmailNotification_Subject + communicationAddress.getName();
                String body = communicationAddress.getName() + "'s" + AddinResources.TellMeWhenEmailNotification_VoiceMediaBody + AddinResources.ResourceManager.GetString("VoiceMediaState_" + voiceMediaState.getID().ToString());
                notification = new Notification(NotificationType.Email, subject, body);
            }
            else if (actionType.Equals(FormTellMeWhenSettings.ActionType.BlinkingState))
            {
                notification = new Notification(NotificationType.BlinkingState);
            }
            else
            {
                notification = new Notification(NotificationType.None);
            }
            return notification;
        }

        /// <summary>
        /// Maps the six dialog choices to presence constants, defaulting to USER_STATUS_UNKNOWN,
        /// and returns a new UserPresenceState built from that constant's id and name.
        /// </summary>
        private UserPresenceState getUserPresenceState(FormTellMeWhenSettings.PresenceStatus presenceState)
        {

            UserPresenceState userPresenceState = null;
            PridaLorUserPresenceState pridaLorPresenceState = PridaLorUserPresenceState.USER_STATUS_UNKNOWN;
            if (presenceState.Equals(FormTellMeWhenSettings.PresenceStatus.Available))
            {
                pridaLorPresenceState = PridaLorUserPresenceState.USER_STATUS_AVAILABLE;
            }
            else if (presenceState.Equals(FormTellMeWhenSettings.PresenceStatus.BeRightBack))
            {
                pridaLorPresenceState = PridaLorUserPresenceState.USER_STATUS_BE_RIGHT_BACK;
            }
            else if (presenceState.Equals(FormTellMeWhenSettings.PresenceStatus.Busy))
            {
                pridaLorPresenceState = PridaLorUserPresenceState.USER_STATUS_BUSY;
            }
            else if (presenceState.Equals(FormTellMeWhenSettings.PresenceStatus.DoNotDisturb))
            {
                pridaLorPresenceState = PridaLorUserPresenceState.USER_STATUS_NO_INTERRUPTIONS;
            }
            else if (presenceState.Equals(FormTellMeWhenSettings.PresenceStatus.IsInAMeeting))
            {
                pridaLorPresenceState = PridaLorUserPresenceState.USER_STATUS_IN_MEETING;
            }
            else if (presenceState.Equals(FormTellMeWhenSettings.PresenceStatus.Unavailable))
            {
                pridaLorPresenceState = PridaLorUserPresenceState.USER_STATUS_UNAVAILABLE;
            }
            // Always true here, because pridaLorPresenceState starts at USER_STATUS_UNKNOWN and every branch
            // assigns another constant.
            if (pridaLorPresenceState != null)
            {
                userPresenceState = new UserPresenceState(pridaLorPresenceState.getID(), pridaLorPresenceState.getName());
            }
            return userPresenceState;
        }

        /// <summary>
        /// Idle maps to VOICE_MEDIA_STATE_OFFLINE, and any choice other than Available, Busy or
        /// Idle returns VOICE_MEDIA_STATE_UNKNOWN.
        /// </summary>
        private VoiceMediaState getMediaState(FormTellMeWhenSettings.VoiceStatus voiceStatus)
        {
            VoiceMediaState mediaState = VoiceMediaState.VOICE_MEDIA_STATE_UNKNOWN;
            if (voiceStatus.Equals(FormTellMeWhenSettings.VoiceStatus.Available))
            {
                mediaState = VoiceMediaState.VOICE_MEDIA_STATE_AVAILABLE;
            }
            else if (voiceStatus.Equals(FormTellMeWhenSettings.VoiceStatus.Busy))
            {
                mediaState = VoiceMediaState.VOICE_MEDIA_STATE_BUSY;
            }
            else if (voiceStatus.Equals(FormTellMeWhenSettings.VoiceStatus.Idle))
            {
                mediaState = VoiceMediaState.VOICE_MEDIA_STATE_OFFLINE;
            }
            return mediaState;
        }

        #endregion

        #region lifecycle methods

        /// <summary>
        /// The flag is set before the work, so a repeated event is ignored, and it is reset on
        /// exception, so the next event retries. The method registers the adapter built by start
        /// with the SDK delegate and then starts the polling loop.
        /// </summary>
        public void onPridaLorAvailable()
        {
            log.debug("TellMeWhenProvider.onPridaLorAvailable - received event.");
            if (!initialized)
            {
                initialized = true;
                try
                {
                    if (tellMeWhenDelegate == null)
                    {
                        // retrieve the SDK delegate for TellMeWhen.
                        tellMeWhenDelegate = TellMeWhenDelegateFactory.getInstance();
                    }
                    // A null result from the factory skips the listener registration, but polling
                    // still starts.
                    if (tellMeWhenDelegate != null)
                    {
                        tellMeWhenDelegate.addTellMeWhenEventListener(myTellMeWhenEventAdapter);
                    }
                    startThreadForGettingAllObservations();
                }
                catch (Exception e)
                {
                    initialized = false;
                    log.error("Error while initializing TellMeWhen provider {0}", e);
                }

            }
        }

        /// <summary>
        /// Stops polling first, then unregisters the adapter and drops the delegate, so the next
        /// available event fetches the delegate again.
        /// </summary>
        public void onPridaLorUnavailable()
        {
            log.debug("TellMeWhenProvider.onPridaLorUnavailable - received event.");
            if (initialized)
            {
                initialized = false;
                stopThreadForGettingAllObservations();
                try
                {
                    if (tellMeWhenDelegate != null)
                    {
                        tellMeWhenDelegate.removeTellMeWhenEventListener(myTellMeWhenEventAdapter);
                        tellMeWhenDelegate = null;
                    }
                }
                catch (Exception e)
                {
                    log.error("Error while unInitializing TellMeWhen provider {0}", e);
                }
            }
        }

        public void onLimitedModeChangedStatus()
        {
            // Limited Mode is handled differently
        }

        /// <summary>
        /// A sender that is not a TellMeWhenPopupForm becomes null and matches nothing in the list.
        /// </summary>
        protected void tellMeWhenPopupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                TellMeWhenPopupForm tellMeWhenPopupForm = sender as TellMeWhenPopupForm;
                if (popUpList.Contains(tellMeWhenPopupForm)){
					popUpList.Remove(tellMeWhenPopupForm);
				}
            }
            catch (Exception ex)
            {
                log.debug("Unexpected Exception received, when removing user presence listener: " + ex);
            }
        }

        #endregion

        #region private MyTellMeWhenEventAdapter

        /// <summary>
        /// Bridges SDK events to the provider. An expiry is forwarded to observationExpired, while
        /// a met condition is only logged and does not reach the provider's
        /// onObservationConditionMet.
        /// </summary>
        class MyTellMeWhenEventAdapter : TellMeWhenEventAdapter
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            private TellMeWhenProvider parent = null;

            public MyTellMeWhenEventAdapter(TellMeWhenProvider parent)
            {
                this.parent = parent;
            }

            public override void onObservationConditionMet(String observationId, String observedUser)
            {
                log.info("Condition for observation met for user: " + observedUser + " (observationId = " + observationId + ")");
                log.info("OLK Tell-me-when pop-up was removed. WC pop is used");
            }

            public override void onObservationExpired(String observationId, String observedUser)
            {
                log.info("Condition for observation expired for user: " + observedUser + " (observationId = " + observationId + ")");
                parent.observationExpired(observedUser);
            }
        }
        #endregion

        #region private TaskListeners

        /// <summary>
        /// Carries the user id from onTellMeWhenOk to the success callback. Failure or stop only
        /// logs, which leaves the entry with its state but no id.
        /// </summary>
        class CreateObservationTaskListener : TaskExecutionListener
        {
            private static LogDispatcher log = LogDispatcher.Instance;
            private TellMeWhenProvider tellMeWhenProvider;
            private string userId;
            CreateObservationTask task = null;

            public CreateObservationTaskListener(TellMeWhenProvider tellMeWhenProvider, string userId)
            {
                this.tellMeWhenProvider = tellMeWhenProvider;
                this.userId = userId;
                task = null;

            }

            public void setTask(CreateObservationTask task)
            {

                this.task = task;

            }


            public void onExecutionFailed(Exception exception)
            {
                log.debug("Execution has failed for user:" + userId, exception);
                task = null;
            }

            public void onExecutionStopped(int attempts)
            {
                log.debug("The task has been stopped for user: " + userId + " after " + attempts + " attempts");
                task = null;
            }

            /// <summary>
            /// A result that is not a string gives a null id. The refresh afterwards is subject to
            /// the 30-second gate like any other.
            /// </summary>
            public void onExecutionSucceeded(object result)
            {
                String observationId = result as String;
                log.info("creation of observation successful, observationId = " + observationId);
                tellMeWhenProvider.updateObservationForUser(userId, observationId);
                tellMeWhenProvider.startGetObservations();
                task = null;
            }
        }

        /// <summary>
        /// Relays the outcome of GetTellMeWhenObservationsTask; only success changes provider
        /// state.
        /// </summary>
        class GetObservationsTaskListener : TaskExecutionListener
        {
            private static LogDispatcher log = LogDispatcher.Instance;
            private TellMeWhenProvider tellMeWhenProvider;
            GetTellMeWhenObservationsTask task = null;

            public GetObservationsTaskListener(TellMeWhenProvider tellMeWhenProvider)
            {
                this.tellMeWhenProvider = tellMeWhenProvider;
                task = null;

            }

            public void setTask(GetTellMeWhenObservationsTask task)
            {

                this.task = task;

            }


            public void onExecutionFailed(Exception exception)
            {
                log.error("Execution has failed {0}", exception);
                task = null;
            }

            public void onExecutionStopped(int attempts)
            {
                log.debug("The task has been stopped after " + attempts + " attempts");
                task = null;
            }

            /// <summary>
            /// A result that is not an Observation array arrives as null, which clears the
            /// observation id of every entry.
            /// </summary>
            public void onExecutionSucceeded(object result)
            {
                log.info("getObservations successful.");
                Observation[] observations = result as Observation[];
                tellMeWhenProvider.addObservationForUsers(observations);
                task = null;
            }
        }

        /// <summary>
        /// Carries the user it was created for through to addObservationForUsers, which picks the
        /// entry by the contacts' own user id instead.
        /// </summary>
        class FindContactByUserIdTaskListener : TaskExecutionListener
        {
            private static LogDispatcher log = LogDispatcher.Instance;
            private TellMeWhenProvider tellMeWhenProvider;
            private string user = null;
            FindContactByUserIdTask task = null;

            public FindContactByUserIdTaskListener(string user, TellMeWhenProvider tellMeWhenProvider)
            {
                this.tellMeWhenProvider = tellMeWhenProvider;
                this.user = user;
                task = null;

            }

            public void setTask(FindContactByUserIdTask task)
            {

                this.task = task;

            }


            public void onExecutionFailed(Exception exception)
            {
                log.error("FindContactByUserId has failed {0}", exception);
                task = null;
            }

            public void onExecutionStopped(int attempts)
            {
                log.debug("FindContactByUserId has been stopped after " + attempts + " attempts");
                task = null;
            }

            public void onExecutionSucceeded(object result)
            {
                log.info("FindContactByUserId successful.");
                Contact[] contacts = result as Contact[];
                tellMeWhenProvider.addObservationForUsers(user, contacts);
                task = null;
            }
        }

        #endregion

        /// <summary>
        /// Lets another component mirror each observation list. addObservationForUsers calls it
        /// with the raw array, which can be null.
        /// </summary>
        public interface ISimpleCallback
        {
            void setObservations(Observation[] observations);
        }
    }
}
