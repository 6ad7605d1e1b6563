/*
 * Receives the result of the conference-settings dialog and creates a conference that is not
 * marked ad hoc. On OK it converts the dialog's participants, options and selected provider name
 * with Conference.createConferenceObjects, using the dictionary the dialog was built from. It then
 * requests the conference and opens the conference window. Any exception is logged and shown in a
 * message box, and cancel only logs.
 */
using System;
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.UI.ConferenceSettings;
using PridaLor.Logger;


namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    class CreateConfCallbackListener : ConferenceSettingsCallback
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Must be the same dictionary whose keys the dialog showed as provider names, because the
        /// selected name is looked up in it.
        /// </summary>
        Dictionary<String, int> webConfProviderDict;
        ConferenceDelegate confDelegate = null;

        public CreateConfCallbackListener(ConferenceDelegate confDelegate, Dictionary<String, int> webConfProviderDict)
        {
            this.confDelegate = confDelegate;
            this.webConfProviderDict = webConfProviderDict;
        }

        public void onConferenceOk(string title, ConferenceSettingsParticipant[] formParticipants, ConferenceOptions options, String webConfProviderName)
       {
            log.info("onConferenceOk()");
            try
            {
                ConferenceParticipant[] participants = null;

                ConferenceCreatorAttributes conferenceCreatorAttributes;
                ConferenceAttributes conferenceAttributes;

                VoiceConference voiceConference;
                WebConference webConference;

                // The creator does not dial in, and the conference is not flagged ad hoc.
                bool isCreatorDialIn = false;
                bool isAdhoc = false;

                Conference.createConferenceObjects(formParticipants, options, webConfProviderName, webConfProviderDict,
                    isAdhoc, isCreatorDialIn, title, out participants, out conferenceCreatorAttributes, out conferenceAttributes, out voiceConference, out webConference);

                // create a conference. the event CreateConferenceResponse will be delivered to the 
                // CreateConferenceListener
                confDelegate.createConference(conferenceCreatorAttributes, conferenceAttributes, voiceConference, webConference, participants);

                // Opened right after the request, without waiting for the response event.
                confDelegate.showConferenceWindow();
            }
            catch (Exception exc)
            {
                log.error("Exception occured when try to create Conference:: " + exc);
                FusionCommandExecutor.showMessageBox(Executor.Properties.Resources.ErrorExecutingFeature);
            }
        }

        public void onConferenceCancel()
        {
            log.info("onConferenceCancel()");
        }
    }
}
