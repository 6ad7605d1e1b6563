/*
 * Receives the result of the conference settings dialog and, on OK, starts an ad-hoc conference
 * through the conference delegate given at construction. The voiceAndWeb flag set by the creator
 * chooses the request. One is voice-only, built from each participant's name and selected number.
 * The other is an extended request whose participant, creator, conference, voice and
 * web-conference objects come from Conference.createConferenceObjects and the provider map.
 * Cancelling only logs.
 */
using System;
using System.Collections.Generic;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.UI.ConferenceSettings;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    internal class StartAdhocConfCallbackListener : ConferenceSettingsCallback
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Provider map passed to createConferenceObjects together with the provider name chosen in
        /// the dialog; only the voice-and-web path uses it.
        /// </summary>
        private Dictionary<string, int> webConfProviderDict;
        private ConferenceDelegate confDelegate;
        bool voiceAndWeb;
        public StartAdhocConfCallbackListener(ConferenceDelegate confDelegate, Dictionary<string, int> webConfProviderDict, bool voiceAndWeb)
        {
            this.voiceAndWeb = voiceAndWeb;
            this.confDelegate = confDelegate;
            this.webConfProviderDict = webConfProviderDict;
        }

        public void onConferenceOk(string title, ConferenceSettingsParticipant[] participants, ConferenceOptions options, string webConfProviderName)
        {
            log.info("onConferenceOk()");
            // An exception from either request path is logged and reported with the generic
            // feature error box.
            try
            {
                if (voiceAndWeb)
                {
                    this.sendStartAdhocConference2Request(this.confDelegate, title, participants, options, webConfProviderName);
                }
                else
                {
                    this.sendStartAdhocConferenceRequest(this.confDelegate, participants);
                }
            }
            catch (Exception e)
            {
                log.error("Exception occured when try to start Adhoc Conference:  {0}", e);
                FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ErrorExecutingFeature);
            }
        }

        public void onConferenceCancel()
        {
            log.info("onConferenceCancel()");
        }

        private void sendStartAdhocConferenceRequest(ConferenceDelegate confDelegate, ConferenceSettingsParticipant[] conferenceSettingsParticipants)
        {
            log.info("sendStartAdhocConferenceRequest()");
            AdHocConferenceParticipant[] conferenceSettingsAdHocParticipants = null;

            // A null or empty participant array leaves the result null, and startAdHocConference
            // then receives null. Each selected number is normalized before it is sent.
            if (conferenceSettingsParticipants != null && conferenceSettingsParticipants.Length != 0)
            {
                conferenceSettingsAdHocParticipants = new AdHocConferenceParticipant[conferenceSettingsParticipants.Length];
                int count = 0;
                foreach (var part in conferenceSettingsParticipants)
                {
                    conferenceSettingsAdHocParticipants[count] =
                        new AdHocConferenceParticipant(part.name,
                        PhoneAddress.normalizePhoneNumber(part.selectedPhoneNumber));
                    count++;
                }
            }
            confDelegate.startAdHocConference(conferenceSettingsAdHocParticipants);
        }

        private void sendStartAdhocConference2Request(ConferenceDelegate confDelegate, string title, ConferenceSettingsParticipant[] formParticipants, ConferenceOptions options, string webConfProviderName)
        {
            log.info("sendStartAdhocConference2Request()");
            ConferenceParticipant[] participants;
            ConferenceCreatorAttributes creatorAttributes;
            ConferenceAttributes confAttrs;
            VoiceConference voiceConference;
            WebConference webConference;

            // Every request built here asks for normalization and leaves the no-media-server
            // option off.
            bool useNorm = true;
            bool noMediaServer = false;

            Conference.createConferenceObjects(formParticipants, options, webConfProviderName, this.webConfProviderDict,
                useNorm, noMediaServer,
                title, out participants, out creatorAttributes, out confAttrs, out voiceConference, out webConference);
            confDelegate.startAdHocConference2(creatorAttributes, confAttrs, voiceConference, webConference, participants);
        }
    }
}
