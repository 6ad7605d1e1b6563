/*
 * Command task that opens the schedule-conference window prefilled with the contacts named in the
 * command argument. It starts the Fusion connection in the background and resolves the contacts
 * into "displayName:number" strings while that runs. It then blocks in getStatus and goes on only
 * when the client is licensed and the profile allows ad hoc conferences. An unlicensed or
 * disconnected client gets a message box instead, and the connection is closed when execute ends.
 */
using System;
using System.Linq;

using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.Executor;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.UI.ConferenceSettings;

using Task = Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class CreateConferenceTask : AbstractExecutionTask
    {
        private static LogDispatcher log = LogDispatcher.Instance;
        AsyncFusionTask fusionTask;

        public CreateConferenceTask(String cmdArg, String locale, String custom, String mode) : base(cmdArg, locale, custom, mode)
        {

        }

        public override void execute()
        {
            log.info("cmdCreateConferenceAsync()");

            bool hasPhoneNumbers = true;
            try
            {
                fusionTask = new AsyncFusionTask();

                // Returns at once with retrieveProfile set to false; the outcome is read later
                // through getStatus.
                fusionTask.connect(false);

                // An empty argument means no participants were given, which is allowed. A
                // non-empty argument that resolves to no contacts is reported as a missing phone
                // number further down.
                if (String.IsNullOrEmpty(getCmdArg()))
                {
                    hasPhoneNumbers = false;
                }

                ContactList contactList = AddressResolver.getContacts(getCmdArg(), true);
                String[] resolvedContacts = null;

                if (contactList != null && contactList.getCount() != 0)
                {
                    resolvedContacts = new String[contactList.getCount()];

                    String displayName = null;
                    String telephone = null;

                    for (int i = 0; i < contactList.getCount(); i++)
                    {

                        // Only the first phone address of each contact is used. A contact without
                        // one makes this index throw, which ends in the generic error message.
                        telephone = contactList.getContact(i).getPhoneAddressList()[0].getNumber();

                        if (!String.IsNullOrEmpty(contactList.getContact(i).getPerson().getDisplayName()))
                        {
                            displayName = contactList.getContact(i).getPerson().getDisplayName();
                        }
                        else
                        {
                            displayName = PhoneAddress.normalizePhoneNumber(telephone);
                        }

                        // For example, display name "Ann" and a normalized number N give "Ann:N".
                        // Without a display name, the normalized number appears on both sides of
                        // the colon.
                        resolvedContacts[i] = displayName + ":" + PhoneAddress.normalizePhoneNumber(telephone);
                    }

                    log.info("cmdCreateConferenceAsync() - get numbers: " + String.Join(", ", resolvedContacts));
                }

                // getStatus joins the connect thread, so the contact resolution above overlaps
                // with connecting.
                switch (fusionTask.getStatus())
                {

                    //Adhoc Conference with Prefilled Contact

                    case AsyncFusionTask.FusionStatus.LICENSED:

                        if (FusionClient.getLicenseProfile().isAdHocConferenceAllowed())
                        {

                            if (hasPhoneNumbers && contactList.getCount() == 0)
                            {
                                log.info("cmdCreateConferenceAsync() - missing Participants");
                                FusionCommandExecutor.showMessageBox(Resources.MissingPhoneNumber);
                            }
                            else
                            {
                                log.info("Execute Create Conference for " + contactList);

                                // resolvedContacts is still null when nothing was resolved, so the
                                // window then opens without prefilled contacts.
                                ConferenceDelegateFactory.getInstance().showScheduleConferenceWindow(resolvedContacts);
                            }
                        }
                        else
                        {
                            log.info("No Permission to setup conference, current Profile: " + FusionClient.getLicenseProfile());
                            FusionCommandExecutor.showMessageBox(Resources.NoLicenseForFeatureExecution);
                        }
                        break;
                    case AsyncFusionTask.FusionStatus.CONNECTED:
                        FusionCommandExecutor.showMessageBox(Resources.NoLicenseForFeatureExecution);
                        break;
                    case AsyncFusionTask.FusionStatus.DISCONNECTED:
                        FusionCommandExecutor.showMessageBox(Resources.ErrorSettingUpConnection);
                        break;
                }

            }
            catch (Exception exc)
            {
                log.error("Exception occured when execute make call:  {0}", exc);
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }

            // Reached after success and after a handled exception alike.
            fusionTask.disconnect();
        }
    }
}
