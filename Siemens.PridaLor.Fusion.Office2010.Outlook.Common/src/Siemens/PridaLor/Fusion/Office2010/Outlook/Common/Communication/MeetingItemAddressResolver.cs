/*
 * Resolves the sender of an Outlook meeting item. It reads the sent-representing entry ID through
 * the item's PropertyAccessor, converts it to a hex string, and looks the entry up in the session.
 * The constructor stores the sender's e-mail address in the inherited raw field. No phone numbers,
 * name or e-mail address are supplied, and the item is never treated as a conference notification.
 */
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class MeetingItemAddressResolver : AbstractCommunicationAddressResolver
    {
        private Outlook.MeetingItem meetingItem;

        public MeetingItemAddressResolver(Outlook.MeetingItem meetingItem)
        {
            this.meetingItem = meetingItem;
            // A failure while reading the sender address is ignored, leaving raw unchanged.
            try
            {
                raw = (meetingItem as Microsoft.Office.Interop.Outlook._MeetingItem).SenderEmailAddress;
            }
            catch { }
        }

        /// <summary>
        /// Returns null when the application or session is missing, and logs which one. Any
        /// exception from reading the property, converting it or looking up the entry is logged,
        /// and null is returned.
        /// </summary>
        private Outlook.AddressEntry GetMeetingSender()
        {
            Outlook.AddressEntry addressEntry = null;
            try
            {
                string proptag_PR_SENT_REPRESENTING_ENTRYID = "http://schemas.microsoft.com/mapi/proptag/0x00410102";
                // GetProperty returns the entry ID as binary; BinaryToString turns it into the hex
                // string that GetAddressEntryFromID expects.
                string senderEntryId = (
                    (meetingItem as Microsoft.Office.Interop.Outlook._MeetingItem).PropertyAccessor as
                    Microsoft.Office.Interop.Outlook._PropertyAccessor
                ).BinaryToString(
                    ((meetingItem as Microsoft.Office.Interop.Outlook._MeetingItem).PropertyAccessor as
                    Microsoft.Office.Interop.Outlook._PropertyAccessor).GetProperty(proptag_PR_SENT_REPRESENTING_ENTRYID)
                );

                Outlook.Application application = (meetingItem as Microsoft.Office.Interop.Outlook._MeetingItem).Application;
                if (application != null)
                {
                    Outlook.NameSpace nameSpace =
                        (application as Microsoft.Office.Interop.Outlook._Application).Session;
                    if (nameSpace != null)
                    {
                        addressEntry = (nameSpace as Microsoft.Office.Interop.Outlook._NameSpace).GetAddressEntryFromID(
                            senderEntryId
                        );
                    }
                    else
                    {
                        log.info("session is null");
                    }
                }
                else
                {
                    log.info("application is null");
                }
            }
            catch (System.Exception e)
            {
                log.error("unexpected exception during GetMeetingOrganizer {0}", e);
            }
            return addressEntry;
        }

        /// <summary>
        /// Returns null, after logging, when there is no meeting item. Any exception that escapes
        /// the sender lookup is logged at debug level, and null is returned.
        /// </summary>
        protected override Outlook.AddressEntry getAddressEntry()
        {
            Outlook.AddressEntry entry = null;
            if (meetingItem != null)
            {
                try
                {
                    entry = GetMeetingSender();
                }
                catch (System.Exception e)
                {
                    log.debug("Exception, when getting the sender of the meeting {0}", e);
                }
            }
            else
            {
                log.info("No meetingItem available.");
            }
            return entry;
        }

        /// <summary>
        /// Meeting items contribute no phone numbers or name; both outputs are null.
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
