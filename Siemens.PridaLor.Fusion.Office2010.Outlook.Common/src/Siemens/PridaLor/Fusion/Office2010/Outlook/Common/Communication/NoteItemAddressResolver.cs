/*
 * Resolves an address entry for an Outlook note item by passing the note's own entry ID to the
 * session's address-entry lookup. The resolver supplies no phone numbers, name or e-mail address.
 */
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class NoteItemAddressResolver : AbstractCommunicationAddressResolver
    {
        private Outlook.NoteItem noteItem;

        public NoteItemAddressResolver(Outlook.NoteItem noteItem)
        {
            this.noteItem = noteItem;
        }

        protected override Outlook.AddressEntry getAddressEntry()
        {
            if (noteItem != null)
            {
                // There are no null checks on Application or Session and no try block, so any
                // failure in the lookup propagates to the caller. Only a null note is logged and
                // answered with null.
                return
                    (
                        (noteItem as Microsoft.Office.Interop.Outlook._NoteItem).Application as
                        Microsoft.Office.Interop.Outlook._Application
                    ).Session.GetAddressEntryFromID(
                        (noteItem as Microsoft.Office.Interop.Outlook._NoteItem).EntryID
                    );
            }
            else
            {
                log.info("No NoteItem available.");
            }
            return null;
        }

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
