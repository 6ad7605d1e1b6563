/*
 * Wraps a generated SOAP web service proxy for virtual conference control, so callers can create,
 * query, change and remove conferences, participants and web conference media through one object.
 * The constructor configures the proxy and forwards each proxy completion event it subscribes to
 * as a public event with this object as sender; Start then finds a service endpoint by name
 * through the base class. Most operations come in up to three shapes: a plain call that returns
 * the reply value or null/false, an Ex call that wraps the value or the exception in a result-args
 * object, and an Async call whose answer arrives later through the matching Completed event. Each
 * call first runs PrepareServiceParameter, which finds an endpoint when the shared ServiceInfo is
 * null and copies its URL, proxy and authentication header onto the proxy. Most catch blocks set
 * ServiceInfo back to null, so the next call looks up an endpoint again. Entry and exit are traced
 * under the SYVCC category.
 */
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;
using System;
using System.Collections.Generic;

namespace Siemens.Symphonia.Services.VirtualConferenceControllerService
{
    /// <summary>
    /// Relies on its Service base for endpoint lookup (Init1, GetServiceToUse, GetServiceInfosEx),
    /// the current endpoint (ServiceInfo), connection state (Connected) and request setup
    /// (SetConnectionPool, AuthenticationStatement, UserAgent). One proxy instance lives as long as
    /// this object and is reconfigured before each request rather than rebuilt. Calls made on one
    /// instance from several threads therefore share the same Url, Proxy and header settings on
    /// that proxy.
    /// </summary>
    public class VirtualConferenceControllerManagement : Service
    {
        #region Fields

        /// <summary>
        /// Web Service Proxy
        /// </summary>
        private Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceController_Service m_VirtualConferenceControllerService = null;

        // dependencies for a dynamic service usage
        private List<ServiceParameter> m_listServices = new List<ServiceParameter>();
        /// <summary>
        /// Service name worked out once in the constructor from the URL built into the proxy. Start
        /// passes it to Init1 and GetServiceInfo passes it to GetServiceInfosEx, so both look up
        /// endpoints under the same name. It stays null only if GetServiceNameFromUrl returns null.
        /// </summary>
        private string m_sServiceName = null;
        /// <summary>
        /// Endpoint snapshot copied from the base ServiceInfo at the end of Start and overwritten
        /// in the catch block of DeleteConferenceEx. GetServiceInfo removes this entry from
        /// m_listServices so a fresh pick skips it. The ordinary catch blocks clear only
        /// ServiceInfo, not this field, so the two can differ after a failure.
        /// </summary>
        private ServiceParameter m_ServiceInfo;
        #endregion

        #region Event Handling

        // Kommunikation Async
        /// <summary>
        /// event addConferenceUserComplete
        /// </summary>
        public event addConferenceUsersCompletedEventHandler AddConferenceUsersCompleted;
        /// <summary>
        /// event createConferenceComplete
        /// </summary>
        public event createConferenceCompletedEventHandler CreateConferenceCompleted;
        /// <summary>
        /// event dialConferenceUserComplete
        /// </summary>
        public event dialConferenceUserCompletedEventHandler DialConferenceUserCompleted;
        /// <summary>
        /// event getConferenceComplete
        /// </summary>
        public event getConferenceCompletedEventHandler GetConferenceCompleted;
        /// <summary>
        /// event startConferenceComplete
        /// </summary>
        public event startConferenceCompletedEventHandler StartConferenceCompleted;
        /// <summary>
        /// event deleteConferenceComplete
        /// </summary>
        public event deleteConferenceCompletedEventHandler DeleteConferenceCompleted;
        /// <summary>
        /// event deleteConferenceUserComplete
        /// </summary>
        public event deleteConferenceUserCompletedEventHandler DeleteConferenceUserCompleted;
        /// <summary>
        /// event getConferencesForUserComplete
        /// </summary>
        public event getConferencesForUserCompletedEventHandler GetConferencesForUserCompleted;
        /// <summary>
        /// event addParticipant
        /// </summary>
        public event addParticipantCompletedEventHandler AddParticipantCompleted;
        /// <summary>
        /// event muteConference
        /// </summary>
        public event muteConferenceCompletedEventHandler MuteConferenceComplete;
        /// <summary>
        /// event unmuteConference complete
        /// </summary>
        public event unmuteConferenceCompletedEventHandler UnmuteConferenceComplete;
        /// <summary>
        /// event removeParticipatn complete
        /// </summary>
        public event removeParticipantCompletedEventHandler RemoveParticipantCompleted;
        /// <summary>
        /// event saveConferenceAttribute complete
        /// </summary>
        public event saveConferenceAttributeCompletedEventHandler SaveConferenceAttributeCompleted;
        /// <summary>
        /// event saveVoiceConference complete
        /// </summary>
        public event saveVoiceConferenceCompletedEventHandler SaveVoiceConferenceCompleted;
        /// <summary>
        /// event saveWebConference complete
        /// </summary>
        public event saveWebConferenceCompletedEventHandler SaveWebConferenceCompleted;
        /// <summary>
        /// event saveConferenceUser complete
        /// </summary>
        public event saveConferenceUserCompletedEventHandler SaveConferenceUserCompleted;
        /// <summary>
        /// event getConferences complete
        /// </summary>
        public event getConferencesCompletedEventHandler GetConferencesCompleted;
        /// <summary>
        /// event getConferencesForTCSPI complete
        /// </summary>
        public event getConferencesForTCSPICompletedEventHandler GetConferencesForTCSPICompleted;
        /// <summary>
        /// event getConferenceUser complete
        /// </summary>
        public event getConferenceUserCompletedEventHandler GetConferenceUserCompleted;
        /// <summary>
        /// event lockConference complete
        /// </summary>
        public event lockConferenceCompletedEventHandler LockConferenceCompleted;
        /// <summary>
        /// event createVirtualConferenceFromTemplate complete
        /// </summary>
        public event createVirtualConferenceFromTemplateCompletedEventHandler CreateVirtualConferenceFromTemplateCompleted;
        /// <summary>
        /// event getListofParticipants complete
        /// </summary>
        public event getListofParticipantsCompletedEventHandler GetListofParticipantsCompleted;
        /// <summary>
        /// event muteParticipatn complete
        /// </summary>
        public event muteParticipantCompletedEventHandler MuteParticipantCompleted;
        /// <summary>
        /// event replaceVirtualConferenceTemplate complete
        /// </summary>
        public event replaceVirtualConferenceTemplateCompletedEventHandler ReplaceVirtualConferenceTemplateCompleted;
        /// <summary>
        /// event unmuteParticipant complete
        /// </summary>
        public event unmuteParticipantCompletedEventHandler UnmuteParticipantCompleted;
        /// <summary>
        /// event unlockConference complete
        /// </summary>
        public event unlockConferenceCompletedEventHandler UnlockConferenceCompleted;
        /// <summary>
        /// event saveConference complete
        /// </summary>
        public event saveConferenceCompletedEventHandler SaveConferenceCompleted;
        /// <summary>
        /// event regenerateAccessCode complete
        /// </summary>
        public event regenerateAccessCodeCompletedEventHandler RegenerateAccessCodeCompleted;
        /// <summary>
        /// event getConfiguredWebConnectors complete
        /// </summary>
        public event getConfiguredWebConnectorsCompletedEventHandler GetConfiguredWebConnectorsCompleted;
        /// <summary>
        /// event getWebConferenceConnectorTypes complete
        /// </summary>
        public event getWebConferenceConnectorTypesCompletedEventHandler GetWebConferenceConnectorTypesCompleted;
        /// <summary>
        /// event terminateConference complete
        /// </summary>
        public event terminateConferenceCompletedEventHandler TerminateConferenceCompleted;
        /// <summary>
        /// event encryptAndSaveSametimeUserPassword complete
        /// </summary>
        public event encryptAndSaveSametimeUserPasswordCompletedEventHandler EncryptAndSaveSametimeUserPasswordCompleted;
        /// <summary>
        /// event addWebConference complete
        /// </summary>
        public event addWebConferenceCompletedEventHandler AddWebConferenceCompleted;
        /// <summary>
        /// event deleteWebConference complete
        /// </summary>
        public event deleteWebConferenceCompletedEventHandler DeleteWebConferenceCompleted;
        /// <summary>
        /// event modifyWebConference complete
        /// </summary>
        public event modifyWebConferenceCompletedEventHandler ModifyWebConferenceCompleted;
        #endregion
        /// <summary>
        /// Conference kinds sent as the integer vccType. DeleteConferenceEx casts the chosen member
        /// to Int32, so Template goes out as 1 and Active as 2. The upper-case members are aliases
        /// with the same underlying values, so Template == TEMPLATE and Active == ACTIVE compare
        /// equal.
        /// </summary>
        public enum ConferenceTypes
        {
            /// <summary>
            /// DeleteConferenceEx sends this as vccType 1. The overloads taking int iVccType accept
            /// any integer and forward it unchanged, so code that passes these numbers directly
            /// depends on them staying 1 and 2.
            /// </summary>
            Template = 1,
            Active = 2,
            /// <summary>
            /// Alias of Template with the same value. When two names share a value, Enum.ToString
            /// may return either one, so the DeleteConferenceEx entry trace may show either
            /// spelling for the same argument.
            /// </summary>
            TEMPLATE = Template,
            ACTIVE = Active
        }

        #region MaketCalls
        #region -- Helper --

        /// <summary>
        /// creates an instance of class VirtualConferenceControllerWebServiceAPI
        /// </summary>
        public VirtualConferenceControllerManagement()
        {
            // establish proxy instance
            m_VirtualConferenceControllerService = new Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceController_Service();
            // Reads the request timeout from the current user's registry root under a fixed key
            // and value name, passing 15000 as the default and false as the last argument. The
            // value is read only here, so a registry change reaches only instances built
            // afterwards.
            m_VirtualConferenceControllerService.Timeout = Siemens.Runtime.Registry.ReadInt32(Siemens.Runtime.Registry.RegistryRoots.UserRoot, "SOFTWARE\\Elmerio\\PridaLor", "SoapRequestTimeout", 15000, false);
            // Takes the base class UserAgent, so requests from this proxy identify themselves the
            // same way as the other services built on Service.
            m_VirtualConferenceControllerService.UserAgent = Service.UserAgent;

            //register Events
            m_VirtualConferenceControllerService.addConferenceUsersCompleted += new addConferenceUsersCompletedEventHandler(m_VirtualConferenceControllerService_addConferenceUserCompleted);
            // Each subscription routes one proxy completion event to a private handler that
            // re-raises it as the matching public event. Proxy operations with no subscription
            // here, such as the four web conference user calls, complete without any event from
            // this class.
            m_VirtualConferenceControllerService.createConferenceCompleted += new createConferenceCompletedEventHandler(m_VirtualConferenceControllerService_createConferenceCompleted);
            m_VirtualConferenceControllerService.dialConferenceUserCompleted += new dialConferenceUserCompletedEventHandler(m_VirtualConferenceControllerService_dialConferenceUserCompleted);
            m_VirtualConferenceControllerService.getConferenceCompleted += new getConferenceCompletedEventHandler(m_VirtualConferenceControllerService_getConferenceCompleted);
            m_VirtualConferenceControllerService.startConferenceCompleted += new startConferenceCompletedEventHandler(m_VirtualConferenceControllerService_startConferenceCompleted);
            m_VirtualConferenceControllerService.deleteConferenceCompleted += new deleteConferenceCompletedEventHandler(m_VirtualConferenceControllerService_deleteConferenceCompleted);
            m_VirtualConferenceControllerService.deleteConferenceUserCompleted += new deleteConferenceUserCompletedEventHandler(m_VirtualConferenceControllerService_deleteConferenceUserCompleted);
            m_VirtualConferenceControllerService.getConferencesForUserCompleted += new getConferencesForUserCompletedEventHandler(m_VirtualConferenceControllerService_getConferencesForUserCompleted);
            m_VirtualConferenceControllerService.addParticipantCompleted += new addParticipantCompletedEventHandler(m_VirtualConferenceControllerService_addParticipantCompleted);
            m_VirtualConferenceControllerService.removeParticipantCompleted += new removeParticipantCompletedEventHandler(m_VirtualConferenceControllerService_removeParticipantCompleted);
            m_VirtualConferenceControllerService.saveConferenceAttributeCompleted += new saveConferenceAttributeCompletedEventHandler(m_VirtualConferenceControllerService_saveConferenceAttributeCompleted);
            m_VirtualConferenceControllerService.saveConferenceUserCompleted += new saveConferenceUserCompletedEventHandler(m_VirtualConferenceControllerService_saveConferenceUserCompleted);
            m_VirtualConferenceControllerService.saveVoiceConferenceCompleted += new saveVoiceConferenceCompletedEventHandler(m_VirtualConferenceControllerService_saveVoiceConferenceCompleted);
            m_VirtualConferenceControllerService.saveWebConferenceCompleted += new saveWebConferenceCompletedEventHandler(m_VirtualConferenceControllerService_saveWebConferenceCompleted);
            m_VirtualConferenceControllerService.getConferenceUserCompleted += new getConferenceUserCompletedEventHandler(m_VirtualConferenceControllerService_getConferenceUserCompleted);
            m_VirtualConferenceControllerService.getConferencesCompleted += new getConferencesCompletedEventHandler(m_VirtualConferenceControllerService_getConferencesCompleted);
            m_VirtualConferenceControllerService.getConferencesForTCSPICompleted += new getConferencesForTCSPICompletedEventHandler(m_VirtualConferenceControllerService_getConferencesForTCSPICompleted);
            m_VirtualConferenceControllerService.lockConferenceCompleted += new lockConferenceCompletedEventHandler(m_VirtualConferenceControllerService_lockConferenceCompleted);
            m_VirtualConferenceControllerService.createVirtualConferenceFromTemplateCompleted += new createVirtualConferenceFromTemplateCompletedEventHandler(m_VirtualConferenceControllerService_createVirtualConferenceFromTemplateCompleted);
            m_VirtualConferenceControllerService.getListofParticipantsCompleted += new getListofParticipantsCompletedEventHandler(m_VirtualConferenceControllerService_getListofParticipantsCompleted);
            m_VirtualConferenceControllerService.muteParticipantCompleted += new muteParticipantCompletedEventHandler(m_VirtualConferenceControllerService_muteParticipantCompleted);
            // The public events raised for mute and unmute conference are named
            // MuteConferenceComplete and UnmuteConferenceComplete, without the final "d" the other
            // events carry. Subscribers must use those exact names.
            m_VirtualConferenceControllerService.muteConferenceCompleted += new muteConferenceCompletedEventHandler(m_VirtualConferenceControllerService_muteConferenceCompleted);
            m_VirtualConferenceControllerService.unmuteConferenceCompleted += new unmuteConferenceCompletedEventHandler(m_VirtualConferenceControllerService_unmuteConferenceCompleted);
            m_VirtualConferenceControllerService.replaceVirtualConferenceTemplateCompleted += new replaceVirtualConferenceTemplateCompletedEventHandler(m_VirtualConferenceControllerService_replaceVirtualConferenceTemplateCompleted);
            m_VirtualConferenceControllerService.unmuteParticipantCompleted += new unmuteParticipantCompletedEventHandler(m_VirtualConferenceControllerService_unmuteParticipantCompleted);
            m_VirtualConferenceControllerService.unlockConferenceCompleted += new unlockConferenceCompletedEventHandler(m_VirtualConferenceControllerService_unlockConferenceCompleted);
            m_VirtualConferenceControllerService.saveConferenceCompleted += new saveConferenceCompletedEventHandler(m_VirtualConferenceControllerService_saveConferenceCompleted);
            m_VirtualConferenceControllerService.regenerateAccessCodeCompleted += new regenerateAccessCodeCompletedEventHandler(m_VirtualConferenceControllerService_regenerateAccessCodeCompleted);
            m_VirtualConferenceControllerService.getConfiguredWebConnectorsCompleted += new getConfiguredWebConnectorsCompletedEventHandler(m_VirtualConferenceControllerService_getConfiguredWebConnectorsCompleted);
            m_VirtualConferenceControllerService.getWebConferenceConnectorTypesCompleted += new getWebConferenceConnectorTypesCompletedEventHandler(m_VirtualConferenceControllerService_getWebConferenceConnectorTypesCompleted);
            m_VirtualConferenceControllerService.terminateConferenceCompleted += new terminateConferenceCompletedEventHandler(m_VirtualConferenceControllerService_terminateConferenceCompleted);
            m_VirtualConferenceControllerService.encryptAndSaveSametimeUserPasswordCompleted += new encryptAndSaveSametimeUserPasswordCompletedEventHandler(m_VirtualConferenceControllerService_encryptAndSaveSametimeUserPasswordCompleted);
            m_VirtualConferenceControllerService.addWebConferenceCompleted += new addWebConferenceCompletedEventHandler(m_VirtualConferenceControllerService_addWebConferenceCompleted);
            m_VirtualConferenceControllerService.deleteWebConferenceCompleted += new deleteWebConferenceCompletedEventHandler(m_VirtualConferenceControllerService_deleteWebConferenceCompleted);
            m_VirtualConferenceControllerService.modifyWebConferenceCompleted += new modifyWebConferenceCompletedEventHandler(m_VirtualConferenceControllerService_modifyWebConferenceCompleted);

            // Worked out from the proxy's built-in URL before SetParameter ever replaces Url with
            // a chosen endpoint, so the name does not depend on which endpoint is later in use.
            m_sServiceName = GetServiceNameFromUrl(m_VirtualConferenceControllerService.Url);
        }
        /// <summary>
        /// Start connection with dispatch service
        /// </summary>
        /// <param name="sServer">Servername</param>
        /// <param name="iPort">Port</param>
        /// <param name="sUser">User</param>
        /// <param name="sPassword">Password</param>
        /// <param name="bUseHttps">use https</param>
        /// <param name="bUseStandardProxy">Use the standard proxy</param>
        /// <param name="bUseSingleSignOn">Use single sign on</param>
        public ServiceResultArgs Start(string sServer, Int32 iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn)
        {
            // Forwards with bUseWinAuth set to false, so this overload never asks the base class
            // for Windows authentication.
            return Start(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, false);
        }
        /// <summary>
        /// Start connection with dispatch service
        /// </summary>
        /// <param name="sServer">Servername</param>
        /// <param name="iPort">Port</param>
        /// <param name="sUser">User</param>
        /// <param name="sPassword">Password</param>
        /// <param name="bUseHttps">use https</param>
        /// <param name="bUseStandardProxy">Use the standard proxy</param>
        /// <param name="bUseSingleSignOn">Use single sign on</param>
        /// <param name="bUseWinAuth">Use Windows Authnetication</param>
        public ServiceResultArgs Start(string sServer, Int32 iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn, bool bUseWinAuth)
        {
            // Hands the connection data to the base Init1 together with m_sServiceName, false, an
            // empty string and true as fixed arguments. The result it returns is the object Start
            // returns, possibly with its texts changed below.
            ServiceResultArgs xpdMsg = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, false, m_sServiceName, "", true, bUseWinAuth);
            // Copies the endpoint chosen by Init1. Later calls read the base ServiceInfo directly,
            // so this copy is used only by the null check below and by GetServiceInfo.
            m_ServiceInfo = ServiceInfo;

