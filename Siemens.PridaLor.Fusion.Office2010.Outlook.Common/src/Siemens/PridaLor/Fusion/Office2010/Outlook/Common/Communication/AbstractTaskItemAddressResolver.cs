/*
 * Resolves the address of an Outlook task's delegator, or of its owner when the task has no
 * delegator, by finding the task recipient with that display name. No e-mail is supplied, so when
 * no recipient matches, base resolution ends in getPhoneNumbersAndName.
 */
using Microsoft.Office.Interop.Outlook;
using System;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    public abstract class AbstractTaskItemAddressResolver : AbstractCommunicationAddressResolver
    {
        protected abstract TaskItem getTaskItem();

        protected override AddressEntry getAddressEntry()
        {
            AddressEntry ret = null;
            TaskItem taskItem = null;

            taskItem = getTaskItem();
            if (taskItem != null)
            {
                var delegator = taskItem.Delegator;
                if(string.IsNullOrEmpty(delegator))
                    delegator = taskItem.Owner;

                foreach (Recipient recipient in taskItem.Recipients)
                {
                    // The name match is exact and case-sensitive, and the first matching recipient
                    // wins. The method returns null when nothing matches or there is no task item.
                    if (!string.IsNullOrEmpty(recipient.Name)
                        && recipient.Name.Equals(delegator))
                    {
                        ret = recipient.AddressEntry;
                        break;
                    }
                }

                if (ret == null)
                {
                    log.info("No recipient found.");
                }
            }
            else
            {
                log.info("No TaskItem available.");
            }

            return ret;
        }

        protected override String getEmailAddress()
        {
            return null;
        }
    }
}
