/*
 * Resolves the sender of an Outlook mail item, both as an address entry and as an e-mail address.
 * The constructor stores the raw sender address in the inherited raw field and remembers whether
 * the mail is a conference notification. getEmailAddress prefers an SMTP address, going through
 * the sender's Exchange user, then the sender's contact, then the item's own sender fields. No
 * phone numbers or name are supplied.
 */
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class MailItemAddressResolver : AbstractCommunicationAddressResolver
    {
        private Outlook.MailItem mailItem;
        private bool conferenceNotification;

        /// <summary>
        /// conferenceNotification defaults to false and is only reported back by
        /// isConferenceNotification.
        /// </summary>
        public MailItemAddressResolver(Outlook.MailItem mailItem, bool conferenceNotification = false)
        {
            this.mailItem = mailItem;
            this.conferenceNotification = conferenceNotification;
            try
            {
                // A failure while reading the sender address is ignored, leaving raw unchanged.
                raw = (mailItem as Microsoft.Office.Interop.Outlook._MailItem).SenderEmailAddress;
            }
            catch { }
        }

        /// <summary>
        /// Returns the mail's Sender entry as is, which may itself be null.
        /// </summary>
        protected override Outlook.AddressEntry getAddressEntry()
        {
            if (mailItem != null)
            {
                return (mailItem as Microsoft.Office.Interop.Outlook._MailItem).Sender;
            }
            else
            {
                log.info("No addressEntry available.");
            }
            return null;
        }

        protected override bool isConferenceNotification()
        {
            return conferenceNotification;
        }

        protected override List<PhoneNumber> getPhoneNumbersAndName(out string name)
        {
            name = null;
            return null;
        }

        /// <summary>
        /// When the sender entry is null, returns SenderEmailAddress directly. For an Exchange
        /// sender, the order is PrimarySmtpAddress, then SenderEmailAddress, then Sender.Address.
        /// For a sender linked to a contact, the contact's three e-mail slots come first. For
        /// example, an Exchange user with no primary SMTP address yields SenderEmailAddress.
        /// Exceptions are not caught; they propagate after the finally block logs "done".
        /// </summary>
        protected override string getEmailAddress()
        {
            log.debug("start");
            try
            {
                if (mailItem == null)
                {
                    return null;
                }
                if ((mailItem as Microsoft.Office.Interop.Outlook._MailItem).Sender == null)
                {
                    return (mailItem as Microsoft.Office.Interop.Outlook._MailItem).SenderEmailAddress;
                }
                Outlook.ExchangeUser exchangeUser =
                    (mailItem as Microsoft.Office.Interop.Outlook._MailItem).Sender.GetExchangeUser();
                if (exchangeUser != null)
                {
                    return (exchangeUser as Microsoft.Office.Interop.Outlook._ExchangeUser).PrimarySmtpAddress ??
                        (mailItem as Microsoft.Office.Interop.Outlook._MailItem).SenderEmailAddress ??
                        (mailItem as Microsoft.Office.Interop.Outlook._MailItem).Sender.Address;
                }
                Outlook.ContactItem contactItem =
                    (mailItem as Microsoft.Office.Interop.Outlook._MailItem).Sender.GetContact();
                if (contactItem != null)
                {
                    return (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Email1Address ??
                        (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Email2Address ??
                        (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Email3Address ??
                        (mailItem as Microsoft.Office.Interop.Outlook._MailItem).SenderEmailAddress ??
                        (mailItem as Microsoft.Office.Interop.Outlook._MailItem).Sender.Address;
                }
                return (mailItem as Microsoft.Office.Interop.Outlook._MailItem).SenderEmailAddress ??
                    (mailItem as Microsoft.Office.Interop.Outlook._MailItem).Sender.Address;
            }
            finally
            {
                log.debug("done");
            }
        }
    }
}
