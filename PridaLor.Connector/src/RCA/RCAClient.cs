/*
 * Exposes a pipe-based request/reply channel to a separate agent process as typed methods on one
 * shared instance. StartPipe starts the connection lifecycle and waits up to about five seconds
 * for CONNECTED. It then registers the configuration event processor and runs
 * OnConnectionStablished, which fetches license type, user id and limited-mode status, then either
 * pushes LocalConfiguration or pulls ExternalConfiguration; OnPipeBroken undoes that state. Both
 * hold the same lock and flip the initialized flag, so a start and a teardown never interleave.
 * Each request method builds one request, sends it through SendRequest with a caller-chosen
 * timeout, and maps a missing reply to a fixed default such as null, false, true, -1 or an empty
 * string.
 */
using System;
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing;
using Microsoft.Win32;
using PridaLor.Logger;

namespace PridaLor.Connector.RCA
{
    /// <summary>
    /// <para>This is the Remote Control Agent accessor class.</para>
    /// </summary>
    internal partial class RCAClient
    {
        /// <summary>
        /// Set true only at the very end of a successful StartPipe and cleared on a failed start or
        /// in OnPipeBroken; read and written only inside lock(locker), so a repeated StartPipe call
        /// while connected does nothing.
        /// </summary>
        private bool initialized;

        #region thread handling

        /// <summary>
        /// Shared by StartPipe and OnPipeBroken so a teardown cannot run in the middle of a start,
        /// including its up to five seconds of polling.
        /// </summary>
        private readonly object locker = new object();

        #endregion

        //used to retrieve the current configuration from ODC (if present)
        public Dictionary<string, byte[]> ExternalConfiguration { get; private set; }

        //used to send the current configuration to ODC (if no LocalConfiguration is set)
        public Dictionary<string, byte[]> LocalConfiguration { get; set; }

        /// <summary>
        /// Must stay declared above Instance: static initializers run in textual order, and
        /// building Instance runs getRCATimeout, whose catch block writes to log.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Created eagerly during static initialization; constructing it evaluates the RCATimeout
        /// field initializer, so the registry is read once per process.
        /// </summary>
        public static RCAClient Instance { get; } = new RCAClient();

        /// <summary>
        /// Value handed to setReplyTimeout in StartPipe; because it is read only when the singleton
        /// is built, later registry changes are not picked up by this instance.
        /// </summary>
        private int RCATimeout = getRCATimeout();

        private RCAClient()
        {
        }

        /// <summary>
        /// Looks for RCATimeout first under the native registry path, then under the Wow6432Node
        /// path used for 32-bit views, and returns 30000 when neither holds a value.
        /// </summary>
        private static int getRCATimeout()
        {
            int result = 30000;
            // A value not stored as a 32-bit integer, such as a string, makes the (int) cast throw
            // InvalidCastException; the catch logs it and the 30000 default is returned.
            try
            {
                object resultObject = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Siemens\PridaLor", "RCATimeout", null);
                // Registry.GetValue is given null as its default, so a missing key and a missing
                // value both come back as null and one check covers both cases.
                if (resultObject == null)
                {
                    resultObject = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Siemens\PridaLor", "RCATimeout", null);
                }
                if (resultObject != null)
                {
                    return (int)resultObject;
                }
            }
            catch (Exception e)
            {
                log.debug("Problem trying to read registrykey RCATimeout: " + e.Message);
            }
            return result;
        }
        /// <summary>
        /// The lifecycle owns the pipe connection; its ConnectionStatus drives both PipeConnected
        /// and the wait loop in StartPipe.
        /// </summary>
        private PridaLor.Connector.RCA.Lifecycle.RCALifecycle lifecycle = new PridaLor.Connector.RCA.Lifecycle.RCALifecycle();
        private RCAReplyListener listener = new RCAReplyListener();
        /// <summary>
        /// Dispatcher that registerEventing attaches to the ConfigurationEvent processor.
        /// </summary>
        private PridaLor.Connector.RCA.EventListener.EventDispatcherConfiguration configDispatcher = new PridaLor.Connector.RCA.EventListener.EventDispatcherConfiguration();
        /// <summary>
        /// Filled by OnConnectionStablished from RequestLimitedModeStatus, which reports true when
        /// no reply arrives.
        /// </summary>
        public bool LimitedMode
        {
            get; set;
        }

