/*
 * Resolves a sender known only by the address string shown in the reading pane. The address is
 * resolved through the Outlook application's session into an address entry, which is cached once a
 * resolve succeeds. getEmailAddress returns the given string unchanged, and the conference flag
 * comes from the constructor. No phone numbers or name are supplied.
 */
using Redemption;
using System.Collections.Generic;
using Fusion4Office.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class ReadingPaneAddressResolver : AbstractCommunicationAddressResolver
    {
        private string mailSender = string.Empty;
        private bool conferenceNotification;
        private RDOSession _rdoSession;
        /// <summary>
        /// Cached result of the first successful resolve; it stays null after a failed one.
        /// </summary>
        private Outlook.AddressEntry _addressEntry;

        public ReadingPaneAddressResolver(string mailSender, RDOSession rdoSession, bool conferenceNotification = false)
        {
            this.mailSender = mailSender;
            this.conferenceNotification = conferenceNotification;
            this._rdoSession = rdoSession;
        }

        protected override Outlook.AddressEntry getAddressEntry()
        {
            // The lookup runs only while nothing is cached and a session was supplied. A failed
            // Resolve leaves the cache null, so the next call tries again.
            if (_addressEntry == null && _rdoSession != null)
            {
                Outlook.Recipient recipient = OutlookContext.getOutlookApplication().Session.CreateRecipient(mailSender);
                bool formatResolved = recipient.Resolve();
                if (formatResolved)
                {
                    log.info("Found user: " + recipient.Name + " type: " + recipient.AddressEntry.AddressEntryUserType.ToString());

                    // Resolve succeeded, so AddressEntry is read below for logging and caching.
                    string address = recipient.Address;
                    _addressEntry = recipient.AddressEntry;

                    ContactInformation contact = new ContactInformation();
                    contact.Address = recipient.Address;
                    contact.Name = recipient.Name;

                    // The entry type is only logged; Exchange and other entries are cached and
                    // returned the same way.
                    if (recipient.AddressEntry.AddressEntryUserType == Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry)
                    {
                        log.debug("Exchange user found");
                    }
                    else
                    {
                        log.debug("Address entry type: " + recipient.AddressEntry.AddressEntryUserType.ToString());
                    }
                }
            }

            return _addressEntry;
        }

        protected override List<PhoneNumber> getPhoneNumbersAndName(out string name)
        {
            name = null;
            return null;
        }

        /// <summary>
        /// Returns the sender string exactly as the constructor received it, with no resolving.
        /// </summary>
        protected override string getEmailAddress()
        {
            return mailSender;
        }

        protected override bool isConferenceNotification()
        {
            return this.conferenceNotification;
        }
    }
}