            // A null ServiceInfo means Init1 found no endpoint. ChangeTo is given the texts "no
            // service found" and "reconnect is started". The same result object is returned in
            // both cases, and the first later call tries again through PrepareServiceParameter.
            if (m_ServiceInfo == null)
            {
                // start reconnect
                xpdMsg.ChangeTo("no service found", "reconnect is started");
            }

            // The caller reads success or failure from this object; Start itself throws nothing
            // for a missing endpoint.
            return xpdMsg;
        }
        #region -- Event --
        /// <summary>
        /// Fires when a request started by ModifyWebConferenceAsync completes on the shared proxy.
        /// It re-raises ModifyWebConferenceCompleted with this object as sender and the proxy's
        /// event args passed through unchanged.
        /// </summary>
        private void m_VirtualConferenceControllerService_modifyWebConferenceCompleted(object sender, modifyWebConferenceCompletedEventArgs e)
        {
            if (ModifyWebConferenceCompleted != null)
                ModifyWebConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of DeleteWebConferenceAsync. Subscribers to DeleteWebConferenceCompleted get
        /// the proxy's args, so the reply or error is read from e, not from the ServiceResultArgs
        /// that DeleteWebConferenceAsync returned.
        /// </summary>
        private void m_VirtualConferenceControllerService_deleteWebConferenceCompleted(object sender, deleteWebConferenceCompletedEventArgs e)
        {
            if (DeleteWebConferenceCompleted != null)
                DeleteWebConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of AddWebConferenceAsync. The true result that AddWebConferenceAsync already
        /// returned meant only that the request was sent; this event carries the actual reply.
        /// </summary>
        private void m_VirtualConferenceControllerService_addWebConferenceCompleted(object sender, addWebConferenceCompletedEventArgs e)
        {
            if (AddWebConferenceCompleted != null)
                AddWebConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of EncryptAndSaveSametimeUserPasswordAsync, forwarded as
        /// EncryptAndSaveSametimeUserPasswordCompleted. The args carry only what the proxy put in
        /// them; the password sent is not repeated here by this class.
        /// </summary>
        private void m_VirtualConferenceControllerService_encryptAndSaveSametimeUserPasswordCompleted(object sender, encryptAndSaveSametimeUserPasswordCompletedEventArgs e)
        {
            if (EncryptAndSaveSametimeUserPasswordCompleted != null)
                EncryptAndSaveSametimeUserPasswordCompleted(this, e);
        }
        /// <summary>
        /// Completion of TerminateConferenceAsyncEx. The true result that method returned only
        /// confirmed dispatch; subscribers to TerminateConferenceCompleted learn the service's
        /// answer here.
        /// </summary>
        private void m_VirtualConferenceControllerService_terminateConferenceCompleted(object sender, terminateConferenceCompletedEventArgs e)
        {
            if (TerminateConferenceCompleted != null)
                TerminateConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of GetWebConferenceConnectorTypesAsync. This is the only way to get the
        /// connector types from the async path, since that method returns nothing.
        /// </summary>
        private void m_VirtualConferenceControllerService_getWebConferenceConnectorTypesCompleted(object sender, getWebConferenceConnectorTypesCompletedEventArgs e)
        {
            if (GetWebConferenceConnectorTypesCompleted != null)
                GetWebConferenceConnectorTypesCompleted(this, e);
        }
        /// <summary>
        /// Completion of GetConfiguredWebConnectorsAsync, passed on as
        /// GetConfiguredWebConnectorsCompleted with the proxy's args.
        /// </summary>
        private void m_VirtualConferenceControllerService_getConfiguredWebConnectorsCompleted(object sender, getConfiguredWebConnectorsCompletedEventArgs e)
        {
            if (GetConfiguredWebConnectorsCompleted != null)
                GetConfiguredWebConnectorsCompleted(this, e);
        }
        /// <summary>
        /// Completion of RegenerateAccessCodeAsync. The new access code reaches subscribers only
        /// through these args.
        /// </summary>
        private void m_VirtualConferenceControllerService_regenerateAccessCodeCompleted(object sender, regenerateAccessCodeCompletedEventArgs e)
        {
            if (RegenerateAccessCodeCompleted != null)
                RegenerateAccessCodeCompleted(this, e);
        }
        /// <summary>
        /// Completion of SaveConferenceAsync. Unlike SaveConference, nothing on the async path
        /// checks saveConferenceStatus, so subscribers must check the status in the reply
        /// themselves.
        /// </summary>
        private void m_VirtualConferenceControllerService_saveConferenceCompleted(object sender, saveConferenceCompletedEventArgs e)
        {
            if (SaveConferenceCompleted != null)
                SaveConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of UnlockConferenceAsync, forwarded as UnlockConferenceCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_unlockConferenceCompleted(object sender, unlockConferenceCompletedEventArgs e)
        {
            if (UnlockConferenceCompleted != null)
                UnlockConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of UnmuteParticipantAsync, forwarded as UnmuteParticipantCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_unmuteParticipantCompleted(object sender, unmuteParticipantCompletedEventArgs e)
        {
            if (UnmuteParticipantCompleted != null)
                UnmuteParticipantCompleted(this, e);
        }
        /// <summary>
        /// Completion of ReplaceVirtualConferenceTemplateAsync. The replacing template arrives in
        /// the proxy's args.
        /// </summary>
        private void m_VirtualConferenceControllerService_replaceVirtualConferenceTemplateCompleted(object sender, replaceVirtualConferenceTemplateCompletedEventArgs e)
        {
            if (ReplaceVirtualConferenceTemplateCompleted != null)
                ReplaceVirtualConferenceTemplateCompleted(this, e);
        }
        /// <summary>
        /// Completion of MuteParticipantAsync, forwarded as MuteParticipantCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_muteParticipantCompleted(object sender, muteParticipantCompletedEventArgs e)
        {
            if (MuteParticipantCompleted != null)
                MuteParticipantCompleted(this, e);
        }
        /// <summary>
        /// Completion of GetListofParticipantsAsync. The participant list reaches subscribers only
        /// through these args.
        /// </summary>
        private void m_VirtualConferenceControllerService_getListofParticipantsCompleted(object sender, getListofParticipantsCompletedEventArgs e)
        {
            if (GetListofParticipantsCompleted != null)
                GetListofParticipantsCompleted(this, e);
        }
        /// <summary>
        /// Completion of CreateVirtualConferenceFromTemplateAsync. The conference created from the
        /// template arrives here.
        /// </summary>
        private void m_VirtualConferenceControllerService_createVirtualConferenceFromTemplateCompleted(object sender, createVirtualConferenceFromTemplateCompletedEventArgs e)
        {
            if (CreateVirtualConferenceFromTemplateCompleted != null)
                CreateVirtualConferenceFromTemplateCompleted(this, e);
        }
        /// <summary>
        /// Completion of LockConferenceAsync, forwarded as LockConferenceCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_lockConferenceCompleted(object sender, lockConferenceCompletedEventArgs e)
        {
            if (LockConferenceCompleted != null)
                LockConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of GetConferencesForTCSPIAsync, forwarded as GetConferencesForTCSPICompleted
        /// with the proxy's args.
        /// </summary>
        private void m_VirtualConferenceControllerService_getConferencesForTCSPICompleted(object sender, getConferencesForTCSPICompletedEventArgs e)
        {
            if (GetConferencesForTCSPICompleted != null)
                GetConferencesForTCSPICompleted(this, e);
        }
        /// <summary>
        /// Completion of GetConferencesAsync. Subscribers receive whatever array the service
        /// returned, which may be null.
        /// </summary>
        private void m_VirtualConferenceControllerService_getConferencesCompleted(object sender, getConferencesCompletedEventArgs e)
        {
            if (GetConferencesCompleted != null)
                GetConferencesCompleted(this, e);
        }
        /// <summary>
        /// Completion of GetConferenceUserAsync, forwarded as GetConferenceUserCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_getConferenceUserCompleted(object sender, getConferenceUserCompletedEventArgs e)
        {
            if (GetConferenceUserCompleted != null)
                GetConferenceUserCompleted(this, e);
        }
        /// <summary>
        /// Completion of SaveWebConferenceAsync, forwarded as SaveWebConferenceCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_saveWebConferenceCompleted(object sender, saveWebConferenceCompletedEventArgs e)
        {
            if (SaveWebConferenceCompleted != null)
                SaveWebConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of SaveVoiceConferenceAsync, forwarded as SaveVoiceConferenceCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_saveVoiceConferenceCompleted(object sender, saveVoiceConferenceCompletedEventArgs e)
        {
            if (SaveVoiceConferenceCompleted != null)
                SaveVoiceConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of SaveConferenceUserAsync, forwarded as SaveConferenceUserCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_saveConferenceUserCompleted(object sender, saveConferenceUserCompletedEventArgs e)
        {
            if (SaveConferenceUserCompleted != null)
                SaveConferenceUserCompleted(this, e);
        }
        /// <summary>
        /// Completion of SaveConferenceAttributeAsync, forwarded as
        /// SaveConferenceAttributeCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_saveConferenceAttributeCompleted(object sender, saveConferenceAttributeCompletedEventArgs e)
        {
            if (SaveConferenceAttributeCompleted != null)
                SaveConferenceAttributeCompleted(this, e);
        }
        /// <summary>
        /// Completion of RemoveParticipantAsync, forwarded as RemoveParticipantCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_removeParticipantCompleted(object sender, removeParticipantCompletedEventArgs e)
        {
            if (RemoveParticipantCompleted != null)
                RemoveParticipantCompleted(this, e);
        }
        /// <summary>
        /// Completion of StartConferenceAsync. StartConferenceWithMedia has no async variant, so no
        /// event of this class is raised for it.
        /// </summary>
        private void m_VirtualConferenceControllerService_startConferenceCompleted(object sender, startConferenceCompletedEventArgs e)
        {
            if (StartConferenceCompleted != null)
                StartConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of GetConferenceAsync. The conference DTO, if any, arrives in these args.
        /// </summary>
        private void m_VirtualConferenceControllerService_getConferenceCompleted(object sender, getConferenceCompletedEventArgs e)
        {
            if (GetConferenceCompleted != null)
                GetConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of DialConferenceUserAsync, forwarded as DialConferenceUserCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_dialConferenceUserCompleted(object sender, dialConferenceUserCompletedEventArgs e)
        {
            if (DialConferenceUserCompleted != null)
                DialConferenceUserCompleted(this, e);
        }
        /// <summary>
        /// Completion of CreateConferenceAsync. The new conference's DTO reaches subscribers only
        /// here.
        /// </summary>
        private void m_VirtualConferenceControllerService_createConferenceCompleted(object sender, createConferenceCompletedEventArgs e)
        {
            if (CreateConferenceCompleted != null)
                CreateConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of AddConferenceUsersAsync. The handler name is singular but it raises the
        /// plural AddConferenceUsersCompleted event.
        /// </summary>
        private void m_VirtualConferenceControllerService_addConferenceUserCompleted(object sender, addConferenceUsersCompletedEventArgs e)
        {
            if (AddConferenceUsersCompleted != null)
                AddConferenceUsersCompleted(this, e);
        }
        /// <summary>
        /// Completion of DeleteConferenceAsync, forwarded as DeleteConferenceCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_deleteConferenceCompleted(object sender, deleteConferenceCompletedEventArgs e)
        {
            if (DeleteConferenceCompleted != null)
                DeleteConferenceCompleted(this, e);
        }
        /// <summary>
        /// Completion of DeleteConferenceUserAsync, forwarded as DeleteConferenceUserCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_deleteConferenceUserCompleted(object sender, deleteConferenceUserCompletedEventArgs e)
        {
            if (DeleteConferenceUserCompleted != null)
                DeleteConferenceUserCompleted(this, e);
        }
        /// <summary>
        /// Completion of GetConferencesForUserAsync, forwarded as GetConferencesForUserCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_getConferencesForUserCompleted(object sender, getConferencesForUserCompletedEventArgs e)
        {
            if (GetConferencesForUserCompleted != null)
                GetConferencesForUserCompleted(this, e);
        }
        /// <summary>
        /// Completion of AddparticipantAsync, forwarded as AddParticipantCompleted.
        /// </summary>
        private void m_VirtualConferenceControllerService_addParticipantCompleted(object sender, addParticipantCompletedEventArgs e)
        {
            if (AddParticipantCompleted != null)
                AddParticipantCompleted(this, e);
        }
        /// <summary>
        /// Completion of MuteConferenceAsync. It raises MuteConferenceComplete, the event without
        /// the trailing "d".
        /// </summary>
        private void m_VirtualConferenceControllerService_muteConferenceCompleted(object sender, muteConferenceCompletedEventArgs e)
        {
            if (MuteConferenceComplete != null)
                MuteConferenceComplete(this, e);
        }
        /// <summary>
        /// Completion of UnmuteConferenceAsync. It raises UnmuteConferenceComplete, the event
        /// without the trailing "d".
        /// </summary>
        private void m_VirtualConferenceControllerService_unmuteConferenceCompleted(object sender, unmuteConferenceCompletedEventArgs e)
        {
            if (UnmuteConferenceComplete != null)
                UnmuteConferenceComplete(this, e);
        }
        #endregion
        /// <summary>
        /// Picks an endpoint from a local cache of services found under m_sServiceName, skipping
        /// the one recorded in m_ServiceInfo. It takes no arguments and is a different method from
        /// the GetServiceInfo(exc) overload called in the DeleteConferenceEx catch block, which
        /// takes the exception.
        /// </summary>
        private ServiceParameter GetServiceInfo()
        {
            // Starts as null and is always replaced below, or the method throws before returning.
            ServiceParameter spim = null;
            // Connected is cleared first and set again only once an entry has been picked, so it
            // stays false if the selection throws.
            Connected = false;

            // Removes the endpoint recorded as current so the next pick is among the others. With
            // one cached entry that matches, this empties the list and forces the refill below.
            if(m_ServiceInfo != null && m_listServices.Contains(m_ServiceInfo))
            {
                m_listServices.Remove(m_ServiceInfo);
            }

            // Refills only when the cache is empty, so entries cached earlier keep being used
            // until each has been removed. GetServiceInfosEx is asked with m_sServiceName and an
            // empty second argument, and all of its Services are appended.
            if (m_listServices.Count < 1)
            {
                m_listServices.AddRange(GetServiceInfosEx(m_sServiceName, "").Services);
            }

            // select a random service
            if (m_listServices.Count > 1)
            {
                // Random is seeded from the current time on each call, and Next() never returns a
                // negative number, so the modulo gives an index from 0 to Count-1. With 3 entries
                // and Next() returning 10, the pick is 10 % 3 = 1, the second entry.
                int iRandom = new Random((int)DateTime.Now.Ticks).Next()%m_listServices.Count;
                spim = m_listServices[iRandom];
                Connected = true;
                // The trace call sits behind the Active check, so the URI string is built only
                // when tracing is on.
                if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("service found and select on this server: " + spim.URI, "SYCON");
            }
            else
            {
                // Reached when exactly one entry remains, or none. If the refill added nothing,
                // the index throws ArgumentOutOfRangeException and Connected stays false.
                spim = m_listServices[0];
                Connected = true;
                if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("only one service found at this server: " + spim.URI, "SYCON");
            }

            return spim;
        }

        /// <summary>
        /// Builds the SOAP header object the proxy sends with each later request: the fixed key
        /// AUTHN_STATEMENT paired with the statement text. A new object is made on each call, so
        /// earlier headers are never changed in place.
        /// </summary>
        private Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SoapHeaderAuthentication CreateSoapHeaderAuthentication(string AuthenticationStatement)
        {
            SoapHeaderAuthentication theHeader = new SoapHeaderAuthentication();
            // The key name must match what the service reads, so it is kept as a fixed literal
            // rather than taken from configuration.
            theHeader.Key = "AUTHN_STATEMENT";
            theHeader.Value = AuthenticationStatement;
            return theHeader;
        }
        /// <summary>
        /// Preparation for access service
        /// </summary>
        /// <returns></returns>
        private bool PrepareServiceParameter()
        {
            // Runs before every request and returns true once the proxy points at a usable
            // endpoint. A null ServiceInfo, as left by a catch block after a failure, starts a new
            // lookup through GetServiceToUse(null). If that fails the caller skips its request,
            // and no exception reaches the caller.
            TWE("PrepareServiceParameter", "");

            bool bReturn = false;

            // A non-null ServiceInfo means an endpoint was chosen earlier. SetParameter still runs
            // every time, so a changed AuthenticationStatement reaches the proxy on the very next
            // call.
            if (ServiceInfo == null)
            {
                // Only the Successful flag of the lookup is used here. The chosen endpoint is read
                // back from ServiceInfo inside SetParameter, so that lookup is expected to fill
                // ServiceInfo.
                if (GetServiceToUse(null).Successful)
                {
                    SetParameter();
                    bReturn = true;
                }
                else
                {
                    // Callers see this only as a false return, after which plain methods return
                    // null or false, Ex methods keep their initial result, and Async methods send
                    // nothing and raise no completion event.
                    TW("no VCC Service service available, reconnect for this service is started");
                    bReturn = false;
                }
            }
            else
            {
                SetParameter();
                bReturn = true;
            }

            // Exit trace logs the boolean, so a trace shows "PrepareServiceParameter (L) - Return
            // = False" when no endpoint was available.
            TWL("PrepareServiceParameter", bReturn);
            return bReturn;
        }

        private void SetParameter()
        {
            // Copies the current endpoint onto the shared proxy. ServiceInfo must be non-null
            // here; PrepareServiceParameter is the only caller and checks that first.
            TWE("SetParameter", "");

            // Url and Proxy are set on each request, so a switch of ServiceInfo to another
            // endpoint takes effect on the next call without rebuilding the proxy.
            m_VirtualConferenceControllerService.Url = ServiceInfo.URI;
            m_VirtualConferenceControllerService.Proxy = ServiceInfo.Proxy;
            // Passes the endpoint URI to the base SetConnectionPool before any request goes out to
            // it.
            SetConnectionPool(ServiceInfo.URI);

            // Read once into a local so the property is evaluated only one time for both the check
            // and the header.
            string authNStatement = this.AuthenticationStatement;
            // Only a non-empty statement installs a header. A null or empty one leaves
            // SoapHeaderAuthenticationValue as it was, including a header installed by an earlier
            // call.
            if (!String.IsNullOrEmpty(authNStatement))
            {
                this.m_VirtualConferenceControllerService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication(authNStatement);
            }

            TWL("SetParameter", null);
        }

        /// <summary>
        /// creates a new Conference. It returns the filled instance of VirtualConferenceDTO. The attributes Id and Guid are set to the new created conference values.
        /// </summary>
        /// <param name="virtualConference"></param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO
            SaveConference(Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO virtualConference)
        {
            // Blocking save that returns the conference DTO from the reply. It returns null when
            // no endpoint was ready or the call threw before a reply arrived.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveConference-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceReply replySaveConference = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceRequest requestSaveConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceRequest();
                    requestSaveConference.virtualConference = virtualConference;
                    // Blocks for up to the proxy Timeout read in the constructor; the call's own
                    // exceptions are handled by the catch below.
                    replySaveConference = m_VirtualConferenceControllerService.saveConference(requestSaveConference);
                    // Status 1 is the only value taken as success. On any other value, the codes
                    // in conferenceAttribute.message are traced one by one when tracing is on, and
                    // the throw that follows moves control to the catch, which clears ServiceInfo.
                    if (replySaveConference.saveConferenceStatus != 1)
                    {
                        if (Diagnostics.Trace.Active)
                        {
                            // Each code is handed to SetTraceOutput, which writes the matching
                            // constant name, or nothing for a code it does not list.
                            foreach (int err in replySaveConference.virtualConference.conferenceAttribute.message)
                            {
                                SetTraceOutput("Error in SaveConference", err);
                            }
                        }
                        // replySaveConference is already assigned at this point, so after the
                        // catch the method still returns the reply's DTO. The throw only routes
                        // control through the stack trace and the endpoint reset.
                        throw new ApplicationException();
                    }
                }
            }
            catch (Exception exc)
            {
                // Every exception ends here, including the one thrown above for a bad status, and
                // none reaches the caller.
                Diagnostics.Failure.DoStackTrace(exc);
                // Clearing ServiceInfo makes the next PrepareServiceParameter call look up an
                // endpoint again instead of reusing the one that just failed.
                ServiceInfo = null;
            }
            // Null means the request was never sent or the call threw before returning. The caller
            // gets null with no further detail.
            if (replySaveConference == null)
            {
                TWL("SaveConference", null);
                return null;
            }

            TWL("SaveConference", replySaveConference.virtualConference);
            return replySaveConference.virtualConference;
        }

        public ConferenceDtoResultArgs SaveConferenceEx(Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO dtoConference)
        {
            // dtoConference.id is read before the try, so a null DTO throws NullReferenceException
            // to the caller instead of being wrapped in the result.
            TWE("SaveConferenceEx", "Id = '" + dtoConference.id + "'");
            ConferenceDtoResultArgs result = new ConferenceDtoResultArgs();
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceReply replySaveConference = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceRequest requestSaveConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceRequest();
                    requestSaveConference.virtualConference = dtoConference;
                    replySaveConference = m_VirtualConferenceControllerService.saveConference(requestSaveConference);
                    // Status 1 wraps the returned DTO. Any other status turns the reply's message
                    // codes into one error string.
                    if (replySaveConference.saveConferenceStatus == 1)
                    {
                        result.ChangeTo(replySaveConference.virtualConference);
                    }
                    else
                    {
                        // Builds the code list, for example codes 3 and 7 give "ErrorCodes=3/7/".
                        // The last character is trimmed below, giving "ErrorCodes=3/7".
                        string sErrorCodes = "ErrorCodes=";
                        // A null message array throws here, inside the try, so it ends up as the
                        // exception in the result.
                        foreach (int err in replySaveConference.virtualConference.conferenceAttribute.message)
                        {
                            sErrorCodes += err.ToString() + "/";
                        }
                        // Removes the last character. With no codes in the list, that character is
                        // the "=", so the text becomes "ErrorCodes".
                        sErrorCodes = sErrorCodes.Substring(0, sErrorCodes.Length - 1);
                        // The code string goes in as the first ChangeTo text and the second text
                        // is empty.
                        result.ChangeTo(sErrorCodes, "");
                    }
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                // The exception is stored in the result before ServiceInfo is cleared, so the
                // caller sees the failure and the next call looks up the endpoint again.
                result.ChangeTo(exc);
                ServiceInfo = null;
            }
            TWL("SaveConferenceEx", result);
            return result;
        }

        public void SaveConferenceAsync(
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO virtualConference)
        {
            // Starts a non-blocking save whose outcome arrives later through
            // SaveConferenceCompleted. Only failures raised before the request is handed off are
            // caught here, and they are traced, not reported to the caller.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveConferenceAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceRequest requestSaveConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceRequest();
                    requestSaveConference.virtualConference = virtualConference;
                    // Returns once the request is queued on the proxy. If PrepareServiceParameter
                    // fails, nothing is queued and no completion event follows.
                    m_VirtualConferenceControllerService.saveConferenceAsync(requestSaveConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveConferenceAsync--<", "SYVCC");
        }

        /// <summary>
        /// Add participants to a conference
        /// </summary>
        /// <param name="conferenceId">Id of the conference to which participants are to be added</param>
        /// <param name="conferenceUsers">Array of conference participants - users may be PridaLor members or external raw users</param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddConferenceUsersReply
            AddConferenceUsers(string conferenceId,
        Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO[] conferenceUsers,
        int iVccType)
        {
            // Returns the raw reply, or null when no endpoint was ready or the call threw. The
            // caller must check for null and read the reply's fields itself. iVccType is forwarded
            // unchanged as the request's vccType.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("AddConferenceUser-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddConferenceUsersReply replyAddConferenceUser = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddConferenceUsersRequest requestAddConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddConferenceUsersRequest();
                    requestAddConferenceUser.conferenceId = conferenceId;
                    requestAddConferenceUser.conferenceUsers = conferenceUsers;
                    requestAddConferenceUser.vccType = iVccType;
                    // The whole array goes out in one request, so the service answers for all
                    // users at once.
                    replyAddConferenceUser = m_VirtualConferenceControllerService.addConferenceUsers(requestAddConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("AddConferenceUser--<", "SYVCC");
            return replyAddConferenceUser;
        }

        public void AddConferenceUsersAsync(string conferenceId,
        Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO[] conferenceUsers,
        int iVccType)
        {
            // The result arrives via AddConferenceUsersCompleted. The method gives no sign of
            // whether the request was sent, because a failed PrepareServiceParameter is only
            // traced.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("AddConferenceUserAsync-->", "SYVCC");

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddConferenceUsersRequest requestAddConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddConferenceUsersRequest();
                    requestAddConferenceUser.conferenceId = conferenceId;
                    requestAddConferenceUser.conferenceUsers = conferenceUsers;
                    requestAddConferenceUser.vccType = iVccType;
                    // Passes the same request shape as AddConferenceUsers, so both paths send
                    // identical data for the same arguments.
                    m_VirtualConferenceControllerService.addConferenceUsersAsync(requestAddConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("AddConferenceUserAsync--<", "SYVCC");
        }

        /// <summary>
        /// Create a new conference. It returns the filled instance of VirtualConferenceDTO. The attributes Id and Guid are set to the new created conference values.
        /// </summary>
        /// <param name="virtualConference"></param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO
            CreateConference(Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO virtualConference)
        {
            // Returns the DTO the service sends back, or null on every failure path. Callers
            // cannot tell a missing endpoint from a thrown call by the return value.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("CreateConference-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateConferenceReply replyCreateConference = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateConferenceRequest requestCreateConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateConferenceRequest();
                    requestCreateConference.virtualConference = virtualConference;
                    // The request wraps the DTO as given; this class does not check or change it
                    // before sending.
                    replyCreateConference = m_VirtualConferenceControllerService.createConference(requestCreateConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            // Null covers both a skipped request and an exception; the stack trace written in the
            // catch is the only record of which one happened.
            if (replyCreateConference == null)
            {
                TWL("CreateConference", null);
                return null;
            }
            // Traces the returned DTO through TWL, which calls its ToString, then returns the same
            // reference.
            TWL("CreateConference", replyCreateConference.virtualConference); return replyCreateConference.virtualConference;
        }

        public ConferenceDtoResultArgs CreateConferenceEx(Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO dtoConference)
        {
            // Wraps the created DTO, or the exception. When no endpoint can be prepared, the
            // result stays as the ConferenceDtoResultArgs constructor left it.
            TWE("CreateConferenceEx", null);

            ConferenceDtoResultArgs result = new ConferenceDtoResultArgs();
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateConferenceReply replyCreateConference = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateConferenceRequest requestCreateConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateConferenceRequest();
                    requestCreateConference.virtualConference = dtoConference;
                    replyCreateConference = m_VirtualConferenceControllerService.createConference(requestCreateConference);
                    // A reply whose DTO is null is still passed to ChangeTo; unlike
                    // GetConferenceEx there is no null check here. A null reply itself throws and
                    // is caught.
                    result.ChangeTo(replyCreateConference.virtualConference);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            TWL("CreateConferenceEx", result); return result;
        }

        public void CreateConferenceAsync(
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO virtualConference)
        {
            // The answer arrives through CreateConferenceCompleted. The method returns nothing, so
            // a caller waiting for the event gets none if the request was never sent.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("CreateConferenceAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateConferenceRequest requestCreateConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateConferenceRequest();
                    requestCreateConference.virtualConference = virtualConference;
                    // The request is handed to the proxy's own async machinery, and this method
                    // returns without waiting.
                    m_VirtualConferenceControllerService.createConferenceAsync(requestCreateConference);
                }

            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("CreateConferenceAsync--<", "SYVCC");
        }
        /// <summary>
        /// DialConferenceUser causes dialing a conference user, i.e. Conference::dialParticipant
        /// </summary>
        /// <param name="conferenceId">Conference Id</param>
        /// <param name="conferenceUser">Conference participant this user is invited to the conference</param>
        ///
        public bool
            DialConferenceUser(string conferenceId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO conferenceUser)
        {
            // Returns dialParticipantOk from the reply. False covers both a refusal by the service
            // and every local failure, so callers cannot tell them apart from the return value.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("DialConferenceUser-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DialConferenceUserReply replyDialConferenceUser = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DialConferenceUserRequest requestDialConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DialConferenceUserRequest();
                    requestDialConferenceUser.conferenceId = conferenceId;
                    requestDialConferenceUser.conferenceUser = conferenceUser;
                    // The conference user DTO is sent as given; the service uses it to decide whom
                    // to dial.
                    replyDialConferenceUser = m_VirtualConferenceControllerService.dialConferenceUser(requestDialConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyDialConferenceUser == null)
            {
                TWL("DialConferenceUser", false);
                return false;
            }
            // Traces the flag before returning it, so the exit trace always shows the value the
            // caller gets.
            TWL("DialConferenceUser", replyDialConferenceUser.dialParticipantOk);
            return replyDialConferenceUser.dialParticipantOk;
        }

        public void DialConferenceUserAsync(string conferenceId,
        Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO conferenceUser)
        {
            // The answer arrives through DialConferenceUserCompleted. There is no Ex variant for
            // dialing, so this and DialConferenceUser are the only two entry points.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("DialConferenceUserAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DialConferenceUserRequest requestDialConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DialConferenceUserRequest();
                    requestDialConferenceUser.conferenceId = conferenceId;
                    requestDialConferenceUser.conferenceUser = conferenceUser;
                    m_VirtualConferenceControllerService.dialConferenceUserAsync(requestDialConferenceUser);
                }


            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("DialConferenceUserAsync--<", "SYVCC");
        }

        /// <summary>
        /// Get Conference
        /// </summary>
        /// <param name="conferenceId">Id,Guid of that conference needed</param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO
            GetConference(string conferenceId, int iVccType)
        {
            // iVccType fills the same vccType field that DeleteConferenceEx fills from
            // ConferenceTypes. It is forwarded without any check.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConference-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceReply replyGetConference = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceRequest requestGetConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceRequest();
                    requestGetConference.conferenceId = conferenceId;
                    requestGetConference.vccType = iVccType;
                    // A reply with a null virtualConference passes through to the caller as null,
                    // the same as a failed call.
                    replyGetConference = m_VirtualConferenceControllerService.getConference(requestGetConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            // Returns null both when the service answered without a reply and when the call failed
            // locally.
            if (replyGetConference == null)
            {
                TWL("GetConference", null);
                return null;
            }
            TWL("GetConference", replyGetConference.virtualConference);
            return replyGetConference.virtualConference;
        }

        public ConferenceDtoResultArgs GetConferenceEx(string sConferenceId, int iVccType)
        {
            // The conference id is embedded in the entry trace text, which is built even when
            // tracing is off.
            TWE("GetConferenceEx", "ConferenceId = '" + sConferenceId + "'");

            ConferenceDtoResultArgs result = new ConferenceDtoResultArgs();
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceReply replyGetConference = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceRequest requestGetConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceRequest();
                    requestGetConference.conferenceId = sConferenceId;
                    requestGetConference.vccType = iVccType;
                    replyGetConference = m_VirtualConferenceControllerService.getConference(requestGetConference);
                    // Only a reply with a DTO changes the result. A null reply or a null DTO
                    // leaves the result in its default state, with no exception attached.
                    if (replyGetConference != null && replyGetConference.virtualConference != null)
                    {
                        result.ChangeTo(replyGetConference.virtualConference);
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception is stored before ServiceInfo is cleared, so the caller sees why
                // the result failed.
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("GetConferenceEx", result);
            return result;
        }

        public void GetConferenceAsync(string conferenceId, int iVccType)
        {
            // The answer arrives through GetConferenceCompleted with the proxy's args.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferenceAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceRequest requestGetConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceRequest();
                    requestGetConference.conferenceId = conferenceId;
                    requestGetConference.vccType = iVccType;
                    m_VirtualConferenceControllerService.getConferenceAsync(requestGetConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferenceAsync--<", "SYVCC");
        }
        /// <summary>
        /// StartConference starts a conference
        /// </summary>
        /// <param name="conferenceId">The conference to start</param>
        public bool StartConference(string conferenceId)
        {
            // The success flag comes from the reply's conferenceOk field. False is also returned
            // when no request was sent.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("StartConference-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.StartConferenceReply replyStartConference = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.StartConferenceRequest requestStartConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.StartConferenceRequest();
                    requestStartConference.conferenceId = conferenceId;
                    // Starting is a single request carrying only the id; media choice goes through
                    // StartConferenceWithMedia instead.
                    replyStartConference = m_VirtualConferenceControllerService.startConference(requestStartConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyStartConference == null)
            {
                TWL("StartConference", false);
                return false;
            }
            TWL("StartConference", replyStartConference.conferenceOk);
            return replyStartConference.conferenceOk;
        }

        public ServiceResultArgs StartConferenceEx(string sConferenceId)
        {
            // The result starts as ServiceResultArgs(false), so when PrepareServiceParameter fails
            // the caller gets an unsuccessful result with no exception.
            TWE("StartConference", "ConferenceId = '" + sConferenceId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.StartConferenceReply replyStartConference = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.StartConferenceRequest requestStartConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.StartConferenceRequest();
                    requestStartConference.conferenceId = sConferenceId;
                    replyStartConference = m_VirtualConferenceControllerService.startConference(requestStartConference);
                    // conferenceOk decides success. A null reply throws NullReferenceException
                    // here, which is caught and becomes the exception in the result.
                    result.ChangeTo(replyStartConference.conferenceOk);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("StartConference", result);
            return result;
        }

        public void StartConferenceAsync(string conferenceId)
        {
            // The answer arrives through StartConferenceCompleted. A caller cannot tell from this
            // method whether the request went out.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("StartConferenceAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.StartConferenceRequest requestStartConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.StartConferenceRequest();
                    requestStartConference.conferenceId = conferenceId;
                    m_VirtualConferenceControllerService.startConferenceAsync(requestStartConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("StartConferenceAsync--<", "SYVCC");
        }
        /// <summary>
        /// StartConference starts a conference with a specific mediatype (voice or web)
        /// </summary>
        /// <param name="conferenceId"></param>
        /// <param name="mediaType"></param>
        /// <param name="requesterId"></param>
        /// <returns></returns>
        public ServiceResultArgs StartConferenceWithMedia(string conferenceId, int mediaType, string requesterId)
        {
            // Returns a result object. mediaType is an integer the caller supplies and is sent
            // unchanged, as is requesterId. All three arguments appear in the entry trace.
            TWE("StartConferenceWithMedia", "ConferenceId = '" + conferenceId + "', MediaType = '" + mediaType.ToString() + "', RequesterId = '" + requesterId + "'");

            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.StartConferenceWithMediaReply replyStartConference = null;
            // Starts as false, so a skipped request reads as failure without an exception.
            ServiceResultArgs result = new ServiceResultArgs(false);

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.StartConferenceWithMediaRequest requestStartConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.StartConferenceWithMediaRequest();
                    requestStartConference.conferenceId = conferenceId;
                    requestStartConference.mediaType = mediaType;
                    requestStartConference.requesterId = requesterId;
                    replyStartConference = m_VirtualConferenceControllerService.startConferenceWithMedia(requestStartConference);
                    // startConferenceWithMediaOk decides success. A null reply throws here and is
                    // recorded as the exception.
                    result.ChangeTo(replyStartConference.startConferenceWithMediaOk);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            TWL("StartConferenceWithMedia", result);
            return result;
        }

        /// <summary>
        /// Adds a participant to the conference
        /// </summary>
        /// <param name="conferenceId">conference Id to that the participants is to be added</param>
        /// <param name="conferenceUser">participant to be added</param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddParticipantReply
            Addparticipant(string conferenceId, Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO conferenceUser)
        {
            // Returns the raw reply, or null on any failure path, so callers must check for null
            // before reading the participant DTO it carries.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("Addparticipant-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddParticipantReply replyAddParticipant = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddParticipantRequest requestAddParticipant =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddParticipantRequest();
                    requestAddParticipant.conferenceId = conferenceId;
                    requestAddParticipant.conferenceUser = conferenceUser;
                    // Blocks until the service answers or the proxy Timeout passes.
                    replyAddParticipant = m_VirtualConferenceControllerService.addParticipant(requestAddParticipant);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("Addparticipant--<", "SYVCC");
            return replyAddParticipant;
        }

        public UserDtoResultArgs AddParticipantEx(string sConferenceId, Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO dtoUser)
        {
            // dtoUser.userId is read before the try, so a null dtoUser throws
            // NullReferenceException to the caller rather than ending up in the result.
            TWE("AddParticipantEx", "ConferenceId = '" + sConferenceId + "' - User = '" + dtoUser.userId + "'");

            UserDtoResultArgs result = new UserDtoResultArgs();
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddParticipantReply replyAddParticipant = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddParticipantRequest requestAddParticipant =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddParticipantRequest();
                    requestAddParticipant.conferenceId = sConferenceId;
                    requestAddParticipant.conferenceUser = dtoUser;
                    replyAddParticipant = m_VirtualConferenceControllerService.addParticipant(requestAddParticipant);
                    // The caller gets conferenceUserDTO from the reply, not the dtoUser that was
                    // sent.
                    result.ChangeTo(replyAddParticipant.conferenceUserDTO);
                }
                else
                {
                    // When no endpoint could be prepared, no request was sent, so the result is
                    // unsuccessful.
                    result.ChangeTo(false);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            TWL("AddParticipantEx", result); return result;
        }

        public void AddparticipantAsync(string conferenceId, Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO conferenceUser)
        {
            // The answer arrives through AddParticipantCompleted. The method name uses a
            // lower-case "p", unlike the event.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("AddparticipantAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddParticipantRequest requestAddParticipant =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddParticipantRequest();
                    requestAddParticipant.conferenceId = conferenceId;
                    requestAddParticipant.conferenceUser = conferenceUser;
                    m_VirtualConferenceControllerService.addParticipantAsync(requestAddParticipant);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("AddparticipantAsync--<", "SYVCC");
        }

        public bool RemoveParticipant(string conferenceId, Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO conferenceUser)
        {
            // The boolean comes from the reply field named result. False also stands for a request
            // that was never sent or threw.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("RemoveParticipant-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RemoveParticipantReply replyRemovePaticipant = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RemoveParticipantRequest requestRemovePaticipant =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RemoveParticipantRequest();
                    requestRemovePaticipant.conferenceId = conferenceId;
                    requestRemovePaticipant.conferenceUser = conferenceUser;
                    // The local names spell "Paticipant"; the request and reply types they hold
                    // are the participant removal types.
                    replyRemovePaticipant = m_VirtualConferenceControllerService.removeParticipant(requestRemovePaticipant);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyRemovePaticipant == null)
            {
                TWL("RemoveParticipant", false);
                return false;
            }
            TWL("RemoveParticipant", replyRemovePaticipant.result);
            return replyRemovePaticipant.result;
        }

        public ServiceResultArgs RemoveParticipantEx(string sConferenceId, Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO dtoUser)
        {
            // dtoUser.userId is read before the try, so a null dtoUser throws to the caller. The
            // result is built with new ServiceResultArgs() and no argument, unlike most Ex methods
            // here, which is why the else branch sets false explicitly.
            TWE("RemoveParticipantEx", "ConferenceId = '" + sConferenceId + "' - User = '" + dtoUser.userId + "'");

            ServiceResultArgs result = new ServiceResultArgs();
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RemoveParticipantReply replyRemovePaticipant = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RemoveParticipantRequest requestRemovePaticipant =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RemoveParticipantRequest();
                    requestRemovePaticipant.conferenceId = sConferenceId;
                    requestRemovePaticipant.conferenceUser = dtoUser;
                    replyRemovePaticipant = m_VirtualConferenceControllerService.removeParticipant(requestRemovePaticipant);
                    // The reply's result flag decides success. A null reply throws here and is
                    // caught into the result.
                    result.ChangeTo(replyRemovePaticipant.result);
                }
                else
                {
                    // Marks the result as failed when no endpoint could be prepared and nothing
                    // was sent.
                    result.ChangeTo(false);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("RemoveParticipantEx", result);
            return result;
        }

        public void RemoveParticipantAsync(string conferenceId, Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO conferenceUser)
        {
            // The answer arrives through RemoveParticipantCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("RemoveParticipantAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RemoveParticipantRequest requestRemovePaticipant =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RemoveParticipantRequest();
                    requestRemovePaticipant.conferenceId = conferenceId;
                    requestRemovePaticipant.conferenceUser = conferenceUser;
                    m_VirtualConferenceControllerService.removeParticipantAsync(requestRemovePaticipant);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("RemoveParticipantAsync--<", "SYVCC");
        }

        /// <summary>
        /// DeleteConference to delete a virtual conference. It can also be used to delete a virtual conference template.
        /// </summary>
        /// <param name="conferenceId">conference Id</param>
        public bool
            DeleteConference(string conferenceId, int iVccType)
        {
            // Per its summary this also removes templates; which kind is chosen by iVccType,
            // passed unchanged as vccType.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("DeleteConference-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceReply replyDeleteConference = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceRequest requestDeleteConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceRequest();
                    requestDeleteConference.conferenceId = conferenceId;
                    requestDeleteConference.vccType = iVccType;
                    replyDeleteConference = m_VirtualConferenceControllerService.deleteConference(requestDeleteConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyDeleteConference == null)
            {
                TWL("DeleteConference", false);
                return false;
            }
            TWL("DeleteConference", replyDeleteConference.deleteConferenceOk);
            // deleteConferenceOk is returned as the service sent it.
            return replyDeleteConference.deleteConferenceOk;
        }

        public ServiceResultArgs DeleteConferenceEx(string sId, ConferenceTypes eConferenceType)
        {
            // Takes ConferenceTypes instead of an int, and the enum is cast to its number, so
            // Template goes out as vccType 1 and Active as 2. The enum name appears in the entry
            // trace.
            TWE("DeleteConferenceEx", "Id = '" + sId + "' - ConferenceType = " + eConferenceType.ToString());

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceReply replyDeleteConference = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceRequest requestDeleteConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceRequest();
                    requestDeleteConference.conferenceId = sId;
                    requestDeleteConference.vccType = (Int32)eConferenceType;
                    replyDeleteConference = m_VirtualConferenceControllerService.deleteConference(requestDeleteConference);
                    // deleteConferenceOk decides success. A null reply throws here and reaches the
                    // special catch below.
                    result.ChangeTo(replyDeleteConference.deleteConferenceOk);
                }
            }
            catch (Exception exc)
            {
                // This catch works differently from the rest of the class. It asks the
                // GetServiceInfo(exc) overload, which takes the exception, for an endpoint and
                // stores the answer in m_ServiceInfo.
                m_ServiceInfo = GetServiceInfo(exc);
                // Failure is reported only when no endpoint came back or the service answered with
                // a SoapException. In other cases, for example a WebException with another
                // endpoint available, the result keeps its initial false, no exception is
                // attached, ServiceInfo keeps its value and nothing is traced.
                if (m_ServiceInfo == null || exc is System.Web.Services.Protocols.SoapException)
                {
                    result.ChangeTo(exc);
                    Diagnostics.Failure.DoStackTrace(exc);
                    ServiceInfo = null;
                }
            }

            TWL("DeleteConferenceEx", result);
            return result;
        }

        public void DeleteConferenceAsync(string conferenceId, int iVccType)
        {
            // The answer arrives through DeleteConferenceCompleted. This variant takes the type as
            // an int, like DeleteConference.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("DeleteConferenceAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceRequest requestDeleteConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceRequest();
                    requestDeleteConference.conferenceId = conferenceId;
                    requestDeleteConference.vccType = iVccType;
                    m_VirtualConferenceControllerService.deleteConferenceAsync(requestDeleteConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("DeleteConferenceAsync--<", "SYVCC");
        }

        /// <summary>
        /// Deletes a user from a virtual conference. A user can delete himself or a moderator can delete a participant. The parameter userId identifies the user
        /// that will be deleted by the moderator.
        /// To delete the moderator of a leader conference is not allowed.
        /// </summary>
        /// <param name="conferenceId"></param>
        /// <param name="conferenceUserId"></param>
        public bool
            DeleteConferenceUser(string conferenceId, string conferenceUserId, int iVccType)
        {
            // Deleting the moderator of a leader conference is refused by the service per the
            // summary. That refusal reaches the caller only as a false return.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("DeleteConferenceUser-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceUserReply replyDeleteConferenceUser = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceUserRequest requestDeleteConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceUserRequest();
                    requestDeleteConferenceUser.conferenceId = conferenceId;
                    requestDeleteConferenceUser.conferenceUserId = conferenceUserId;
                    requestDeleteConferenceUser.vccType = iVccType;
                    // conferenceUserId names the user being removed; the caller's own identity is
                    // not part of this request.
                    replyDeleteConferenceUser = m_VirtualConferenceControllerService.deleteConferenceUser(requestDeleteConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyDeleteConferenceUser == null)
            {
                TWL("DeleteConferenceUser", false);
                return false;
            }
            TWL("DeleteConferenceUser", replyDeleteConferenceUser.deleteConferenceUserOk);
            return replyDeleteConferenceUser.deleteConferenceUserOk;
        }

        public ServiceResultArgs DeleteConferenceUserEx(string conferenceId, string conferenceUserId, int iVccType)
        {
            // The result is created before the entry trace. This method writes its entry line with
            // Diagnostics.Trace directly rather than TWE, so no parameters are logged on entry.
            ServiceResultArgs result = new ServiceResultArgs(false);

            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("DeleteConferenceUserEx-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceUserReply replyDeleteConferenceUser = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceUserRequest requestDeleteConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceUserRequest();
                    requestDeleteConferenceUser.conferenceId = conferenceId;
                    requestDeleteConferenceUser.conferenceUserId = conferenceUserId;
                    requestDeleteConferenceUser.vccType = iVccType;
                    replyDeleteConferenceUser = m_VirtualConferenceControllerService.deleteConferenceUser(requestDeleteConferenceUser);
                    // deleteConferenceUserOk decides success. A null reply throws here and is
                    // caught into the result.
                    result.ChangeTo(replyDeleteConferenceUser.deleteConferenceUserOk);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("DeleteConferenceUserEx", result); return result;
        }

        public void DeleteConferenceUserAsync(string conferenceId, string conferenceUserId, int iVccType)
        {
            // The answer arrives through DeleteConferenceUserCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("DeleteConferenceUserAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceUserRequest requestDeleteConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteConferenceUserRequest();
                    requestDeleteConferenceUser.conferenceId = conferenceId;
                    requestDeleteConferenceUser.conferenceUserId = conferenceUserId;
                    requestDeleteConferenceUser.vccType = iVccType;
                    m_VirtualConferenceControllerService.deleteConferenceUserAsync(requestDeleteConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("DeleteConferenceUserAsync--<", "SYVCC");
        }

        /// <summary>
        /// Gets the Attributes of a conference participant.
        /// </summary>
        /// <param name="conferenceId">conference Id</param>
        /// <param name="sUserId">user OSE AG extended application Account</param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO
            GetConferenceUser(string conferenceId, string sUserId, int iVccType)
        {
            // sUserId goes out as the request's userId field, alongside the conference id and
            // vccType.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferenceUser-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceUserReply replyGetConferenceUser = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceUserRequest requestGetConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceUserRequest();
                    requestGetConferenceUser.conferenceId = conferenceId;
                    requestGetConferenceUser.userId = sUserId;
                    requestGetConferenceUser.vccType = iVccType;
                    replyGetConferenceUser = m_VirtualConferenceControllerService.getConferenceUser(requestGetConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyGetConferenceUser == null)
            {
                TWL("GetConferenceUser", null);
                return null;
            }

            TWL("GetConferenceUser", replyGetConferenceUser.conferenceUser);
            // Returns the reply's conferenceUser, which may itself be null if the service found no
            // such user.
            return replyGetConferenceUser.conferenceUser;
        }

        public ConferenceDtosResultArgs GetConferencesForUserEx(int iConferenceState, string sUserId, int iVccType)
        {
            // Only the user id and vccType are traced; iConferenceState is sent but not logged.
            TWE("GetConferencesForUserEx", "UserId = '" + sUserId + "' - VccType = " + iVccType.ToString());

            ConferenceDtosResultArgs result = new ConferenceDtosResultArgs();
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO[] arrVCs = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesForUserRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesForUserRequest();
                    request.conferenceState = iConferenceState;
                    request.userId = sUserId;
                    request.vccType = iVccType;
                    // The proxy returns the DTO array directly rather than a reply wrapper.
                    arrVCs = m_VirtualConferenceControllerService.getConferencesForUser(request);
                    // A null array is treated as an error with the text "No valid DTOs". An empty
                    // array is passed through as success.
                    if (arrVCs == null)
                    {
                        result.ChangeTo("No valid DTOs", "");
                    }
                    else
                    {
                        result.ChangeTo(arrVCs);
                    }
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("GetConferencesForUserEx", result); return result;
        }

        /// <summary>
        /// Gets the Attributes of a conference participant.
        /// </summary>
        /// <param name="conferenceId">conference Id</param>
        /// <param name="sUserId">user OSE AG extended application Account</param>
        public void GetConferenceUserAsync(string conferenceId, string sUserId, int iVccType)
        {
            // The answer arrives through GetConferenceUserCompleted; this is the async twin of
            // GetConferenceUser despite sharing its summary.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferenceUserAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceUserRequest requestGetConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferenceUserRequest();
                    requestGetConferenceUser.conferenceId = conferenceId;
                    requestGetConferenceUser.userId = sUserId;
                    requestGetConferenceUser.vccType = iVccType;
                    m_VirtualConferenceControllerService.getConferenceUserAsync(requestGetConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferenceUserAsync--<", "SYVCC");
        }

        /// <summary>
        /// SaveConferenceAttribute saves general conference attributes to the conference DTO.
        /// SaveConferenceAttribute must not be used to save web conference media and voice conference media.
        /// Thus the corresponding attributes power, choosenMedias, webConferenceConnector (media web) and phoneService ( media voice)
        /// must not be contained in the attribute list.
        /// </summary>
        /// <param name="conferenceId"> Id of the conference started</param>
        /// <param name="conferenceAttribute">attributes to be saved</param>
        public bool
            SaveConferenceAttribute(string conferenceId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceAttributeDTO conferenceAttribute, int iVccType)
        {
            // The attribute DTO is sent as given. This class does not remove the media attributes
            // that the summary says must be left out, so the caller must.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveConferenceAttribute-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceAttributeReply replySaveConferenceAttribute = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceAttributeRequest requestSaveConferenceAttribute =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceAttributeRequest();
                    requestSaveConferenceAttribute.conferenceId = conferenceId;
                    requestSaveConferenceAttribute.conferenceAttribute = conferenceAttribute;
                    requestSaveConferenceAttribute.vccType = iVccType;
                    replySaveConferenceAttribute = m_VirtualConferenceControllerService.saveConferenceAttribute(requestSaveConferenceAttribute);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replySaveConferenceAttribute == null)
            {
                TWL("SaveConferenceAttribute", false);
                return false;
            }
            TWL("SaveConferenceAttribute", replySaveConferenceAttribute.saveConferenceAttributeOk);
            // saveConferenceAttributeOk is returned as the service sent it.
            return replySaveConferenceAttribute.saveConferenceAttributeOk;
        }

        public void SaveConferenceAttributeAsync(string conferenceId,
        Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceAttributeDTO conferenceAttribute, int iVccType)
        {
            // The answer arrives through SaveConferenceAttributeCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveConferenceAttributeAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceAttributeRequest requestSaveConferenceAttribute =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceAttributeRequest();
                    requestSaveConferenceAttribute.conferenceId = conferenceId;
                    requestSaveConferenceAttribute.conferenceAttribute = conferenceAttribute;
                    requestSaveConferenceAttribute.vccType = iVccType;
                    m_VirtualConferenceControllerService.saveConferenceAttributeAsync(requestSaveConferenceAttribute);
                }

            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveConferenceAttributeAsync--<", "SYVCC");
        }



        /// <summary>
        /// GetWebConnectorUserProperties liefert Werte von SearchPath, SearchFilter, SearchScope, DirectoryAddress, DirectoryDn, DirectoryBn, DirectoryPw für das Webinterface zurück
        /// </summary>
        /// <param name="connectorId"> siehe Dokumentation CONNECTOR_ID und getWebConferenceConnectorTypes</param>
        /// <param name="locale"> laut Dokumentation JVM locale</param>
        /// <param name="userId"> UserId: OSE AG extended application Account</param>
        ///
        public GetWebConnectorUserPropertiesResultArgs GetWebConnectorUserProperties(Int32 connectorId, string locale, string userId)
        {
            // Wraps the whole reply object rather than one field. locale is sent as given.
            TWE("GetWebConnectorUserProperties", "ConnectorId = '" + connectorId.ToString() + "' - Locale = '" + locale + "' - UserId = '" + userId + "'");

            GetWebConnectorUserPropertiesResultArgs result = new GetWebConnectorUserPropertiesResultArgs();
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConnectorUserPropertiesReply replyWebConUserProp = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConnectorUserPropertiesRequest requestWebConUserProp =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConnectorUserPropertiesRequest();
                    requestWebConUserProp.connectorId = connectorId;
                    requestWebConUserProp.locale = locale;
                    requestWebConUserProp.userId = userId;
                    replyWebConUserProp = m_VirtualConferenceControllerService.getWebConnectorUserProperties(requestWebConUserProp);
                    // A null reply is handed to ChangeTo as it is; how it is read depends on
                    // GetWebConnectorUserPropertiesResultArgs.
                    result.ChangeTo(replyWebConUserProp);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("GetWebConnectorUserProperties", result);
            return result;
        }

        /// <summary>
        /// SetWebConnectorUserProperties liefert Werte von SearchPath, SearchFilter, SearchScope, DirectoryAddress, DirectoryDn, DirectoryBn, DirectoryPw für das Webinterface zurück
        /// </summary>
        /// <param name="connectorId"> siehe Dokumentation CONNECTOR_ID und getWebConferenceConnectorTypes</param>
        ///  <param name="properties"> web connector properties</param>
        /// <param name="userId"> UserId: OSE AG extended application Account</param>
        ///
        public ServiceResultArgs SetWebConnectorUserProperties(Int32 connectorId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConfigurationPropertyDTO[] properties, string userId)
        {
            // properties.ToString() runs before the try, so a null array throws
            // NullReferenceException to the caller, and a non-null array logs its type name rather
            // than its entries.
            TWE("SetWebConnectorUserProperties", "ConnectorId = '" + connectorId.ToString() + "' - Properties = '" + properties.ToString() + "' - UserId = '" + userId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SetWebConnectorUserPropertiesReply replyWebConUserProp = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SetWebConnectorUserPropertiesRequest requestWebConUserProp =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SetWebConnectorUserPropertiesRequest();
                    requestWebConUserProp.connectorId = connectorId;
                    requestWebConUserProp.properties = properties;
                    requestWebConUserProp.userId = userId;
                    replyWebConUserProp = m_VirtualConferenceControllerService.setWebConnectorUserProperties(requestWebConUserProp);
                    // Success is taken from the reply's connectorValid field, not from a separate
                    // saved flag.
                    result.ChangeTo(replyWebConUserProp.connectorValid);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("SetWebConnectorUserProperties", result);
            return result;
        }

        /// <summary>
        /// Save a conference user with its settings. The conference user must already have been created.
        /// </summary>
        /// <param name="conferenceId">conference Id</param>
        /// <param name="conferenceUser">The conferenceUser contains all attributes of the conference user that should be set.
        ///                                            The content of the element userId identifies the conference user the attributes refer to.</param>
        public bool
            SaveConferenceUser(string conferenceId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO conferenceUser, int iVccType)
        {
            // The user DTO's userId picks which existing conference user is updated, as the
            // parameter doc says; this method does not create users.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveConferenceUser-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceUserReply replySaveConferenceUser = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceUserRequest requestSaveConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceUserRequest();
                    requestSaveConferenceUser.conferenceId = conferenceId;
                    requestSaveConferenceUser.conferenceUser = conferenceUser;
                    requestSaveConferenceUser.vccType = iVccType;
                    replySaveConferenceUser = m_VirtualConferenceControllerService.saveConferenceUser(requestSaveConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replySaveConferenceUser == null)
            {
                TWL("SaveConferenceUser", false);
                return false;
            }
            TWL("SaveConferenceUser", replySaveConferenceUser.saveConferenceUserOk);
            // saveConferenceUserOk is returned as the service sent it.
            return replySaveConferenceUser.saveConferenceUserOk;
        }

        public ConferenceDtoResultArgs SaveConferenceUserEx(string conferenceId, Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO conferenceUser, int iVccType)
        {
            // conferenceUser.displayName is read before the try, so a null user throws to the
            // caller.
            TWE("SaveConferenceUserEx", "Id = '" + conferenceId + "', User = '" + conferenceUser.displayName + "'");

            ConferenceDtoResultArgs result = new ConferenceDtoResultArgs();
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceUserReply replySaveConferenceUser = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceUserRequest requestSaveConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceUserRequest();
                    requestSaveConferenceUser.conferenceId = conferenceId;
                    requestSaveConferenceUser.conferenceUser = conferenceUser;
                    requestSaveConferenceUser.vccType = iVccType;
                    replySaveConferenceUser = m_VirtualConferenceControllerService.saveConferenceUser(requestSaveConferenceUser);
                    // The result type is the conference-DTO wrapper, but it is filled with the
                    // saveConferenceUserOk flag rather than with a DTO.
                    result.ChangeTo(replySaveConferenceUser.saveConferenceUserOk);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("SaveConferenceUserEx", result); return result;
        }

        public void SaveConferenceUserAsync(string conferenceId,
        Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ConferenceUserDTO conferenceUser, int iVccType)
        {
            // The answer arrives through SaveConferenceUserCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveConferenceUserAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceUserRequest requestSaveConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveConferenceUserRequest();
                    requestSaveConferenceUser.conferenceId = conferenceId;
                    requestSaveConferenceUser.conferenceUser = conferenceUser;
                    requestSaveConferenceUser.vccType = iVccType;
                    m_VirtualConferenceControllerService.saveConferenceUserAsync(requestSaveConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveConferenceUserAsync--<", "SYVCC");
        }
        /// <summary>
        /// SaveVoiceConference saves voice medias to a conference
        /// </summary>
        /// <param name="conferenceId">Identifier (Id or Guid) of the conference in which the voice media is saved.</param>
        /// <param name="voiceConference">The voiceConference contains the voice media attributes that are to be saved.
        /// The vital attribute to be set is the source (call out address or phone number of the access id) via which
        /// this conference can be reached. The DTO also transports an error code and supportive text.</param>
        public bool
            SaveVoiceConference(string conferenceId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VoiceConferenceDTO voiceConference, int iVccType)
        {
            // The voice DTO is sent unchanged; the service fills in any error code and text it
            // carries.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveVoiceConference-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveVoiceConferenceReply replySaveVoiceConference = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveVoiceConferenceRequest requestSaveVoiceConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveVoiceConferenceRequest();
                    requestSaveVoiceConference.conferenceId = conferenceId;
                    requestSaveVoiceConference.voiceConference = voiceConference;
                    requestSaveVoiceConference.vccType = iVccType;
                    replySaveVoiceConference = m_VirtualConferenceControllerService.saveVoiceConference(requestSaveVoiceConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replySaveVoiceConference == null)
            {
                TWL("SaveVoiceConference", false);
                return false;
            }
            TWL("SaveVoiceConference", replySaveVoiceConference.saveVoiceConferenceOk);
            // saveVoiceConferenceOk is returned as the service sent it.
            return replySaveVoiceConference.saveVoiceConferenceOk;
        }

        public void SaveVoiceConferenceAsync(string conferenceId,
        Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VoiceConferenceDTO voiceConference, int iVccType)
        {
            // The answer arrives through SaveVoiceConferenceCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveVoiceConferenceAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveVoiceConferenceRequest requestSaveVoiceConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveVoiceConferenceRequest();
                    requestSaveVoiceConference.conferenceId = conferenceId;
                    requestSaveVoiceConference.voiceConference = voiceConference;
                    requestSaveVoiceConference.vccType = iVccType;
                    m_VirtualConferenceControllerService.saveVoiceConferenceAsync(requestSaveVoiceConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveVoiceConferenceAsync--<", "SYVCC");
        }
        /// <summary>
        /// SaveWebConference saves web medias to a conference
        /// </summary>
        /// <param name="conferenceId">Identifier (Id or Guid) of the conference in which the web media is saved. <see cref="Siemens.Symphonia.Services.VirtualConferenceControllerWebServiceAPI.VirtualConferenceDTO"/></param>
        /// <param name="webConference">The webConference containts the web media attrubutes that are to be saved.
        ///  The vital attributes to be set are the webConferenceConnector in order to connect to a specific web coference server
        ///  and the power. or compatibility reasons not the webConferenceConnector but the power attribute of a virtual conference determines
        /// the media type associated with a conference. see also<see cref="Siemens.Symphonia.Services.VirtualConferenceControllerWebServiceAPI.VirtualConferenceDTO"/></param>
        public bool
            SaveWebConference(string conferenceId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceDTO webConference, int iVccType)
        {
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveVoiceConference-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveWebConferenceReply replySaveWebConference = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveWebConferenceRequest requestSaveWebConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveWebConferenceRequest();
                    requestSaveWebConference.conferenceId = conferenceId;
                    requestSaveWebConference.webConference = webConference;
                    requestSaveWebConference.vccType = iVccType;
                    replySaveWebConference = m_VirtualConferenceControllerService.saveWebConference(requestSaveWebConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replySaveWebConference == null)
            {
                TWL("SaveWebConference", false);
                return false;
            }
            TWL("SaveWebConference", replySaveWebConference.saveWebConferenceOk);
            // saveWebConferenceOk is returned as the service sent it. False also stands for a
            // request that was never sent.
            return replySaveWebConference.saveWebConferenceOk;
        }

        public void SaveWebConferenceAsync(string conferenceId,
        Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceDTO webConference, int iVccType)
        {
            // The answer arrives through SaveWebConferenceCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveWebConferenceAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveWebConferenceRequest requestSaveWebConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.SaveWebConferenceRequest();
                    requestSaveWebConference.conferenceId = conferenceId;
                    requestSaveWebConference.webConference = webConference;
                    requestSaveWebConference.vccType = iVccType;
                    m_VirtualConferenceControllerService.saveWebConferenceAsync(requestSaveWebConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("SaveWebConferenceAsync--<", "SYVCC");
        }
        /// <summary>
        /// Get the list of virtual conference templates or a list of active conferences. A template or a conference has the attribute state = converted or state = scheduled respectively`
        /// </summary>
        /// <param name="conferenceState">conference state (converted or scheduled)</param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO[]
            GetConferences(int conferenceState, int iVccType)
        {
            // The array comes back as the service sent it, or null on every failure path, so
            // callers must handle null apart from an empty array.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferences-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO[] arrReplyGetConferences = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesRequest();
                    request.conferenceState = conferenceState;
                    request.vccType = iVccType;
                    // The proxy returns the array directly rather than a reply wrapper, so there
                    // is no status field to check.
                    arrReplyGetConferences = m_VirtualConferenceControllerService.getConferences(request);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferences--<", "SYVCC");
            return arrReplyGetConferences;
        }

        public void GetConferencesAsync(int conferenceState, int iVccType)
        {
            // The answer arrives through GetConferencesCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferencesAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesRequest();
                    request.conferenceState = conferenceState;
                    request.vccType = iVccType;
                    m_VirtualConferenceControllerService.getConferencesAsync(request);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferencesAsync--<", "SYVCC");
        }

        /// <summary>
        /// Get the list of virtual conference templates or a list of active conferences for a specific TCSPI user
        /// </summary>
        /// <param name="conferenceState">conference state (converted or scheduled)</param>
        /// <param name="tcspiSrcId"></param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO[]
            GetConferencesForTCSPI(int conferenceState, string tcspiSrcId, int iVccType)
        {
            // tcspiSrcId is sent unchanged alongside the state and type filters. The return
            // follows the same null rules as GetConferences.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferencesForTCSPI-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO[] arrReplyGetConferences = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesForTCSPIRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesForTCSPIRequest();
                    request.conferenceState = conferenceState;
                    request.tcspiSrcId = tcspiSrcId;
                    request.vccType = iVccType;
                    arrReplyGetConferences = m_VirtualConferenceControllerService.getConferencesForTCSPI(request);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferencesForTCSPI--<", "SYVCC");
            return arrReplyGetConferences;
        }

        public void GetConferencesForTCSPIAsync(int conferenceState, string tcspiSrcId, int iVccType)
        {
            // The answer arrives through GetConferencesForTCSPICompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferencesForTCSPIAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesForTCSPIRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesForTCSPIRequest();
                    request.conferenceState = conferenceState;
                    request.tcspiSrcId = tcspiSrcId;
                    request.vccType = iVccType;
                    m_VirtualConferenceControllerService.getConferencesForTCSPIAsync(request);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferencesForTCSPIAsync--<", "SYVCC");
        }

        /// <summary>
        /// Get the list of virtual conference templates or a list of active conferences for a specific user
        /// </summary>
        /// <param name="conferenceState">conference state (converted or scheduled)</param>
        /// <param name="userId">user OSE AG extended application Account. if null then all conferences</param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO[]
            GetConferencesForUser(int conferenceState, string userId, int iVccType)
        {
            // userId is sent as given, including null, with the state and type filters. Null
            // returned from here may mean failure or a null answer from the service.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferencesForUser-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO[] arrReplyGetConferences = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesForUserRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesForUserRequest();
                    request.conferenceState = conferenceState;
                    request.userId = userId;
                    request.vccType = iVccType;
                    arrReplyGetConferences = m_VirtualConferenceControllerService.getConferencesForUser(request);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferencesForUser--<", "SYVCC");
            return arrReplyGetConferences;
        }

        public void GetConferencesForUserAsync(int conferenceState, string userId, int iVccType)
        {
            // The answer arrives through GetConferencesForUserCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferencesForUserAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesForUserRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConferencesForUserRequest();
                    request.conferenceState = conferenceState;
                    request.userId = userId;
                    request.vccType = iVccType;
                    m_VirtualConferenceControllerService.getConferencesForUserAsync(request);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConferencesForUserAsync--<", "SYVCC");
        }
        /// <summary>
        /// LockConference locks an existing conference.
        /// </summary>
        /// <param name="conferenceId">conference Id</param>
        public bool
            LockConference(string conferenceId)
        {
            // The reply's conferenceIsLocked flag becomes the return value. False also results
            // when no request could be sent.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("LockConference-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.LockConferenceReply replyLockConference = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.LockConferenceRequest requestLockConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.LockConferenceRequest();
                    requestLockConference.conferenceId = conferenceId;
                    replyLockConference = m_VirtualConferenceControllerService.lockConference(requestLockConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyLockConference == null)
            {
                TWL("LockConference", false);
                return false;
            }
            TWL("LockConference", replyLockConference.conferenceIsLocked);
            return replyLockConference.conferenceIsLocked;
        }

        public ServiceResultArgs LockConferenceEx(string sConferenceId)
        {
            // Starts as false, so a skipped request reads as "not locked" without an exception.
            TWE("LockConferenceEx", "ConferenceId = '" + sConferenceId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.LockConferenceReply replyLockConference = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.LockConferenceRequest requestLockConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.LockConferenceRequest();
                    requestLockConference.conferenceId = sConferenceId;
                    replyLockConference = m_VirtualConferenceControllerService.lockConference(requestLockConference);
                    // conferenceIsLocked decides success. A null reply throws here and is caught
                    // into the result.
                    result.ChangeTo(replyLockConference.conferenceIsLocked);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("LockConferenceEx", result);
            return result;
        }

        public void LockConferenceAsync(string conferenceId)
        {
            // The answer arrives through LockConferenceCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("LockConferenceAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.LockConferenceRequest requestLockConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.LockConferenceRequest();
                    requestLockConference.conferenceId = conferenceId;
                    m_VirtualConferenceControllerService.lockConferenceAsync(requestLockConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("LockConferenceAsync--<", "SYVCC");
        }

        /// <summary>
        /// UnlockConference Unlocks a locked conference.
        /// </summary>
        /// <param name="conferenceId">conference Id</param>
        public bool
            UnlockConference(string conferenceId)
        {
            // The reply's isConferenceUnLocked flag becomes the return value; the local names
            // reuse "Lock" although they hold the unlock types.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("UnlockConference-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnLockConferenceReply replyLockConference = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnLockConferenceRequest requestLockConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnLockConferenceRequest();
                    requestLockConference.conferenceId = conferenceId;
                    replyLockConference = m_VirtualConferenceControllerService.unlockConference(requestLockConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyLockConference == null)
            {
                TWL("UnlockConference", false);
                return false;
            }
            TWL("UnlockConference", replyLockConference.isConferenceUnLocked);
            return replyLockConference.isConferenceUnLocked;
        }

        public ServiceResultArgs UnlockConferenceEx(string sConferenceId)
        {
            // Starts as false, so a skipped request reads as failure without an exception.
            TWE("UnlockConferenceEx", "ConferenceId = '" + sConferenceId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnLockConferenceReply replyLockConference = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnLockConferenceRequest requestLockConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnLockConferenceRequest();
                    requestLockConference.conferenceId = sConferenceId;
                    replyLockConference = m_VirtualConferenceControllerService.unlockConference(requestLockConference);
                    // isConferenceUnLocked decides success. A null reply throws here and is caught
                    // into the result.
                    result.ChangeTo(replyLockConference.isConferenceUnLocked);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("UnlockConferenceEx", result);
            return result;
        }

        public void UnlockConferenceAsync(string conferenceId)
        {
            // The answer arrives through UnlockConferenceCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("UnlockConferenceAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnLockConferenceRequest requestLockConference =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnLockConferenceRequest();
                    requestLockConference.conferenceId = conferenceId;
                    m_VirtualConferenceControllerService.unlockConferenceAsync(requestLockConference);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("UnlockConferenceAsync--<", "SYVCC");
        }

        /// <summary>
        /// UnmuteParticipant activates the participants media stream for all other participants
        /// </summary>
        /// <param name="conferenceId">conference Id</param>
        /// <param name="participantId">identifier of participants media session, OSE AG extended application Account</param>
        public bool
            UnmuteParticipant(string conferenceId, string participantId)
        {
            // participantId identifies the participant's media session, not the conference user;
            // both ids are sent as given.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("UnmuteParticipant-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnMuteParticipantReply replyUnMute = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnMuteParticipantRequest requestUnMute =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnMuteParticipantRequest();
                    requestUnMute.conferenceId = conferenceId;
                    requestUnMute.participantId = participantId;
                    replyUnMute = m_VirtualConferenceControllerService.unmuteParticipant(requestUnMute);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyUnMute == null)
            {
                TWL("UnmuteParticipant", false);
                return false;
            }
            TWL("UnmuteParticipant", replyUnMute.isUnMuted);
            // isUnMuted is returned as the service sent it.
            return replyUnMute.isUnMuted;
        }

        public ServiceResultArgs UnmuteParticipantEx(string sConferenceId, string sParticipantId)
        {
            // Both ids are embedded in the entry trace text.
            TWE("UnmuteParticipantEx", "ConferenceId = '" + sConferenceId + "' - ParticipantId = '" + sParticipantId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnMuteParticipantReply replyUnMute = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnMuteParticipantRequest requestUnMute =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnMuteParticipantRequest();
                    requestUnMute.conferenceId = sConferenceId;
                    requestUnMute.participantId = sParticipantId;
                    replyUnMute = m_VirtualConferenceControllerService.unmuteParticipant(requestUnMute);
                    // isUnMuted decides success. A null reply throws here and is caught into the
                    // result.
                    result.ChangeTo(replyUnMute.isUnMuted);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("UnmuteParticipantEx", result);
            return result;
        }

        public void UnmuteParticipantAsync(string conferenceId, string participantId)
        {
            // The answer arrives through UnmuteParticipantCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("UnmuteParticipantAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnMuteParticipantRequest requestUnMute =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnMuteParticipantRequest();
                    requestUnMute.conferenceId = conferenceId;
                    requestUnMute.participantId = participantId;
                    m_VirtualConferenceControllerService.unmuteParticipantAsync(requestUnMute);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("UnmuteParticipantAsync--<", "SYVCC");
        }

        /// <summary>
        /// MuteConference mutes the whole conference
        /// </summary>
        /// <param name="conferenceId">conference Id</param>
        public bool MuteConference(string conferenceId)
        {
            // The reply's muteConferenceOk flag becomes the return value.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("MuteConference-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteConferenceReply replyMute = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteConferenceRequest requestMute =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteConferenceRequest();
                    requestMute.conferenceId = conferenceId;
                    replyMute = m_VirtualConferenceControllerService.muteConference(requestMute);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyMute == null)
            {
                TWL("MuteConference", false);
                return false;
            }
            TWL("MuteConference", replyMute.muteConferenceOk);
            return replyMute.muteConferenceOk;
        }

        public ServiceResultArgs MuteConferenceEx(string sConferenceId)
        {
            // Starts as false, so a skipped request reads as failure without an exception.
            TWE("MuteConferenceEx", "ConferenceId = '" + sConferenceId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteConferenceReply replyMute = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteConferenceRequest requestMute =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteConferenceRequest();
                    requestMute.conferenceId = sConferenceId;
                    replyMute = m_VirtualConferenceControllerService.muteConference(requestMute);
                    // muteConferenceOk decides success. A null reply throws here and is caught
                    // into the result.
                    result.ChangeTo(replyMute.muteConferenceOk);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("MuteConferenceEx", result);
            return result;
        }

        public void MuteConferenceAsync(string conferenceId)
        {
            // The answer arrives through the event MuteConferenceComplete, spelled without the
            // final "d".
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("MuteConferenceAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteConferenceRequest requestMute =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteConferenceRequest();
                    requestMute.conferenceId = conferenceId;
                    m_VirtualConferenceControllerService.muteConferenceAsync(requestMute);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("MuteConferenceAsync--<", "SYVCC");
        }

        /// <summary>
        /// UnmuteConference activates the call agent conference participant's media stream in order to outbridge external participants.
        /// Unmuting the conference has no impact on the medias of participants that have been muted individually.
        /// </summary>
        /// <param name="conferenceId">conference Id</param>
        public bool UnmuteConference(string conferenceId)
        {
            // The reply's unmuteConferenceResult flag becomes the return value. Per the summary,
            // participants muted one by one stay muted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("UnmuteConference-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnmuteConferenceReply replyUnmute = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnmuteConferenceRequest requestUnmute =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnmuteConferenceRequest();
                    requestUnmute.conferenceId = conferenceId;
                    replyUnmute = m_VirtualConferenceControllerService.unmuteConference(requestUnmute);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyUnmute == null)
            {
                TWL("UnmuteConference", false);
                return false;
            }
            TWL("UnmuteConference", replyUnmute.unmuteConferenceResult);
            return replyUnmute.unmuteConferenceResult;
        }

        public ServiceResultArgs UnmuteConferenceEx(string sConferenceId)
        {
            // Starts as false, so a skipped request reads as failure without an exception.
            TWE("UnmuteConferenceEx", "ConferenceId = '" + sConferenceId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnmuteConferenceReply replyUnmute = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnmuteConferenceRequest requestUnmute =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnmuteConferenceRequest();
                    requestUnmute.conferenceId = sConferenceId;
                    replyUnmute = m_VirtualConferenceControllerService.unmuteConference(requestUnmute);
                    // unmuteConferenceResult decides success. A null reply throws here and is
                    // caught into the result.
                    result.ChangeTo(replyUnmute.unmuteConferenceResult);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("UnmuteConferenceEx", result);
            return result;
        }

        public void UnmuteConferenceAsync(string conferenceId)
        {
            // The answer arrives through UnmuteConferenceComplete, spelled without the final "d".
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("UnmuteConferenceAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnmuteConferenceRequest requestUnmute =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.UnmuteConferenceRequest();
                    requestUnmute.conferenceId = conferenceId;
                    m_VirtualConferenceControllerService.unmuteConferenceAsync(requestUnmute);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("UnmuteConferenceAsync--<", "SYVCC");
        }
        /// <summary>
        /// ReplaceVirtualConferenceTemplate replaces an existing virtual conference template with an new one with the same
        /// Id for the new one the original Id is carried over.
        /// </summary>
        /// <param name="virtualConference">virtualConference DTO</param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO
            ReplaceVirtualConferenceTemplate(
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO virtualConference)
        {
            // Sends the new template in the request's virtualConference field and returns the
            // reply's virtualConferenceTemplate field, or null on any failure path.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("ReplaceVirtualConferenceTemplate-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ReplaceVirtualConferenceTemplateReply
                replyReplaceVirtualConferenceTemplate = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ReplaceVirtualConferenceTemplateRequest
                        requestReplaceVirtualConferenceTemplate = new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ReplaceVirtualConferenceTemplateRequest();
                    requestReplaceVirtualConferenceTemplate.virtualConference = virtualConference;
                    replyReplaceVirtualConferenceTemplate = m_VirtualConferenceControllerService.replaceVirtualConferenceTemplate(requestReplaceVirtualConferenceTemplate);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyReplaceVirtualConferenceTemplate == null)
            {
                TWL("ReplaceVirtualConferenceTemplate", null);
                return null;
            }
            TWL("ReplaceVirtualConferenceTemplate", replyReplaceVirtualConferenceTemplate.virtualConferenceTemplate);
            // Returns the template the service reports after the replacement, not the DTO passed
            // in.
            return replyReplaceVirtualConferenceTemplate.virtualConferenceTemplate;
        }

        public void ReplaceVirtualConferenceTemplateAsync(
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO virtualConference)
        {
            // The answer arrives through ReplaceVirtualConferenceTemplateCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("ReplaceVirtualConferenceTemplateAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ReplaceVirtualConferenceTemplateRequest
                        requestReplaceVirtualConferenceTemplate = new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ReplaceVirtualConferenceTemplateRequest();
                    requestReplaceVirtualConferenceTemplate.virtualConference = virtualConference;
                    m_VirtualConferenceControllerService.replaceVirtualConferenceTemplateAsync(requestReplaceVirtualConferenceTemplate);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("ReplaceVirtualConferenceTemplateAsync--<", "SYVCC");
        }
        /// <summary>
        /// MuteParticipant mutes the participant's media stream.
        /// </summary>
        /// <param name="conferenceId">conference Id</param>
        /// <param name="participantId">identifier of participant's media session</param>
        public bool MuteParticipant(string conferenceId, string participantId)
        {
            // The reply's isMuted flag becomes the return value.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("MuteParticipant-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteParticipantReply replyMuteParticipant = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteParticipantRequest requestMuteParticipant =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteParticipantRequest();
                    requestMuteParticipant.conferenceId = conferenceId;
                    requestMuteParticipant.participantId = participantId;
                    replyMuteParticipant = m_VirtualConferenceControllerService.muteParticipant(requestMuteParticipant);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyMuteParticipant == null)
            {
                TWL("MuteParticipant", false);
                return false;
            }
            TWL("MuteParticipant", replyMuteParticipant.isMuted);
            return replyMuteParticipant.isMuted;
        }

        public ServiceResultArgs MuteParticipantEx(string sConferenceId, string sParticipantId)
        {
            // Both ids are embedded in the entry trace text.
            TWE("MuteParticipantEx", "ConferenceId = '" + sConferenceId + "' - ParticipantId = '" + sParticipantId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteParticipantReply replyMuteParticipant = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteParticipantRequest requestMuteParticipant =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteParticipantRequest();
                    requestMuteParticipant.conferenceId = sConferenceId;
                    requestMuteParticipant.participantId = sParticipantId;
                    replyMuteParticipant = m_VirtualConferenceControllerService.muteParticipant(requestMuteParticipant);
                    // isMuted decides success. A null reply throws here and is caught into the
                    // result.
                    result.ChangeTo(replyMuteParticipant.isMuted);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("MuteParticipantEx", result);
            return result;
        }

        public void MuteParticipantAsync(string conferenceId, string participantId)
        {
            // The answer arrives through MuteParticipantCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("MuteParticipantAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteParticipantRequest requestMuteParticipant =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.MuteParticipantRequest();
                    requestMuteParticipant.conferenceId = conferenceId;
                    requestMuteParticipant.participantId = participantId;
                    m_VirtualConferenceControllerService.muteParticipantAsync(requestMuteParticipant);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("MuteParticipantAsync--<", "SYVCC");
        }
        /// <summary>
        /// GetListofParticipants returns the list of the current participants' ids and conference turns associated with them.
        /// Participants may be PridaLor users or external raw users.
        /// </summary>
        /// <param name="conferenceId">conference Id</param>
        public string[] GetListofParticipants(string conferenceId)
        {
            // The proxy returns a string array directly. Null comes back both on failure and when
            // the service sends none.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetListofParticipants-->", "SYVCC");
            string[] replyGetListofParticipants = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetListofParticipantsRequest requestGetListofParticipants =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetListofParticipantsRequest();
                    requestGetListofParticipants.conferenceId = conferenceId;
                    replyGetListofParticipants = m_VirtualConferenceControllerService.getListofParticipants(requestGetListofParticipants);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetListofParticipants--<", "SYVCC");
            return replyGetListofParticipants;
        }

        public void GetListofParticipantsAsync(string conferenceId)
        {
            // The answer arrives through GetListofParticipantsCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetListofParticipantsAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetListofParticipantsRequest requestGetListofParticipants =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetListofParticipantsRequest();
                    requestGetListofParticipants.conferenceId = conferenceId;
                    m_VirtualConferenceControllerService.getListofParticipantsAsync(requestGetListofParticipants);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetListofParticipantsAsync--<", "SYVCC");
        }
        /// <summary>
        /// createVirtualConferenceFromTemplate creates a virtual conference from a specified template and returns the virtual conference DTO.
        /// </summary>
        /// <param name="virtualConferenceId">id or guid of the conference template from which to create a new virtual conference </param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO
            CreateVirtualConferenceFromTemplate(string virtualConferenceId)
        {
            // The id may name the template by Id or Guid as the parameter doc says. The new
            // conference's DTO, or null, is returned.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("CreateVirtualConferenceFromTemplate-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateVirtualConferenceFromTemplateReply
                replyCreateVirtualConferenceFromTemplate = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateVirtualConferenceFromTemplateRequest
                        requestCreateVirtualConferenceFromTemplate = new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateVirtualConferenceFromTemplateRequest();
                    requestCreateVirtualConferenceFromTemplate.virtualConferenceId = virtualConferenceId;
                    replyCreateVirtualConferenceFromTemplate =
                        m_VirtualConferenceControllerService.createVirtualConferenceFromTemplate(requestCreateVirtualConferenceFromTemplate);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            if (replyCreateVirtualConferenceFromTemplate == null)
            {
                TWL("CreateVirtualConferenceFromTemplate", null);
                return null;
            }
            TWL("CreateVirtualConferenceFromTemplate", replyCreateVirtualConferenceFromTemplate.virtualConference);
            // Returns the newly created conference, not the template it was made from.
            return replyCreateVirtualConferenceFromTemplate.virtualConference;
        }

        public ConferenceDtoResultArgs CreateVirtualConferenceFromTemplateEx(string sId)
        {
            // The template id is embedded in the entry trace text.
            TWE("CreateVirtualConferenceFromTemplateEx", "Id = '" + sId + "'");

            ConferenceDtoResultArgs result = new ConferenceDtoResultArgs();
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateVirtualConferenceFromTemplateReply replyCreateVirtualConferenceFromTemplate = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateVirtualConferenceFromTemplateRequest requestCreateVirtualConferenceFromTemplate =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateVirtualConferenceFromTemplateRequest();
                    requestCreateVirtualConferenceFromTemplate.virtualConferenceId = sId;
                    replyCreateVirtualConferenceFromTemplate = m_VirtualConferenceControllerService.createVirtualConferenceFromTemplate(requestCreateVirtualConferenceFromTemplate);
                    // A reply whose DTO is null is still passed to ChangeTo without a check; a
                    // null reply throws and is caught.
                    result.ChangeTo(replyCreateVirtualConferenceFromTemplate.virtualConference);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("CreateVirtualConferenceFromTemplateEx", result); return result;
        }

        public void CreateVirtualConferenceFromTemplateAsync(string virtualConferenceId)
        {
            // The answer arrives through CreateVirtualConferenceFromTemplateCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("CreateVirtualConferenceFromTemplateAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateVirtualConferenceFromTemplateRequest
                        requestCreateVirtualConferenceFromTemplate = new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateVirtualConferenceFromTemplateRequest();
                    requestCreateVirtualConferenceFromTemplate.virtualConferenceId = virtualConferenceId;
                    m_VirtualConferenceControllerService.createVirtualConferenceFromTemplateAsync(requestCreateVirtualConferenceFromTemplate);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("CreateVirtualConferenceFromTemplateAsync--<", "SYVCC");
        }
        /// <summary>
        /// regenerateAccessCode redenerates the accessCode for a virtual conference
        /// </summary>
        /// <param name="conferenceId">Id of the conference</param>
        public string
            RegenerateAccessCode(string conferenceId, int vccType)
        {
            // Returns the new access code string from the reply, or null when no request was sent
            // or the call threw.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("RegenerateAccessCode-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RegenerateAccessCodeReply replyRegenerateAccessCode = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RegenerateAccessCodeRequest requestRegenerateAccessCode =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RegenerateAccessCodeRequest();
                    requestRegenerateAccessCode.conferenceId = conferenceId;
                    requestRegenerateAccessCode.vccType = vccType;
                    // vccType is forwarded unchanged, so the same conference id may refer to a
                    // template or an active conference depending on it.
                    replyRegenerateAccessCode = m_VirtualConferenceControllerService.regenerateAccessCode(requestRegenerateAccessCode);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyRegenerateAccessCode == null)
            {
                TWL("RegenerateAccessCode", null);
                return null;
            }
            TWL("RegenerateAccessCode", replyRegenerateAccessCode.accessCode);
            return replyRegenerateAccessCode.accessCode;
        }

        public void RegenerateAccessCodeAsync(string conferenceId, int vccType)
        {
            // The answer arrives through RegenerateAccessCodeCompleted; the new code is only in
            // that event's args.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("RegenerateAccessCodeAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RegenerateAccessCodeRequest requestRegenerateAccessCode =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.RegenerateAccessCodeRequest();
                    requestRegenerateAccessCode.conferenceId = conferenceId;
                    requestRegenerateAccessCode.vccType = vccType;
                    m_VirtualConferenceControllerService.regenerateAccessCodeAsync(requestRegenerateAccessCode);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("RegenerateAccessCodeAsync--<", "SYVCC");
        }
        /// <summary>
        /// GetConfiguredWebConnectors returns the array of web conference connector configurations, the meeting service type is used to get a list of the
        /// configured connectors for a certain meeting service.
        /// </summary>
        /// <param name="meetingSvcType">the meeting service type = CAS_ID</param>
        public Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceConnectorConfigurationDTO[]
            GetConfiguredWebConnectors(Int32 meetingSvcType)
        {
            // meetingSvcType is sent as the only filter. The array comes back as the service sent
            // it, or null on failure.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConfiguredWebConnectors-->", "SYVCC");

            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceConnectorConfigurationDTO[] arrGetConfiguredWebConnectors = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConfiguredWebConnectorsRequest requestGetConfiguredWebConnectors =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConfiguredWebConnectorsRequest();
                    requestGetConfiguredWebConnectors.meetingSvcType = meetingSvcType;
                    arrGetConfiguredWebConnectors = m_VirtualConferenceControllerService.getConfiguredWebConnectors(requestGetConfiguredWebConnectors);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConfiguredWebConnectors--<", "SYVCC");
            return arrGetConfiguredWebConnectors;
        }

        public void GetConfiguredWebConnectorsAsync(Int32 meetingSvcType)
        {
            // The answer arrives through GetConfiguredWebConnectorsCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConfiguredWebConnectorsAsync-->", "SYVCC");

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConfiguredWebConnectorsRequest requestGetConfiguredWebConnectors =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetConfiguredWebConnectorsRequest();
                    requestGetConfiguredWebConnectors.meetingSvcType = meetingSvcType;
                    m_VirtualConferenceControllerService.getConfiguredWebConnectorsAsync(requestGetConfiguredWebConnectors);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetConfiguredWebConnectorsAsync--<", "SYVCC");
        }
        /// <summary>
        /// GetWebConferenceConnectorTypes returns the list of web conference connector types that are supported by the VCC WebService.
        /// </summary>
        public Int32[] GetWebConferenceConnectorTypes()
        {
            // The request carries no fields; its type alone selects the operation.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetWebConferenceConnectorTypes-->", "SYVCC");
            Int32[] arrGetWebConferenceConnectorTypes = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConferenceConnectorTypesRequest requestGetWebConferenceConnectorTypes =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConferenceConnectorTypesRequest();
                    arrGetWebConferenceConnectorTypes = m_VirtualConferenceControllerService.getWebConferenceConnectorTypes(requestGetWebConferenceConnectorTypes);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetWebConferenceConnectorTypes--<", "SYVCC");
            // Returns the integer type ids as the service sent them, or null on any failure path.
            return arrGetWebConferenceConnectorTypes;
        }

        public void GetWebConferenceConnectorTypesAsync()
        {
            // The answer arrives through GetWebConferenceConnectorTypesCompleted.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetWebConferenceConnectorTypesAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConferenceConnectorTypesRequest requestGetWebConferenceConnectorTypes =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConferenceConnectorTypesRequest();
                    m_VirtualConferenceControllerService.getWebConferenceConnectorTypesAsync(requestGetWebConferenceConnectorTypes);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("GetWebConferenceConnectorTypesAsync--<", "SYVCC");
        }

        /// <summary>
        /// TerminateConferenceEx schließt eine noch nicht gestartete Konferenz
        /// </summary>
        /// <param name="sConferenceId"> conference Id</param>
        public ServiceResultArgs TerminateConferenceEx(string sConferenceId)
        {
            // Starts with a false result, so a skipped request reads as "not terminated" without
            // an exception.
            TWE("TerminateConferenceEx", "ConferenceId = '" + sConferenceId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.TerminateConferenceReply replyTerminate = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.TerminateConferenceRequest requestTerminate =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.TerminateConferenceRequest();
                    requestTerminate.conferenceId = sConferenceId;
                    replyTerminate = m_VirtualConferenceControllerService.terminateConference(requestTerminate);
                    // conferenceTerminated decides success. A null reply throws here and is caught
                    // into the result.
                    result.ChangeTo(replyTerminate.conferenceTerminated);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("TerminateConferenceEx", result);
            return result;
        }

        public ServiceResultArgs TerminateConferenceAsyncEx(string sConferenceId)
        {
            // Returns a result even though the work is async. True means only that the request was
            // handed to the proxy; the service's answer arrives later through
            // TerminateConferenceCompleted.
            TWE("TerminateConferenceAsyncEx", "ConferenceId = '" + sConferenceId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.TerminateConferenceRequest requestTerminate =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.TerminateConferenceRequest();
                    requestTerminate.conferenceId = sConferenceId;
                    m_VirtualConferenceControllerService.terminateConferenceAsync(requestTerminate);
                    // Set right after the hand-off, before any answer exists. Callers must not
                    // read it as confirmation that the conference ended.
                    result.ChangeTo(true);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("TerminateConferenceAsyncEx", result);
            return result;
        }
        /// <summary>
        /// encryptAndSaveSametimeUserPasswordReply encrypts and saves a plaintext Sametime password of a user. If a meeting service based on the Sametime user
        /// will be started and the meeting service has the same authentification data as the user SaveConferenceAttribute automaticly uses the encrypted
        /// Sametime password for an automatic login.
        /// </summary>
        /// <param name="userId">userId OSE AG extended application Account</param>
        /// <param name="sametimeUserPassword">sametimeUserPassword plaintext password</param>
        public bool
            EncryptAndSaveSametimeUserPassword(string userId, string sametimeUserPassword)
        {
            // The plaintext password is placed in the request as given. Only the method name is
            // traced, so the password never reaches the trace.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("EncryptAndSaveSametimeUserPassword-->", "SYVCC");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.EncryptAndSaveSametimeUserPasswordReply replyEncryptAndSaveSametimeUserPassword = null;
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.EncryptAndSaveSametimeUserPasswordRequest requestEncryptAndSaveSametimeUserPassword =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.EncryptAndSaveSametimeUserPasswordRequest();
                    requestEncryptAndSaveSametimeUserPassword.userId = userId;
                    requestEncryptAndSaveSametimeUserPassword.sametimeUserPassword = sametimeUserPassword;
                    replyEncryptAndSaveSametimeUserPassword =
                        m_VirtualConferenceControllerService.encryptAndSaveSametimeUserPassword(requestEncryptAndSaveSametimeUserPassword);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (replyEncryptAndSaveSametimeUserPassword == null)
            {
                TWL("EncryptAndSaveSametimeUserPassword", false);
                return false;
            }
            TWL("EncryptAndSaveSametimeUserPassword", replyEncryptAndSaveSametimeUserPassword.encryptedAndSaved);
            // encryptedAndSaved is returned as the service sent it.
            return replyEncryptAndSaveSametimeUserPassword.encryptedAndSaved;
        }

        public void EncryptAndSaveSametimeUserPasswordAsync(string userId, string sametimeUserPassword)
        {
            // The answer arrives through EncryptAndSaveSametimeUserPasswordCompleted. The entry
            // trace does not include the password.
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("EncryptAndSaveSametimeUserPasswordAsync-->", "SYVCC");
            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.EncryptAndSaveSametimeUserPasswordRequest requestEncryptAndSaveSametimeUserPassword =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.EncryptAndSaveSametimeUserPasswordRequest();
                    requestEncryptAndSaveSametimeUserPassword.userId = userId;
                    requestEncryptAndSaveSametimeUserPassword.sametimeUserPassword = sametimeUserPassword;
                    m_VirtualConferenceControllerService.encryptAndSaveSametimeUserPasswordAsync(requestEncryptAndSaveSametimeUserPassword);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            if (Diagnostics.Trace.Active) Diagnostics.Trace.WriteLine("EncryptAndSaveSametimeUserPasswordAsync--<", "SYVCC");
        }
        /// <summary>
        /// createWebUser creates a new user in an PridaLor member app web service. If a web user with the same requesterId already exists for
        /// this PridaLor member and the same output key it will be overwritten.
        /// </summary>
        /// <param name="requesterId">requesterId OSE AG extended application Account</param>
        /// <param name="webConferenceConnectorConfiguration">webConferenceConnectorConfiguration - see also WebConferenceConnectorConfigurationDTO</param>
        /// <param name="webConferenceUser">webConferenceUser - see also WebConferenceUserDTO</param>
        public ServiceResultArgs CreateWebConferenceUser(string requesterId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceConnectorConfigurationDTO webConferenceConnectorConfiguration,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceUserDTO webConferenceUser)
        {
            // Only the requester id is traced. On an exception the result keeps its initial false
            // and no exception is attached, unlike the other Ex-style methods.
            TWE("CreateWebConferenceUser", "RequesterId = '" + requesterId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateWebConferenceUserReply replyCreateWebConferenceUser = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateWebConferenceUserRequest requestCreateWebConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateWebConferenceUserRequest();
                    requestCreateWebConferenceUser.requesterId = requesterId;
                    requestCreateWebConferenceUser.webConferenceConnectorConfiguration = webConferenceConnectorConfiguration;
                    requestCreateWebConferenceUser.webConferenceUser = webConferenceUser;
                    replyCreateWebConferenceUser = m_VirtualConferenceControllerService.createWebConferenceUser(requestCreateWebConferenceUser);
                    // isCreated decides success. A null reply throws here and leaves the result
                    // false.
                    result.ChangeTo(replyCreateWebConferenceUser.isCreated);
                }
            }
            catch (Exception exc)
            {
                // Clears ServiceInfo so the next call looks up an endpoint again, but the result
                // object gets no exception.
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("CreateWebConferenceUser", result);
            return result;
        }

        public void CreateWebConferenceUserAsync(string requesterId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceConnectorConfigurationDTO webConferenceConnectorConfiguration,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceUserDTO webConferenceUser)
        {
            // The proxy raises a completion event for this request, but this class does not
            // subscribe to it, so callers of this method get no event from this class.
            TWE("CreateWebConferenceUserAsync", "RequesterId = '" + requesterId + "'");

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateWebConferenceUserRequest requestCreateWebConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.CreateWebConferenceUserRequest();
                    requestCreateWebConferenceUser.requesterId = requesterId;
                    requestCreateWebConferenceUser.webConferenceConnectorConfiguration = webConferenceConnectorConfiguration;
                    requestCreateWebConferenceUser.webConferenceUser = webConferenceUser;
                    m_VirtualConferenceControllerService.createWebConferenceUserAsync(requestCreateWebConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("TerminateConferenceAsync", "");
        }
        /// <summary>
        /// modifyWebConferenceUser(modifies a web user in an PridaLor member web app service)
        /// </summary>
        /// <param name="requesterId">requesterId OSE AG extended application Account</param>
        /// <param name="webConferenceConnectorConfiguration">webConferenceConnectorConfiguration - see also WebConferenceConnectorConfigurationDTO</param>
        /// <param name="webConferenceUser">webConferenceUser - see also WebConferenceUserDTO</param>
        public ServiceResultArgs ModifyWebConferenceUser(string requesterId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceConnectorConfigurationDTO webConferenceConnectorConfiguration,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceUserDTO webConferenceUser)
        {
            // Only the requester id is traced; the connector configuration and user DTO are sent
            // as given.
            TWE("ModifyWebConferenceUser", "RequesterId = '" + requesterId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ModifyWebConferenceUserReply replyModifyWebConferenceUser = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ModifyWebConferenceUserRequest requestModifyWebConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ModifyWebConferenceUserRequest();
                    requestModifyWebConferenceUser.requesterId = requesterId;
                    requestModifyWebConferenceUser.webConferenceConnectorConfiguration = webConferenceConnectorConfiguration;
                    requestModifyWebConferenceUser.webConferenceUser = webConferenceUser;
                    replyModifyWebConferenceUser = m_VirtualConferenceControllerService.modifyWebConferenceUser(requestModifyWebConferenceUser);
                    // isModified decides success. A null reply throws here and is caught into the
                    // result.
                    result.ChangeTo(replyModifyWebConferenceUser.isModified);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("ModifyWebConferenceUser", result);
            return result;
        }

        public void ModifyWebConferenceUserAsync(string requesterId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceConnectorConfigurationDTO webConferenceConnectorConfiguration,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceUserDTO webConferenceUser)
        {
            // No completion event from this class follows this call, since the proxy's event for
            // it is not subscribed in the constructor.
            TWE("ModifyWebConferenceUserAsync", "RequesterId = '" + requesterId + "'");

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ModifyWebConferenceUserRequest requestModifyWebConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ModifyWebConferenceUserRequest();
                    requestModifyWebConferenceUser.requesterId = requesterId;
                    requestModifyWebConferenceUser.webConferenceConnectorConfiguration = webConferenceConnectorConfiguration;
                    requestModifyWebConferenceUser.webConferenceUser = webConferenceUser;
                    m_VirtualConferenceControllerService.modifyWebConferenceUserAsync(requestModifyWebConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("ModifyWebConferenceUserAsync", "");
        }
        /// <summary>
        /// deleteWebConferenceUser(deletes a web user in an PridaLor member app service)
        /// </summary>
        /// <param name="requesterId">requesterId OSE AG extended application Account</param>
        /// <param name="webConferenceConnectorConfiguration">webConferenceConnectorConfiguration - see also WebConferenceConnectorConfigurationDTO</param>
        public ServiceResultArgs
            DeleteWebConferenceUser(string requesterId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceConnectorConfigurationDTO webConferenceConnectorConfiguration)
        {
            // The requester id and connector configuration together pick the web user the service
            // deletes.
            TWE("DeleteWebConferenceUser", "RequesterId = '" + requesterId + "'");

            ServiceResultArgs result = new ServiceResultArgs(false);
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteWebConferenceUserReply replyDeleteWebConferenceUser = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteWebConferenceUserRequest requestDeleteWebConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteWebConferenceUserRequest();
                    requestDeleteWebConferenceUser.requesterId = requesterId;
                    requestDeleteWebConferenceUser.webConferenceConnectorConfiguration = webConferenceConnectorConfiguration;
                    replyDeleteWebConferenceUser = m_VirtualConferenceControllerService.deleteWebConferenceUser(requestDeleteWebConferenceUser);
                    // isDeleted decides success. A null reply throws here and is caught into the
                    // result.
                    result.ChangeTo(replyDeleteWebConferenceUser.isDeleted);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("DeleteWebConferenceUser", result);
            return result;
        }

        public void DeleteWebConferenceUserAsync(string requesterId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceConnectorConfigurationDTO webConferenceConnectorConfiguration)
        {
            // No completion event from this class follows this call.
            TWE("DeleteWebConferenceUserAsync", "RequesterId = '" + requesterId + "'");

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteWebConferenceUserRequest requestDeleteWebConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteWebConferenceUserRequest();
                    requestDeleteWebConferenceUser.requesterId = requesterId;
                    requestDeleteWebConferenceUser.webConferenceConnectorConfiguration = webConferenceConnectorConfiguration;
                    m_VirtualConferenceControllerService.deleteWebConferenceUserAsync(requestDeleteWebConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("DeleteWebConferenceUserAsync", "");
        }

        /// <summary>
        /// getWebConferenceUserinformation contains the login data for the meeting service
        /// </summary>
        public WebConferenceUserDtoResultArgs GetWebConferenceUser(string requesterId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceConnectorConfigurationDTO webConferenceConnectorConfiguration)
        {
            // On an exception the result is left as its constructor made it, with no exception
            // attached; only the trace and the ServiceInfo reset record the failure.
            TWE("GetWebConferenceUser", "RequesterId = '" + requesterId + "'");

            WebConferenceUserDtoResultArgs result = new WebConferenceUserDtoResultArgs();
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConferenceUserReply replyGetWebConferenceUser = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConferenceUserRequest requestGetWebConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConferenceUserRequest();
                    requestGetWebConferenceUser.requesterId = requesterId;
                    requestGetWebConferenceUser.webConferenceConnectorConfiguration = webConferenceConnectorConfiguration;
                    replyGetWebConferenceUser = m_VirtualConferenceControllerService.getWebConferenceUser(requestGetWebConferenceUser);
                    // The web user DTO from the reply is wrapped, and may be null if the service
                    // returned none.
                    result.ChangeTo(replyGetWebConferenceUser.webConfUserDTO);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("GetWebConferenceUser", result);
            return result;
        }

        public void GetWebConferenceUserAsync(string requesterId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceConnectorConfigurationDTO webConferenceConnectorConfiguration)
        {
            // No completion event from this class follows this call, so the requested user data is
            // not delivered to callers of this class.
            TWE("GetWebConferenceUserAsync", "RequesterId = '" + requesterId + "'");

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConferenceUserRequest requestGetWebConferenceUser =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.GetWebConferenceUserRequest();
                    requestGetWebConferenceUser.requesterId = requesterId;
                    requestGetWebConferenceUser.webConferenceConnectorConfiguration = webConferenceConnectorConfiguration;
                    m_VirtualConferenceControllerService.getWebConferenceUserAsync(requestGetWebConferenceUser);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }

            TWL("GetWebConferenceUserAsync", "");
        }
        /// <summary>
        /// addWebConference(adds a meeting service to a user's selected media. The meeting service type is given by the CAS_ID)
        /// </summary>
        /// <param name="conferenceId">Identifier (Id or Guid) of the conference in which the web media is added</param>
        /// <param name="duration">seconds</param>
        /// <param name="requesterId">requesterId OSE AG extended application Account</param>
        /// <param name="startDateTimeString">Format YYYYMMDDThhmmssZ</param>
        /// <param name="vccType">conferenceType Template or Active</param>
        /// <param name="webConference">webConference - see also WebConferenceDTO</param>
        public AddWebConferenceResultArgs AddWebConference(string conferenceId, Int32 duration, string requesterId, string startDateTimeString,
            Int32 vccType, Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceDTO webConference)
        {
            // The entry trace is written with no parameters. The whole reply is wrapped, so
            // callers read the service's fields from the result.
            TWE("AddWebConference", "");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddWebConferenceReply reply = null;

            AddWebConferenceResultArgs result = new AddWebConferenceResultArgs();

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddWebConferenceRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddWebConferenceRequest();
                    request.conferenceId = conferenceId;
                    request.duration = duration;
                    request.requesterId = requesterId;
                    request.startDateTimeString = startDateTimeString;
                    request.vccType = vccType;
                    request.webConference = webConference;
                    reply = m_VirtualConferenceControllerService.addWebConference(request);
                    // A null reply is passed to ChangeTo as it is; how it is read depends on
                    // AddWebConferenceResultArgs.
                    result.ChangeTo(reply);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            // result.ToString() is evaluated for the exit trace even when tracing is off, since
            // the string is built before TW checks Active.
            TWL("AddWebConference", result.ToString()); return result;
        }
        /// <summary>
        /// addWebConference(adds a meeting service to a user's selected media. The meeting service type is given by the CAS_ID)
        /// </summary>
        /// <param name="conferenceId">Identifier (Id or Guid) of the conference in which the web media is added</param>
        /// <param name="requesterId">requesterId OSE AG extended application Account</param>
        /// <param name="webConference">webConference - see also WebConferenceDTO</param>
        public ServiceResultArgs AddWebConferenceAsync(string conferenceId, Int32 duration, string requesterId,
            string startDateTimeString, Int32 vccType, Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceDTO webConference)
        {
            // True means only that the request was handed to the proxy. The answer arrives through
            // AddWebConferenceCompleted, and the exit trace logs just the Successful flag.
            TWE("AddWebConferenceAsync", "");
            ServiceResultArgs result = new ServiceResultArgs();

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddWebConferenceRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.AddWebConferenceRequest();
                    request.conferenceId = conferenceId;
                    request.duration = duration;
                    request.requesterId = requesterId;
                    request.startDateTimeString = startDateTimeString;
                    request.vccType = vccType;
                    request.webConference = webConference;
                    m_VirtualConferenceControllerService.addWebConferenceAsync(request);
                    // Set immediately after the hand-off. A service-side rejection shows up only
                    // in the completion event.
                    result.ChangeTo(true);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            TWL("AddWebConferenceAsync", result.Successful); return result;
        }
        /// <summary>
        /// deleteWebConference(deletes a web conference from the conference and media (powerless conference in the DB)
        /// </summary>
        /// <param name="conferenceId">Identifier (Id or Guid) of the conference in which the web media is deleted</param>
        /// <param name="requesterId">requesterId OSE AG extended application Account</param>
        /// <param name="vccType">conferenceType Template or Active</param>
        public DeleteWebConferenceResultArgs DeleteWebConference(string conferenceId, string requesterId, Int32 vccType)
        {
            // The entry trace has no parameters. The whole reply is wrapped in
            // DeleteWebConferenceResultArgs.
            TWE("DeleteWebConference", "");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteWebConferenceReply reply = null;

            DeleteWebConferenceResultArgs result = new DeleteWebConferenceResultArgs();

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteWebConferenceRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteWebConferenceRequest();
                    request.conferenceId = conferenceId;
                    request.requesterId = requesterId;
                    request.vccType = vccType;
                    reply = m_VirtualConferenceControllerService.deleteWebConference(request);
                    // A null reply is passed to ChangeTo as it is, and no exception arises here
                    // for it.
                    result.ChangeTo(reply);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            TWL("DeleteWebConference", result.ToString());
            return result;
        }
        /// <summary>
        /// deleteWebConference(deletes a web conference from the conference and media (powerless conference in the DB)
        /// </summary>
        /// <param name="conferenceId">Identifier (Id or Guid) of the conference in which the web media is deleted</param>
        /// <param name="requesterId">requesterId OSE AG extended application Account</param>
        /// <param name="vccType">conferenceType Template or Active</param>
        public ServiceResultArgs DeleteWebConferenceAsync(string conferenceId, string requesterId, Int32 vccType)
        {
            // True means only that the request was handed to the proxy. The service's answer
            // arrives through DeleteWebConferenceCompleted.
            TWE("DeleteWebConferenceAsync", "");
            ServiceResultArgs result = new ServiceResultArgs();

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteWebConferenceRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.DeleteWebConferenceRequest();
                    request.conferenceId = conferenceId;
                    request.requesterId = requesterId;
                    request.vccType = vccType;
                    m_VirtualConferenceControllerService.deleteWebConferenceAsync(request);
                    result.ChangeTo(true);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            TWL("DeleteWebConferenceAsync", result.Successful);
            return result;
        }

        public ModifyWebConferenceResultArgs ModifyWebConference(string conferenceId, string requesterId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceDTO webConference)
        {
            // Unlike AddWebConference this takes no duration, start time or vccType. The whole
            // reply is wrapped in ModifyWebConferenceResultArgs.
            TWE("ModifyWebConference", "");
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ModifyWebConferenceReply reply = null;

            ModifyWebConferenceResultArgs result = new ModifyWebConferenceResultArgs();

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ModifyWebConferenceRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ModifyWebConferenceRequest();
                    request.conferenceId = conferenceId;
                    request.requesterId = requesterId;
                    request.webConference = webConference;
                    reply = m_VirtualConferenceControllerService.modifyWebConference(request);
                    // A null reply is passed to ChangeTo as it is, without a check.
                    result.ChangeTo(reply);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            TWL("ModifyWebConference", result.ToString());
            return result;
        }
        /// <summary>
        /// modifyWebConference(modify the user's meeting service media).
        /// </summary>
        /// <param name="conferenceId">Identifier (Id or Guid) of the conference in which the web media is modified</param>
        /// <param name="requesterId">requesterId OSE AG extended application Account</param>
        /// <param name="webConference">webConference - see also WebConferenceDTO</param>
        public ServiceResultArgs ModifyWebConferenceAsync(string conferenceId, string requesterId,
            Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceDTO webConference)
        {
            // True means only that the request was handed to the proxy. The answer arrives through
            // ModifyWebConferenceCompleted.
            TWE("ModifyWebConferenceAsync", "");
            ServiceResultArgs result = new ServiceResultArgs();

            try
            {
                if (PrepareServiceParameter())
                {
                    Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ModifyWebConferenceRequest request =
                        new Siemens.Symphonia.Services.VirtualConferenceControllerWebService.ModifyWebConferenceRequest();
                    request.conferenceId = conferenceId;
                    request.requesterId = requesterId;
                    request.webConference = webConference;
                    m_VirtualConferenceControllerService.modifyWebConferenceAsync(request);
                    result.ChangeTo(true);
                }
            }
            catch (Exception exc)
            {
                result.ChangeTo(exc);
                Diagnostics.Failure.DoStackTrace(exc);
                ServiceInfo = null;
            }
            TWL("ModifyWebConferenceAsync", result.Successful);
            return result;
        }

        #endregion --- Helper ---
        #region props

        /// <summary>
        /// Web Service Proxy
        /// </summary>
        protected VirtualConferenceController_Service WebService
        {
            get
            {
                // Gives derived classes the same proxy instance every method here uses. Url, Proxy
                // and the header they set on it are overwritten by SetParameter before the next
                // request from this class.
                return this.m_VirtualConferenceControllerService;
            }
        }
        #endregion props
        #region -- Internal Helper -
        /// <summary>
        /// Writes a service error code as its constant's name in the trace. A code matching none of
        /// the cases writes nothing. The method writes without checking whether tracing is active,
        /// so callers check first, as SaveConference does.
        /// </summary>
        private void SetTraceOutput(string sMessage, Int32 iErrorCode)
        {
            // Case labels need compile-time constants, so the VirtualConferenceConstants members
            // used here are constants, and two of them with the same value would not compile.
            switch (iErrorCode)
            {
                // VirtualConferenceDTO
                case VirtualConferenceConstants.VIRTUAL_CONFERENCE_DTO_ERRORS:
                    // Output has the form "message : NAME"; for example "Error in SaveConference :
                    // TITLE_MISSING".
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "VIRTUAL_CONFERENCE_DTO_ERRORS"), "SYVCC"); break;
                case VirtualConferenceConstants.TITLE_MISSING:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "TITLE_MISSING"), "SYVCC"); break;
                case VirtualConferenceConstants.CREATOR_MISSING:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CREATOR_MISSING"), "SYVCC"); break;
                case VirtualConferenceConstants.START_DATETIME_MISSING:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "START_DATETIME_MISSING"), "SYVCC"); break;
                case VirtualConferenceConstants.COUNT_MISSING:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "COUNT_MISSING"), "SYVCC"); break;
                case VirtualConferenceConstants.DURATION_MISSING:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "DURATION_MISSING"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_MEDIA_MISSING:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_MEDIA_MISSING"), "SYVCC"); break;
                case VirtualConferenceConstants.CREATOR_NOT_IN_DOMAIN:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CREATOR_NOT_IN_DOMAIN"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_MEDIA_ELEMENT_0_MUST_BE_VOICE:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_MEDIA_ELEMENT_0_MUST_BE_VOICE"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_MEDIA_ELEMENT_1_MUST_BE_WEB:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_MEDIA_ELEMENT_1_MUST_BE_WEB"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_MEDIA_NOT_WELL_FORMED:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_MEDIA_NOT_WELL_FORMED"), "SYVCC"); break;
                case VirtualConferenceConstants.DESCRIPTION_MISSING:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "DESCRIPTION_MISSING"), "SYVCC"); break;
                case VirtualConferenceConstants.LEADER_CONFERENCE_HAS_NO_MODERATOR:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "LEADER_CONFERENCE_HAS_NO_MODERATOR"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_HAS_NO_INVITEES:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_HAS_NO_INVITEES"), "SYVCC"); break;
                case VirtualConferenceConstants.CREATOR_IS_NOT_AN_INVITEE:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CREATOR_IS_NOT_AN_INVITEE"), "SYVCC"); break;
                case VirtualConferenceConstants.LEADERLESS_CONFERENCE_MUST_HAVE_ALL_MODERATORS:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "LEADERLESS_CONFERENCE_MUST_HAVE_ALL_MODERATORS"), "SYVCC"); break;
                case VirtualConferenceConstants.CREATOR_IS_NOT_A_MODERATOR:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CREATOR_IS_NOT_A_MODERATOR"), "SYVCC"); break;

                // VoiceConference
                case VirtualConferenceConstants.VOICE_CONFERENCE_DTO_ERRORS:
                    // Voice media codes are written the same way as the conference-level codes
                    // above.
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "VOICE_CONFERENCE_DTO_ERRORS"), "SYVCC"); break;
                case VirtualConferenceConstants.CANNOT_CREATE_VOICE_CONFERENCE:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CANNOT_CREATE_VOICE_CONFERENCE"), "SYVCC"); break;
                case VirtualConferenceConstants.INVALID_CALL_OUT_MODE:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "INVALID_CALL_OUT_MODE"), "SYVCC"); break;

                // WebConference
                case VirtualConferenceConstants.WEB_CONFERENCE_DTO_ERRORS:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "WEB_CONFERENCE_DTO_ERRORS"), "SYVCC"); break;
                case VirtualConferenceConstants.CANNOT_CREATE_WEB_CONFERENCE:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CANNOT_CREATE_WEB_CONFERENCE"), "SYVCC"); break;

                // ConferenceUser
                case VirtualConferenceConstants.CONFERENCE_USER_ERRORS:
                    // User-level codes; one SaveConference reply can list several of them, each
                    // traced on its own line.
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_USER_ERRORS"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_USER_ROLE_UNDEFINED:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_USER_ROLE_UNDEFINED"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_USER_ID_UNDEFINED:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_USER_ID_UNDEFINED"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_USER_UNUSABLE_FOR_WEB_CONFERENCE:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_USER_UNUSABLE_FOR_WEB_CONFERENCE"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_USER_NOT_IN_DOMAIN:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_USER_NOT_IN_DOMAIN"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_USER_ID_NOT_UNIQUE:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_USER_ID_NOT_UNIQUE"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_USER_CALL_OUT_ADDRESS_NOT_UNIQUE:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_USER_CALL_OUT_ADDRESS_NOT_UNIQUE"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_USER_ALREADY_EXISTS_IN_VIRTUALCONFERENCE:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_USER_ALREADY_EXISTS_IN_VIRTUALCONFERENCE"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_USER_TYPE_UNDEFINED:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_USER_TYPE_UNDEFINED"), "SYVCC"); break;
                case VirtualConferenceConstants.EXTERNAL_USER_CANT_BE_A_MODERATOR:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "EXTERNAL_USER_CANT_BE_A_MODERATOR"), "SYVCC"); break;

                // Warnings
                case VirtualConferenceConstants.CONFERENCE_USER_WARNINGS:
                    // Warnings are written the same way as errors; this method does not tell the
                    // two apart.
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_USER_WARNINGS"), "SYVCC"); break;
                case VirtualConferenceConstants.CONFERENCE_USER_HAS_NO_CALL_OUT_ADDRESS:
                    Siemens.Diagnostics.Trace.WriteLine(String.Format("{0} : {1}", sMessage, "CONFERENCE_USER_HAS_NO_CALL_OUT_ADDRESS"), "SYVCC"); break;

            }

        }


        #endregion -- Internal Helper -

        #region --- Trace methods ---

        /// <summary>
        /// Writes the entry line. For example, TWE("GetConferenceEx", "ConferenceId = 'x'") writes
        /// "GetConferenceEx (E) - ConferenceId = 'x'". A null or empty parameter string drops the "
        /// - " part.
        /// </summary>
        private void TWE(string sName, string sParameters)
        {
            if (String.IsNullOrEmpty(sParameters))
            {
                TW(sName + " (E)");
            }
            else
            {
                TW(sName + " (E) - " + sParameters);
            }
        }
        /// <summary>
        /// Writes the exit line. For example, TWL("StartConference", true) writes "StartConference
        /// (L) - Return = True". A null return value writes just "StartConference (L)". The string,
        /// including oReturn.ToString(), is built before TW checks whether tracing is active.
        /// </summary>
        private void TWL(string sName, object oReturn)
        {
            if (oReturn == null)
            {
                TW(sName + " (L)");
            }
            else
            {
                TW(sName + " (L) - Return = " + oReturn.ToString());
            }
        }
        /// <summary>
        /// The one Active check for TWE, TWL and the PrepareServiceParameter message. Everything
        /// goes out under the SYVCC category.
        /// </summary>
        private void TW(string sText)
        {
            if (!Diagnostics.Trace.Active) return;

            Diagnostics.Trace.WriteLine(sText, "SYVCC");
        }

        #endregion --- Trace methods ---
        #endregion MaketCalls
    }
}
