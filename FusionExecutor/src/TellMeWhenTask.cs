/*
 * Handles a tell-me-when request for one target address: execute reads the custom text to pick how
 * an address becomes an oscUserId, starts a connection through AsyncFusionTask, and looks up the
 * target's contact. From that contact it takes a display name, then an email address or phone
 * number depending on the chosen rule, asking the user to pick a number when none can be chosen
 * alone. openTellMeWhenDialog checks connection status, license and presence permission, resolves
 * or builds the oscUserId, and shows the settings form with a TellMeWhenCallbackListener. The
 * fusionTask and displayName fields carry state from execute to the phone-selection callbacks
 * executeSelected and cancelSelection.
 */
using PridaLor.Logger;
using System;
using System.Windows.Forms;

using Con1 = Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using Con2 = Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using Cna = Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Lic = Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Pre1 = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using TMW1 = Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using TMW2 = Siemens.NorsaRio.Sdk.Osc.UI.TellMeWhenSettings;

using FusionClient = Siemens.NorsaRio.Sdk.Osc.Executor.FusionClient;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    /// <summary>
    /// This class is invoked, when a TMW: URL is clicked. The target is either an PridaLor UserId or a phone number
    /// </summary>
    public class TellMeWhenTask : AbstractExecutionTask, IPhoneNumberSelectionCallback
    {
        /// <summary>
        /// Shared logger instance, used by both the instance methods and the static
        /// reducePhoneNumber.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Created and connected in execute and used again by openTellMeWhenDialog and
        /// cancelSelection, so execute must run before either callback.
        /// </summary>
        private AsyncFusionTask fusionTask;
        /// <summary>
        /// Stored in execute so that executeSelected, called later by the phone selection dialog,
        /// can still pass the contact's name to the settings form.
        /// </summary>
        private string displayName;

        private enum UserIdResolution
        {
            TRANSFORM_REDUCED_EMAIL,
            TRANSFORM_FULL_EMAIL,
            TRANSFORM_ONS,
            RESOLVE_EMAIL,
            RESOLVE_ONS
        }

        /// <summary>
        /// Set by execute when the custom text has a shape or keyword it does not know; execute
        /// then stops before connecting.
        /// </summary>
        private bool unsupportedCommand = false;
        /// <summary>
        /// Chosen address for the target, either its first email address or a phone number,
        /// depending on userIdResolution.
        /// </summary>
        private string userAddress = null;
        /// <summary>
        /// When the custom text is empty, execute never assigns this field, so it keeps the enum's
        /// zero value, TRANSFORM_REDUCED_EMAIL.
        /// </summary>
        private UserIdResolution userIdResolution;

        /// <summary>
        /// Constructor passing the command and its arguments to the base task.
        /// </summary>
        /// <param name="cmdArg">Command argument.</param>
        /// <param name="locale">String representing the user locale.</param>
        /// <param name="custom">Custom data coming from the html document.</param>
        /// <param name="mode">Mode of the tasks.</param>
        public TellMeWhenTask(string cmdArg, string locale, string custom, string mode) : base(cmdArg, locale, custom, mode)
        {
        }

        /// <summary>
        /// Executes the tell-me-when task
        /// </summary>
        public override void execute()
        {
            // Flow: parse the custom text, connect, find the contact, choose an address, then
            // either open the settings dialog or hand control to the phone selection dialog.
            log.info("cmdTellMeWhen(" + getCustom() + ")");

            if (!string.IsNullOrEmpty(getCustom()))
            {
                // The custom text must be exactly "kind;action", for example "email;resolve"
                // selects RESOLVE_EMAIL and "reducedemail;transform" selects
                // TRANSFORM_REDUCED_EMAIL; both parts are matched case-insensitively.
                var cmds = getCustom().Split(';');
                // One part or three parts, such as "ons" or "ons;resolve;x", are treated as
                // unsupported.
                if (cmds.Length == 2)
                {
                    switch (cmds[1].ToLower())
                    {
                        case "resolve":
                            // Only "ons" and "email" are accepted for the resolve action;
                            // "reducedemail" is valid only with transform.
                            switch (cmds[0].ToLower())
                            {
                                case "ons":
                                    userIdResolution = UserIdResolution.RESOLVE_ONS;
                                    break;
                                case "email":
                                    userIdResolution = UserIdResolution.RESOLVE_EMAIL;
                                    break;
                                default:
                                    unsupportedCommand = true;
                                    break;
                            }
                            break;
                        case "transform":
                            switch (cmds[0].ToLower())
                            {
                                case "ons":
                                    userIdResolution = UserIdResolution.TRANSFORM_ONS;
                                    break;
                                case "reducedemail":
                                    userIdResolution = UserIdResolution.TRANSFORM_REDUCED_EMAIL;
                                    break;
                                case "email":
                                    userIdResolution = UserIdResolution.TRANSFORM_FULL_EMAIL;
                                    break;
                                default:
                                    unsupportedCommand = true;
                                    break;
                            }
                            break;
                        default:
                            unsupportedCommand = true;
                            break;
                    }
                }
                else
                {
                    unsupportedCommand = true;
                }
            }

            // Returns before any connection is opened, so the finally block below never runs for
            // an unsupported command.
            if(unsupportedCommand)
            {
                log.error("Received unsupported Tell-Me-When Command=" + getCustom());
                FusionCommandExecutor.showMessageBox(Properties.Resources.UnsupportedOperation);
                return;
            }

            try
            {
                // connect starts the connection, and waitConnect in openTellMeWhenDialog or
                // cancelSelection later waits for it.
                fusionTask = new AsyncFusionTask();
                fusionTask.connect();

                // The command argument names the target; the content info of the returned list
                // decides between one contact, several contacts and none.
                var cList = AddressResolver.getContacts(getCmdArg(), false);

                ContactList.ContentInfo contactInfo = cList.getContentInfo();
                switch (contactInfo)
                {
                    case ContactList.ContentInfo.SINGLE_CONTACT:
                        log.info("cmdTellMeWhen() execute tell-me-when for " + cList);

                        displayName = cList.getContact(0).getPerson().getDisplayName();
                        if (string.IsNullOrEmpty(displayName))
                        {
                            // Falls back to the contact id in lower case when the contact has no
                            // display name.
                            displayName = cList.getContact(0).getContactId().getId().ToLower();
                        }

                        // Stays null unless a number can be chosen without asking the user.
                        string numberToCall = null;
                        if (cList.getContact(0).getPhoneAddressCount() > 0)
                        {
                            // The first phone address of type FULL wins, even when the contact has
                            // several.
                            foreach (Cna.PhoneAddress phoneAddress in cList.getContact(0).getPhoneAddressList())
                            {
                                if (phoneAddress.getAddressType() == Cna.CommunicationAddress.AddressType.FULL)
                                {
                                    numberToCall = phoneAddress.getNumber();
                                    break;
                                }
                            }
                            // With no FULL address, a single phone address is used as is; with two
                            // or more non-FULL addresses, numberToCall stays null.
                            if (numberToCall == null && cList.getContact(0).getPhoneAddressCount() == 1)
                            {
                                numberToCall = cList.getContact(0).getPhoneAddress(0).getNumber();
                            }
                        }

                        // The email rules take the first email address in lower case; the ONS
                        // rules, including the default TRANSFORM_REDUCED_EMAIL case never reached
                        // here, fall to the number branch.
                        switch(userIdResolution)
                        {
                            case UserIdResolution.TRANSFORM_REDUCED_EMAIL:
                            case UserIdResolution.TRANSFORM_FULL_EMAIL:
                            case UserIdResolution.RESOLVE_EMAIL:
                                // When the contact has no email address, userAddress stays null
                                // and the missing-address message below is shown.
                                if (cList.getContact(0).getEmailAddressCount() > 0)
                                {
                                    userAddress = cList.getContact(0).getEmailAddress(0).getAddress().ToLower();
                                }
                                break;
                            default:
                                if (numberToCall != null)
                                {
                                    userAddress = numberToCall;
                                }
                                else
                                {
                                    if (cList.getContact(0).getPhoneAddressCount() > 0)
                                    {
                                        // No number could be chosen but some exist, so the user
                                        // picks one; the dialog then calls executeSelected or
                                        // cancelSelection on this task, and this method returns
                                        // here, so its finally block still runs.
                                        UIManagerWinForms.getInstance().showPhoneNumberSelectionDialog(true, Properties.Resources.OkButtonText, cList.getContact(0), this);
                                        return;
                                    }
                                }
                                break;
                        }

                        // In the email cases numberToCall may still be null here; it is passed on
                        // unchanged to the settings dialog.
                        if (!string.IsNullOrEmpty(userAddress))
                        {
                            openTellMeWhenDialog(userIdResolution, displayName, userAddress, numberToCall, getLocale());
                        }
                        else
                        {
                            log.info("Can't execute Tell Me When, as there is no valid Address in Contact.");
                            FusionCommandExecutor.showMessageBox(Properties.Resources.MissingAddress);
                        }
                        break;

                    // A tell-me-when request needs exactly one target, so a list with several
                    // contacts is rejected.
                    case ContactList.ContentInfo.MULTIPLE_CONTACTS:
                        log.warning("cmdTellMeWhen() Tell-Me-When not possible for several addresses at once: " + cList);
                        FusionCommandExecutor.showMessageBox(Properties.Resources.InvalidAddress);
                        break;

                    default:
                        log.info("Can't execute Tell Me When, as there is no valid Contact.");
                        FusionCommandExecutor.showMessageBox(Properties.Resources.InvalidAddress);
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception from connecting, contact lookup or the dialog ends here with a
                // generic error message.
                log.error("Exception occured when try to set Tell Me When:  {0}", e);
                FusionCommandExecutor.showMessageBox(Properties.Resources.ErrorExecutingFeature);
            }
            finally
            {
                // Runs on every path after the try starts, including the early return that opens
                // the phone selection dialog.
                FusionClient.disconnect();
            }
        }

        /// <summary>
        /// Process the selected phone number from selection dialog.
        /// </summary>
        /// <param name="phoneNumber">Phone number which was selected by the user in selection dialog.</param>
        public void executeSelected(string phoneNumber)
        {
            // The picked number serves both as the address to resolve and as the number stored in
            // the callback listener; the resolution rule chosen in execute still applies.
            openTellMeWhenDialog(userIdResolution, displayName, phoneNumber, phoneNumber, getLocale());
        }

        /// <summary>
        /// Process the phone number selection which was canceled by the user.
        /// </summary>
        public void cancelSelection()
        {
            // Only waits for the connection started in execute; no dialog is opened and no message
            // is shown.
            fusionTask.waitConnect();
        }

        /// <summary>
        /// The parameters userIdResolution, displayName and userAddress hide the fields of the same
        /// names, so changes made here, such as a resolved display name, stay local to this call.
        /// </summary>
        private void openTellMeWhenDialog(UserIdResolution userIdResolution, string displayName, string userAddress, string numberToCall, string locale)
        {
            log.info("setTellMeWhen(): Address=" + userAddress);

            string oscUserId = null;
            bool moc = false;
            // A mode of "moc", compared case-insensitively, later selects AvailabilitySelection.ON
            // instead of AWAY in the BUSINESS and ENTERPRISE deployment modes.
            if (!string.IsNullOrEmpty(getMode()) && getMode().ToLower() == "moc")
            {
                moc = true;
            }

            if (string.IsNullOrEmpty(userAddress))
            {
                log.info("Received invalid user address when try to set Tell Me When.");
                FusionCommandExecutor.showMessageBox(Properties.Resources.InvalidAddress);
                fusionTask.disconnect();
                return;
            }

            try
            {
                // Blocks until the connection started in execute has finished, so the status
                // checked next is final.
                fusionTask.waitConnect();

                // Statuses other than the three handled cases fall through the switch without any
                // message.
                switch (fusionTask.getStatus())
                {
                    case AsyncFusionTask.FusionStatus.LICENSED:
                        // A client that fails this version check gets the unsupported-operation
                        // message and the connection is closed.
                        if(!FusionClient.checkRequiredFusionVersion(32))
                        {
                            log.info("Tell-Me-When not supported for Fusion Client V31.");
                            FusionCommandExecutor.showMessageBox(Properties.Resources.UnsupportedOperation);
                            fusionTask.disconnect();
                            return;
                        }

                        // Only TEAM and OPTIUNITE_TEAM licenses may use the feature, and then only
                        // if the profile allows presence.
                        if (fusionTask.getLicense() == Lic.LicenseType.TEAM || fusionTask.getLicense() == Lic.LicenseType.OPTIUNITE_TEAM)
                        {
                            if (fusionTask.getProfile().isPresenceAllowed())
                            {
                                var tellMeWhenDel = TMW1.TellMeWhenDelegateFactory.getInstance();
                                var presenceDel = Pre1.PresenceDelegateFactory.getInstance();

                                switch(userIdResolution)
                                {
                                    case UserIdResolution.RESOLVE_EMAIL:
                                        var contactDel = Con1.ContactDelegateFactory.getInstance();
                                        Cna.Contact[] contacts = null;
                                        try
                                        {
                                            // Each failure of the lookup is reported as an invalid
                                            // address and ends the call after closing the
                                            // connection.
                                            contacts = contactDel.findContactByEmail(userAddress, 1, null);
                                        }
                                        catch(Exception)
                                        {
                                            log.info("Received Exception when try to resolve PridaLor UserId with given email address.");
                                            FusionCommandExecutor.showMessageBox(Properties.Resources.InvalidAddress);
                                            fusionTask.disconnect();
                                            return;
                                        }
                                        log.debug("Found Contacts = " + contacts.ToString());
                                        if (contacts != null)
                                        {
                                            // The first returned contact with a non-empty
                                            // oscUserId is used, and its display name replaces the
                                            // one passed in when it has one.
                                            foreach (var contact in contacts)
                                            {
                                                if (!string.IsNullOrEmpty(contact.getOSCUserIdOfContact()))
                                                {
                                                    log.debug("Using Contact = " + contact.ToString());
                                                    oscUserId = contact.getOSCUserIdOfContact();
                                                    if (contact.getPerson() != null && !string.IsNullOrEmpty(contact.getPerson().getDisplayName()))
                                                    {
                                                        displayName = contact.getPerson().getDisplayName();
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        break;
                                    case UserIdResolution.RESOLVE_ONS:
                                        contactDel = Con1.ContactDelegateFactory.getInstance();
                                        try
                                        {
                                            // Same selection as the email case, but the contacts
                                            // are looked up by number.
                                            contacts = contactDel.findContactByNumber(userAddress, 100, null);
                                        }
                                        catch(Exception)
                                        {
                                            log.info("Received Exception when try to resolve PridaLor UserId with given user address.");
                                            FusionCommandExecutor.showMessageBox(Properties.Resources.InvalidAddress);
                                            fusionTask.disconnect();
                                            return;
                                        }
                                        log.debug("Found Contacts = " + contacts.ToString());
                                        if (contacts != null)
                                        {
                                            foreach (var contact in contacts)
                                            {
                                                if (!string.IsNullOrEmpty(contact.getOSCUserIdOfContact()))
                                                {
                                                    log.debug("Using Contact = " + contact.ToString());
                                                    oscUserId = contact.getOSCUserIdOfContact();
                                                    if (contact.getPerson() != null && !string.IsNullOrEmpty(contact.getPerson().getDisplayName()))
                                                    {
                                                        displayName = contact.getPerson().getDisplayName();
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        break;
                                    case UserIdResolution.TRANSFORM_FULL_EMAIL:
                                        // Example: "x@y" becomes "x#y", then "x#y@system"; every
                                        // '@' in the address is replaced, not only the first.
                                        oscUserId = userAddress.Replace('@', '#');
                                        oscUserId = oscUserId + "@system";
                                        break;
                                    case UserIdResolution.TRANSFORM_ONS:
                                        // Example: "+12 (34) 5-6" is reduced to "123456" and
                                        // becomes "123456@system"; an address without digits
                                        // yields just "@system".
                                        oscUserId = reducePhoneNumber(userAddress);
                                        oscUserId = oscUserId + "@system";
                                        break;
                                    case UserIdResolution.TRANSFORM_REDUCED_EMAIL:
                                        // Keeps only the text before the first '@', so "x@y" gives
                                        // "x@system"; an address without '@' is kept whole before
                                        // the suffix.
                                        oscUserId = userAddress.Split('@')[0];
                                        oscUserId = oscUserId + "@system";
                                        break;
                                }
                                // Only the RESOLVE rules can leave oscUserId empty here, since
                                // every TRANSFORM rule appends "@system".
                                if(string.IsNullOrEmpty(oscUserId))
                                {
                                    log.info("Found no PridaLor UserId for address=" + userAddress);
                                    FusionCommandExecutor.showMessageBox(Properties.Resources.InvalidAddress);
                                    fusionTask.disconnect();
                                    return;
                                }

                                log.info("Using PridaLor UserId=" + oscUserId + " for address=" + userAddress);
                                var dm = presenceDel.getDeploymentMode();
                                // Defaults used when the deployment mode matches none of the three
                                // cases below: BUSINESS scenario with AWAY selected.
                                var integrationScenario = TMW2.FormTellMeWhenSettings.IntegrationScenario.BUSINESS;
                                var availabilitySelection = TMW2.FormTellMeWhenSettings.AvailabilitySelection.AWAY;
                                switch (dm)
                                {
                                    case Pre1.DeploymentMode.BUSINESS:
                                        integrationScenario = TMW2.FormTellMeWhenSettings.IntegrationScenario.BUSINESS;
                                        if (moc)
                                        {
                                            availabilitySelection = TMW2.FormTellMeWhenSettings.AvailabilitySelection.ON;
                                        }
                                        else
                                        {
                                            availabilitySelection = TMW2.FormTellMeWhenSettings.AvailabilitySelection.AWAY;
                                        }
                                        break;
                                    case Pre1.DeploymentMode.ENTERPRISE:
                                        integrationScenario = TMW2.FormTellMeWhenSettings.IntegrationScenario.ENTERPRISE;
                                        if (moc)
                                        {
                                            availabilitySelection = TMW2.FormTellMeWhenSettings.AvailabilitySelection.ON;
                                        }
                                        else
                                        {
                                            availabilitySelection = TMW2.FormTellMeWhenSettings.AvailabilitySelection.AWAY;
                                        }
                                        break;
                                    // OPTISTANDARD always selects AWAY, whatever the mode value.
                                    case Pre1.DeploymentMode.OPTISTANDARD:
                                        integrationScenario = TMW2.FormTellMeWhenSettings.IntegrationScenario.OPTSTANDARD;
                                        availabilitySelection = TMW2.FormTellMeWhenSettings.AvailabilitySelection.AWAY;
                                        break;
                                }

                                // The listener receives the delegates and the resolved target
                                // data; what it does with the user's settings is handled by that
                                // listener.
                                TMW2.TellMeWhenSettingsCallback callback = new TellMeWhenCallbackListener(tellMeWhenDel, presenceDel, oscUserId, displayName, numberToCall);
                                Form form = new TMW2.FormTellMeWhenSettings(displayName, locale, integrationScenario, availabilitySelection, callback, null);
                                // The form receives the possibly updated local displayName, not
                                // the field set in execute.
                                UIManagerWinForms.getInstance().showDialog(form, true);
                            }
                            else
                            {
                                log.info("No Permission available to execute Tell Me When.");
                                FusionCommandExecutor.showMessageBox(Properties.Resources.NoPermissionForFeatureExecution);
                            }
                        }
                        else
                        {
                            log.info("No adequate License Type available to execute Tell Me When.");
                            FusionCommandExecutor.showMessageBox(Properties.Resources.NoLicenseForFeatureExecution);
                        }
                        break;

                    // Connected but not LICENSED is reported as a missing license.
                    case AsyncFusionTask.FusionStatus.CONNECTED:
                        FusionCommandExecutor.showMessageBox(Properties.Resources.NoLicenseForFeatureExecution);
                        break;

                    case AsyncFusionTask.FusionStatus.DISCONNECTED:
                        FusionCommandExecutor.showMessageBox(Properties.Resources.ErrorSettingUpConnection);
                        break;
                }
            }
            catch (Exception e)
            {
                // Errors here do not close fusionTask; in the path through execute, the finally
                // block there calls FusionClient.disconnect afterwards.
                log.error("Exception occured when try to set Tell Me When:  {0}", e);
                FusionCommandExecutor.showMessageBox(Properties.Resources.ErrorExecutingFeature);
            }
        }

        /// <summary>
        /// Reduce the phone number to all digts and remove all whitespace and special characters.
        /// </summary>
        /// <param name="phoneNumer">The phone number to process.</param>
        /// <returns>Returns represantation of the phone number with reduced characters.</returns>
        public static string reducePhoneNumber(string phoneNumer)
        {
            log.debug("full : " + phoneNumer);
            string newPhonenumber = "";
            // Any '%' means the text is treated as URL-escaped and is decoded first, so
            // "%2B12%2034" becomes "+12 34".
            if (phoneNumer.IndexOf("%") >= 0)
            {
                log.info("reducePhoneNumber remove invalid html space %20");
                phoneNumer = Uri.UnescapeDataString(phoneNumer);
            }

            // Keeps only the characters '0' to '9' in their original order; for example "+12 34"
            // gives "1234" and text without digits gives an empty string.
            for (int i = 0; i < phoneNumer.Length; i++)
            {
                switch (phoneNumer.Substring(i, 1))
                {
                    case "0":
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                        newPhonenumber = newPhonenumber + phoneNumer.Substring(i, 1);
                        break;
                }
            }

            log.debug("Reduced : " + newPhonenumber);
            return newPhonenumber;
        }
    }
}
