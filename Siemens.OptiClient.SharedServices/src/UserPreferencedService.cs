/*
 * Client-side user-preference service that stores, reads and deletes key/value pairs per scope for
 * the connected user through a UserPreferencesManagement instance. When the provider reports
 * Connected, a delayed thread runs Start, which loops until a license is accepted and then starts
 * a second thread running StartServiceTask. StartServiceTask creates the manager, retrying with
 * growing random delays while the provider keeps the connection, and then marks the service
 * connected. Save, Get and Delete all reach the server through the m_managementUserPreferences
 * field and do nothing, or return null, while it is still unset. Disconnected clears IsConnected,
 * removes the info item and stops both threads.
 */
using System.Collections.Generic;
using System.Collections;
using System.Threading;

using Siemens.Diagnostics;
using Siemens.Platform.Licensing;
using Siemens.Runtime;
using Siemens.Runtime.Threading;

using Siemens.Symphonia.Services.UserPreferencesWebService;
using Siemens.Symphonia.Services.UserPreferencesService;
using Siemens.Symphonia.Services;
using Siemens.OptiClient.Common.ComponentInfo;

using Siemens.OptiClient.UserPreferencesService;

namespace Siemens.OptiClient.SharedServices
{
    #region Classes

    /// <summary>
    /// Holds a preferred outgoing device ID and an incoming device type and ID as three independent
    /// values, with no behaviour beyond the plain properties.
    /// </summary>
    internal class IncomingOutgoingDeviceInfo
    {
        private string preferredDeviceIDForOutgoingCallvar;
        private int preferredDeviceTypeForIncomingCallIDvar;
        private string preferredDeviceIDforIncomingCallvar;

        #region Public Methods

        public string PreferredDeviceIDForOutGoingCall
        {
            get { return preferredDeviceIDForOutgoingCallvar; }
            set { preferredDeviceIDForOutgoingCallvar = value; }
        }

        public int PreferredDeviceTypeForIncominCall
        {
            get { return preferredDeviceTypeForIncomingCallIDvar; }
            set { preferredDeviceTypeForIncomingCallIDvar = value; }
        }

        public string PreferredDeviceIDForIncominCall
        {
            get { return preferredDeviceIDforIncomingCallvar; }
            set { preferredDeviceIDforIncomingCallvar = value; }
        }

        #endregion

    }

    #endregion

    /// <summary>
    /// The client side of the preference service.
    /// </summary>
    public class UserPreferencesService : Siemens.OptiClient.UserPreferencesService.UserPreferencesService
    {
        #region Constants