        /// <summary>
        /// Only CONNECTED counts as connected; every other state reports false.
        /// </summary>
        public bool PipeConnected =>
                //if the connection is just going up (INITIALIZING), we treat it as down for the moment.
                lifecycle.ConnectionStatus == Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling.ConnectionState.CONNECTED;

        /// <summary>
        /// True for every status except DOWN, so intermediate statuses also count as OK.
        /// </summary>
        public bool ConnectionStatusOK => OdcWebClientStatus != ComponentStatus.DOWN;

        public bool ForceNewServerConnection
        {
            get; set;
        }

        public bool ConnectionTimer
        {
            get; set;
        }

        /// <summary>
        /// The component status properties are plain settable values; of them only
        /// OdcWebClientStatus is read in this class, by ConnectionStatusOK.
        /// </summary>
        public ComponentStatus OdcWebClientStatus { get; set; }

        public ComponentStatus OdcRcaStatus { get; set; }

        public ComponentStatus OdcSipServiceProviderStatus { get; set; }

        public ComponentStatus OdcServletProviderStatus { get; set; }

        public ComponentStatus OdcCommunicationProviderStatus { get; set; }

        public ComponentStatus OdcPluginConfigProviderStatus { get; set; }

        /// <summary>
        /// Set on each successful connection in OnConnectionStablished; OTHER when the license
        /// request got no reply.
        /// </summary>
        public LicenseType LicenseProfileType { get; private set; }

        /// <summary>
        /// Set in OnConnectionStablished and reset to null whenever the pipe is stopped; an empty
        /// string instead means the user id request got no reply.
        /// </summary>
        public string MySystemId { get; private set; }

        /// <summary>
        /// The first call adopts the passed dictionary object itself; later calls overwrite
        /// matching keys and add new ones while keeping keys absent from config. Example: existing
        /// {a:1, b:2} merged with {b:3, c:4} gives {a:1, b:3, c:4}. config must be non-null once a
        /// configuration exists, because its Keys are enumerated.
        /// </summary>
        public void SetExternalConfiguration(Dictionary<string, byte[]> config)
        {
            if (ExternalConfiguration == null)
                ExternalConfiguration = config;
            else
                foreach (string key in config.Keys)
                {
                    ExternalConfiguration[key] = config[key];
                }
        }

        /// <summary>
        /// Does nothing while initialized is true; otherwise it either completes the whole start
        /// sequence or rolls back to the stopped state.
        /// </summary>
        public void StartPipe()
        {
            lock (locker)
            {
                if (!initialized)
                {
                    lifecycle.Start();

                    // The reply timeout is set on the shared request/reply manager right after the
                    // lifecycle starts and before any request below is sent.
                    RequestReplyManagerFactory.getInstance().setReplyTimeout(RCATimeout);

                    //wait for pipe to be up. 
                    for (int i = 0; i < 50 && lifecycle.ConnectionStatus != Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling.ConnectionState.CONNECTED; i++)
                    {
                        // 50 polls of 100 ms give the roughly five-second limit named in the
                        // warning; the loop exits early as soon as the state reaches CONNECTED.
                        System.Threading.Thread.Sleep(100);
                    }

                    //if no connection to server, we do not perform the startup handshake
                    if (lifecycle.ConnectionStatus != Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling.ConnectionState.CONNECTED)
                    {
                        log.warning("Pipe is not ready after about 5 seconds of wait. Giving up (for now).");
                        // Rolls back exactly as OnPipeBroken does, so a later StartPipe call
                        // begins again from a stopped lifecycle.
                        unregisterEventing();
                        MySystemId = null;
                        initialized = false;
                        lifecycle.Stop();
                        return;
                    }

                    // as we need to communicate during the establish_connection_reply, we must register the eventing before we handshake
                    registerEventing();

                    //get basic variable settings

                    OnConnectionStablished();

                    initialized = true; //do this last so we can omit checks in the request methods
                }
            }
        }

        /// <summary>
        /// Tears down only if StartPipe had completed, so a second call, or a call after a failed
        /// start, changes nothing.
        /// </summary>
        public void OnPipeBroken()
        {
            lock (locker)
            {
                if (initialized)
                {
                    //enter if only if initialized == true
                    unregisterEventing();
                    initialized = false;
                    MySystemId = null;
                    lifecycle.Stop();
                }
            }
        }

