using System;

namespace Siemens.NorsaRio.Sdk.Osc.UI.ConferenceSettings
{
    /// <summary>
    /// The conference settings dialog calls this back with one OK call or one cancel call.
    /// </summary>
    public interface ConferenceSettingsCallback
    {
        /// <summary>
        /// Called when the dialog is confirmed. Each participant carries the number chosen in the
        /// dialog in selectedPhoneNumber; webConfProviderName is null when no web conference
        /// provider was chosen.
        /// </summary>
        void onConferenceOk(String title, ConferenceSettingsParticipant[] participants, ConferenceOptions options, String webConfProviderName);

        /// <summary>
        /// Called when the dialog is left without OK: Cancel, Back or the close button.
        /// </summary>
        void onConferenceCancel();
    }
}