        /// <summary>
        /// These texts are read through Lng.GetString with a section, a key and a default text,
        /// once when the class is first used; the defaults are the texts passed here.
        /// </summary>
        private static readonly string l_sDisconnectText = Lng.GetString("UserPreferencesServiceService", "DisconnectText.Text", "UserPreferencesService is not connected");
        private static readonly string l_sDisconnectSolutionText = Lng.GetString("UserPreferencesServiceService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        private static readonly string l_sConnectionProblemText = Lng.GetString("UserPreferencesServiceService", "ConnectionProblemText.Text", "UserPreferencesService service has lost the connection to the PridaLor server.");


        /// <summary>
        /// The text for the missing license plugin.
        /// </summary>
        private static string l_sErrorNoLicensePluginText = Lng.GetString("UserPreferencesServiceService", "errorNoLicensePlugin.Text", "Das Lizensierungsmodul konnte nicht gefunden werden.");
        /// <summary>
        /// The solution text for the missing license plugin.
        /// </summary>
        private static string l_sErrorNoLicensePluginSolution = Lng.GetString("UserPreferencesServiceService", "errorNoLicensePlugin.Solution", "Fügen Sie das Lizensierungsmodul hinzu.");

        /// <summary>
        /// The text for a license that is not available or not valid.
        /// </summary>
        private static string l_sErrorNoLicenseText = Lng.GetString("UserPreferencesServiceService", "errorNoLicense.Text", "Die Lizenz ist nicht verfügbar oder gültig.");

        #endregion

        #region Internal State

        /// <summary>
        /// Store the reference to my own component state
        /// </summary>
        private InfoItem m_Infoitem = new InfoItem("UserPreferencesServiceService", ComponentStates.Ok, "", "");

        /// <summary>
        /// The log on/off service provider.
        /// </summary>
        private SharedServicesProvider m_provider;

        /// <summary>
        /// Sink for update events and other service commands.
        /// </summary>
        private EventBrokerService m_serviceEventBroker;

        /// <summary>
        /// Thread for delayed start of service management.
        /// </summary>
        private StartDelegateThread m_StartServiceTaskThread;

        /// <summary>
        /// Thread for delayed start.
        /// </summary>
        private StartDelegateThread m_StartDelegateThread;

        /// <summary>
        /// The 'Service Management Controller' for user preferences.
        /// </summary>
        private UserPreferencesManagement m_managementUserPreferences;

        #endregion

        #region Public Members

        /// <summary>
        /// Construction.
        /// </summary>
        public UserPreferencesService(Siemens.OptiClient.Plugins.Providers.Provider provider, EventBrokerService eventBrokerService) : base(provider, "SharedServices.UserPreferencesService", "SharedServices.UserPreferencesService", false)
        {
            // TWE and TWL write entry and leave markers to the trace, so every public method here
            // is bracketed the same way.
            TWE("UserPreferencesService.ctor");
            try
            {
                // Store all critical info ... 
                m_provider = provider as SharedServicesProvider;
                // The cast uses 'as', so a provider of another type leaves m_provider null; the
                // subscription then throws, the catch passes the exception to Failure.DoException,
                // and neither thread is created.
                m_provider.Connected += new System.EventHandler(Provider_Connected);
                m_provider.Disconnected += Provider_Disconnected;
                m_serviceEventBroker = eventBrokerService;

                // This thread is only created here; Start launches it once a license has been
                // accepted, so the server connection is never tried before the license check.
                m_StartServiceTaskThread = new StartDelegateThread("UserPreferencesServiceStartServiceTaskThread", ThreadPriority.BelowNormal, 5000, new MethodDelegate(StartServiceTask));

                // Started from Provider_Connected on every connect, so each reconnect runs the
                // license check again before the service task.
                m_StartDelegateThread = new StartDelegateThread("UserPresenceServiceStartDelegateThread", ThreadPriority.BelowNormal, 3000, new MethodDelegate(Start));
            }
            catch (System.Exception ex)
            {
                Failure.DoException(ex);
            }
            TWL("UserPreferencesService.ctor");
        } //UserPreferencesService

        /// <summary>
        /// Stores one key/value pair for defined scope.
        /// </summary>
        /// <param name="sScope">The scope.</param>
        /// <param name="pair">The pair.</param>
        public override void Save(string sScope, KeyValuePair pair)
        {
            // A single pair is wrapped in a one-element array so that the merge and write logic of
            // the array overload is the only write path.
            TWE("Save", "Scope = '" + sScope + "' - Key = '" + pair.Key + "' - Values = '" + pair.Values + "'");

            // The list only wraps the pair; the array overload sees exactly one element.
            List<KeyValuePair> aPairs = new List<KeyValuePair>();
            aPairs.Add(pair);
            Save(sScope, aPairs.ToArray());
            TWL("Save");

        } //Save

        /// <summary>
        /// Stores an array of key/value pairs for defined scope.
        /// </summary>
        /// <param name="sScope">The scope.</param>
        /// <param name="aPairs">The array of pairs.</param>
        public override void Save(string sScope, KeyValuePair[] aPairs)
        {
            TWE("Save", "Scope = '" + sScope + "'");
            // The manager is assigned inside StartServiceTask before its first connection attempt,
            // so this check only covers the time before that; a non-null manager may still be
            // unconnected.
            if (m_managementUserPreferences == null)
            {
                TWL("Save", "false, mamanagement is null");
                return;
            }

            // Each public pair is copied into a transport DTO; the key and values references are
            // taken over as they are.
            List<KeyValuesPairDTO> aKeyValuesPair = new List<KeyValuesPairDTO>();
            foreach (KeyValuePair pair in aPairs)
            {
                KeyValuesPairDTO test = new KeyValuesPairDTO();
                test.key = pair.Key;
                test.values = pair.Values;
                aKeyValuesPair.Add(test);
            }

            //
            // Get User/Scope from UserPreferences DB. 
            // If the User/Scope exists, modify the DB entry, 
            // otherwise create one with this User/Scope and the donated keyValuePairs
            //

            UserPreferencesDTO userPreferencesDTO = null;
            // The identity is rebuilt from the provider's current connection on every call, so a
            // change of user takes effect on the next save.
            UserIdentityDTO userIdentity = new UserIdentityDTO();
            userIdentity = GetUserIdentity();

            // The whole scope is read first because ModifyOrCreate writes a complete DTO, and a
            // partial DTO would drop the pairs already stored.
            UserPreferencesDtoResultArgs result = m_managementUserPreferences.Retrieve(sScope, userIdentity);

            // An empty retrieve means "scope not stored yet": a fresh DTO holding only the new pairs
            // is built. A failed retrieve writes nothing, so the stored scope is not replaced by
            // just these pairs.
            if (result.Successful && (result.UserPreferencesDTO != null))
            {
                userPreferencesDTO = result.UserPreferencesDTO;
                // Merge rule: each new pair removes any stored pair with the same key and is
                // appended. Example: stored {a:1, b:2}, saving {b:3, c:4} gives {a:1, b:3, c:4}. A
                // replaced key moves to the end, and if the input repeats a key, the later pair
                // wins.
                List<KeyValuesPairDTO> mergedPairs = new List<KeyValuesPairDTO>(userPreferencesDTO.keyValuePairs ?? new KeyValuesPairDTO[0]);
                foreach (KeyValuesPairDTO newPair in aKeyValuesPair)
                {
                    // Keys are matched with ==, an exact ordinal string comparison.
                    mergedPairs.RemoveAll(existing => existing.key == newPair.key);
                    mergedPairs.Add(newPair);
                }
                userPreferencesDTO.keyValuePairs = mergedPairs.ToArray();
            }
            else if (result.Successful)
            {
                // The new DTO needs user, scope and pairs set, because ModifyOrCreate uses it to
                // create the entry.
                userPreferencesDTO = new UserPreferencesDTO();
                userPreferencesDTO.userId = GetUserIdentity();
                userPreferencesDTO.keyValuePairs = aKeyValuesPair.ToArray();
                userPreferencesDTO.scope = sScope;
            }
            else
            {
                // A failed read shows its problem and solution texts through the info item, so the
                // user sees the error even though Save returns no result.
                m_Infoitem.ChangeTo(ComponentStates.Error, result.ProblemText, result.SolutionText);
                TWL("Save", "false, retrieve failed");
                return;
            }

            // One call writes the whole merged scope; a failure is reported through the info item
            // only, and the method returns normally.
            ServiceResultArgs resultUserPreferences = m_managementUserPreferences.ModifyOrCreate(userPreferencesDTO);

            if (!resultUserPreferences.Successful)
            {
                m_Infoitem.ChangeTo(ComponentStates.Error, resultUserPreferences.ProblemText, resultUserPreferences.SolutionText);
            }

            TWL("Save");
        } //Save

        /// <summary>
        /// Returns a key/value pair for defined scope.
        /// </summary>
        /// <param name="sScope">The scope.</param>
        /// <param name="sKey">
        /// The key wich can be searched in a special scope.
        /// </param>
        /// <returns></returns>
        public override KeyValuePair Get(string sScope, string sKey)
        {
            #region Logging

            TWE("Get", "Scope = '" + sScope + "' - Key = '" + sKey + "'");

            #endregion

            // Null here means "not available", the same value returned for an unknown scope or
            // key.
            if (m_managementUserPreferences == null) { return null; }

            // The full scope is fetched from the server on every call; nothing is cached, so each
            // Get is one round trip.
            UserPreferencesDtoResultArgs result = m_managementUserPreferences.Retrieve(sScope, GetUserIdentity());
            if (!result.Successful || (result.UserPreferencesDTO == null) ) { return null; }

            //
            // Search for key and return value. default mechanism...
            //
            UserPreferencesDTO userPreferencesDTO = result.UserPreferencesDTO;
            // A stored scope with a null pair array is treated as empty, as Save does.
            if (userPreferencesDTO.keyValuePairs == null) { userPreferencesDTO.keyValuePairs = new KeyValuesPairDTO[0]; }
            // A linear search that returns the first stored pair with a matching key; later
            // duplicates are never reached.
            for (int i = 0; i < userPreferencesDTO.keyValuePairs.Length; i++)
            {
                // String.CompareTo is a culture-sensitive comparison, unlike the == used when Save
                // merges keys.
                if (userPreferencesDTO.keyValuePairs[i].key.CompareTo(sKey) == 0)
                {
                    KeyValuePair returnPair = new KeyValuePair();
                    returnPair.Key = userPreferencesDTO.keyValuePairs[i].key;
                    returnPair.Values = userPreferencesDTO.keyValuePairs[i].values;

                    #region Logging

                    TWL("Get", "Key = '" + returnPair.Key + "'");

                    #endregion

                    return returnPair;
                }
            }

            #region Logging

            TWL("Get");

            #endregion

            // Also reached when the scope exists but holds no matching key, so callers cannot tell
            // "no scope" from "no key".
            return null;
        } //Get

        /// <summary>
        /// Returns an array of key/value pairs for defined scope.
        /// </summary>
        /// <param name="sScope">The scope.</param>
        /// <returns></returns>
        public override KeyValuePair[] Get(string sScope)
        {
            #region Logging

            TWE("Get", "Scope = '" + sScope + "'");

            #endregion

            // Returns null for "manager not ready", "read failed" and "scope not stored", but an
            // empty array for a stored scope without pairs.
            if (m_managementUserPreferences == null) { return null; }

            UserPreferencesDtoResultArgs result = m_managementUserPreferences.Retrieve(sScope, GetUserIdentity());
            if (!result.Successful || (result.UserPreferencesDTO == null)) { return null; }

            UserPreferencesDTO userPreferencesDTO = result.UserPreferencesDTO;
            // Normalising a null pair array gives callers an empty array instead of null for a
            // stored but empty scope.
            if (userPreferencesDTO.keyValuePairs == null) { userPreferencesDTO.keyValuePairs = new KeyValuesPairDTO[0]; }
            // The result keeps the server's pair order and has exactly one entry per stored pair,
            // duplicates included.
            KeyValuePair[] returnPairs = new KeyValuePair[userPreferencesDTO.keyValuePairs.Length];
            for (int i = 0; i < userPreferencesDTO.keyValuePairs.Length; i++)
            {
                KeyValuePair pair = new KeyValuePair();
                pair.Key = userPreferencesDTO.keyValuePairs[i].key;
                pair.Values = userPreferencesDTO.keyValuePairs[i].values;
                returnPairs[i] = pair;
            }

            #region Logging

            TWL("Get");

            #endregion

            return returnPairs;
        } //Get
        
        /// <summary>
        /// Deletes one key/value pair of defined scope.
        /// </summary>
        /// <param name="sScope">The scope</param>
        /// <param name="sKey">The key</param>
        public override void Delete(string sScope, string sKey)
        {
            #region Logging

            TWE("Delete", "Scope = '" + sScope + "' - Key = '" + sKey + "'");

            #endregion

            // The single key becomes a one-element array so the filtering and write logic lives in
            // the array overload only.
            string[] aKeys = new string[1];
            aKeys[0] = sKey;
            Delete(sScope, aKeys);

            #region Logging

            TWL("Delete");

            #endregion

        } //Delete

        /// <summary>
        /// Deletes an array of key/value pairs.
        /// </summary>
        /// <param name="sScope">The scope</param>
        /// <param name="sKeys">The keys</param>
        public override void Delete(string sScope, string[] sKeys)
        {
            #region Logging

            TWE("Delete", "Scope = '" + sScope + "'");

            #endregion

            // Retrieve all data in this scope ... 
            KeyValuePair[] aList = Get(sScope);
            // Null covers a missing manager, a failed read and a scope that does not exist, so
            // deleting from an unknown scope is a silent no-op.
            if (aList == null)
            {
                TWL("Delete");
                return;
            }

            // Collect all pairs except the keys to delete
            ArrayList pairList = new ArrayList();

            // Every stored pair whose key equals any of the given keys is dropped, so stored
            // duplicates of a key all go. Example: stored {a, b, c}, keys {b, x} keeps {a, c}; a
            // key that is not stored, such as x, is simply ignored.
            for (int i = 0; i < aList.Length; i++)
            {
                bool delete = false;
                for (int j = 0; j < sKeys.Length; j++)
                {
                    // Matching uses the same culture-sensitive CompareTo as Get(scope, key).
                    if (aList[i].Key.CompareTo(sKeys[j]) == 0)
                    {
                        delete = true;
                    }
                }

                if (!delete)
                {
                    pairList.Add(aList[i]);
                }
            }

            // Store them again without the deleted keys
            if (aList.Length != pairList.Count)
            {
                // Only reached when at least one pair was removed; an empty key array or keys that
                // are not stored cause no write at all.
                KeyValuePair[] cleanedUpList = (KeyValuePair[])pairList.ToArray(typeof(KeyValuePair));
                // The remaining pairs are written over the stored scope in one call, so the stored
                // pairs stay in place if the write fails.
                UserPreferencesManagement management = m_managementUserPreferences;
                // The scope is read again to get the stored DTO with its user and scope set, which
                // ModifyOrCreate needs so that it updates the existing entry.
                UserPreferencesDtoResultArgs resultRetrieve = (management == null) ? null : management.Retrieve(sScope, GetUserIdentity());
                // If this second read fails or finds nothing, nothing is written and no error is
                // shown.
                if ((resultRetrieve != null) && resultRetrieve.Successful && (resultRetrieve.UserPreferencesDTO != null))
                {
                    List<KeyValuesPairDTO> remainingPairs = new List<KeyValuesPairDTO>();
                    foreach (KeyValuePair pair in cleanedUpList)
                    {
                        KeyValuesPairDTO remaining = new KeyValuesPairDTO();
                        remaining.key = pair.Key;
                        remaining.values = pair.Values;
                        remainingPairs.Add(remaining);
                    }
                    UserPreferencesDTO userPreferencesDTO = resultRetrieve.UserPreferencesDTO;
                    // The stored pair array is replaced outright by the filtered list built from
                    // the first read.
                    userPreferencesDTO.keyValuePairs = remainingPairs.ToArray();
                    // As in Save, a failed write goes to the info item and the method still
                    // returns normally.
                    ServiceResultArgs resultModify = management.ModifyOrCreate(userPreferencesDTO);
                    if (!resultModify.Successful)
                    {
                        m_Infoitem.ChangeTo(ComponentStates.Error, resultModify.ProblemText, resultModify.SolutionText);
                    }
                }
            }

            #region Logging

            TWL("Delete");

            #endregion

        } //Delete

        /// <summary>
        /// Deletes the entire scope incl. all data.
        /// </summary>
        /// <param name="sScope">The scope</param>
        public override void Delete(string sScope)
        {
            #region Logging

            TWE("Delete", "Scope = '" + sScope + "'");

            #endregion

            //
            // Get User/Scope from UserPreferences DB. 
            // If the User/Scope exists, delete the corresponding DB entry
            //
            if (m_managementUserPreferences != null)
            {
                ServiceResultArgs resultDelete;
                // Deletes the whole entry for this user and scope in one server call, without
                // reading it first.
                resultDelete = m_managementUserPreferences.Delete(sScope, GetUserIdentity());

                if (!resultDelete.Successful)
                {
                    m_Infoitem.ChangeTo(ComponentStates.Error, resultDelete.ProblemText, resultDelete.SolutionText);
                }
            }

            #region Logging

            TWL("Delete");

            #endregion

        } //Delete

        #endregion

        // access for the manager
        internal UserPreferencesManagement UserPreferencesManagement
        {
            // The property returns whatever manager is current; StartServiceTask replaces it on
            // each connection attempt, so a held reference can go stale.
            get { return m_managementUserPreferences; }
        }

        #region Private Members

        //
        // Method formwards user identity 
        //
        private UserIdentityDTO GetUserIdentity()
        {
            TWE("GetUserIdentity");
            UserIdentityDTO userIdentity = new UserIdentityDTO();
            // Only the fully qualified user ID is filled in; it is read from the provider's
            // connection parameters, so m_provider must be set.
            userIdentity.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
            TWL("GetUserIdentity", userIdentity.id);

            return userIdentity;
        } //GetUserIdentity

        /// <summary>
        /// Start method - check for pre-conditions
        /// </summary>
        private void Start()
        {
            TWE("UserPreferencesService, Start");
            // The loop ends only when a license is Valid or FeatureNotSupported; any other state
            // keeps it retrying with a delay.
            bool bLicenseOk = false;
            // license retry count
            int retryCount = 1;
            // license retry delay time start value (ms)
            int delayTimeFirstStart = 3000; //3s
            // license retry delay time end value (ms)
            int delayTimeEnd = 1000 * 60; //1min
            System.Random random = new System.Random();

            do // wait until licence is available
            {

                // The license service is looked up again on every pass, so a service registered
                // later is still found.
                Siemens.Platform.Licensing.ILicenseService licService = Siemens.Platform.Services.Service.GetService(typeof(Siemens.Platform.Licensing.ILicenseService)) as Siemens.Platform.Licensing.ILicenseService;
                if (licService != null)
                {
                    // A null license means the licensing plugin is missing; the info item shows an
                    // error and the loop tries again after the delay.
                    Siemens.Platform.Licensing.License license = licService.RequestLicense("Siemens.OptiClient.SharedServicesProvider.PresenceService");
                    if (license == null)
                    {
                        // No Plugin-Licence installed
                        m_Infoitem.ChangeTo(ComponentStates.Error, l_sErrorNoLicensePluginText, l_sErrorNoLicensePluginSolution);
                        TW("UserPreferencesService, Start - License == null");
                    }
                    else
                    {
                        // Valid and FeatureNotSupported both let the service start;
                        // FeatureNotSupported leaves the info item in Ok state while setting the
                        // license texts.
                        switch (license.State)
                        {
                            case Siemens.Platform.Licensing.LicenseState.Valid:
                                // OK
                                TW("UserPreferencesService, Start - Licensed");
                                bLicenseOk = true;
                                break;
                            case Siemens.Platform.Licensing.LicenseState.FeatureNotSupported:
                                m_Infoitem.ChangeTo(ComponentStates.Ok, l_sErrorNoLicensePluginText, l_sErrorNoLicenseText);
                                TWL("UserPreferencesService, Start", "FeatureNotSupported");
                                bLicenseOk = true;
                                break;
                            default:
                                // License not valid, error with licence usage! 
                                m_Infoitem.ChangeTo(ComponentStates.Error, l_sErrorNoLicensePluginText, l_sErrorNoLicenseText);
                                // The license state is written to the trace so the waiting reason
                                // can be seen.
                                TWL("UserPreferencesService, Start", l_sErrorNoLicensePluginText + "(" + license.State.ToString() + ") - Waiting for the license state to change");
                                break;
                        }
                    }
                    // Delay = attempt number × 3000 ms × a random factor in [0, 1). Example:
                    // attempt 2 with factor 0.5 gives 3000 ms. Because the factor is below 1, the
                    // 60000 ms cap can only apply from attempt 21 on.
                    int delayTime = (int)((retryCount++) * delayTimeFirstStart * random.NextDouble());
                    if (delayTime > delayTimeEnd)
                    {
                        delayTime = delayTimeEnd;
                    }
                    TW("UserPreferencesService, Start - delayTime for try to get the license again (ms) = " + delayTime.ToString());
                    // The wait is split into 100 ms sleeps, and the remainder is dropped; 1550 ms
                    // gives 15 sleeps, 1500 ms.
                    int maxI = delayTime / 100; //if somebody wants to quit
                    for (int i = 0; i < maxI; i++)
                    {
                        Thread.Sleep(100);
                    }
                }
            } while (bLicenseOk == false);

            // start Service
            m_StartServiceTaskThread.Start();


            TWL("UserPreferencesService, Start");
        } //Start

        /// <summary>
        /// Stop method.
        /// </summary>
        private void Stop()
        {
            TWE("Stop");

            // Removing the info item takes this service's state off the provider's list while it
            // is disconnected.
            m_provider.RemoveInfoItem(m_Infoitem);

            // Both threads are stopped, so a license wait or connection retry still in progress is
            // ended on disconnect.
            m_StartServiceTaskThread.Stop();
            m_StartDelegateThread.Stop();

            TWL("Stop");

        } //Stop

        /// <summary>
        /// Called each time the provider is disconnected.
        /// </summary>
        private void Provider_Disconnected(object sender, System.EventArgs e)
        {
            TWE("Provider_Disconnected");

            // IsConnected is cleared before Stop, so callers of the base class see the service as
            // offline during teardown.
            IsConnected = false;

            Stop();
            TWL("Provider_Disconnected");

        } //Provider_Disconnected

        /// <summary>
        /// Called each time the provider is re connected.
        /// </summary>
        private void Provider_Connected(object sender, System.EventArgs e)
        {
            TWE("Provider_Connected");

            // Each connect starts the full license-then-connect sequence again on its own thread.
            m_StartDelegateThread.Start();

            TWL("Provider_Connected");

        } //Provider_Connected

        /// <summary>
        /// Task for connecting.
        /// </summary>
        private void StartServiceTask()
        {
            TWE("StartServiceTask");

            try
            {
                // Without a provider there are no connection parameters, so the task ends without
                // creating a manager.
                if (m_provider != null)
                {
                    ServiceResultArgs resultStart;
                    // retry count
                    int retryCount = 1;
                    // retry delay time start value (ms)
                    int delayTimeFirstStart = 3000; //3s
                    // retry delay time end value (ms)
                    int delayTimeEnd = 1000 * 60; //1min
                    System.Random random = new System.Random();
                    do
                    {
                        // free old resources
                        if (m_managementUserPreferences != null)
                        {
                            // The handler is removed before CleanUp, so a previous manager cannot
                            // update the info item after it has been replaced.
                            m_managementUserPreferences.ConnectedChanged -= new System.EventHandler(ManagementUserPreferences_ConnectedChanged);
                            m_managementUserPreferences.CleanUp();
                            m_managementUserPreferences = null;
                        }

                        // create new management
                        m_managementUserPreferences = new UserPreferencesManagement();

                        // start the service management
                        resultStart = m_managementUserPreferences.Start(
                            m_provider.Parameters.Connection.Server,
                            m_provider.Parameters.Connection.Port,
                            m_provider.Parameters.Connection.Userid,
                            m_provider.Parameters.Connection.PasswordDecrypt,
                            m_provider.Parameters.Connection.UseHttps,
                            m_provider.Parameters.Connection.UseStandardProxy,
                            m_provider.Parameters.Connection.SingleSignOn);

                        // Failure handling: stop at once if the provider does not keep the
                        // connection, otherwise show a warning and wait before the next attempt.
                        if (!resultStart.Successful)
                        {
                            // With KeepConnected false, the task gives up after one failed
                            // attempt, leaving the unconnected manager in place and IsConnected
                            // unchanged.
                            if (!m_provider.KeepConnected)
                            {
                                break;
                            }
                            // This uses the same formula as the license delay: attempt × 3000 ×
                            // random in [0, 1), capped at 60000.
                            int delayTime = (int)((retryCount++) * delayTimeFirstStart * random.NextDouble());
                            if (delayTime > delayTimeEnd)
                            {
                                delayTime = delayTimeEnd;
                            }
                            m_Infoitem.ChangeTo(ComponentStates.Warning, l_sDisconnectText, l_sDisconnectSolutionText);
                            TW("delayTime for reconnect = " + delayTime.ToString());
                            // A tenth of the computed delay is passed to WaitingForReconnect; for
                            // example, 3000 gives 300.
                            int time = delayTime / 10;
                            m_managementUserPreferences.WaitingForReconnect(time);
                        }
                    } while (m_provider.KeepConnected && !resultStart.Successful);

                    // The loop can also end after a failed attempt, when KeepConnected turned
                    // false, so success is checked again here.
                    if (resultStart.Successful)
                    {
                        // Subscribing only after a successful start means later connection drops
                        // of this manager drive the info item.
                        m_managementUserPreferences.ConnectedChanged += new System.EventHandler(ManagementUserPreferences_ConnectedChanged);
                        // Inform the provider about my state ... 
                        m_Infoitem.ChangeTo(ComponentStates.Ok, "", "");
                        // IsConnected is set only here, after the manager started successfully.
                        IsConnected = true;
                    }
                }

            }
            catch (ThreadAbortException)
            {
                // Ready ... expected ...
            }
            catch (System.Exception ex)
            {
                // A ThreadAbortException is expected when the thread is stopped; any other
                // exception is passed to Failure.DoDevelopmentRequest and the task ends.
                Failure.DoDevelopmentRequest(ex);
            }

            // Memory usage is logged whether the start succeeded, failed or was aborted, whenever
            // control reaches this point.
            SystemInfo3.LogMemoryUsage("UserPreferencesService started");

            TWL("StartServiceTask");

        } //StartServiceTask

        private void ManagementUserPreferences_ConnectedChanged(object sender, System.EventArgs e)
        {
            // This handler only changes the info item; IsConnected stays as StartServiceTask and
            // Provider_Disconnected set it.
            if (m_managementUserPreferences.Connected)
            {
                m_Infoitem.ChangeTo(ComponentStates.Ok);
            }
            else
            {
                m_Infoitem.ChangeTo(ComponentStates.Warning, l_sConnectionProblemText, l_sDisconnectSolutionText);
            }
        }

        // TraceWriter support ... 
        private void TWE(string sName, string sParameters = null)
        {
            // A null or empty parameter string produces just the name with the "(E)" entry marker.
            if (string.IsNullOrEmpty(sParameters) == true)
            {
                TW(sName + " (E)");
            }
            else
            {
                TW(sName + " (E) - " + sParameters);
            }
        } //TWE
        /// <summary>
        /// A non-null return value is appended through ToString after the "(L)" leave marker.
        /// </summary>
        private void TWL(string sName, object oReturn = null)
        {
            if (oReturn == null)
            {
                TW(sName + " (L)");
            }
            else
            {
                TW(sName + " (L) - Return = " + oReturn.ToString());
            }
        } //TWL
        private void TW(string sText)
        {
            // When tracing is off, the method returns before writing, so nothing is written to the
            // trace; entries use the "SSUPS" category.
            if (Trace.Active == false)
            {
                return;
            }
            Trace.WriteLine(sText, "SSUPS");
        } //TW

        #endregion
        

    } //class UserPreferencesService
} //namespace Siemens.OptiClient.SharedServices
