/*
 * Turns a list of communication addresses into ad hoc conference participants and hands them to
 * the conference provider's creation window. Before participants are built, the list is filtered
 * twice: first by duplicate e-mail, then by duplicate name together with the first dialable
 * number. Entries with neither a name nor a number are dropped. A second path builds a conference
 * settings form from the same list and a name-to-type table of web conference providers. A nested
 * callback turns the form's result into conference objects and starts the conference through a
 * ConferenceDelegate. The address list set in the constructor is the state all of these paths
 * read.
 */
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Properties;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.NorsaRio.Sdk.Osc;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.UI.ConferenceSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Managers
{
    public class AdhocConferenceManager
    {
        /// <summary>
        /// Static so that the nested listener class, which has no logger of its own, can write to
        /// the same log.
        /// </summary>
        protected static LogDispatcher log = LogDispatcher.Instance;

        private List<ICommunicationAddress> communicationAddressList;
        private AdHocConferenceProvider adHocConferenceProvider = AdHocConferenceProvider.getInstance();

        /// <summary>
        /// Keeps the caller's list reference rather than a copy, so later changes to that list are
        /// seen by later calls.
        /// </summary>
        public AdhocConferenceManager(List<ICommunicationAddress> communicationAddresses)
        {
            communicationAddressList = communicationAddresses;
        }

        /// <summary>
        /// Fills participant through the ref argument and reports through the return value whether
        /// it did; participant is left untouched when false is returned.
        /// </summary>
        private Boolean address2Participant(ICommunicationAddress address,ref AdHocConferenceParticipant participant)
        {
            string name = getName(address);
            // The helper never returns an empty array, so index 0 is the first dialable number or
            // "".
            string phonenumber = getPhoneNumbersFromCommunicationAddress(address)[0];

            // A null address yields "" for both values and is rejected here, so it never becomes a
            // participant.
            if(String.IsNullOrWhiteSpace(name) && String.IsNullOrWhiteSpace(phonenumber))
            {
                return false;
            }
            participant = new AdHocConferenceParticipant(name, phonenumber);
            return true;
        }
        /// <summary>
        /// Defaults to showing the dialog rather than trying to skip it.
        /// </summary>
        public void createConference()
        {
            createConference(false);
        }

        public void createConference(Boolean tryWithoutDialog)
        {
            AdHocConferenceParticipant[] participants = null;
            AdHocConferenceParticipant participant = null;

            // With a null or empty list, participants stays null and null is what the provider
            // receives.
            if (communicationAddressList != null && communicationAddressList.Count > 0)
            {
                // The e-mail pass keeps null entries, and the name pass then removes them, so the
                // order of the two calls matters.
                List<ICommunicationAddress> addresslist = reduceDuplicateEmailsFromCommunicationAddressList(communicationAddressList);
                addresslist = removeDuplicateNamesFromCommunicationAddressList(addresslist);


                // Where stores each accepted participant in the shared local through ref, and
                // Select reads it back. This only pairs correctly because LINQ pushes each element
                // through Where and then Select before taking the next one, with ToArray driving
                // the loop. Any buffering between the two would make every entry the last
                // participant.
                participants = addresslist.Where((ICommunicationAddress address) => { return address2Participant(address,ref participant);})
                    .Select((ICommunicationAddress address) => { return participant; }).ToArray<AdHocConferenceParticipant>();
                    

            }
            else
            {
                log.info("No participants were selected to showCreateAdHocConferenceWindow");
            }

            // Failures from the provider are logged and swallowed, so callers never see them.
            try
            {
                log.info("Show Create AdHoc Conference Window");
                adHocConferenceProvider.showCreateAdHocConferenceWindow(participants, tryWithoutDialog);

            }
            catch (Exception e)
            {
                log.error("Exception while opening CreateAdHocConference window {0}", e);

            }
        }

        /// <summary>
        /// Receives the OK or cancel outcome of the conference settings form and, on OK, starts the
        /// conference through the delegate it was given.
        /// </summary>
        private class StartAdhocConfCallbackListener : ConferenceSettingsCallback
        {

            /// <summary>
            /// Maps web conference provider display names to provider type numbers, in the shape
            /// built by getWebConfProviderDict.
            /// </summary>
            Dictionary<string, int> webConfProviderDict;

            ConferenceDelegate confDelegate;

            public StartAdhocConfCallbackListener(ConferenceDelegate confDelegate, Dictionary<string, int> webConfProviderDict)
            {
                this.confDelegate = confDelegate;
                this.webConfProviderDict = webConfProviderDict;
            }

            /// <summary>
            /// Any exception from building or sending the request is logged and its message shown
            /// in the SDK problem dialog instead of propagating.
            /// </summary>
            public void onConferenceOk(String title, ConferenceSettingsParticipant[] participants, ConferenceOptions options, String webConfProviderName)
            {
                log.info("Adhoc Conference will be started.");
                try
                {
                    sendStartAdhocConference2Request(confDelegate, title, participants, options, webConfProviderName);
                }
                catch (Exception e)
                {
                    log.error("Exception occured, when trying to start Adhoc Conference:  {0}", e);
                    ReportSdkProblemForm.ShowErrorDialog(e.Message);
                }
            }

            /// <summary>
            /// Cancel only logs; no request is sent.
            /// </summary>
            public void onConferenceCancel()
            {
                log.info("Adhoc Conference start canceled.");
            }

            /// <summary>
            /// Fixes the request as ad hoc with the creator not dialing in, then builds all
            /// conference objects and sends them in a single delegate call.
            /// </summary>
            private void sendStartAdhocConference2Request(ConferenceDelegate confDelegate, String title, ConferenceSettingsParticipant[] formParticipants, ConferenceOptions options, String webConfProviderName)
            {
                log.info("Start adHoc conference " + title);

                ConferenceParticipant[] conferenceParticipants;
                ConferenceCreatorAttributes creatorParticipant;
                ConferenceAttributes conferenceAttributes;
                VoiceConference voiceConference;
                WebConference webConference;

                Boolean isAdhoc = true;
                Boolean isCreatorDialIn = false;

                createConferenceObjects(formParticipants, options, webConfProviderName, webConfProviderDict, isAdhoc, isCreatorDialIn, title,
                    out conferenceParticipants, out creatorParticipant, out conferenceAttributes, out voiceConference, out webConference);

                confDelegate.startAdHocConference2(creatorParticipant, conferenceAttributes, voiceConference, webConference, conferenceParticipants);
            }

            /// <summary>
            /// Static builder that converts form results into the SDK's conference objects. Every
            /// out value is set to null first, so each has a value on every path. Every path that
            /// completes returns true.
            /// </summary>
            public static Boolean createConferenceObjects(
                ConferenceSettingsParticipant[] conferenceSettingsParticipants, ConferenceOptions options, string webConfProviderName, Dictionary<string, int> webConfProviderDict,
                Boolean isAdhoc, Boolean isCreatorDialIn, string title,

            out ConferenceParticipant[] participants, out ConferenceCreatorAttributes conferenceCreatorAttributes, out ConferenceAttributes conferenceAttributes,
            out VoiceConference voiceConference, out WebConference webConference)
            {
                participants = null;
                conferenceCreatorAttributes = null;
                conferenceAttributes = null;
                voiceConference = null;
                webConference = null;

                // A null or empty participant array becomes an empty array, not null, so the
                // delegate always receives an array.
                if (conferenceSettingsParticipants != null && conferenceSettingsParticipants.Length > 0)
                {
                    participants = new ConferenceParticipant[conferenceSettingsParticipants.Length];

                    int i = 0;
                    String displayName = null;
                    String orgName = null;

                    ConferenceParticipant.ParticipantRole partRole;
                    ConferenceParticipant.ParticipantType partType = ConferenceParticipant.ParticipantType.VOICE;

                    // The counter i advances in step with the foreach, so the output keeps the
                    // form's order. MANDATORY stays mandatory and every other role becomes
                    // OPTIONAL.
                    foreach (ConferenceSettingsParticipant conferenceSettingsParticipant in conferenceSettingsParticipants)
                    {
                        if (conferenceSettingsParticipant.role == ConferenceSettingsParticipant.ParticipantRole.MANDATORY)
                        {
                            partRole = ConferenceParticipant.ParticipantRole.MANDATORY;
                        }
                        else
                        {
                            partRole = ConferenceParticipant.ParticipantRole.OPTIONAL;
                        }

                        // The selected number is normalized before use, displayName and orgName
                        // stay null, every participant is voice-only, and the language comes from
                        // the add-in's current resource culture.
                        participants[i] = new ConferenceParticipant(PhoneAddress.normalizePhoneNumber(conferenceSettingsParticipant.selectedPhoneNumber),
                            conferenceSettingsParticipant.dialIn, conferenceSettingsParticipant.email, displayName, partRole, orgName, partType, conferenceSettingsParticipant.name,
                            AddinResources.Culture.Name);
                        i++;
                    }
                }
                else
                {
                    participants = new ConferenceParticipant[0];
                }

                Boolean dialIn = isCreatorDialIn;

                // The creator is always mandatory and always joins by voice and web.
                conferenceCreatorAttributes = new ConferenceCreatorAttributes(dialIn, ConferenceParticipant.ParticipantRole.MANDATORY, ConferenceParticipant.ParticipantType.VOICE_AND_WEB);

                // options is dereferenced here, so a null options throws a NullReferenceException.
                // E-mail is sent exactly when the form did not ask to prevent it, and the title
                // fills both of the first two arguments.
                var setEmail = !options.preventEmail(); 
                conferenceAttributes = new ConferenceAttributes(title, title, null, 30, false, isAdhoc, setEmail);

                var callOutMode = VoiceConference.CallOutMode.SIMULTEOUS;

                // The name-recording flag comes from the form options, and call-out mode is always
                // SIMULTEOUS.
                voiceConference = new VoiceConference(options.mustRecordName(), callOutMode);

                webConference = null;

                // The null check matters because Dictionary.TryGetValue throws on a null key. A
                // name missing from the table also leaves webConference null, which makes the
                // conference voice-only.
                if (webConfProviderName != null)
                {
                    log.debug("WebConference Provider " + webConfProviderName + " selected");

                    int providerType = -1;
                    if (webConfProviderDict.TryGetValue(webConfProviderName, out providerType))
                    {
                        // Only the provider name and type are known at this point; the remaining
                        // web conference fields are passed as null.
                        webConference = new WebConference(webConfProviderName, providerType,
                            /*provider id*/null, /*id*/null, /*accessUrl*/ null, /*guestAccessCode*/ null, /*clientApplicationURL*/ null);
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Builds the settings form from the stored address list. Unlike createConference, only
        /// e-mail duplicates are removed, so addresses sharing a name all appear in the form.
        /// </summary>
        private FormConferenceSettings createConferenceDialog(String locale, String title, Boolean dialIn, Boolean isOpen, Boolean recordName, Boolean preventEmail, Dictionary<string, int> webConfProviderDict,
            ConferenceSettingsCallback callback)
        {
            log.debug("Start creation of the conference settings dialog.");

            // The creator does not dial in, the form's cancel is disabled and back is enabled.
            Boolean isCreatorDialIn = false;
            Boolean enableCancel = false;
            Boolean enableBack = true;
            ConferenceSettingsParticipant[] conferenceSettingsParticipants;
            if (communicationAddressList != null && communicationAddressList.Count > 0)
            {
                int i = 0;

                var participantList = reduceDuplicateEmailsFromCommunicationAddressList(communicationAddressList);

                conferenceSettingsParticipants = new ConferenceSettingsParticipant[participantList.Count];

                foreach (ICommunicationAddress communicationAddress in participantList)
                {
                    // Each entry carries all of its dialable numbers (or a single ""), its e-mail,
                    // the dialIn argument and the OPTIONAL role. A null address still produces an
                    // entry, with an empty name and no e-mail.
                    conferenceSettingsParticipants[i] = new ConferenceSettingsParticipant(
                        getName(communicationAddress),
                        getPhoneNumbersFromCommunicationAddress(communicationAddress), communicationAddress != null ? communicationAddress.getEmailAddress() : null,
                        dialIn, ConferenceSettingsParticipant.ParticipantRole.OPTIONAL);
                    i++;
                }
            }
            else
            {
                conferenceSettingsParticipants = new ConferenceSettingsParticipant[0];
                log.info("Conference settings dialog without preselected participants");
            }

            // The form offers exactly the table's keys in the dictionary's enumeration order. The
            // callback later looks up the chosen name in the same table.
            String[] webConfProviderNames = new String[webConfProviderDict.Count];
            webConfProviderDict.Keys.CopyTo(webConfProviderNames, 0);

            ConferenceOptions options = new ConferenceOptions(isOpen, recordName, preventEmail);

            return new FormConferenceSettings(locale, title, conferenceSettingsParticipants, webConfProviderNames, options, callback, enableCancel, isCreatorDialIn, enableBack);
        }

        /// <summary>
        /// Keeps the first of each group of same-named addresses that the dialable-number check
        /// cannot tell apart, drops null entries, and returns an empty list for null input.
        /// </summary>
        private List<ICommunicationAddress> removeDuplicateNamesFromCommunicationAddressList(List<ICommunicationAddress> list)
        {
            List<ICommunicationAddress> newList = new List<ICommunicationAddress>();

            if(list == null)
            {
                return newList;
            }

            foreach (ICommunicationAddress Adr in list)
            {
                if (Adr == null)
                {
                    continue;
                }

                // Two addresses match when their names are equal and either one has a null or
                // empty phone list, or their first dialable numbers are equal. For example,
                // "A"/123 and "A"/456 are both kept, but a later "A" with no numbers is dropped
                // after "A"/123.
                ICommunicationAddress newAdr = newList.Find((ICommunicationAddress e) =>
                {
                    if (e.getName() == Adr.getName())
                    {
                        if (Adr.getPhoneNumbers() == null || e.getPhoneNumbers() == null)
                        {
                            return true;
                        }
                        if (Adr.getPhoneNumbers().Count == 0 || e.getPhoneNumbers().Count == 0)
                        {
                            return true;
                        }
                        if (e.getPhoneNumbers()[0].DialableNumber == Adr.getPhoneNumbers()[0].DialableNumber)
                        {
                            return true;
                        }
                    }
                    return false;
                });

                if (newAdr == null)
                {
                    newList.Add(Adr);
                }
            }
            return newList;
        }
        /// <summary>
        /// Keeps the first address for each e-mail and preserves order. Null entries and entries
        /// with a null or empty e-mail are always kept.
        /// </summary>
        private List<ICommunicationAddress> reduceDuplicateEmailsFromCommunicationAddressList(List<ICommunicationAddress> list)
        {
            List<ICommunicationAddress> newList = new List<ICommunicationAddress>();

            if (list != null)
            {
                foreach (ICommunicationAddress Adr in list)
                {
                    if(!checkIfEmailAddressAlreadyExists(Adr,newList)) 
                    {
                        newList.Add(Adr);
                    }

                }
            }
            return newList;
        }
        /// <summary>
        /// Returns true only when newAdr has a non-empty e-mail equal to that of an already kept
        /// entry. The comparison is ordinal and case-sensitive, and an empty newList gives false.
        /// </summary>
        private Boolean checkIfEmailAddressAlreadyExists(ICommunicationAddress newAdr, List<ICommunicationAddress> newList)
        {
            Boolean result = false;

            foreach (ICommunicationAddress Adr in newList)
            {
                if (newAdr != null)
                {
                    string email = newAdr.getEmailAddress();
                    if (!string.IsNullOrEmpty(email))
                    {
                        if (Adr != null && email.Equals(Adr.getEmailAddress()))
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Never returns null: both a null address and a null name give "".
        /// </summary>
        private string getName(ICommunicationAddress communicationAddress)
        {
            return (communicationAddress != null ? communicationAddress.getName() : "") ?? "";
        }

        /// <summary>
        /// Returns the address's dialable numbers in their stored order. When there are none,
        /// including for a null address, it returns a single "" so callers can always read index 0.
        /// </summary>
        private String[] getPhoneNumbersFromCommunicationAddress(ICommunicationAddress participant)
        {
            List<string> phoneNumberList = new List<string>();

            if (participant != null)
            {
                List<PhoneNumber> phoneNumbers = participant.getPhoneNumbers();
                if (phoneNumbers != null)
                {
                    foreach (PhoneNumber phoneNumber in phoneNumbers)
                    {
                        phoneNumberList.Add(phoneNumber.DialableNumber);
                    }
                }
            }
            else
            {
                log.error("participant is null");
            }
            if (phoneNumberList.Count == 0)
            {
                phoneNumberList.Add("");
            }
            return phoneNumberList.ToArray();
        }



        /// <summary>
        /// Builds the provider name-to-type table. It is empty when the web conference feature is
        /// not accessible or the delegate reports no provider types.
        /// </summary>
        private Dictionary<String, int> getWebConfProviderDict(ConferenceDelegate confDelegate)
        {
            // Numbers unnamed providers from 1, so two unnamed providers get the resource text
            // followed by " 1" and " 2".
            int countUnkonwnProviders = 1;
            String providerName;
            Dictionary<String, int> webConfProviderDict = new Dictionary<String, int>();

            if (FeatureAccessor.isFeatureAccessible(FEATUREIDS.CONFERENCE_WEB))
            {
                int[] providerTypes = confDelegate.getAvailableWebConferenceProviderTypes();
                if (providerTypes != null)
                {
                    foreach (int providerType in providerTypes)
                    {
                        WebConferenceProvider[] confProviders = confDelegate.getConfiguredWebConferenceProviderInstances(providerType);

                        // Only the first configured instance of each type is considered, and only
                        // when it is enabled. Types with no instances are skipped.
                        if (confProviders.Length != 0 && confProviders[0].isEnabled())
                        {
                            if (string.IsNullOrEmpty(confProviders[0].getDisplayName()))
                            {
                                providerName = Properties.Resources.ConferenceSelectedItems_UnknownWebProviderName + " " + countUnkonwnProviders++;   
                            }
                            else
                            {
                                providerName = confProviders[0].getDisplayName();
                            }

                            // The value is the type the instance itself reports. A second provider
                            // with the same display name makes Dictionary.Add throw
                            // ArgumentException, which is not caught here.
                            webConfProviderDict.Add(providerName, confProviders[0].getProviderType());

                            log.info("Possible webConference provider: name=" + providerName + ",  type=" + confProviders[0].getProviderType());
                        }

                    }
                }
                else
                {
                    log.info("No webConference provider available");
                }
            }
            else
            {
                log.info("No webConference allowed");
            }
            return webConfProviderDict;
        }
    }
}