        /// <summary>
        /// Logs the live pipe thread count, then asks the communication factory to end those
        /// threads; any exception is logged and swallowed. It does not take locker, so initialized
        /// and MySystemId keep their values unless OnPipeBroken is also called.
        /// </summary>
        public void KillAllPipeThreads()
        {
            log.debug("running pipe thread count before killing: {0}", InterProcessCommunicationFactory.GetPipeThreadCount());
            try
            {
                InterProcessCommunicationFactory.KillPipeThreads();
            }
            catch (Exception e)
            {
                log.error("exception in KillPipeThreads: {0}", e.ToString());
            }
        }

        //gets some basic settings, these never change while sameWebClient
        public void OnConnectionStablished()
        {
            // The three identity lookups wait with 60000 while the configuration exchange below
            // uses 5000; both replace the methods' default timeout of 0.
            LicenseProfileType = RequestLicenseProfileType(60000);
            MySystemId = RequestMySystemId(60000);
            LimitedMode = RequestLimitedModeStatus(60000);
            // Local settings take priority: when LocalConfiguration is set it is pushed and
            // ExternalConfiguration stays as it was; otherwise ExternalConfiguration is replaced
            // outright, not merged as in SetExternalConfiguration, and becomes null when no usable
            // configuration comes back.
            if (LocalConfiguration != null)
            {
                PutOdcConfig(5000);
            }
            else
            {
                ExternalConfiguration = RequestOdcConfig(5000);
            }
        }

        public bool RequestLimitedModeStatus(int timeout = 0)
        {
            GetLimitedModeServiceStatusReply reply = SendRequest<GetLimitedModeServiceStatusRequest, GetLimitedModeServiceStatusReply>(new GetLimitedModeServiceStatusRequest(), timeout);
            // A missing reply counts as connected, so LimitedMode ends up true when the agent does
            // not answer.
            return reply == null || reply.connected;
        }

        public string RequestMySystemId(int timeout = 0)
        {
            GetOwnUserIdReply reply = SendRequest<GetOwnUserIdRequest, GetOwnUserIdReply>(new GetOwnUserIdRequest(), timeout);

            if (reply == null)
                return string.Empty;
            return reply.userId;
        }

        /// <summary>
        /// Returns null on no reply; otherwise integer state codes parsed from the reply's
        /// comma-separated list.
        /// </summary>
        public int[] RequestAvailablePresenceStates(int timeout = 0)
        {
            GetDeploymentModeReply reply = SendRequest<GetDeploymentModeRequest, GetDeploymentModeReply>(new GetDeploymentModeRequest(), timeout);
            if (reply == null)
                return null;

            string states = reply.availablePresenceStates;
            // When the reply carries no list, a fixed list chosen by deploymentMode is used, with
            // the default branch covering every mode other than IPONE and CSP.
            if (states == null) //fallback for old RCA
            {
                switch (reply.deploymentMode)
                {
                    case DeploymentMode.IPONE:
                        states = "32,128,8,96,0";
                        break;
                    case DeploymentMode.CSP:
                        states = "3500,9500,6500,15500,12500,18500";
                        break;
                    default:
                        states = "10,3,1,2,4,5";
                        break;
                }
            }
            // RemoveEmptyEntries drops blank items, so "10,,3," yields two entries, not four.
            string[] splits = states.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            int[] result = new int[splits.Length];

            for (int i = 0; i < result.Length; i++)
            {
                int zahl;
                if (!int.TryParse(splits[i], out zahl))
                {
                    // An entry that is not an integer becomes -2 rather than failing the whole
                    // list; for example "10,x,3" gives [10, -2, 3]. int.TryParse also accepts
                    // surrounding spaces, so " 3" parses as 3.
                    zahl = -2;
                }
                result[i] = zahl;
            }
            return result;
        }

        public int RequestMyPresence(int timeout = 0)
        {
            GetPresenceInfoReply reply = SendRequest<GetPresenceInfoRequest, GetPresenceInfoReply>(new GetPresenceInfoRequest(), timeout);
            // -1 means no reply arrived; otherwise the user status from the reply is returned
            // unchanged.
            if (reply == null)
                return -1;
            return reply.status.userStatus;
        }

