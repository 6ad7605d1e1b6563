/*
 * Converts a web conference between the remote-control and SDK object models by copying seven
 * values one to one: provider name, provider type, URL, host name, host URL, authentication id and
 * authentication password. Null input gives null in both directions.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Conference
{
    /// <summary>
    /// WebConferenceMapper contains methods required for converting SDK & Server Objects 
    /// </summary>
    sealed class WebConferenceMapper
    { 
        private WebConferenceMapper() { }
        private static readonly WebConferenceMapper INSTANCE = new WebConferenceMapper();

        /// <summary>
        /// Returns the single shared instance; the mapper has no per-call state.
        /// </summary>
        public static WebConferenceMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Method converts ODCWebConf to SDK WebConference
        /// </summary>
        /// <param name="odcWebConf">odcWebConf object</param>
        /// <returns>converted object</returns>
        internal Delegates.Conference.WebConference mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.WebConference odcWebConf)
        {
            // Stays null when the input is null.
            Delegates.Conference.WebConference apiRecord = null;
             if (odcWebConf != null)
            {
                // The constructor is positional, so the order of arguments here (provider name,
                // type, URL, host name, host URL, auth id, auth password) must match the SDK
                // constructor's parameter order.
                apiRecord = new Delegates.Conference.WebConference(odcWebConf.providerName, odcWebConf.providerType, odcWebConf.url, odcWebConf.fqhn, odcWebConf.hostUrl, odcWebConf.authId, odcWebConf.authPwd);
            }

            return apiRecord;
        }

        /// <summary>
        /// Method converts SDK WebConference to ODCWebConf
        /// </summary>
        /// <param name="apiWebConf">apiWebConf object</param>
        /// <returns>converted OptiClient object</returns>
        internal Siemens.OptiClient.RemoteControlObjects.WebConference mapToODCObject(Delegates.Conference.WebConference apiWebConf)
        {
            // Stays null when the SDK object is null.
            Siemens.OptiClient.RemoteControlObjects.WebConference odcRecord = null;

            if (apiWebConf != null)
            {
                odcRecord = new Siemens.OptiClient.RemoteControlObjects.WebConference();
                // The remote providerName field is filled from the SDK display name. These
                // getter-to-field pairings must stay consistent with the constructor arguments in
                // mapToAPIObject so that values survive a round trip.
                odcRecord.providerName = apiWebConf.getDisplayName();
                odcRecord.providerType = apiWebConf.getType();
                odcRecord.url = apiWebConf.getURL();
                odcRecord.fqhn = apiWebConf.getFQHN();
                odcRecord.hostUrl = apiWebConf.getHostURL();
                odcRecord.authId = apiWebConf.getAuthId();
                odcRecord.authPwd = apiWebConf.getAuthPwd();
            }

            return odcRecord;
        }
    }
}
