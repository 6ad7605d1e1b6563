/*
 * Resolves the directory entry for an Outlook journal item from the first recipient linked to it.
 * This resolver supplies no phone numbers, name or e-mail address, and it is never a conference
 * notification.
 */
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class JournalItemAddressResolver : AbstractCommunicationAddressResolver
    {
        private Outlook.JournalItem journalItem;

        public JournalItemAddressResolver(Outlook.JournalItem journalItem)
        {
            this.journalItem = journalItem;
        }

        /// <summary>
        /// Returns null when the journal item, application or session is missing, or when there are
        /// no recipients; only a missing journal item is logged.
        /// </summary>
        protected override Outlook.AddressEntry getAddressEntry()
        {
            if (journalItem != null)
            {
                Outlook.Application application = (journalItem as Microsoft.Office.Interop.Outlook._JournalItem).Application;
                if (application != null)
                {
                    Outlook.NameSpace nameSpace =
                        (application as Microsoft.Office.Interop.Outlook._Application).Session;
                    if (nameSpace != null)
                    {
                        // Resolves the directory entry of the first recipient linked to the item.
                        Outlook.Recipients recipients = (journalItem as Microsoft.Office.Interop.Outlook._JournalItem).Recipients;
                        if (recipients != null && recipients.Count > 0)
                        {
                            // Outlook collections are 1-based, so index 1 is the first recipient.
                            return recipients[1].AddressEntry;
                        }
                    }
                }
            }
            else
            {
                log.info("No journalItem available.");
            }
            return null;
        }

        /// <summary>
        /// Journal items contribute no phone numbers or name; both outputs are null.
        /// </summary>
        protected override List<PhoneNumber> getPhoneNumbersAndName(out string name)
        {
            name = null;
            return null;
        }

        protected override string getEmailAddress()
        {
            return null;
        }

        protected override bool isConferenceNotification()
        {
            return false;
        }
    }
}