        public bool SetMyPresence(int state, int timeout = 0)
        {
            SetPresenceStateRequest request = new SetPresenceStateRequest();
            request.state = state;

            // Success means only that some reply arrived; none of its fields are inspected.
            return SendRequest<SetPresenceStateRequest, SetPresenceStateReply>(request, timeout) != null;
        }

        /// <summary>
        /// Asks for a snapshot of the given conference id and returns the reply's conference data,
        /// or null when no reply arrives.
        /// </summary>
        public ConferenceData RequestActiveConferences(string conferenceId, int timeout = 0)
        {
            SnapshotConferenceRequest request = new SnapshotConferenceRequest();
            request.conferenceId = conferenceId;
            SnapshotConferenceReply reply = SendRequest<SnapshotConferenceRequest, SnapshotConferenceReply>(request, timeout);
            if (reply == null)
                return null;
            return reply.conferenceData;
        }

        public ConferenceData RequestConferenceById(string conferenceId, int timeout = 0)
        {
            GetConferenceByIdRequest request = new GetConferenceByIdRequest();
            request.conferenceId = conferenceId;
            GetConferenceByIdReply reply = SendRequest<GetConferenceByIdRequest, GetConferenceByIdReply>(request, timeout);
            if (reply == null)
                return null;
            return reply.conferenceData;
        }

        /// <summary>
        /// Returns false both when no reply arrives and when the reply's result is false, so
        /// callers cannot tell the two apart.
        /// </summary>
        public bool JoinConference(string conferenceId, int timeout = 0)
        {
            JoinConferenceRequest request = new JoinConferenceRequest();
            request.conferenceId = conferenceId;
            JoinConferenceReply reply = SendRequest<JoinConferenceRequest, JoinConferenceReply>(request, timeout);
            if (reply == null)
                return false;

            return reply.result;
        }

        /// <summary>
        /// Sends the same JoinConferenceRequest as JoinConference and maps the reply the same way.
        /// </summary>
        public bool AddWebConference(string conferenceId, int timeout = 0)
        {
            JoinConferenceRequest request = new JoinConferenceRequest();
            request.conferenceId = conferenceId;
            JoinConferenceReply reply = SendRequest<JoinConferenceRequest, JoinConferenceReply>(request, timeout);
            if (reply == null)
                return false;

            return reply.result;
        }

        /// <summary>
        /// Queries the license for the fixed product name below; OTHER is returned when no reply
        /// arrives.
        /// </summary>
        public LicenseType RequestLicenseProfileType(int timeout = 0)
        {
            GetLicenseRequest r = new GetLicenseRequest();
            r.productName = "PRODUCT_NLC";
            GetLicenseReply reply = SendRequest<GetLicenseRequest, GetLicenseReply>(r, timeout);
            if (reply == null)
                return LicenseType.OTHER;
            return reply.licenseType;
        }

        /// <summary>
        /// Returns the reply's conference data rather than confData, or null when no reply arrives;
        /// preventEmailNotification is passed through unchanged.
        /// </summary>
        public ConferenceData CreateConference(ConferenceData confData, bool preventEmailNotification = false, int timeout = 0)
        {
            CreateConferenceServletRequest request = new CreateConferenceServletRequest();
            request.conferenceData = confData;
            request.preventEMailNotification = preventEmailNotification;
            CreateConferenceServletReply reply = SendRequest<CreateConferenceServletRequest, CreateConferenceServletReply>(request, timeout);
            if (reply == null)
                return null;

            return reply.conferenceData;
        }

        public bool DeleteConference(string conferenceId, int timeout = 0)
        {
            DeleteConferenceServletRequest r = new DeleteConferenceServletRequest();
            r.conferenceId = conferenceId;

            DeleteConferenceServletReply reply = SendRequest<DeleteConferenceServletRequest, DeleteConferenceServletReply>(r, timeout);
            if (reply == null)
                return false;

            return reply.result;
        }

