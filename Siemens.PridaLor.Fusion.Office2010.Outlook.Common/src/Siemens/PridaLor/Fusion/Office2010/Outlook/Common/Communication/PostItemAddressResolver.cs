/*
 * Resolves the sender of an Outlook post item. The e-mail address is taken from
 * SenderEmailAddress, with the base class resolution as fallback. The address entry is found from
 * the binary sender entry ID. The constructor stores the raw sender address in the inherited raw
 * field.
 */
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class PostItemAddressResolver : AbstractCommunicationAddressResolver
    {
        private Outlook.PostItem postItem;

        public PostItemAddressResolver(Outlook.PostItem postItem)
        {
            this.postItem = postItem;
            // A failure while reading the sender address is ignored, leaving raw unchanged.
            try
            {
                raw = (postItem as Microsoft.Office.Interop.Outlook._PostItem).SenderEmailAddress;
            }
            catch { }
        }

        /// <summary>
        /// Prefers the post's own SenderEmailAddress. A null post, or a null or empty address,
        /// falls back to the base class resolution.
        /// </summary>
        internal override string resolveEmailAddress()
        {
            string emailAddress = null;
            if (postItem != null)
            {
                emailAddress = (postItem as Microsoft.Office.Interop.Outlook._PostItem).SenderEmailAddress;
            }
            if (string.IsNullOrEmpty(emailAddress))
            {
                emailAddress = base.resolveEmailAddress();
            }
            return emailAddress;
        }

        protected override Outlook.AddressEntry getAddressEntry()
        {
            if (postItem != null)
            {
                // The sender's entry ID (PR_SENDER_ENTRYID) is stored as binary, and
                // GetAddressEntryFromID takes a hex string, so it is converted with BinaryToString.
                Microsoft.Office.Interop.Outlook._PropertyAccessor propertyAccessor =
                    (postItem as Microsoft.Office.Interop.Outlook._PostItem).PropertyAccessor;
                // There is no try block and no null check on Application, so any failure in
                // reading the property or looking up the entry propagates to the caller.
                return
                    (
                        (postItem as Microsoft.Office.Interop.Outlook._PostItem).Application as
                        Microsoft.Office.Interop.Outlook._Application
                    ).Session.GetAddressEntryFromID(
                        propertyAccessor.BinaryToString(propertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0C190102"))
                    );
            }
            else
            {
                log.info("No postItem available.");
            }
            return null;
        }

        /// <summary>
        /// Post items contribute no phone numbers or name; both outputs are null.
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
