/*
 * Builds the conference-settings dialog and turns its results into SDK conference objects.
 * startAdhocConference decides whether web conferencing can be offered and collects the enabled
 * web providers into a dictionary from display name to provider type. It then shows the dialog
 * with a callback that holds the same dictionary. createConferenceDialog converts a ContactList
 * into dialog participants with all their numbers and first email address. createConferenceObjects
 * maps what the dialog returns to participant, creator, conference, voice and web conference
 * objects, looking up the chosen provider name in the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.UI.ConferenceSettings;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class Conference
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Web support needs three things: the caller asks for it, the Fusion version check with 32
        /// passes, and the license profile allows web conferences. Otherwise an empty provider
        /// dictionary is used, so the dialog lists no providers.
        /// </summary>
        public static void startAdhocConference(ConferenceDelegate confDelegate, ContactList contactList, bool voiceAndWeb, String locale)
        {
            log.info("startAdhocConference() with contactList=" + contactList);

            // check minimum required version for voice and web
            if (voiceAndWeb)
            {
                // Overwritten so that a failed version check also turns off the voiceAndWeb flag
                // passed to the callback below.
                voiceAndWeb = FusionClient.checkRequiredFusionVersion(32);
            }

            Dictionary<String, int> webConfProviderDict;

            if (voiceAndWeb)
            {
                LicenseProfile license = FusionClient.getLicenseProfile();
                if (license.isWebConferenceAllowed())
                {
                    log.info("Using startAdhocConference2() supporting Web Conference");
                    webConfProviderDict = getWebConfProviderDict(confDelegate);


                }
                else
                {
                    log.info("Using startAdhocConference() not supporting Web Conference");
                    webConfProviderDict = new Dictionary<string, int>();
                }
            }
            else
            {
                log.info("Using startAdhocConference() not supporting Web Conference");
                webConfProviderDict = new Dictionary<string, int>();
            }

            StartAdhocConfCallbackListener confDialogCallback = new StartAdhocConfCallbackListener(confDelegate, webConfProviderDict, voiceAndWeb);

            // Positional flags: prefilled participants do not dial in, the conference is open, no
            // name recording, and email is prevented.
            FormConferenceSettings confDialog = createConferenceDialog(locale, Properties.Resources.DefaultAdhocConferenceTitle, contactList, false, true, false, true,
                webConfProviderDict, confDialogCallback);

            UIManagerWinForms.getInstance().showDialog(confDialog);
        }

        /// <summary>
        /// Asks the delegate for provider types and, for each type, uses only the first configured
        /// instance, and only if that instance is enabled. A provider without a display name gets
        /// the resource name plus a running number; for example, two unnamed providers become
        /// "&lt;name&gt; 1" and "&lt;name&gt; 2". The result is empty when no types are returned.
        /// </summary>
        public static Dictionary<String, int> getWebConfProviderDict(ConferenceDelegate confDelegate)
        {
            int unknownProviderCounter = 1;
            string providerName;

            Dictionary<String, int> webConfProviderDict = new Dictionary<string, int>();

            int[] providerTypes = confDelegate.getAvailableWebConferenceProviderTypes();

            if (providerTypes != null)
            {
                foreach (int providerType in providerTypes)
                {
                    WebConferenceProvider[] webConferenceProviders = confDelegate.getConfiguredWebConferenceProviderInstances(providerType);

                    if (webConferenceProviders.Length > 0 && webConferenceProviders[0].isEnabled() == true)
                    {
                        if (!String.IsNullOrEmpty(webConferenceProviders[0].getDisplayName()))
                        {
                            providerName = webConferenceProviders[0].getDisplayName();
                        }
                        else
                        {
                            providerName = (Properties.Resources.UnknownWebProviderName + " " + unknownProviderCounter++);
                        }

                        // Two enabled providers with the same display name make Add throw an
                        // ArgumentException, which propagates to the caller.
                        webConfProviderDict.Add(providerName, webConferenceProviders[0].getProviderType());

                        log.info("createConferenceDialog() add web conference provider: name=" + providerName + ", type=" + webConferenceProviders[0].getProviderType());
                    }
                }
            }
            else
            {
                log.info("getWebConfProviderDict() no web conference provider available");
            }

            return webConfProviderDict;
        }

        /// <summary>
        /// Works in two passes. The first collects each contact's phone numbers, and the second
        /// builds one participant per contact with its display name, all its numbers, its first
        /// email address or an empty string, and the shared dialIn flag. With no contacts, an empty
        /// participant array is passed. The dialog's provider list is the dictionary's keys.
        /// </summary>
        public static FormConferenceSettings createConferenceDialog(string locale, string title, ContactList contactList, bool dialIn, bool isOpen, bool recordName, bool preventEmail, Dictionary<String, int> webConfProviderDict, ConferenceSettingsCallback callback)
        {
            log.debug("createConferenceDialog()");

            // convert contact list to participant array
            int participantCount = 0;
           String[][] resolvedNumbers = null;
            if (contactList != null && contactList.getCount() != 0)
            {
                resolvedNumbers = new string[contactList.getCount()][];

                for (int i = 0; i < contactList.getCount(); i++)
                {
                    List<PhoneAddress> contactsPhoneAddress = contactList.getContact(i).getPhoneAddressList();
                    List<String> phoneList = new List<string>();
                    foreach (PhoneAddress pa in contactsPhoneAddress)
                    {
                        phoneList.Add(pa.getNumber());
                    }
                    // A contact without phone addresses gets an empty array here, not null.
                    resolvedNumbers[i] = phoneList.ToArray();

                    participantCount++;
                }
            }

            ConferenceSettingsParticipant[] participants = null;

            if (participantCount != 0)
            {
                participants = new ConferenceSettingsParticipant[participantCount];

                // j indexes the participant array separately from i, which walks the contacts.
                int j = 0;
                for (int i = 0; i < resolvedNumbers.Length; i++)
                {
                    if (resolvedNumbers[i] != null)
                    {
                        string email;

                        if (contactList.getContact(i).getEmailAddressCount() > 0)
                        {
                            email = contactList.getContact(i).getEmailAddress(0).getAddress();
                        }
                        else
                        {
                            email = "";
                        }

                        participants[j] = new ConferenceSettingsParticipant(contactList.getContact(i).getPerson().getDisplayName(), resolvedNumbers[i], email, dialIn, ConferenceSettingsParticipant.ParticipantRole.PARTICIPANT_ROLE_DEFAULT);
                        log.info("createConferenceDialog() add the following participant: " + participants[j]);
                        j++;
                    }
                }
            }
            else
            {
                participants = new ConferenceSettingsParticipant[0];
                log.info("createConferenceDialog() createConference with no preselected participants");
            }

            String[] providerNameList = new String[webConfProviderDict.Count];
            // Names appear in the dictionary's key enumeration order.
            webConfProviderDict.Keys.CopyTo(providerNameList, 0);

            ConferenceOptions options = new ConferenceOptions(isOpen, recordName, preventEmail);

            return new FormConferenceSettings(locale, title, participants, providerNameList, options, callback);
        }

        /// <summary>
        /// Returns true and assigns every out parameter. Each participant's selected phone number
        /// is normalized. The creator is a HOST of type MEMBER, calling in only when
        /// isCreatorDialIn is set. The dialog options are inverted into attribute flags: an open
        /// conference gives isRestricted false, and preventEmail gives enableEmail false. The title
        /// fills the first two ConferenceAttributes arguments.
        /// </summary>
        public static bool createConferenceObjects(ConferenceSettingsParticipant[] conferenceSettingsParticipants, ConferenceOptions options, String webConfProviderName, Dictionary<String, int> webConfProviderDict, bool isAdhoc, bool isCreatorDialIn, String title,
            out ConferenceParticipant[] participants, out ConferenceCreatorAttributes conferenceCreatorAttributes, out ConferenceAttributes conferenceAttributes, out VoiceConference voiceConference, out WebConference webConference)
        {
            participants = null;
            conferenceCreatorAttributes = null;
            conferenceAttributes = null;
            voiceConference = null;
            webConference = null;

            if ((conferenceSettingsParticipants == null) || (conferenceSettingsParticipants.Length == 0))
            {
                participants = new ConferenceParticipant[0];
            }
            else
            {

                participants = new ConferenceParticipant[conferenceSettingsParticipants.Length];
                int i = 0;

                foreach (ConferenceSettingsParticipant conferenceSettingsParticipant in conferenceSettingsParticipants)
                {
                    // HOST stays HOST, and every other dialog role, including the default role,
                    // becomes EXTENDED_PARTICIPANT.
                    ConferenceParticipant.ParticipantRole ParticipantRoleField = (conferenceSettingsParticipant.role == ConferenceSettingsParticipant.ParticipantRole.HOST) ? ConferenceParticipant.ParticipantRole.HOST : ConferenceParticipant.ParticipantRole.EXTENDED_PARTICIPANT;

                    participants[i] = new ConferenceParticipant(PhoneAddress.normalizePhoneNumber(conferenceSettingsParticipant.selectedPhoneNumber), conferenceSettingsParticipant.dialIn,
                        conferenceSettingsParticipant.email, null, ParticipantRoleField, null,
                        ConferenceParticipant.ParticipantType.INITIAL_PARTICIPANT, conferenceSettingsParticipant.name, null);
                    i++;

                }
            }

            bool creatorCallingIn = isCreatorDialIn;
            conferenceCreatorAttributes = new ConferenceCreatorAttributes(creatorCallingIn, ConferenceParticipant.ParticipantRole.HOST, ConferenceParticipant.ParticipantType.MEMBER);

            bool enableEmail = !options.preventEmail();
            bool isRestricted = !options.isOpen();

            conferenceAttributes = new ConferenceAttributes(title, title, null, 30, isRestricted, isAdhoc, enableEmail);

            bool isRecorded = options.mustRecordName();

            voiceConference = new VoiceConference(isRecorded, VoiceConference.CallOutMode.MODETYPE_SEQUENTIAL);

            webConference = null;

            // A web conference is built only when a provider name was chosen and found in the
            // dictionary. An unknown name leaves webConference null, which gives a voice-only
            // conference.
            if (webConfProviderName != null)
            {
                log.debug("webConference Provider selected");

                int providerType = -1;
                if (webConfProviderDict.TryGetValue(webConfProviderName, out providerType))
                {
                    webConference = new WebConference(
                        webConfProviderName,
                        providerType,
                        null,
                        null,
                        null,
                        null,
                        null);
                }
            }

            return true;
        }
    }
}