        /// <summary>
        /// Sends both the conference id and the recurrence id in one request; false on no reply or
        /// when the reply's result is false.
        /// </summary>
        public bool DeleteOccurrence(string conferenceId, string recurrenceId, int timeout = 0)
        {
            DeleteOccurenceRequest r = new DeleteOccurenceRequest();
            r.conferenceId = conferenceId;
            r.recurrenceId = recurrenceId;

            DeleteOccurenceReply reply = SendRequest<DeleteOccurenceRequest, DeleteOccurenceReply>(r, timeout);
            if (reply == null)
                return false;

            return reply.result;
        }

        /// <summary>
        /// The locales array is passed through as given; null on no reply.
        /// </summary>
        public MailContent GetMailContent(string conferenceId, string[] locales, int timeout = 0)
        {
            GetMailContentRequest r = new GetMailContentRequest();
            r.conferenceId = conferenceId;
            r.locales = locales;
            GetMailContentReply reply = SendRequest<GetMailContentRequest, GetMailContentReply>(r, timeout);
            if (reply == null)
                return null;

            return reply.mailContent;
        }

        public Targets GetDeviceList(int timeout = 0)
        {
            GetTargetsReply r = SendRequest<GetTargetsRequest, GetTargetsReply>(new GetTargetsRequest(), timeout);
            if (r == null)
                return null;
            return r.targets;
        }

        public Contact[] FindContactsByEmail(string email, int timeout = 0)
        {
            //no need for a check if the string is valid - we just want the first hit
            FindContactByEmailRequest r = new FindContactByEmailRequest();
            // Searches a single directory connector and asks for at most one result, which fits
            // the aim of returning only the first hit.
            r.directoryConnectors = new string[] { "svc-globalcontactlist" };
            r.email = email;
            r.maxResults = 1;
            FindContactByEmailReply reply = SendRequest<FindContactByEmailRequest, FindContactByEmailReply>(r, timeout);
            if (reply == null)
                return null;

            return reply.contacts;
        }

        /// <summary>
        /// The string getters return the reply text unchanged and an empty string when no reply
        /// arrives.
        /// </summary>
        public string GetEntranceGracePeriod(int timeout = 0)
        {
            GetEntranceGracePeriodReply r = SendRequest<GetEntranceGracePeriodRequest, GetEntranceGracePeriodReply>(new GetEntranceGracePeriodRequest(), timeout);
            if (r == null)
                return string.Empty;
            return r.gracePeriod;
        }

        public string GetModeratedConferenceRequiresDialoutModerator(int timeout = 0)
        {
            GetModConfDialOutReply r = SendRequest<GetModConfDialOutRequest, GetModConfDialOutReply>(new GetModConfDialOutRequest(), timeout);
            if (r == null)
                return string.Empty;
            return r.dialOut;
        }

        /// <summary>
        /// The boolean getters here and below return true when no reply arrives.
        /// </summary>
        public bool GetCallOutAllowed(int timeout = 0)
        {
            GetCallOutAllowedReply r = SendRequest<GetCallOutAllowedRequest, GetCallOutAllowedReply>(new GetCallOutAllowedRequest(), timeout);
            if (r == null)
                return true;
            return r.calloutAllowed;
        }

        public bool GetWebRtcEnableScreenSharing(int timeout = 0)
        {
            GetWebRtcEnableScreenSharingReply r = SendRequest<GetWebRtcEnableScreenSharingRequest, GetWebRtcEnableScreenSharingReply>(new GetWebRtcEnableScreenSharingRequest(), timeout);
            if (r == null)
                return true;
            return r.webRtcEnableScreenSharing;
        }
        public bool GetIsUCV11OrHigher(int timeout = 0)
        {
            GetIsUCV11Reply r = SendRequest<GetIsUCV11Request, GetIsUCV11Reply>(new GetIsUCV11Request(), timeout);
            if (r == null)
                return true;
            return r.isUCV11OrHigher;
        }

        public bool GetConferenceInviteHTMLMode(int timeout = 0)
        {
            GetConferenceInviteHTMLModeReply r = SendRequest<GetConferenceInviteHTMLModeRequest, GetConferenceInviteHTMLModeReply>(new GetConferenceInviteHTMLModeRequest(), timeout);
            if (r == null)
                return true;
            return r.conferenceInviteHTMLMode;
        }

