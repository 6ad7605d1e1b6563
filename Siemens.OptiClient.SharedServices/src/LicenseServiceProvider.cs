/*
 * Grants feature licenses to client code by checking a user's logon against a license server,
 * reading the licenses bound to that user and, optionally, the permissions of the user's profiles.
 * Initialize validates the shared static logon parameters and calls CheckLogon, which opens the
 * license-granting and domain-license connections and sets State to Running. On a retryable logon
 * failure, a delayed background loop keeps calling CheckLogon with growing random pauses. Start
 * then fills a lock-guarded license list through GetLicense and GetProfile and sets State to
 * Started. RequestLicense waits briefly on a manual-reset event that Start and the retry loop set,
 * maps a feature id to license keys through the registered mappers and answers from that list.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Threading;
using Siemens.Diagnostics;
using Siemens.Platform.Licensing;
using Siemens.Platform.Services;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Service = Siemens.Symphonia.Services.Service;
using Siemens.Symphonia.Services.DomainLicenceService;
using Siemens.Symphonia.Services.DomainLicenseWebService;
using Siemens.Symphonia.Services.Exceptions;
using Siemens.Symphonia.Services.LicenseGrantingService;
using Siemens.Symphonia.Services.LicenseGrantingWebService;
using Siemens.OptiClient.Runtime;
using Registry = Siemens.OptiClient.Runtime.Registry;

namespace Siemens.OptiClient.SharedServices
{
    internal class LicenseServiceProvider : ILicenseServiceProvider
    {
        #region Constants

        /// <summary>
        /// Message templates are loaded through Lng.GetString with an English default; the ones
        /// holding {0} or {1} are filled with string.Format before being traced or stored as a
        /// license error text.
        /// </summary>
        private static readonly string l_sLicenseExceptionText = Lng.GetString("LicenseService", "LicenseExceptionText.Text",
            "LicenseService returned the following Exception:#{0}");
        private static readonly string l_sLicenseProblemText   = Lng.GetString("LicenseService", "LicenseProblemText.Text",
            "LicenseService reported the following problem:#{0}");
        private static readonly string l_sLicenseProblemText1  = Lng.GetString("LicenseService", "LicenseProblemText1.Text",
            "LicenseService reported the following problem:#{0}#Suggested sollution:#{1}");
        private static readonly string l_sGPExpiredText        = Lng.GetString("LicenseService", "GPExpiredText.Text",
            "Your grace period has expired.");
        private static readonly string l_sGPValidText          = Lng.GetString("LicenseService", "GPValidText.Text",
            "Your grace period will expire in {0} days.");
        private static readonly string l_sLicenseWarningText   = Lng.GetString("LicenseService", "LicenseWarningText.Text",
            "Your license will expire in {0} days.");
        private static readonly string l_sLicenseExpiredText   = Lng.GetString("LicenseService", "LicenseExpiredText.Text",
            "Your license has expired.");
        private static readonly string l_sNoLicenseText        = Lng.GetString("LicenseService", "NoLicenseText.Text",
            "No license found for user {0}.");
        private static readonly string l_sProfileExceptionText = Lng.GetString("LicenseService", "ProfileExceptionText.Text",
            "ProfileService returned the following Exception:#{0}");
        private static readonly string l_sProfileProblemText   = Lng.GetString("LicenseService", "ProfileProblemText.Text",
            "ProfileService reported the following problem:#{0}");
        private static readonly string l_sProfileProblemText1  = Lng.GetString("LicenseService", "ProfileProblemText1.Text",
            "ProfileService reported the following problem:#{0}#Suggested sollution:#{1}");
        private static readonly string l_sNoProfileText        = Lng.GetString("LicenseService", "NoProfileText.Text",
            "No profile found for user {0}.");
        /// <summary>
        /// Text and suggested solution stored in the error of the fallback license that
        /// RequestLicense returns when the list is empty or holds only a single Missing license.
        /// </summary>
        private static readonly string l_sNoLicenseOrProfileText     = Lng.GetString("LicenseService", "NoLicenseOrProfileText.Text",
            "No license or profile found for this user.");    
        private static readonly string l_sNoLicenseOrProfileSollution = Lng.GetString("LicenseService", "NoLicenseOrProfileText.Sollution",
            "Check the server license and profile configuration for this user.");      

        #endregion

        #region Fields

        /// <summary>
        /// Static, so the logon parameters are shared by every instance. They have to be assigned
        /// through LogonParameters before Initialize, which otherwise sets State to Error.
        /// CheckLogon writes the server's user id back into this object.
        /// </summary>
        private static LogonParameters m_paramLogon = null;

        /// <summary>
        /// Mappers that RequestLicense asks, in list order, for the license keys of a feature id;
        /// callers fill it through the LicenseMapper property.
        /// </summary>
        private List<ILicenseMapper>                        m_mapperLicense = new List<ILicenseMapper>();
        /// <summary>
        /// When false, RequestLicense grants every feature as Activated and Start skips all server
        /// queries. Initialize clears it for the special registry value, and the retry loop sets it
        /// again after a successful logon.
        /// </summary>
        private bool                                        m_bCheckLicense = true;
        /// <summary>
        /// Licenses collected by Start from GetLicense and GetProfile, which RequestLicense
        /// searches by FeatureId. Every access goes through m_SyncObject because Start may refill
        /// it while requests run.
        /// </summary>
        private List<License>                               m_listLicenses = new List<License>();
        /// <summary>
        /// Maps a requested feature id to the list license that satisfied it; only the first grant
        /// for a feature id is stored, and ReleaseLicense removes the entry.
        /// </summary>
        private Dictionary<string, License>                 m_dictionaryRequestedLicenses = new Dictionary<string, License>();
        /// <summary>
        /// Guards m_listLicenses; RequestLicense holds it for its whole search, so Start and
        /// GetProfile can't change the list mid-search.
        /// </summary>
        private Object                                      m_SyncObject = new Object();
        /// <summary>
        /// Serializes Start so two parallel calls can't both fill the list; the second one finds
        /// State already Started and does nothing.
        /// </summary>
        private readonly object                             m_SyncStart = new object();
        private ServiceState                                m_eServiceState;
        /// <summary>
        /// Starts true, so no retry runs. CheckLogon sets it false only when the logon fails for a
        /// reason other than a configuration error, which enables both the delayed retry in
        /// Initialize and the loop in CheckLogonContinous; that loop runs while it stays false.
        /// </summary>
        private bool                                        bAbort = true;
        /// <summary>
        /// Static connections opened by CheckLogon after a successful logon and exposed through the
        /// internal static properties. The license-granting one is reset to null when either start
        /// fails; the domain-license one is reset only when its own start fails.
        /// </summary>
        private static LicenseGrantingManagement            m_managementLicenseGranting;
        private static DomainLicenceManagement              m_managementDomainLicense;
        /// <summary>
        /// The license chosen from the server's answer by GetLicense, or a "NoLicense" placeholder
        /// carrying a LicenseError; GetProfile copies its expiry, level and state to each profile
        /// permission.
        /// </summary>
        private License                                     m_license;
        private ServiceInfo                                 m_serviceInfo;
        /// <summary>
        /// Status entry registered in the ServiceInfo passed to Initialize. Its state is set to
        /// Error on a retryable logon failure and to ReachMaxAmount for grace-period or
        /// short-expiry warnings.
        /// </summary>
        private ServiceInfoItem                             m_infoItem;
        /// <summary>
        /// Manual-reset event that lets RequestLicense wait up to five seconds for Start; once set
        /// it stays set, so later requests don't wait.
        /// </summary>
        private EventWaitHandle                             m_EventWaitHandleServiceStarted;

        #endregion

        #region Delegates

        /// <summary>
        /// Signature handed to DelayThread so CheckLogonContinous can run on a background thread.
        /// </summary>
        private delegate ServiceResultArgs CheckLogonContinousDelegate();

        #endregion

        #region Implementation of ILicenseService

        public ServiceState State
        {
            get { return m_eServiceState; }
            // Raises StateChanged only on an actual change, so assigning the current state again,
            // as the Running paths can, fires nothing.
            private set
            {
                if(value == m_eServiceState)
                {
                    return;
                }
                m_eServiceState = value;
                TW("License Service State Changed to " + value);
                if (StateChanged != null)
                StateChanged(this, new EventArgs());
        }
      }

        /// <summary>
        /// Static shared parameters backed by m_paramLogon; they must be set before Initialize
        /// runs.
        /// </summary>
        public static LogonParameters LogonParameters
        {
            get { return m_paramLogon; }
            set { m_paramLogon = value; }
        }

        /// <summary>
        /// Null until CheckLogon succeeds, and set to null again when a later start fails.
        /// </summary>
        internal static LicenseGrantingManagement LicenseGrantingManagement
        {
            get { return m_managementLicenseGranting; }
        }

        internal static DomainLicenceManagement DomainLicenceManagement
        {
            get { return m_managementDomainLicense; }
        }

        /// <summary>
        /// Raised from the State setter with empty EventArgs on each change of state.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// Sets up the started event and status item, then takes one of three paths. The special
        /// ServiceLevel registry value bypasses license checks, and missing logon parameters end in
        /// Error. Otherwise a logon is attempted, with a background retry on a retryable failure.
        /// </summary>
        public void Initialize(ServiceInfo serviceInfo)
        {
            TWE("Initialize");
            // Created unsignalled, so RequestLicense calls made before Start or the retry loop
            // sets it wait up to their timeout.
            m_EventWaitHandleServiceStarted = new EventWaitHandle(false, EventResetMode.ManualReset);
            m_serviceInfo = serviceInfo;

            m_infoItem = new ServiceInfoItem("PridaLor License Provider", ServiceInfoState.Valid);
            m_serviceInfo.Add(m_infoItem);

            State = ServiceState.Initialized;

            // Only one specific ServiceLevel value leads to the bypass. If today is on or after
            // the first cut-off below, the normal license path runs instead and only a trace line
            // is written.
            int nSpecialRegistryKey = Registry.ReadInt32("ServiceLevel", 0);
            if (nSpecialRegistryKey == 40217)
            {
                DateTime dtExpiration = DateTime.Today;

                // okay special licensing date is expired - so do nothing -> productive license will be used
                if (dtExpiration >= new DateTime(2015, 10, 1))
                {
                    if (Trace.Active)
                    {
                        TW("RequestLicence: special registry-key expired :" + dtExpiration.ToString());
                    }
                }
                else
                {
                    // Turning off license checks makes RequestLicense grant every feature as
                    // Activated and Start skip the server; the nested date check only chooses
                    // which trace line is written.
                    m_bCheckLicense = false;

                    // informational logging
                    if (dtExpiration >= new DateTime(2015, 8, 1))
                    {
                        if (Trace.Active)
                        {
                            TW("RequestLicence - special registry-key expires soon - " + dtExpiration.ToString());
                        }
                    }
                    else if (Trace.Active)
                    {
                        TW("RequestLicence: SharedService license provider ignored because of special registry-key");
                    }

                    // Running without any logon, so a later Start only sets State to Started and
                    // sets the started event.
                    State = ServiceState.Running;
                    TWL("Initialize");
                    return;
                }
            }

            // Without logon parameters nothing can be checked. The event is set so RequestLicense
            // doesn't wait, and State stays Error, which makes Start skip the license queries.
            if (m_paramLogon == null)
            {
                m_EventWaitHandleServiceStarted.Set();
                State = ServiceState.Error;
                TWL("Initialize", "m_paramLogon == null");
                return;
            }

            TW("LicenseServiceProvider: Reset InfoItem");
            // Clears any error left on the status item before the logon attempt.
            m_infoItem.ChangeTo(ServiceInfoState.Valid);
            TW("LicenseServiceProvider: " + m_infoItem);

            // CheckLogon sets State to Running on success and also on a failed logon, and it
            // clears bAbort when the failure is retryable.
            ServiceResultArgs result = CheckLogon();

            // A failed start of the management connections leaves bAbort untouched, so only a
            // retryable logon failure schedules the background retry.
            if (!result.Successful && !bAbort)
            {
                // DelayThread receives a name, the value 20 and the delegate; the retry loop runs
                // on it without blocking Initialize.
                DelayThread thread = new DelayThread("CheckLogonContinous", 20, new CheckLogonContinousDelegate(CheckLogonContinous), null);
                thread.Start();
            }
            TWL("Initialize");
        }

        /// <summary>
        /// Retries the logon until it succeeds or bAbort turns true, waiting while the server
        /// reports overload. On success it restores the status item, re-enables license checks and
        /// calls Start. It returns the last logon result; exceptions, thread aborts included, are
        /// passed to Failure and end the loop.
        /// </summary>
        private ServiceResultArgs CheckLogonContinous()
        {
            TWE("CheckLogonContinous", "");
            ServiceResultArgs result = new ServiceResultArgs(false);
            try
            {
                int    incr = 1;
                int    delayInc = 3000;           // used to increase the delay between two logons
                int    delayMax = 60000;          // maximum delay between two logons;
                // The pause after failed retry n is a random fraction of n times delayInc, capped
                // at delayMax. After the third failure the pause lies between 0 and 9000 ms; from
                // the twenty-first on, 21 * 3000 = 63000 exceeds the cap, so the 60000 ms limit
                // can apply.
                Random random   = new Random();    // randomize the delay between two logons

                while (!result.Successful && !bAbort)
                {
                    // wait as long as the license server is overloaded (until the server is releases and we get a really error
                    while (Service.IsServerOverloaded)
                    {
                        Thread.Sleep(100);
                    }

                    // retry logon
                    result = CheckLogon();

                    if (!result.Successful && !bAbort)
                    {
                        // calc delay time for next logon
                        int delayTime = (int) (incr++ * delayInc * random.NextDouble());
                        if (delayTime > delayMax)
                        {
                            delayTime = delayMax;
                        }

                        TW("delayTime for TestLogon (ms) = " + delayTime);

                        // The pause is slept in whole 100 ms steps and the remainder is dropped:
                        // 4550 ms gives 45 steps, or 4500 ms, and any pause below 100 ms gives no
                        // sleep at all.
                        int delayLoop = delayTime / 100;

                        // we need to stay responsive for aborting - so sleep in small chunks
                        for (int n = 0; n < delayLoop; n++)
                        {
                            Thread.Sleep(100);
                        }
                    }
                    else if (result.Successful)
                    {
                        //enable services
                        TW("LicenseServiceProvider: Reset InfoItem");
                        m_infoItem.ChangeTo(ServiceInfoState.Valid);
                        TW("LicenseServiceProvider: " + m_infoItem);

                        // Start queries the server only while this flag is true.
                        m_bCheckLicense = true;

                        // Start fills the list only when State is Running, which the successful
                        // CheckLogon has just set.
                        Start();
                    }

                    // Set after every round, success or not, so RequestLicense callers stop
                    // waiting after the first retry round even when the logon still fails.
                    m_EventWaitHandleServiceStarted.Set();
                }
            }
            catch (ThreadAbortException ex)
            {
                Failure.DoStackTrace(ex);
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }

            TWL("CheckLogonContinous", result);
            return result;
        }

        /// <summary>
        /// Tests the logon and, if it passes, opens the license-granting and then the
        /// domain-license connection; each failure sets State to Error. A failed logon returns the
        /// logon result itself. A configuration error stores a Missing "NoLicense" license with the
        /// server's problem and solution texts and leaves retrying off; any other error marks the
        /// status item and enables retry.
        /// </summary>
        private ServiceResultArgs CheckLogon()
        {
            TWE("CheckLogon", "");
            ServiceResultArgs     result;
            TestLogonResultArgs   testLogonResult;

            testLogonResult = Service.TestLogon(m_paramLogon);

            if (testLogonResult.Successful)
            {
                // Stored on the shared parameters, so GetLicense and GetProfile query the server
                // with this id.
                m_paramLogon.SymUserId = testLogonResult.SymUserId;

                m_managementLicenseGranting = new LicenseGrantingManagement();
                result = m_managementLicenseGranting.Start(m_paramLogon.Server, m_paramLogon.Port, m_paramLogon.UserId,
                    m_paramLogon.Password, m_paramLogon.UseHttps, m_paramLogon.UseStandardProxy, m_paramLogon.SingleSignOn, false);

                if (!result.Successful)
                {
                    m_managementLicenseGranting = null;
                    State = ServiceState.Error;
                }
                else
                {
                    // Opened only after the license-granting connection started, so a Running
                    // state from this branch means both connections are available to GetLicense
                    // and GetProfile.
                    m_managementDomainLicense = new DomainLicenceManagement();
                    result = m_managementDomainLicense.Start(m_paramLogon.Server, m_paramLogon.Port, m_paramLogon.UserId,
                        m_paramLogon.Password, m_paramLogon.UseHttps, m_paramLogon.UseStandardProxy, m_paramLogon.SingleSignOn);
                    if (!result.Successful)
                    {
                        // Both references are cleared, so GetLicense sees no connection and
                        // returns false.
                        m_managementLicenseGranting = null;
                        m_managementDomainLicense = null;
                        State = ServiceState.Error;
                    }
                    else
                    {
                        State = ServiceState.Running;
                    }
                }
                TWL("CheckLogon", result);
                return result;
            }

            else
            {
                // Configuration errors are not retried, since bAbort keeps its value. The stored
                // license carries the problem and solution texts, so a later Start adds it to the
                // list when GetLicense finds no connection.
                if (testLogonResult.Exception is SymphoniaLogonConfigurationException)
                {
                    m_license = new License("NoLicense", DateTime.Today, LicenseLevel.No,
                        LicenseState.Missing);
                    LicenseError error = new LicenseError(testLogonResult.ProblemText, testLogonResult.SolutionText);
                    m_license.Error = error;

                    TWL("CheckLogon", "logon parameter error: abort!");
                }
                else
                {
                    TW("LicenseServiceProvider: Set InfoItem to Error " + testLogonResult.ProblemText);
                    m_infoItem.ChangeTo(ServiceInfoState.Error,
                        testLogonResult.ProblemText, testLogonResult.SolutionText);
                    bAbort = false;
                    TWL("CheckLogon", "other error: retry!");
                }

                // Running is set even after a failed logon, so Start still runs. Without
                // connections GetLicense returns false, and the stored or placeholder license ends
                // up in the list.
                State = ServiceState.Running;
                return testLogonResult;
            }
        }


        /// <summary>
        /// Rebuilds the license list once per Running phase. The list is cleared, GetLicense picks
        /// m_license, and then either GetProfile adds one license per profile permission or
        /// m_license itself is added. If GetLicense fails, m_license is added instead, or a new
        /// Missing placeholder when it is null, so RequestLicense can report its error. The started
        /// event is set even when nothing was done.
        /// </summary>
        public void Start()
        {
            bool bLicense = false;
            bool bProfile = false;
            // Profile lookup is on unless the CheckProfiles registry value is set to something
            // other than 1.
            bool bCheckProfile = Registry.ReadInt32("CheckProfiles", 1) == 1;

            lock (m_SyncStart)
            {
                //it can happen that this method is called twice in parallel
                //so just do s.th. if the Service is initialized not twice
                if (State == ServiceState.Running)
                {
                    // With checks off, Start only sets State to Started, because RequestLicense
                    // answers before using the list.
                    if (m_bCheckLicense == true)
                    {
                        lock (m_SyncObject)
                        {
                            m_listLicenses.Clear();
                        }

                        bLicense = GetLicense();
                        if (bLicense)
                        {
                            // With profiles on, m_license itself is not added; only the
                            // permissions GetProfile finds become list entries. An empty or failed
                            // profile result therefore leaves the list empty, and RequestLicense
                            // reports no license.
                            if (bCheckProfile)
                            {
                                bProfile = GetProfile();
                            }
                            else
                            {
                                lock (m_SyncObject)
                                {
                                    m_listLicenses.Add(m_license);
                                }

                                TW("added license: " + m_license.FeatureId);
                            }
                        }
                        else
                        {
                            if (m_license == null)
                            {
                                m_license = new License("NoLicense", DateTime.Today, LicenseLevel.No,
                                    LicenseState.Missing);
                            }

                            lock (m_SyncObject)
                            {
                                m_listLicenses.Add(m_license);
                            }
                            TW("added license: " + m_license.FeatureId);
                        }
                    }
                    // Setting Started makes any later or parallel call skip the block above.
                    State = ServiceState.Started;
                }
            }

            // Set on every call, whatever the State, so waiting RequestLicense calls are released.
            m_EventWaitHandleServiceStarted.Set();
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Answers a feature request: after waiting for Start, each mapper's keys for the feature
        /// are checked in order, and the first decisive key wins. "NoLicense" returns NotSupported,
        /// "FreeLicense" returns Activated, and any other key returns a copy of the first list
        /// license with that FeatureId under the requested id. With keys "A" then "B" and only "B"
        /// listed, the result carries B's expiry, level, state and any non-empty error. When no key
        /// matches, the fallback below decides.
        /// </summary>
        public License RequestLicense(string featureId)
        {
            TWE("RequestLicense", featureId);
            //wait maximum 5 seconds for service to be started completely
            //otherwise UC_MobilePhone will be missing if client is active very early
            string[] licenseKeys = null;
            // The return value is ignored: after five seconds the request goes on with whatever
            // the list holds.
            m_EventWaitHandleServiceStarted.WaitOne(5000, false);

            // check for special license
            if(!m_bCheckLicense)
            {
                // Bypass mode grants every feature without looking at mappers or the list.
                return new License(featureId, DateTime.Today, LicenseLevel.Profile, LicenseState.Activated);
            }
            
            // not so early on startup - normal license handling ...
            lock (m_SyncObject)
            {
                // The list is read under the same lock that Start and GetProfile use when changing
                // it.
                foreach (LicenseMapper mapper in m_mapperLicense)
                {
                    licenseKeys = mapper.GetLicenseKeys(featureId);
                    foreach (string key in licenseKeys)
                    {
                        // Keys are compared exactly, so case matters.
                        if (key == "NoLicense")
                        {
                            TWL("RequestLicense", "NoLicense --> Feature not supported");
                            return new License(featureId, DateTime.Today, LicenseLevel.No,
                                               LicenseState.NotSupported);
                        }
                        else if (key == "FreeLicense")
                        {
                            TWL("RequestLicense", "FreeLicense");
                            return new License(featureId, DateTime.Today, LicenseLevel.Profile,
                                               LicenseState.Activated);
                        }
                        else
                        {
                            foreach (License license in m_listLicenses)
                            {
                                if (license != null && license.FeatureId == key)
                                {
                                    // Only the first license that satisfied a feature is recorded;
                                    // later requests for the same id leave the entry alone until
                                    // ReleaseLicense removes it.
                                    if (!m_dictionaryRequestedLicenses.ContainsKey(featureId))
                                    {
                                        m_dictionaryRequestedLicenses.Add(featureId, license);
                                    }
                                    // A new License is returned, so the caller sees its own
                                    // feature id while the expiry, level and state come from the
                                    // matched entry; the error is passed on only when it has text.
                                    License reqlicense = new License(featureId, license.ExpireDate,
                                       license.Level, license.State);
                                    if ((license.Error != null) && (!string.IsNullOrEmpty(license.Error.Text)))
                                    {
                                        reqlicense.Error = license.Error;
                                    }
                                    TWL("RequestLicense", reqlicense);
                                    return reqlicense;
                                }
                            }
                        }
                    }
                }

                //If there are no users at all or the one user has state missing
                //then we want to invoke an error, so that UC_OpenClientNotRunning is in the
                //list of explicitly not Activated features
                try
                {
                    // An empty list, or a single Missing entry as Start leaves when GetLicense
                    // failed, means the user has no license at all. A list with real entries means
                    // this feature simply isn't covered.
                    if (m_listLicenses == null || m_listLicenses.Count == 0 || (m_listLicenses.Count == 1 &&
                        m_listLicenses[0].State == LicenseState.Missing))
                    {
                        TWL("RequestLicense", "No License for this user");
                        LicenseError error = new LicenseError(l_sNoLicenseOrProfileText, l_sNoLicenseOrProfileSollution);
                        License license = new License(featureId, DateTime.Today, LicenseLevel.No, LicenseState.Missing);
                        license.Error = error;
                        return license;
                    }
                    else
                    {                       
                            // Reached when the user has licenses but no mapper key matched any of
                            // them.
                            TWL("RequestLicense", "FeatureNotSupported");
                            return new License(featureId, DateTime.Today, LicenseLevel.No, LicenseState.NotSupported);                                                                                   
                    }
                }
                catch (NullReferenceException ex)
                {
                    TW("A problem occurred in list_licenses. StackTrace:" + ex.StackTrace);
                    TWL("RequestLicense", "No License for this user");
                    LicenseError error = new LicenseError(l_sNoLicenseOrProfileText, l_sNoLicenseOrProfileSollution);
                    License license = new License(featureId, DateTime.Today, LicenseLevel.No, LicenseState.Missing);
                    license.Error = error;
                    return license;
                }
            }
        }

        /// <summary>
        /// Removes the entry RequestLicense recorded for the license's feature id; a null license
        /// or an unknown feature id is ignored.
        /// </summary>
        public void ReleaseLicense(License license)
        {
            if ((license == null) || !m_dictionaryRequestedLicenses.ContainsKey(license.FeatureId))
            {
                return;
            }

            License lic = m_dictionaryRequestedLicenses[license.FeatureId];
            m_dictionaryRequestedLicenses.Remove(license.FeatureId);

            m_dictionaryRequestedLicenses.ContainsValue(lic);
        }

        /// <summary>
        /// Returns the live list rather than a copy, so mappers added to it take part in later
        /// RequestLicense calls.
        /// </summary>
        public List<ILicenseMapper> LicenseMapper
        {
            get { return m_mapperLicense; }
        }

        #endregion

        /// <summary>
        /// Queries the license server and fills <see cref="m_license"/> everytime when logon reports service state "Running".
        /// </summary>  
        /// <returns>True, if licenses could be obtained from license server; otherwise False.</returns>
        private bool GetLicense()
        {
            // Only the three fixed feature ids below are considered. The first valid entry becomes
            // m_license and stops the scan: a grace period with days left, a time-limited license
            // with validity days left, or an unlimited license. Expired entries are stored but the
            // scan goes on, so the last expired entry stays if no valid one follows. A server
            // reply with no bound licenses, or a reported failure, stores a Missing placeholder
            // with the error text.
            TWE("GetLicense");
            // Without the connection opened by CheckLogon no server query is possible, and
            // m_license keeps whatever it held.
            if (m_managementLicenseGranting == null)
            {
                TWL("GetLicense", false);
                return false;
            }
            bool bLicense = false;
            try
            {
                if (m_managementLicenseGranting == null)
                {
                    TWL("GetLicense - LicenseGrantingManagement is not ready", false);
                    return false;
                }
                // Queries with the server user id that CheckLogon wrote into the logon parameters.
                GetLicensesBoundToUserResultArgs licenseResult = m_managementLicenseGranting.GetLicensesBoundToUser(m_paramLogon.SymUserId);
                if (licenseResult.Successful)
                {
                    if (licenseResult.GetLicensesBoundToUserReply.numberOfBoundLicenses > 0)
                    {
                        // Trace-only loop listing every received entry before any is evaluated.
                        if (TraceActive)
                        {
                            foreach (LicenseInformation itemLicenseInformation in licenseResult.GetLicensesBoundToUserReply.userBoundLicenses)
                            {
                                TW("received license: " + itemLicenseInformation.featureID + " - [IsGPCF]='" + itemLicenseInformation.isGPCF.ToString() + "', [GPCFRemainingDays]='" + itemLicenseInformation.GPCFRemainingDays.ToString() + "', [ValidityDateYear]='" + itemLicenseInformation.validityDateYear.ToString() + "', [ValidityDateMonth]='" + itemLicenseInformation.validityDateMonth.ToString() + "', [ValidityDateDays]='" + itemLicenseInformation.validityDateDays.ToString() + "'");
                            }
                        }
                        foreach (LicenseInformation itemLicenseInformation in licenseResult.GetLicensesBoundToUserReply.userBoundLicenses)
                        {
                            if (itemLicenseInformation.featureID == "OSC_Essential" ||
                                itemLicenseInformation.featureID == "OSC_Professional" ||
                                itemLicenseInformation.featureID == "OSC_Team")
                            {
                                // A grace-period license is judged by its remaining grace days and
                                // a time-limited one by its validity days; any other matching
                                // entry counts as unlimited.
                                if (itemLicenseInformation.isGPCF)
                                {
                                    if (itemLicenseInformation.GPCFRemainingDays > 0)
                                    {
                                        bLicense = true;
                                        DateTime dateTimeEndDate;
                                        try
                                        {
                                            // The server month is zero-based, so only 0 to 11 pass
                                            // and one is added: a month of 11 becomes 12.
                                            // Out-of-range parts fall back to today plus the
                                            // remaining grace days.
                                            if (itemLicenseInformation.validityDateYear > 0 && itemLicenseInformation.validityDateMonth >= 0 &&
                                                itemLicenseInformation.validityDateMonth < 12 && itemLicenseInformation.validityDateDays > 0 &&
                                                itemLicenseInformation.validityDateDays < 32)
                                            {
                                                // DateTime throws for a day past the month's end,
                                                // such as day 31 of a 30-day month. The catch then
                                                // uses today and clears bLicense, while the license
                                                // below is still built as Activated and the scan
                                                // still stops.
                                                dateTimeEndDate = new DateTime(itemLicenseInformation.validityDateYear,
                                                        itemLicenseInformation.validityDateMonth + 1, itemLicenseInformation.validityDateDays);
                                            }
                                            else
                                            {
                                                dateTimeEndDate = DateTime.Today.AddDays((double)itemLicenseInformation.GPCFRemainingDays);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            TW("License service provider error - could not evaluate Grace Period end date: " + ex.Message);
                                            dateTimeEndDate = DateTime.Today;
                                            bLicense = false;
                                        }
                                        m_license = new License(itemLicenseInformation.featureID, dateTimeEndDate,
                                            LicenseLevel.Team, LicenseState.Activated);
                                        // Only a logon in Initialize or a successful retry resets
                                        // this ReachMaxAmount message; Start does not reset it.
                                        m_infoItem.ChangeTo(ServiceInfoState.ReachMaxAmount,
                                            string.Format(l_sGPValidText, itemLicenseInformation.GPCFRemainingDays));
                                        TW(string.Format(l_sGPValidText, itemLicenseInformation.GPCFRemainingDays));
                                        break;
                                    }
                                    else
                                    {
                                        DateTime dateTimeEndDate;
                                        try
                                        {
                                            if (itemLicenseInformation.validityDateYear > 0 && itemLicenseInformation.validityDateMonth >= 0 &&
                                                itemLicenseInformation.validityDateMonth < 12 && itemLicenseInformation.validityDateDays > 0 &&
                                                itemLicenseInformation.validityDateDays < 32)
                                            {
                                                dateTimeEndDate = new DateTime(itemLicenseInformation.validityDateYear,
                                                    itemLicenseInformation.validityDateMonth + 1,
                                                    itemLicenseInformation.validityDateDays);
                                            }
                                            else
                                            {
                                                dateTimeEndDate = DateTime.Today.AddDays((double)itemLicenseInformation.GPCFRemainingDays);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            TW("License service provider error - could not evaluate Grace Period end date: " + ex.Message);
                                            dateTimeEndDate = DateTime.Today;
                                            bLicense = false;
                                        }
                                        // Expired grace period: the license is stored with an
                                        // error but the scan doesn't break, so a later matching
                                        // entry can replace it.
                                        m_license = new License(itemLicenseInformation.featureID, dateTimeEndDate,
                                            LicenseLevel.Team, LicenseState.Expired);
                                        LicenseError error = new LicenseError(l_sGPExpiredText, string.Empty);
                                        m_license.Error = error;
                                        TW(l_sGPExpiredText);
                                    }
                                }
                                else
                                {
                                    if (itemLicenseInformation.isTimeLimeted)
                                    {
                                        DateTime dateTimeEndDate;
                                        // validityDays above 0 means still valid; the end date
                                        // falls back to today plus those days when the server's
                                        // date parts are out of range.
                                        if (itemLicenseInformation.validityDays > 0)
                                        {
                                            bLicense = true;
                                            try
                                            {
                                                if (itemLicenseInformation.validityDateYear > 0 && itemLicenseInformation.validityDateMonth >= 0 &&
                                                    itemLicenseInformation.validityDateMonth < 12 && itemLicenseInformation.validityDateDays > 0 &&
                                                    itemLicenseInformation.validityDateDays < 32)
                                                {
                                                    dateTimeEndDate = new DateTime(itemLicenseInformation.validityDateYear,
                                                            itemLicenseInformation.validityDateMonth + 1, itemLicenseInformation.validityDateDays);
                                                }
                                                else
                                                {
                                                    dateTimeEndDate = DateTime.Today.AddDays((double)itemLicenseInformation.validityDays);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                TW("License service provider error - could not evaluate License end date: " + ex.Message);
                                                dateTimeEndDate = DateTime.Today;
                                                bLicense = false;
                                            }
                                            m_license = new License(itemLicenseInformation.featureID, dateTimeEndDate,
                                                LicenseLevel.Limited, LicenseState.Activated);
                                            // Licenses with 30 or fewer days left set a warning on
                                            // the status item; with 31 days or more only a trace
                                            // is written.
                                            if (itemLicenseInformation.validityDays <= 30)
                                            {
                                                m_infoItem.ChangeTo(ServiceInfoState.ReachMaxAmount,
                                                    string.Format(l_sLicenseWarningText, itemLicenseInformation.validityDays));
                                                TW(string.Format(l_sLicenseWarningText, itemLicenseInformation.validityDays));
                                            }
                                            else
                                            {
                                                TW("found valid license for next " + itemLicenseInformation.validityDays + " days");
                                            }
                                            break;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                if (itemLicenseInformation.validityDateYear > 0 && itemLicenseInformation.validityDateMonth >= 0 &&
                                                    itemLicenseInformation.validityDateMonth < 12 && itemLicenseInformation.validityDateDays > 0 &&
                                                    itemLicenseInformation.validityDateDays < 32)
                                                {
                                                    dateTimeEndDate = new DateTime(itemLicenseInformation.validityDateYear,
                                                        itemLicenseInformation.validityDateMonth + 1,
                                                        itemLicenseInformation.validityDateDays);
                                                }
                                                else
                                                {
                                                    dateTimeEndDate = DateTime.Today.AddDays((double)itemLicenseInformation.validityDays);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                TW("License service provider error - could not evaluate License end date: " + ex.Message);
                                                dateTimeEndDate = DateTime.Today;
                                                bLicense = false;
                                            }
                                            // Expired time-limited license: kept with an error,
                                            // and the scan continues.
                                            m_license = new License(itemLicenseInformation.featureID, dateTimeEndDate,
                                                LicenseLevel.Limited, LicenseState.Expired);
                                            LicenseError error = new LicenseError(l_sLicenseExpiredText, string.Empty);
                                            m_license.Error = error;
                                            TW(l_sLicenseExpiredText);
                                        }
                                    }
                                    else
                                    {
                                        // Unlimited licenses use today as their date and the
                                        // Profile level, the same level RequestLicense gives free
                                        // or bypassed features.
                                        bLicense = true;
                                        m_license = new License(itemLicenseInformation.featureID, DateTime.Today, LicenseLevel.Profile, LicenseState.Activated);
                                        TW("found unlimited license");
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // No bound licenses at all: the placeholder's error names the server user
                        // id.
                        m_license = new License("NoLicense", DateTime.Today, LicenseLevel.No,
                            LicenseState.Missing);
                        LicenseError error = new LicenseError(string.Format(l_sNoLicenseText, m_paramLogon.SymUserId), string.Empty);
                        m_license.Error = error;
                        TW(string.Format(l_sNoLicenseText, m_paramLogon.SymUserId));
                    }
                }
                else if (licenseResult.Exception != null && !string.IsNullOrEmpty(licenseResult.Exception.Message))
                {
                    // Server failures: an exception message takes priority over problem text; when
                    // neither is present, m_license stays as it was.
                    m_license = new License("NoLicense", DateTime.Today, LicenseLevel.No, LicenseState.Missing);
                    LicenseError error = new LicenseError(string.Format(l_sLicenseExceptionText, licenseResult.Exception.Message), string.Empty);
                    m_license.Error = error;
                    TW(string.Format(l_sLicenseExceptionText, licenseResult.Exception.Message));
                }
                else if (!string.IsNullOrEmpty(licenseResult.ProblemText))
                {
                    m_license = new License("NoLicense", DateTime.Today, LicenseLevel.No, LicenseState.Missing);
                    LicenseError error = new LicenseError(string.Format(l_sLicenseProblemText, licenseResult.ProblemText), licenseResult.SolutionText);
                    m_license.Error = error;
                    // The trace uses the longer template with the solution, while the stored error
                    // keeps problem and solution apart.
                    TW(string.Format(l_sLicenseProblemText1, licenseResult.ProblemText, licenseResult.SolutionText));
                }
                // bLicense alone decides the result; when it is false, m_license may hold an
                // expired entry or a placeholder.
                if (bLicense)
                {
                    TW("found at least one valid license: " + m_license.FeatureId);
                }
                else
                {
                    TW("no valid license found for this user");
                }
            }
            catch (Exception e)
            {
                // Any exception is reported through Failure and counts as no license.
                Failure.DoException(e);
                TWL("GetLicense", false);
                return false;
            }
            TWL("GetLicense", bLicense);
            return bLicense;
        }

        /// <summary>
        /// Asks the domain-license connection for the user's profiles and adds one list license per
        /// permission, each copying m_license's expiry, level and state under the permission's
        /// feature name. Returns true when at least one permission was added. On failure m_license
        /// is replaced by a Missing placeholder with the error text, but that placeholder is not
        /// added to the list. Start calls it only after GetLicense succeeded, so m_license is set.
        /// </summary>
        private bool GetProfile()
        {
            TWE("GetProfile");
            bool bProfile = false;
            UserIdentitySoap uis = new UserIdentitySoap();
            uis.fullyQualifiedUserId = m_paramLogon.SymUserId;
            // The login name is the text after the first '@': for "name@host" it is "host". An id
            // without '@' gives IndexOf -1, so the whole id is used.
            string loginName = m_paramLogon.SymUserId.Substring(m_paramLogon.SymUserId.IndexOf('@') + 1);

            // Uses the connection opened in CheckLogon, so this needs a successful logon first.
            ProfileDtosResultArgs profileResult = m_managementDomainLicense.FindProfilesByUser("PridaLorEnterprise3", uis, loginName);
            if (profileResult.Successful)
            {
                foreach (ProfileSoapDTO profileDTO in profileResult.ProfileDtos)
                {
                    string profileName = profileDTO.identity.profileName;

                    foreach (PermissionSoapDTO permission in profileDTO.permissions)
                    {
                        // A profile with several permissions adds several entries. Feature names
                        // repeated across profiles become repeated entries, and RequestLicense
                        // uses the first one.
                        License license = new License(permission.featureName, m_license.ExpireDate, 
                            m_license.Level, m_license.State);

                        lock (m_SyncObject)
                        {
                            m_listLicenses.Add(license);
                        }

                        TW("added license: " + license.FeatureId);
                        bProfile = true;
                    }
                }
            }
            else if (profileResult.Exception != null && !string.IsNullOrEmpty(profileResult.Exception.Message))
            {
                m_license = new License("NoLicense", DateTime.Today, LicenseLevel.No, LicenseState.Missing);
                LicenseError error = new LicenseError(string.Format(l_sProfileExceptionText, profileResult.Exception.Message), string.Empty);
                m_license.Error = error;
                TW(string.Format(l_sProfileExceptionText, profileResult.Exception.Message));
            }
            else if (!string.IsNullOrEmpty(profileResult.ProblemText))
            {
                m_license = new License("NoLicense", DateTime.Today, LicenseLevel.No, LicenseState.Missing);
                LicenseError error = new LicenseError(string.Format(l_sProfileProblemText, profileResult.ProblemText), profileResult.SolutionText);
                m_license.Error = error;
                TW(string.Format(l_sProfileProblemText1, profileResult.ProblemText, profileResult.SolutionText));
            }

            if (bProfile)
            {
                TW("found valid profile");
            }
            else
            {
                TW("no valid profile found for this user");
            }

            TWL("GetProfile", bProfile);
            return bProfile;
        }

        /// <summary>
        /// Guards only the per-entry trace loop in GetLicense, since TW checks Trace.Active itself;
        /// being virtual, a subclass can change it.
        /// </summary>
        protected virtual bool TraceActive
        {
            get
            {
                return Trace.Active;
            }
        }

        /// <summary>
        /// Entry trace: the method name marked "(E)", plus the parameters when they are non-empty.
        /// </summary>
        private void TWE(string sName, string sParameters = null)
        {
            if (string.IsNullOrEmpty(sParameters))
            {
                TW(sName + " (E)");
            }
            else
            {
                TW(sName + " (E) - " + sParameters);
            }
        }

        /// <summary>
        /// Leave trace: "(L)", plus the return value when it is not null; a false return is still
        /// written, because only null is skipped.
        /// </summary>
        private void TWL(string sName, object oReturn = null)
        {
            if (null == oReturn)
            {
                TW(sName + " (L)");
            }
            else
            {
                TW(sName + " (L) - Return = " + oReturn);
            }
        }

        /// <summary>
        /// Every trace line of this class goes through here under the "SSLSP" category and is
        /// dropped while Trace.Active is false.
        /// </summary>
        private void TW(string sText)
        {
            if (!Trace.Active)
            {
                return;
            }
            Trace.WriteLine(sText, "SSLSP");
        }
    }
}
