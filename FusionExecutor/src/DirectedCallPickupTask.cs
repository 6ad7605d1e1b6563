/*
 * Command task that picks up a call ringing at another phone, chosen from a single contact
 * resolved from the command argument. Connecting runs in the background while the contact is
 * resolved. A contact with one number is picked up directly. A contact with several numbers opens
 * a selection dialog that calls back executeSelected or cancelSelection. Each branch waits for the
 * connect thread, and pickupCall waits before passing the normalized number to the endpoint
 * delegate. No contacts or several contacts lead to message boxes.
 */
using System;

using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class DirectedCallPickupTask : AbstractExecutionTask, IPhoneNumberSelectionCallback
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private AsyncFusionTask fusionTask;

        public DirectedCallPickupTask(String cmdArg, String locale, String custom, String mode) : base(cmdArg, locale, custom, mode)
        {
        }

        public override void execute()
        {
            bool bigFormat = true;

            log.info("cmdDirectedCallPickup()");

            // The custom value "small", in any letter case, selects the small dialog format;
            // anything else keeps the big one.
            if (!String.IsNullOrEmpty(getCustom()) && getCustom().ToLower() == "small")
            {
                bigFormat = false;
            }

            try
            {
                fusionTask = new AsyncFusionTask();
                fusionTask.connect(false);

                ContactList contactList = AddressResolver.getContacts(getCmdArg(), false);

                switch (contactList.getContentInfo())
                {
                    case ContactList.ContentInfo.SINGLE_CONTACT:

                        switch (contactList.getContact(0).getContentInfo())
                        {
                            case Contact.ContentInfo.SINGLE_ADDRESS:
                                log.info("Execute make call pickup for " + contactList.getContact(0));
                                pickupCall(contactList.getContact(0).getPhoneAddress(0).getNumber());
                                break;
                            case Contact.ContentInfo.MULTIPLE_ADDRESSES:
                                log.info("Execute make call pickup for " + contactList.getContact(0));
                                // The dialog calls back into this task: executeSelected performs
                                // the pickup, while cancelSelection only waits for the connection.
                                UIManagerWinForms.getInstance().showPhoneNumberSelectionDialog(bigFormat, Properties.Resources.OkButtonText, contactList.getContact(0), this);
                                break;
                            default:
                                log.info("Unable to pickup call due to missing phone number");
                                FusionCommandExecutor.showMessageBox(Properties.Resources.MissingPhoneNumber);
                                // Waits for the connect thread to finish before the disconnect at
                                // the end of execute.
                                fusionTask.waitConnect();
                                break;
                        }
                        break;

                    case ContactList.ContentInfo.MULTIPLE_CONTACTS:
                        log.info("Unable to pickup call due to multiple selected contacts");
                        FusionCommandExecutor.showMessageBox(Properties.Resources.InvalidAddress);
                        fusionTask.waitConnect();
                        break;
                    default:
                        log.info("Unable to pickup call due to missing phone number");
                        FusionCommandExecutor.showMessageBox(Properties.Resources.MissingAddress);
                        fusionTask.waitConnect();
                        break;
                }
            }
            catch (Exception exc)
            {
                log.error("Exception occured when execute pickup call:  {0}", exc);
                FusionCommandExecutor.showMessageBox(Properties.Resources.ErrorExecutingFeature);
            }

            // Reached on every branch, including after a handled exception.
            fusionTask.disconnect();
        }

        /// <summary>
        /// Waits for the connection, normalizes the number and requests the pickup. A failure is
        /// shown in a message box rather than rethrown, so callers such as the selection dialog get
        /// no exception.
        /// </summary>
        public void pickupCall(String phoneNumber)
        {
            try
            {
                fusionTask.waitConnect();

                phoneNumber = PhoneAddress.normalizePhoneNumber(phoneNumber);

                EndpointDelegateFactory.getInstance().directCallPickup(phoneNumber);
                
            }
            catch (Exception exc)
            {
                log.error("Exception occured when execute call pickup:  {0}", exc);
                FusionCommandExecutor.showMessageBox(Properties.Resources.ErrorExecutingFeature);
            }
        }

        public void executeSelected(String phoneNumber)
        {
            pickupCall(phoneNumber);
        }

        /// <summary>
        /// Nothing is picked up; this only waits for the connect thread to finish.
        /// </summary>
        public void cancelSelection()
        {
            fusionTask.waitConnect();
        }
    }
}