        public string GetFastviewerExecutableLink(string conferenceId, int timeout = 0)
        {
            GetFastviewerExecutableLinkRequest r = new GetFastviewerExecutableLinkRequest();
            r.conferenceId = conferenceId;
            GetFastviewerExecutableLinkReply reply = SendRequest<GetFastviewerExecutableLinkRequest, GetFastviewerExecutableLinkReply>(r, timeout);
            if (reply == null)
                return string.Empty;
            return reply.webLink;
        }

        /// <summary>
        /// Starts from the full set of thirteen permission names and removes each one whose flag in
        /// the license profile is false; with no reply all thirteen are returned. Example: a
        /// profile allowing everything except video and voicemail yields eleven names.
        /// </summary>
        public List<string> RequestLicenses(int timeout = 0)
        {
            List<string> licences = new List<string>();
            licences.Add("PERM-OPEN_CONFERENCE");
            licences.Add("PERM-WEB_CONFERENCE");
            licences.Add("PERM-PRESENCE");
            licences.Add("PERM-RULES");
            licences.Add("PERM-BASE");
            licences.Add("PERM-PORTAL");
            licences.Add("PERM-ADHOC_CONFERENCE");
            licences.Add("PERM-VIDEO");
            licences.Add("PERM-INSTANT_MESSAGING");
            licences.Add("PERM-PLANNED_CONFERENCE");
            licences.Add("PERM-VOICEMAIL-NATIVE");
            licences.Add("PERM-VOICEMAIL");
            licences.Add("PERM-CHAT_HISTORY");

            GetLicenseProfileReply reply = SendRequest<GetLicenseProfileRequest, GetLicenseProfileReply>(new GetLicenseProfileRequest(), timeout);
            if (reply != null)
            {
                if (!reply.licenseProfile.adHocConferencingAllowed)
                    licences.Remove("PERM-ADHOC_CONFERENCE");
                if (!reply.licenseProfile.instantMessagingAllowed)
                    licences.Remove("PERM-INSTANT_MESSAGING");
                // meetMeConferenceAllowed controls PERM-PLANNED_CONFERENCE; each other flag
                // controls the name matching its own wording.
                if (!reply.licenseProfile.meetMeConferenceAllowed)
                    licences.Remove("PERM-PLANNED_CONFERENCE");
                if (!reply.licenseProfile.presenceAllowed)
                    licences.Remove("PERM-PRESENCE");
                if (!reply.licenseProfile.rulesAllowed)
                    licences.Remove("PERM-RULES");
                if (!reply.licenseProfile.webConferenceAllowed)
                    licences.Remove("PERM-WEB_CONFERENCE");
                if (!reply.licenseProfile.chatHistoryAllowed)
                    licences.Remove("PERM-CHAT_HISTORY");
                if (!reply.licenseProfile.baseAllowed)
                    licences.Remove("PERM-BASE");
                if (!reply.licenseProfile.openConferenceAllowed)
                    licences.Remove("PERM-OPEN_CONFERENCE");
                if (!reply.licenseProfile.portalAllowed)
                    licences.Remove("PERM-PORTAL");
                if (!reply.licenseProfile.videoAllowed)
                    licences.Remove("PERM-VIDEO");
                if (!reply.licenseProfile.voicemailAllowed)
                    licences.Remove("PERM-VOICEMAIL");
                if (!reply.licenseProfile.voicemailNativeAllowed)
                    licences.Remove("PERM-VOICEMAIL-NATIVE");
            }
            // Each entry is prefixed with ", ", so the log line reads "permissions, PERM-BASE,
            // PERM-VIDEO" with the separator directly after the word.
            string licencesInfo = string.Empty;
            foreach (string entry in licences)
                licencesInfo = licencesInfo + ", " + entry;

            log.debug("user has the following permissions{0}", licencesInfo);

            return licences;
        }

