using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
    /// <summary>
    /// Callback contract for observation changes. Activation may deliver a null presence state or a
    /// null voice state, so implementations must check both before use. Deactivation passes only
    /// the observed user's e-mail address.
    /// </summary>
    public interface ITellMeWhenProviderListener
    {
        /// <summary>
        /// Indicates that an observation was activated.
        /// </summary>
        /// <param name="observedUser">E-mail address of observed user</param>
        /// <param name="userPresenceState">Presence state of observed user (may be null)</param>
        /// <param name="voiceMediaState">Voice media state of observed user (may be null)</param>
        /// <param name="notificationType">Notification type of observed user</param>
        /// <param name="communicationAddress">Communication address of observed user</param>
        void observationActivated(string observedUser, UserPresenceState userPresenceState, VoiceMediaState voiceMediaState, 
            NotificationType notificationType, ICommunicationAddress communicationAddress);
        /// <summary>
        /// Indicates that an observation was deactivated.
        /// </summary>
        /// <param name="observedUser">E-mail address of observed user</param>
        void observationDeactivated(string observedUser);
    }
}
