/*
 * Starts a call or a conference from a command argument. execute opens a client connection,
 * resolves the argument into contacts and dispatches on the result. One contact with one number is
 * called; one contact with several numbers opens a selection dialog that reports back through
 * executeSelected or cancelSelection; several contacts open the ad-hoc conference window; no
 * contacts falls back to dialling the argument itself. Each setup path waits for the connection
 * and acts only when the status is LICENSED. An exception restarts the whole attempt with a fresh
 * connection up to a retry limit, and the last connection is disconnected at the end.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using Siemens.NorsaRio.Sdk.Osc.Delegates;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Tasks;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    /// <summary>
    /// Implements IPhoneNumberSelectionCallback so the number-selection dialog can hand the chosen
    /// number, or a cancel, back to this task.
    /// </summary>
    public class MakeCallTask : AbstractExecutionTask, IPhoneNumberSelectionCallback
    {
        private static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Connection for the current attempt. execute replaces it on each retry, and the setup
        /// methods and selection callbacks wait on whichever instance is current.
        /// </summary>
        private AsyncFusionTask fusionTask = null;

        public MakeCallTask(string cmdArg, string locale, string custom, string mode)
            : base(cmdArg, locale, custom, mode)
        {
        }

        public override void execute()
        {
            log.info("cmdMakeCallAsync()");
            bool withAcceptDialog = true;
            ContactList contactList;
            int iTry = 0;
            bool retryRequired = false;
            bool doAgainRequired = false;
            // On a thrown exception the loop sleeps 5 s and increments iTry, and it repeats while
            // iTry <= 10. That allows at most 11 attempts (iTry 0 to 10) and about 55 s of
            // sleeping before it gives up.
            do
            {
                try
                {
                    retryRequired = false;
                    fusionTask = new AsyncFusionTask();
                    fusionTask.connect(false);


                    if (!string.IsNullOrEmpty(getCmdArg()))
                    {
                        // A custom value of "small", in any letter case, turns off the accept
                        // dialog in the number-selection dialog; any other value keeps it.
                        if (!string.IsNullOrEmpty(getCustom()) && getCustom().ToLower() == "small")
                        {
                            withAcceptDialog = false;
                        }

                        string cmdArg = getCmdArg();
                        string normExtra = ";normalize=false";
                        // Treats the argument as a conference link when it contains a comma and
                        // ends with "#;normalize=false", with that suffix first found at the end.
                        // For example, "5550100,1234#;normalize=false" has length 29 and the
                        // suffix at index 12 = 29 - 1 - 16. Such links bypass the address resolver
                        // and use an empty ContactList.
                        if (cmdArg.Contains(",") && cmdArg.IndexOf("#" + normExtra) == cmdArg.Length - "#".Length - normExtra.Length)
                        {
                            log.info("Detect conference link, ignore Address Resolver for this number.");
                            contactList = new ContactList();
                        }
                        else
                        {
                            contactList = AddressResolver.getContacts(getCmdArg(), false);
                        }
                        switch (contactList.getContentInfo())
                        {
                            case ContactList.ContentInfo.SINGLE_CONTACT:
                                switch (contactList.getContact(0).getContentInfo())
                                {
                                    case Contact.ContentInfo.SINGLE_ADDRESS:
                                        // Uses the contact's first phone address; setupCall waits
                                        // for the connection and checks the license before
                                        // dialling.
                                        log.info("Execute make call for " + contactList.getContact(0).getPhoneAddress(0).getNumber());
                                        string phoneNumber = contactList.getContact(0).getPhoneAddress(0).getNumber();
                                        setupCall(phoneNumber);
                                        break;

                                    case Contact.ContentInfo.MULTIPLE_ADDRESSES:
                                        // The dialog gets this task as its callback, so a chosen
                                        // number arrives through executeSelected and a cancel
                                        // through cancelSelection.
                                        UIManagerWinForms.getInstance().showPhoneNumberSelectionDialog(withAcceptDialog, Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.DialButtonText, contactList.getContact(0), this);
                                        break;

                                    default:
                                        log.info("Unable to setup call due to missing phone number");
                                        FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.MissingPhoneNumber);
                                        // No setup method waited on the connection in this branch,
                                        // so this waits for it before execute reaches its final
                                        // disconnect.
                                        fusionTask.waitConnect();
                                        break;
                                }
                                break;
                            case ContactList.ContentInfo.MULTIPLE_CONTACTS:
                                setupConference(contactList);
                                break;
                            case ContactList.ContentInfo.EMPTY_CONTACTS:
                                string fromODC = getCmdArg() ?? "";
                                log.info("makecall falling back to odc: " + fromODC);

                                // Fallback: the first "Contacts=<...>" group, if found, replaces
                                // the argument, and a leading "sip:" is stripped either way. For
                                // example, "x;Contacts=<sip:user@host>" becomes "user@host".
                                Regex ODRegex = new Regex("Contacts=<(.*?)>");
                                Match Odmatch = ODRegex.Match(fromODC);
                                if (Odmatch.Success)
                                {
                                    fromODC = Odmatch.Groups[1].Value;
                                }
                                if (fromODC.StartsWith("sip:"))
                                {
                                    fromODC = fromODC.Substring("sip:".Length);
                                }
                                log.info("makecall falling back to odc: " + fromODC);

                                setupCall(fromODC);
                                fusionTask.waitConnect();
                                break;
                        }
                    }
                    else
                    {
                        // With no argument there is nothing to dial, so the call control window is
                        // opened instead.
                        showCallControlWindow();
                    }
                }
                catch (Exception e)
                {
                    log.error("Exception occured when execute make call:  {0}", e);
                    log.debug("Request to try again [" + iTry + "]");
                    Thread.Sleep(5000); //sleep before try again
                    iTry++;
                    retryRequired = true;
                }

                if (retryRequired == true)
                {
                    if (iTry <= 10)
                    { doAgainRequired = true; }

                    else
                    { doAgainRequired = false; }
                }

                else
                { doAgainRequired = false; }

            } while (doAgainRequired == true);

            // retryRequired is still true only when the final attempt threw, meaning every attempt
            // failed.
            if (retryRequired == true)
            {
                log.error("MakeCall Fail after Try " + iTry + " times.");
                FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ErrorExecutingFeature);
            }

            // Disconnects the connection of the final attempt after the loop ends, whether it
            // succeeded or gave up.
            fusionTask.disconnect();
            return;
        }

        public void showCallControlWindow()
        {
            log.info("Executing Show Call Control Window.");
            this.fusionTask.waitConnect();

            // CONNECTED without LICENSED gives the no-license box; any status not listed returns
            // with no feedback.
            switch (this.fusionTask.getStatus())
            {
                default:
                    return;

                case AsyncFusionTask.FusionStatus.CONNECTED:
                    FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.NoLicenseForFeatureExecution);

                    return;

                case AsyncFusionTask.FusionStatus.LICENSED:

                    CallControlDelegateFactory.getInstance().showCallControlWindow();

                    return;

                case AsyncFusionTask.FusionStatus.DISCONNECTED:
                    FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ErrorSettingUpConnection);
                    return;
            }
        }
        public void setupCall(string phoneNumber)
        {
            log.info("Executing Setup Call with Number=" + phoneNumber);
            this.fusionTask.waitConnect();

            // Same status handling as showCallControlWindow: only LICENSED goes on to dial.
            switch (this.fusionTask.getStatus())
            {
                default:
                    return;

                case AsyncFusionTask.FusionStatus.CONNECTED:
                    FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.NoLicenseForFeatureExecution);

                    return;

                case AsyncFusionTask.FusionStatus.LICENSED:
                    // An empty number shows MissingPhoneNumber instead of dialling; a fallback
                    // argument of just "sip:" becomes empty this way.
                    if (string.IsNullOrEmpty(phoneNumber))
                    {
                        FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.MissingPhoneNumber);
                    }
                    else
                    {
                        CallControlDelegate callControlDelegate = CallControlDelegateFactory.getInstance();
                        
                        // for odc                        
                        if (IsValidEmail(phoneNumber))
                        {
                            callControlDelegate.makeCall(phoneNumber);
                        }
                        else
                        {
                            callControlDelegate.makeCall(phoneNumber);
                        }
                    }
                    return;

                case AsyncFusionTask.FusionStatus.DISCONNECTED:
                    FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ErrorSettingUpConnection);
                    return;
            }
        }

        /// <summary>
        /// Opens the ad-hoc conference window with one participant per contact that has a phone
        /// address, using each contact's first phone address in normalized form. This needs the
        /// profile permission and a unified-communication or collaboration license; otherwise the
        /// no-license box is shown.
        /// </summary>
        public void setupConference(ContactList contactList)
        {
            this.fusionTask.waitConnect();

            switch (this.fusionTask.getStatus())
            {
                default:
                    return;

                case AsyncFusionTask.FusionStatus.CONNECTED:
                    FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.NoLicenseForFeatureExecution);

                    return;

                case AsyncFusionTask.FusionStatus.LICENSED:
                    if (FusionClient.getLicenseProfile().isAdHocConferenceAllowed())
                    {
                        if (FusionClient.getLicenseType() == LicenseType.CAP_UNIFIED_COMMUNICATION ||
                            FusionClient.getLicenseType() == LicenseType.CAP_COLLABORATION)
                        {
                            log.info("Execute Start Adhoc Conference for " + contactList?.ToString());
                            AdHocConferenceParticipant[] participants = null;

                            if (contactList != null && contactList.getCount() != 0)
                            {
                                // The array is sized for every contact, and skipped contacts leave
                                // null slots that FindAll removes. For example, three contacts
                                // where the second has no address give [p0, null, p2], then [p0,
                                // p2].
                                participants = new AdHocConferenceParticipant[contactList.getCount()];
                                string phoneAddress = null;
                                for (int counter = 0; counter < contactList.getCount(); counter++)
                                {
                                    // Contacts without a phone address are left out of the
                                    // conference.
                                    if (contactList.getContact(counter).getContentInfo() == Contact.ContentInfo.EMPTY_ADDRESSES)
                                    {
                                        continue;
                                    }
                                    phoneAddress = contactList.getContact(counter).getPhoneAddressList()[0].getNumber();
                                    AdHocConferenceParticipant conferenceParticipant = new AdHocConferenceParticipant(contactList.getContact(counter).getPerson().getDisplayName(), PhoneAddress.normalizePhoneNumber(phoneAddress));
                                    participants[counter] = conferenceParticipant;
                                }
                                participants = Array.FindAll(participants, p => p != null);
                                log.info("cmdStartConferenceAsync() - Participants");
                            }

                            // A null or empty contact list leaves participants null, and null is
                            // what the window receives.
                            ConferenceDelegateFactory.getInstance().showCreateAdHocConferenceWindow(participants);
                            return;
                        }
                        else
                        {
                            log.info("No License to setup conference, current license : " + FusionClient.getLicenseType().ToString());
                        }
                    }
                    else
                    {
                        log.info("No Permission to setup conference, current Profile: " + FusionClient.getLicenseProfile()?.ToString());
                    }
                    FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.NoLicenseForFeatureExecution);
                    return;

                case AsyncFusionTask.FusionStatus.DISCONNECTED:
                    FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ErrorSettingUpConnection);
                    return;
            }
        }

        /// <summary>
        /// Selection-dialog callback: the chosen number goes through the same connection and
        /// license checks as a direct call.
        /// </summary>
        public void executeSelected(string phoneNumber)
        {
            setupCall(phoneNumber);
        }

        public void cancelSelection()
        {
            // On cancel nothing is dialled; this only waits for the pending connection.
            fusionTask.waitConnect();
        }

        /// <summary>
        /// True when the string contains non-whitespace, then @, then non-whitespace anywhere in
        /// it, so "user@host" and "a b@c" both match. A null input makes IsMatch throw, and the
        /// catch returns false.
        /// </summary>
        public static bool IsValidEmail(string s)
        {
            try
            {
                return Regex.IsMatch(s, @"\S+?@\S+");
            }
            catch { }
            return false;
        }
    }
}