        /// <summary>
        /// Serializes LocalConfiguration as key:Base64 items joined by semicolons and sends it
        /// under the fixed plugin name. LocalConfiguration must be non-null, since its keys are
        /// enumerated. Example: {"a": bytes 01 02 03, "b": empty array} becomes "a:AQID;b:".
        /// </summary>
        public void PutOdcConfig(int timeout = 0)
        {
            string conf = string.Empty;

            foreach (string key in LocalConfiguration.Keys)
            {
                byte[] value = LocalConfiguration[key];
                // Null values are skipped rather than written as "key:", which the parser would
                // read back as an empty array instead of null.
                if (value == null)
                {
                    log.warning("not putting null property {0}", key);
                    continue;
                }

                // The separator goes only between items, so the string never starts or ends with a
                // semicolon.
                if (conf.Length > 0)
                    conf += ";";
                conf += key;
                conf += ":";
                conf += Convert.ToBase64String(value);
            }

            PutODCConfigurationRequest request = new PutODCConfigurationRequest();
            request.pluginName = "OutlookCalendarPlugin";
            request.pluginConfiguration = conf;

            PutODCConfigurationReply reply = SendRequest<PutODCConfigurationRequest, PutODCConfigurationReply>(request, timeout);
            if (reply == null)
            {
                log.error("no reply for PutODCConfigurationRequest received");
                return;
            }

            // A reply naming another plugin is only logged; the method returns normally in every
            // case and reports no result to its caller.
            if (reply.pluginName != "OutlookCalendarPlugin")
            {
                log.error("unexpected response to PutODCConfigurationRequest: pluginName is wrong: {0}", reply.pluginName);
            }
        }

        /// <summary>
        /// Reads the configuration stored under the same plugin name that PutOdcConfig writes;
        /// returns null when no reply arrives, the reply names another plugin, or the stored string
        /// is blank.
        /// </summary>
        public Dictionary<string, byte[]> RequestOdcConfig(int timeout = 0)
        {
            GetODCConfigurationRequest request = new GetODCConfigurationRequest();
            request.pluginName = "OutlookCalendarPlugin";

            GetODCConfigurationReply reply = SendRequest<GetODCConfigurationRequest, GetODCConfigurationReply>(request, timeout);
            if (reply == null)
            {
                log.error("no reply for GetODCConfigurationReply received");
                return null;
            }

            if (reply.pluginName != "OutlookCalendarPlugin")
            {
                log.error("unexpected response to GetODCConfigurationReply: pluginName is wrong: {0}", reply.pluginName);
                return null;
            }

            return ParseExternalConfiguration(reply.pluginConfiguration);
        }

        /// <summary>
        /// Returns a newly constructed configuration object rather than null when there is no
        /// reply, no property data, or the connector is reported invalid.
        /// </summary>
        public WebConnectorUserPropertyConfiguration RequestWebConnectorUserProperties(int connectorId, string locale, string userId, int timeout = 0)
        {
            GetWebConnectorUserPropertiesRequest r = new GetWebConnectorUserPropertiesRequest();
            r.connectorid = connectorId;
            r.locale = locale;
            r.userid = userId;

            GetWebConnectorUserPropertiesReply reply = SendRequest<GetWebConnectorUserPropertiesRequest, GetWebConnectorUserPropertiesReply>(r, timeout);
            if (reply == null || reply.configurationProperty == null || !reply.isConnectorValid)
            {
                return new WebConnectorUserPropertyConfiguration();
            }

            return reply.configurationProperty;
        }

        /// <summary>
        /// Two-stage lookup: first the provider types, then one request per type for its configured
        /// instances. Each type without instances contributes one default WebCollaboration entry,
        /// so types [1, 2] where only type 1 has two instances give three entries. If the type
        /// query fails or returns no list, the result is that single default entry.
        /// </summary>
        public List<WebConferenceProvider> RequestAvailableWebConnectors(int timeout = 0)
        {
            List<WebConferenceProvider> resultList = new List<WebConferenceProvider>();
            GetAvailableWebConferenceProviderTypesReply typeReply = SendRequest<GetAvailableWebConferenceProviderTypesRequest, GetAvailableWebConferenceProviderTypesReply>(new GetAvailableWebConferenceProviderTypesRequest(), timeout);
            if (typeReply != null && typeReply.types != null)
            {
                foreach (int type in typeReply.types)
                {
                    GetConfiguredWebConferenceProviderInstancesRequest confRequest = new GetConfiguredWebConferenceProviderInstancesRequest();
                    confRequest.type = type;
                    GetConfiguredWebConferenceProviderInstancesReply confReply = SendRequest<GetConfiguredWebConferenceProviderInstancesRequest, GetConfiguredWebConferenceProviderInstancesReply>(confRequest, timeout);
                    if (confReply == null || confReply.webConferenceProviders == null || confReply.webConferenceProviders.Length == 0)
                    {
                        //Fallback in case RCA does not return any connector type
                        resultList.Add(new WebConferenceProvider { providerType = 1, providerId = "WebCollaboration" });
                    }
                    else
                        resultList.AddRange(confReply.webConferenceProviders);
                }
            }
            else
            {
                //fallback for UC Basic
                resultList.Add(new WebConferenceProvider { providerType = 1, providerId = "WebCollaboration" });
            }
            return resultList;

        }

