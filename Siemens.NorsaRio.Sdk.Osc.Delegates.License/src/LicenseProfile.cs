/*
 * Keeps fourteen permission flags of a user's license profile, fixed at construction because there
 * are no setters. The constructor takes them by position, getters expose some of them, and
 * ToString writes all fourteen as attributes in constructor order for logging.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    /// <summary>
    /// The features the user's license profile allows. The constructor takes the flags by
    /// position, in the order of the client's profile.
    /// </summary>
    public class LicenseProfile
    {
        /// <summary>
        /// Every flag field is assigned only in the constructor, which sets each one, so none keeps
        /// the bool default by omission.
        /// </summary>
        private bool callRecordingAllowedField;
        private bool presenceAllowedField;
        private bool imAllowedField;
        private bool adHocConferenceAllowedField;
        private bool rulesAllowedField;
        private bool meetMeConferenceAllowedField;
        private bool webConferenceAllowedField;
        private bool chatHistoryAllowedField;
        private bool voicemailAllowedField;
        private bool voicemailNativeAllowedField;
        private bool videoAllowedField;
        private bool portalAllowedField;
        private bool baseAllowedField;
        private bool openConferenceAllowedField;

        /// <summary>
        /// All fourteen parameters are bool, so swapping two arguments compiles without warning;
        /// callers must keep this exact order. Example: new LicenseProfile(false, true, false, ...)
        /// sets only presence among the first three flags, so isPresenceAllowed returns true and
        /// isIMAllowed returns false.
        /// </summary>
        public LicenseProfile(bool callRecordingAllowed,
                              bool presenceAllowed,
                              bool imAllowed,
                              bool adHocConferenceAllowed,
                              bool rulesAllowed,
                              bool meetMeConferenceAllowed,
                              bool webConferenceAllowed,
                              bool chatHistoryAllowed,
                              bool voicemailAllowed,
                              bool voicemailNativeAllowed,
                              bool videoAllowed,
                              bool portalAllowed,
                              bool baseAllowed,
                              bool openConferenceAllowed)
        {
            callRecordingAllowedField = callRecordingAllowed;
            presenceAllowedField = presenceAllowed;
            imAllowedField = imAllowed;
            adHocConferenceAllowedField = adHocConferenceAllowed;
            rulesAllowedField = rulesAllowed;
            meetMeConferenceAllowedField = meetMeConferenceAllowed;
            webConferenceAllowedField = webConferenceAllowed;
            chatHistoryAllowedField = chatHistoryAllowed;
            voicemailAllowedField = voicemailAllowed;
            voicemailNativeAllowedField = voicemailNativeAllowed;
            videoAllowedField = videoAllowed;
            portalAllowedField = portalAllowed;
            baseAllowedField = baseAllowed;
            openConferenceAllowedField = openConferenceAllowed;
        }

        public bool isCallRecordingAllowed()
        {
            return callRecordingAllowedField;
        }

        public bool isPresenceAllowed()
        {
            return presenceAllowedField;
        }

        public bool isIMAllowed()
        {
            return imAllowedField;
        }

        public bool isAdHocConferenceAllowed()
        {
            return adHocConferenceAllowedField;
        }

        public bool isRulesAllowed()
        {
            return rulesAllowedField;
        }

        public bool isMeetMeConferenceAllowed()
        {
            return meetMeConferenceAllowedField;
        }

        public bool isWebConferenceAllowed()
        {
            return webConferenceAllowedField;
        }

        public bool voicemailAllowed()
        {
            return voicemailAllowedField;
        }

        /// <summary>
        /// Each bool prints as True or False, so a profile with only call recording allowed starts
        /// &lt;LicenseProfile CallRecording="True" Presence="False" and ends OpenConference="False"
        /// /LicenseProfile&gt; plus a newline. Attribute order matches the constructor parameters,
        /// which lets the log output show whether arguments were passed in the right order.
        /// </summary>
        public override String ToString()
        {
            return "<LicenseProfile CallRecording=\"" + callRecordingAllowedField
                 + "\" Presence=\"" + presenceAllowedField
                 + "\" IM=\"" + imAllowedField
                 + "\" AdHocConference=\"" + adHocConferenceAllowedField
                 + "\" Rules=\"" + rulesAllowedField
                 + "\" MeetMeConference=\"" + meetMeConferenceAllowedField
                 + "\" WebConference=\"" + webConferenceAllowedField
                 + "\" ChatHistory=\"" + chatHistoryAllowedField
                 + "\" Voicemail=\"" + voicemailAllowedField
                 + "\" VoicemailNative=\"" + voicemailNativeAllowedField
                 + "\" Video=\"" + videoAllowedField
                 + "\" Portal=\"" + portalAllowedField
                 + "\" Base=\"" + baseAllowedField
                 + "\" OpenConference=\"" + openConferenceAllowedField
                 + "\" /LicenseProfile>\n";
        }
    }
}
