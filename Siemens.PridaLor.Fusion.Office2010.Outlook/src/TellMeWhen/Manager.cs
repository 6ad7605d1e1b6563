/*
 * Keeps a local cache of tell-me-when observations, creates and deletes them for a contact
 * address, and reports every result to the explorer preview listener and to each fusion region. A
 * single instance gets its contact, presence and tell-me-when delegates from their factories and
 * subscribes to the tell-me-when delegate's created, condition-met and expired events: a created
 * event adds a cache entry, and the other two remove one. handleTMWForUser works as a toggle. When
 * the address has no cached entry it checks permission, contact and presence, then runs a create
 * task. When an entry exists it asks for confirmation and runs a delete task. The task completion
 * handlers update the cache and notify the UI, and updateTmwCache separately keeps the
 * address-name cache in step with the address being handled.
 */
using System;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using System.Windows.Forms;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.TellMeWhen
{
    class Manager
    {
        #region Private instance variables
		protected global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

        /// <summary>
        /// Built by the static initializer when the type is first used, so the private constructor,
        /// with its factory lookups and event registration, runs once per application domain.
        /// </summary>
        private static readonly Manager instance = new Manager();
        private ContactDelegate contactDelegate;
        private PresenceDelegate presenceDelegate;
        private TellMeWhenDelegate tmwDelegate;
        /// <summary>
        /// Holds Entry objects that can be looked up by address or by observation id; every create
        /// and delete path below reads or changes it.
        /// </summary>
        private Cache cache = new Cache();
        /// <summary>
        /// Adapter registered with the tell-me-when delegate; its three events are routed into the
        /// handlers in the event handler region.
        /// </summary>
        private SimpleTellMeWhenEventAdapter tmwExternalEventsListener;
        private ITMWListener explorerPreviewListener = null;
        /// <summary>
        /// Guards only reads and writes of explorerPreviewListener.
        /// </summary>
        private object guiLocker = new object();
        #endregion

        #region Public home grown properties
        public static Manager Instance
        {
            get { return Manager.instance; }
        }

        public ITMWListener ExplorerPreviewListener
        {
            get
            {
                // The same lock is used for get and set, so a reader never sees a listener
                // reference while another thread is assigning it.
                lock (guiLocker)
                {
                    return explorerPreviewListener;
                }
            }
            set
            {
                lock (guiLocker)
                {
                    explorerPreviewListener = value;
                }
            }
        }
        #endregion



        #region Constructor
        private Manager()
        {
            cache.verify();

            contactDelegate = ContactDelegateFactory.getInstance();
            presenceDelegate = PresenceDelegateFactory.getInstance();
            tmwDelegate = TellMeWhenDelegateFactory.getInstance();
            tmwExternalEventsListener = new SimpleTellMeWhenEventAdapter();
            // OnCreated leads to a cache add, while OnConditionMet and OnExpired both lead to
            // removal, because either way the observation no longer exists.
            tmwExternalEventsListener.OnCreated += new SimpleTellMeWhenEventAdapter.TMWEventDelegate(tmwExternalEventsListener_OnCreated);
            tmwExternalEventsListener.OnConditionMet += new SimpleTellMeWhenEventAdapter.TMWEventDelegate(tmwExternalEventsListener_OnConditionMet);
            tmwExternalEventsListener.OnExpired += new SimpleTellMeWhenEventAdapter.TMWEventDelegate(tmwExternalEventsListener_OnExpired);

            // Registration comes after all three handlers are attached, so any event the delegate
            // raises already finds them in place.
            tmwDelegate.addTellMeWhenEventListener(tmwExternalEventsListener);
        }
        #endregion



        #region Public methods
        public bool isTMWSetForUser(ICommunicationAddress address)
        {
            // A null address counts as "not set"; otherwise the check goes through the string
            // overload.
            if (address == null) return false;
            return this.isTMWSetForUser(address.getPridaLorAddress());
        }

        public bool isTMWSetForUser(string pridaLorAddress)
        {
            // A null, empty or whitespace address returns false without touching the cache.
            if (String.IsNullOrWhiteSpace(pridaLorAddress)) return false;
            Entry e = cache.getByPridaLorAddress(pridaLorAddress);
            return e != null;
        }

        /// <summary>
        /// Returns null when no entry is cached for the address.
        /// </summary>
        public Entry getByPridaLorAddress(string pridalorAddress)
        {
            return cache.getByPridaLorAddress(pridalorAddress);
        }


        public UserPresenceInfoForUser getUserPresenceInfo(string user)
        {
            // The delegate takes an array of users, so the single user is wrapped and only the
            // first result is used.
            string[] users = { user };

            UserPresenceInfoForUser[] userPresenceInfoArray = presenceDelegate.getPresenceInfoForUser(users);
            // A null reply from the delegate is passed on as null; callers treat it as presence
            // not yet known.
            if (null == userPresenceInfoArray)
            {
                return null;
            }
            return userPresenceInfoArray[0];
        }


        public bool canMonitorUserPresence(string user)
        {
            // The ACL lookup decides whether presence may be observed; the permission is logged
            // for both outcomes.
            Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.ACLInfo aclInfo = presenceDelegate.getACL(user);

            if (null == aclInfo)
            {
                log.info("presenceDelegate returned null for acl of user: " + user);
                return false;
            }
            else
            {
                log.info("presenceDelegate returned " + (aclInfo.getPermission()).ToString() + " for acl of user: " + user);
            }

            // Only PRESENCE_ACL_ALLOW permits monitoring; any other permission, like a null ACL,
            // returns false.
            return aclInfo.getPermission() == Permission.PRESENCE_ACL_ALLOW;
        }

        public Boolean statusIsAvailable(int status)
        {
            // Returns true for status ids 2001 and 1001 and false for every other id, including
            // 2000, the default that handleTMWForUser uses when no status is found.
            if (status == 2001 || 
                status == 1001 || 
                status == 1001)
                return true;
            else
                return false;
        }

        public void handleTMWForUser(ICommunicationAddress address)
        {
            // The name-cache update is queued before any validation, so it runs on a thread-pool
            // thread even when the request is rejected below; updateTmwCache returns at once for a
            // null address.
            System.Threading.ThreadPool.QueueUserWorkItem(updateTmwCache, address);

            //Check if there is an address that we can work with
            if (address == null || String.IsNullOrEmpty(address.getPridaLorAddress()))
            {
                // A null address and an address without an id get different messages; only the
                // second can show the contact's name.
                if (address == null)
                {
                    log.debug("address is null");
                    MessageBox.Show(
                        Resources.AddinResources.RegionErrorTMW,
                        Resources.AddinResources.RegionErrorNotPossibleTMW,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);

                }
                else
                {
                    log.debug("pridalor id is null or empty: " + address.getName());
                    MessageBox.Show(
                        Resources.AddinResources.RegionErrorTMW + "\n" + address.getName(),
                        Resources.AddinResources.RegionErrorNotPossibleTMW,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    
                }
                return;
            }

            //Check and find if tmw already exists for user
            Entry entry = cache.getByPridaLorAddress(address.getPridaLorAddress());
            // No cached entry means this call creates an observation; an existing entry leads to
            // the delete branch further down.
            if (entry == null)
            {
                // Permission is checked first, so nothing is refreshed, added or asked when
                // presence may not be monitored.
                DialogResult result;
                //check if we can monitor the users status
                if (!canMonitorUserPresence(address.getPridaLorAddress()))
                {
                    //if we cannot monitor the user status inform the user about it
                    result = MessageBox.Show(
                        Resources.AddinResources.PresenceStatusDenied + "\n" + address.getName(),
                        Resources.AddinResources.RegionErrorNotPossibleTMW,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);


                    return;
                }

                //Create a new tellmewhen
                //first refresh cache to see if observation exists but delegate is not catching it (dork does not generate event!)
                cache.replace(tmwDelegate.getObservations());

                // The cache was just refreshed from the delegate's observation list, so an entry
                // found now exists remotely without having raised a created event. In that case
                // nothing is created; the else branch instead calls the create completion handler
                // with success so the cache and all listeners are brought back in step.
                entry = cache.getByPridaLorAddress(address.getPridaLorAddress());
                // Not found after the refresh either: if the address is missing from the contact
                // list, the user is asked whether to add it, and Cancel stops the whole request.
                if (entry == null)
                {
                    //If the contact does not exist, ask the user if it should be added.
                    if (null == contactDelegate.getContact(new ContactId(address.getPridaLorAddress(), "svc-contactlist")))
                    {
                        result = MessageBox.Show(
                            string.Format(
                            Resources.AddinResources.TMWAddNewContact+"\n{0}\n{1}", 
                            address.getName(), 
                            address.getPridaLorAddress()),
                            Resources.AddinResources.RegionErrorNotPossibleTMW,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Asterisk);

                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                        else
                        {
                            //Add Contact to contactlist
                            try
                            {
                                // A null result from addSystemContact is turned into an exception
                                // so it shares the catch block's logging, message and early
                                // return.
                                if (contactDelegate.addSystemContact(address.getPridaLorAddress()) == null)
                                    throw new Exception();
                            }
                            catch (Exception ex)
                            {
                                // A missing service is logged apart from other failures; both end
                                // in the same warning and return.
                                if (ex is Siemens.NorsaRio.Sdk.Osc.Common.Exception.SDKServiceNotFoundException)                                
                                    log.error("'AddContactRequest' is not implemented by ODC {0}", ex);                                
                                else
                                    log.error("exception adding contact {0}", ex);

                                result = MessageBox.Show(
                                    Resources.AddinResources.AddContactFailure,
                                    Resources.AddinResources.RegionErrorNotPossibleTMW,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }


                    // Presence is read after any contact add, so the status belongs to the contact
                    // that is now in the list.
                    UserPresenceInfoForUser userPresenceInfo = getUserPresenceInfo(address.getPridaLorAddress());

                    //Get the available Status of the Outlook Commun.
                    int pridalorStatus = 2000;

                    // data might not be synchronized yet!
                    if (null == userPresenceInfo)
                    {
                        log.debug("getUserPresenceInfo() returned null");
                    }
                    else if (null == userPresenceInfo.getUserPresenceStatus())
                    {
                        log.debug("getUserPresenceInfo().getUserPresenceStatus() returned null");
                    }
                    else
                    {
                        // Only a fully present status replaces the default 2000. If presence info
                        // or its status is null, the id stays 2000 and the check below stops the
                        // request.
                        pridalorStatus = userPresenceInfo.getUserPresenceStatus().getID();
                    }

                    log.debug("current presence status for user " + address.getPridaLorAddress() + " = " + pridalorStatus);

                    // A status still equal to the default means nothing was read, so no
                    // observation is created.
                    if (pridalorStatus == 2000)
                    {
                        log.warning("ignoring TMW request because user presence is unknown, " + address.getPridaLorAddress());
                        MessageBox.Show(
                            Resources.AddinResources.PresenceStatusDenied + "\n" + address.getName(),
                            Resources.AddinResources.RegionErrorNotPossibleTMW,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        return;
                    }
                    
                                            
                    //Determine if we already have the users presence and if not ask the user whether or not to get the presence

                    Boolean statusAvailable = statusIsAvailable(pridalorStatus);

                    // The dialog supplies the notification object, the expiry and the CreateTMW
                    // flag used below.
                    TMWDialog confirmationDialog = new TMWDialog();

                    confirmationDialog.UserName = address.getName();
                    confirmationDialog.UserEmail = address.getEmailAddress();
                    
                    //If so, just create it
                    //else ask the user if it is allowed
                    if (statusAvailable == false)
                        confirmationDialog.ShowDialog();
                    else
                        confirmationDialog.CreateTMW = true;

                    // CreateTMW is set directly when the status is available; otherwise it holds
                    // the user's choice from the dialog.
                    if (confirmationDialog.CreateTMW == true)
                    {
                        // The target state comes from the current deployment mode; see
                        // statusFactory.
                        UserPresenceState state = statusFactory();

                        // Create tell-me-when observation
                        Notification notification = confirmationDialog.getNotificationObject();
                        string expiration = confirmationDialog.Expires.ToString();
                        // The entry starts with an empty observation id; it is handed to the task
                        // listener, and CreateObservationListener_TaskCompleted adds the entry it
                        // receives to the cache on success.
                        entry = new Entry(address.getPridaLorAddress(), "", notification.getNotificationType(), confirmationDialog.Expires.ToString(), address);

                        // Set task listener
                        CreateObservationTaskListener taskListener = new CreateObservationTaskListener(entry);
                        // The completion handler updates the cache and tells the preview listener
                        // and every region, whatever the outcome.
                        taskListener.TaskCompleted += CreateObservationListener_TaskCompleted;

                        // Create observation task
                        Siemens.NorsaRio.Sdk.Osc.Tasks.CreateObservationTask createObservationTask =
                            new Siemens.NorsaRio.Sdk.Osc.Tasks.CreateObservationTask(address.getPridaLorAddress(), notification, state, expiration, taskListener);

                        // Run task
                        createObservationTask.run();
                    }
                }
                else
                {
                    // Force task completed handler to send re-sync messages
                    CreateObservationListener_TaskCompleted(true, null, entry);
                }
            }
            else
            {
                // Before deleting, the cache is refreshed so the decision rests on the delegate's
                // current list and not on a stale entry.
                cache.replace(tmwDelegate.getObservations());

                Entry e = cache.getByPridaLorAddress(address.getPridaLorAddress());
                // If the observation is gone remotely, the delete completion handler is called
                // with success and the old entry, which removes it from the cache by its
                // observation id and updates all listeners without asking the user.
                if (null == e)
                {
                    // Force task completed handler to send re-sync messages
                    DeleteObservationListener_TaskCompleted(true, null, entry);
                    return;
                }

                //Delete tellmewhen and associated contact
                DialogResult deleteTMW = MessageBox.Show(
                    Resources.AddinResources.TMWDeactivateConfirmation + "\n" + entry.User, 
                    Resources.AddinResources.TellMeWhen, 
                    MessageBoxButtons.OKCancel, 
                    MessageBoxIcon.Question);

                // The refreshed entry e replaces the old one, so the delete task gets the
                // observation id from the delegate's current list.
                if (deleteTMW == DialogResult.OK)
                {
                    entry = e;

                    // Set task listener
                    DeleteObservationTaskListener taskListener = new DeleteObservationTaskListener(entry);
                    taskListener.TaskCompleted += DeleteObservationListener_TaskCompleted;

                    // Create delete observation task
                    Siemens.NorsaRio.Sdk.Osc.Tasks.DeleteObservationTask deleteObservationTask =
                        new Siemens.NorsaRio.Sdk.Osc.Tasks.DeleteObservationTask(entry.ObservationId, taskListener);

                    // Run task
                    deleteObservationTask.run();
                }
            }
        }

        /// <summary>
        /// Update TMW cache.
        /// </summary>
        /// <param name="o">ICommunicationAddress object</param>
        public void updateTmwCache(object o)
        {
            // The method is a thread-pool callback, so its argument arrives as an object; anything
            // that isn't an ICommunicationAddress ends the method.
            ICommunicationAddress commAddr = o as ICommunicationAddress;

            if(commAddr == null)
            {
                return;
            }

            if (commAddr != null)
            {
                // Cache for raw Exchange address -> PridaLor address
                string rawExchangeAddress = commAddr.getRawAddress();
                // Raw address mapping: a new entry is always written, even when the PridaLor
                // address is empty.
                if (rawExchangeAddress != null && rawExchangeAddress.Length > 0)
                {
                    PridaLorNamesCache pridaLorNamesCache = PridaLorNamesCache.Instance;

                    // The raw address is the key; the stored value is the id last mapped to it, if
                    // any.
                    string pridaLorAddr = pridaLorNamesCache.getPridaLorID(rawExchangeAddress);
                    // No usable stored id means a new mapping is written.
                    if (String.IsNullOrWhiteSpace(pridaLorAddr))
                    {
                        // Create cache entry
                        pridaLorNamesCache.updateCache(rawExchangeAddress, commAddr.getPridaLorAddress());
                    }
                    else
                    {
                        // Update existing cache entry
                        if (pridaLorAddr != commAddr.getPridaLorAddress())
                        {
                            // Own PridaLor id -> notinpridalor is only possible if address not empty
                            if ((pridaLorAddr != "notinpridalor") ||
                                (!String.IsNullOrWhiteSpace(commAddr.getPridaLorAddress())))
                            {
                                // A differing stored id is overwritten unless it is
                                // "notinpridalor" and the new id is blank. For example, stored
                                // "notinpridalor" with new "" keeps the stored value; stored
                                // "notinpridalor" with new "userA" becomes "userA"; stored "userB"
                                // with new "" becomes "".
                                pridaLorNamesCache.updateCache(rawExchangeAddress, commAddr.getPridaLorAddress());
                            }
                        }
                    }
                }

                // Cache for exchange email address -> PridaLor address (workaround for 15_00 dongle client "notinpridalor" replacement)
                rawExchangeAddress = commAddr.getEmailAddress();
                // The email address gets the same create-or-update rules as the raw address above,
                // as a second key to the same id.
                if (rawExchangeAddress != null && rawExchangeAddress.Length > 0)
                {
                    PridaLorNamesCache pridaLorNamesCache = PridaLorNamesCache.Instance;

                    string pridaLorAddr = pridaLorNamesCache.getPridaLorID(rawExchangeAddress);
                    if (String.IsNullOrWhiteSpace(pridaLorAddr))
                    {
                        // Create cache entry
                        pridaLorNamesCache.updateCache(rawExchangeAddress, commAddr.getPridaLorAddress());
                    }
                    else
                    {
                        // Update existing cache entry
                        if (pridaLorAddr != commAddr.getPridaLorAddress())
                        {
                            // Own PridaLor id -> notinpridalor is only possible if address not empty
                            if ((pridaLorAddr != "notinpridalor") ||
                                (!String.IsNullOrWhiteSpace(commAddr.getPridaLorAddress())))
                            {
                                pridaLorNamesCache.updateCache(rawExchangeAddress, commAddr.getPridaLorAddress());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The listener sends the returned observations to ObservationListener_TaskCompleted, which
        /// adds them to the cache.
        /// </summary>
        public void initializeObservationsAsync()
        {
            // Set task listener
            GetObservationsTaskListener taskListener = new GetObservationsTaskListener();
            taskListener.TaskCompleted += ObservationListener_TaskCompleted;
 
            // Create task
            Siemens.NorsaRio.Sdk.Osc.Tasks.GetTellMeWhenObservationsTask getObservationTask =
                new Siemens.NorsaRio.Sdk.Osc.Tasks.GetTellMeWhenObservationsTask(taskListener);

            // Run task
            getObservationTask.run();
        }
        #endregion



        #region Event handler
        private void updateUIOnRemoval(string observationId, string userId)
        {
            // The entry is fetched before removal so the listeners still get it; when the id is
            // unknown they get null.
            Entry entry = cache.getByObservationId(observationId);
            cache.removeByObservationId(observationId);

            if (this.ExplorerPreviewListener != null)
            {
                this.ExplorerPreviewListener.onTMWDeleteCompleted(true, "", entry);
            }

            foreach (Regions.FusionRegion fr in Regions.FusionRegionManager.Instance.ToArray())
            {
                fr.onTMWDeleteCompleted(true, "", entry);
            }
        }

        private void updateUIOnCreation(string observationId, string userId)
        {
            Entry entry = cache.getByObservationId(observationId);
            // An observation already cached under this id is ignored, so a repeated created event
            // doesn't add a duplicate or notify twice.
            if (entry != null) return;

            // The event carries only the two ids, so the entry uses STATUS_AVAILABLE and has no
            // expiry or communication address.
            entry = new Entry(userId, observationId, NotificationType.STATUS_AVAILABLE, null, null);
            cache.add(entry);

            if (this.ExplorerPreviewListener != null)
            {
                this.ExplorerPreviewListener.onTMWCreateCompleted(true, "", entry);
            }

            foreach (Regions.FusionRegion fr in Regions.FusionRegionManager.Instance.ToArray())
            {
                fr.onTMWCreateCompleted(true, "", entry);
            }

        }

        private void ObservationListener_TaskCompleted(bool success, Observation[] observations)
        {
            // On failure or a null array the cache is left as it is and no listener is told.
            if (success && observations != null)
            {
                // Add observations to the cache
                cache.add(observations);
            }
        }

        private void CreateObservationListener_TaskCompleted(bool success, string failMessage, Entry observation)
        {
            // A successful create with a null entry only notifies; a failure shows the task's
            // message and still notifies, so each listener can reset its state.
            if (success)
            {
                if (observation != null)
                {
                    cache.add(observation);
                }
            }
            else
            {
                MessageBox.Show(
                    failMessage,
                    Resources.AddinResources.RegionErrorNotPossibleTMW,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }

            // The preview listener is read through the locked property once for the check and once
            // for the call.
            if (this.ExplorerPreviewListener != null)
            {
                this.ExplorerPreviewListener.onTMWCreateCompleted(success, failMessage, observation);
            }

            foreach (Regions.FusionRegion fr in Regions.FusionRegionManager.Instance.ToArray())
            {
                fr.onTMWCreateCompleted(success, failMessage, observation);
            }
        }

        private void DeleteObservationListener_TaskCompleted(bool success, string failMessage, Entry observation)
        {
            // A successful result with an entry removes it by observation id. Any other case,
            // including success with a null entry, shows the generic failure message, and the
            // listeners are told either way.
            if (success && observation != null)
            {
                cache.removeByObservationId(observation.ObservationId);
            }
            else
            {
                MessageBox.Show("Failed to delete tell-me-when.", Resources.AddinResources.TellMeWhen);
            }

            if (this.ExplorerPreviewListener != null)
            {
                this.ExplorerPreviewListener.onTMWDeleteCompleted(success, failMessage, observation);
            }

            foreach (Regions.FusionRegion fr in Regions.FusionRegionManager.Instance.ToArray())
            {
                fr.onTMWDeleteCompleted(success, failMessage, observation);
            }
        }

        void tmwExternalEventsListener_OnCreated(string observationId, string userId)
        {
            // Created events from the delegate go through the same path as locally created
            // entries, so the regions show them too.
            updateUIOnCreation(observationId, userId);
        }

        void tmwExternalEventsListener_OnExpired(string observationId, string userId)
        {
            // An expired observation is removed from the cache and the UI like a deleted one.
            updateUIOnRemoval(observationId, userId);
        }

        void tmwExternalEventsListener_OnConditionMet(string observationId, string userId)
        {
            // Once the condition is met the observation is treated as finished and removed in the
            // same way.
            updateUIOnRemoval(observationId, userId);
        }
        #endregion

        #region Methods
        private static UserPresenceState statusFactory()
        {
            PridaLorUserPresenceState state = PridaLorUserPresenceState.USER_STATUS_AVAILABLE;

            // CM maps to OCS_USER_STATUS_ONLINE, Xpressions to ST_USER_STATUS_ACTIVE, and
            // FreeStanding or any other mode to USER_STATUS_AVAILABLE, so the initial value is
            // always overwritten.
            switch (Provider.PresenceProvider.getInstance().currentmode)
            {
                case DeploymentMode.CM:
                    state = PridaLorUserPresenceState.OCS_USER_STATUS_ONLINE;
                    break;
                case DeploymentMode.Xpressions:
                    state = PridaLorUserPresenceState.ST_USER_STATUS_ACTIVE;
                    break;
                case DeploymentMode.FreeStanding:
                default:
                    state = PridaLorUserPresenceState.USER_STATUS_AVAILABLE;
                    break;
            }
            // A new UserPresenceState is built from the chosen state's id and name for the create
            // task.
            return new UserPresenceState(state.getID(), state.getName());
        }
#endregion
    }
}