        /// <summary>
        /// Sends an update carrying confData, its conferenceId and the notification flag, and
        /// returns the reply's conference data or null; confData must be non-null because its
        /// conferenceId is read.
        /// </summary>
        public ConferenceData RequestUpdateConference(ConferenceData confData, bool preventEmailNotification = false, int timeout = 0)
        {
            UpdateConferenceRequest request = new UpdateConferenceRequest();
            request.conferenceData = confData;
            request.conferenceId = confData.conferenceId;
            UpdateConferenceReply reply = SendRequest<UpdateConferenceRequest, UpdateConferenceReply>(new UpdateConferenceRequest { conferenceId = confData.conferenceId, conferenceData = confData, preventEMailNotification = preventEmailNotification }, timeout);
            if (reply != null)
            {
                return reply.conferenceData;
            }
            return null;
        }

        /// <summary>
        /// Requests an application share with the partner given as a SIP address; true only when
        /// the reply's statusCode is exactly the string "0".
        /// </summary>
        public bool StartLyncAppSharing(string partnerId, int timeout = 0)
        {
            CreateAppShareReply reply = SendRequest<CreateAppShareRequest, CreateAppShareReply>(new CreateAppShareRequest { addressType = AddressType.SIP_ADDRESS_TYPE, partnerID = partnerId }, timeout);
            if (reply != null && reply.statusCode == "0")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the format written by PutOdcConfig: items are split on ';' and each item on its
        /// first ':'. Example: "a:AQID;b:;flag" gives a = {1,2,3}, b = an empty array and flag =
        /// null. Blank or null input returns null instead of an empty dictionary.
        /// </summary>
        public static Dictionary<string, byte[]> ParseExternalConfiguration(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                log.warning("no configuration returned from ODC.");
                return null;
            }
            // Entries are stored through the indexer, so a key that appears twice keeps the value
            // of its last item.
            Dictionary<string, byte[]> result = new Dictionary<string, byte[]>();
            foreach (string singleConfItem in s.Split(';'))
            {
                try
                {
                    int seppos = singleConfItem.IndexOf(':');
                    if (seppos < 0 || seppos >= singleConfItem.Length)
                    {
                        result[singleConfItem] = null;
                    }
                    else
                    {
                        // seppos++ passes the colon's index as the key length and then moves past
                        // the colon, so valuestring starts right after it; any later colons stay
                        // in the value.
                        string key = singleConfItem.Substring(0, seppos++);
                        string valuestring = singleConfItem.Substring(seppos);
                        if (valuestring == string.Empty) //if the item is "key:"
                            result[key] = new byte[0];
                        else
                            result[key] = Convert.FromBase64String(valuestring);
                    }
                }
                catch (Exception e)
                {
                    // Invalid Base64 throws FormatException; only that item is logged and skipped,
                    // and the remaining items are still parsed.
                    log.warning("item cannot be parsed: {0}", singleConfItem);
                    log.warning("exception: {0}", e);
                }
            }
            return result;
        }

        #region event Handling
        // EventHandling

        private void registerEventing(Type type, EventDispatcher dispatcher)
        {
            // Registers a processor for the event type with the factory, then looks that processor
            // up and adds the dispatcher to it.
            EventProcessorFactory.registerProcessor(type);
            EventProcessorFactory.getProcessor(type).addEventDispatcher(dispatcher);
        }


        private void registerEventing()
        {
            // Only ConfigurationEvent is wired up, matching the single type removed in
            // unregisterEventing.
            registerEventing(typeof(ConfigurationEvent), configDispatcher);
        }

        private void unregisterEventing()
        {
            // Removes the whole ConfigurationEvent processor rather than only detaching
            // configDispatcher; StartPipe registers it again on its next successful start.
            EventProcessorFactory.unregisterProcessor(typeof(ConfigurationEvent));
        }

        #endregion
    }
}
