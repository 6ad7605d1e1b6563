/*
 * Opens the ad-hoc conference window with participants resolved from the command argument. execute
 * connects, resolves the argument into contacts and builds one participant per contact from its
 * first phone address. It then acts on the connection status: only LICENSED with the ad-hoc
 * permission opens the window, and the other listed statuses show a license or connection error.
 * Any exception shows the generic error, and the connection is disconnected at the end.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.Delegates;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class StartConferenceTask : AbstractExecutionTask
    {
        private static LogDispatcher log = LogDispatcher.Instance;
        private AsyncFusionTask fusionTask = null;
        public StartConferenceTask(string cmdArg, string locale, string custom, string mode)
            : base(cmdArg, locale, custom, mode)
        {
        }

        public override void execute()
        {
            log.info("cmdStartConferenceAsync()");
            // emptyList is true when an argument was given and is cleared when it is missing. So
            // the missing-participants box appears only when a given argument resolves to no
            // contacts. With no argument, the window opens with whatever participants were built,
            // or null if none were.
            bool emptyList = true;
            try
            {
                fusionTask = new AsyncFusionTask();
                fusionTask.connect(false);
                if (string.IsNullOrEmpty(getCmdArg()))
                {
                    emptyList = false;
                    log.info("cmdStartConferenceAsync() - Parameter is null");
                }
                var contactList = AddressResolver.getContacts(getCmdArg(), true);
                AdHocConferenceParticipant[] participants = null;

                if (contactList != null && contactList.getCount() != 0)
                {
                    participants = new AdHocConferenceParticipant[contactList.getCount()];
                    string phoneAddress = null;
                    string displayName = null;
                    for (int counter = 0; counter < contactList.getCount(); counter++)
                    {

                        // Assumes each contact has at least one phone address. A contact without a
                        // display name is shown under its normalized number.
                        phoneAddress = contactList.getContact(counter).getPhoneAddressList()[0].getNumber();
                        if (!string.IsNullOrEmpty(contactList.getContact(counter).getPerson().getDisplayName()))
                        {
                            displayName = contactList.getContact(counter).getPerson().getDisplayName();
                        }
                        else
                        {
                            displayName = PhoneAddress.normalizePhoneNumber(phoneAddress);
                        }
                        AdHocConferenceParticipant conferenceParticipant = new AdHocConferenceParticipant(displayName, PhoneAddress.normalizePhoneNumber(phoneAddress));
                        participants[counter] = conferenceParticipant;
                    }
                    log.info("cmdStartConferenceAsync() - Participants");
                }

                // A status other than the three listed leads to no message at all.
                switch (fusionTask.getStatus())
                {
                    case AsyncFusionTask.FusionStatus.LICENSED:
                        if (FusionClient.getLicenseProfile().isAdHocConferenceAllowed())
                        {
                            if (emptyList && contactList.getCount() == 0)
                            {
                                log.info("cmdStartConferenceAsync() - missing Participants");
                                FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.MissingPhoneNumber);
                            }
                            else
                            {
                                log.info("Execute Start Adhoc Conference for " + contactList?.ToString());
                                ConferenceDelegateFactory.getInstance().showCreateAdHocConferenceWindow(participants);
                            }
                        }
                        else
                        {
                            log.info("No Permission to setup conference, current Profile: " + FusionClient.getLicenseProfile()?.ToString());
                            FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.NoLicenseForFeatureExecution);
                        }
                        break;

                    case AsyncFusionTask.FusionStatus.CONNECTED:
                        FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.NoLicenseForFeatureExecution);
                        break;

                    case AsyncFusionTask.FusionStatus.DISCONNECTED:
                        FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ErrorSettingUpConnection);
                        break;
                }
            }
            catch (Exception e)
            {
                log.error("Exception occured when execute make call:  {0}", e);
                FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ErrorExecutingFeature);
            }

            // Runs after both success and a caught failure, closing the connection opened at the
            // start of execute.
            fusionTask.disconnect();
        }
    }
}
