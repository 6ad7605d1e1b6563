/*
 * Resolves an Office contact card by its address type. The Address of an Outlook-type card is
 * looked up as an entry ID in the current Outlook session to get an address entry. The Address of
 * an SMTP-type card is returned directly as the e-mail address. Phone numbers, name and conference
 * status are not supplied.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using System;
using System.Collections.Generic;
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    /// <summary>
    /// Resolves Contact Cards in Reading Pane
    /// </summary>
    
    public class ContactCardAddressResolver : AbstractCommunicationAddressResolver
    {
        private IMsoContactCard contactCard;

        public ContactCardAddressResolver(IMsoContactCard contactCard2Use)
        {
            this.contactCard = contactCard2Use;
        }
        
        protected override AddressEntry getAddressEntry()
        {
            AddressEntry result = null;

            try
            {
                // Any other card type, or a null card, is logged and returns null; exceptions from
                // the session lookup are logged as errors and also give null.
                if (this.contactCard != null && this.contactCard.AddressType == MsoContactCardAddressType.msoContactCardAddressTypeOutlook)
                {
                    // if selected item is contact card and it has an Outlook address type
                     result = OutlookContext.getOutlookApplication().Session.GetAddressEntryFromID(this.contactCard.Address);
                }
                else
                {
                    log.info("No addressEntry available.");
                }
            }
            catch (System.Exception e)
            {
                log.error("Caught an unexpected exception while trying to evaluate the AddressEntry.  {0}", e);
            }

            return result;
        }

        protected override List<PhoneNumber> getPhoneNumbersAndName(out string name)
        {
                name = null;
                return null;
        }

        protected override string getEmailAddress()
        {
            // Non-SMTP cards return null here, so an Outlook-type card is resolved only through
            // getAddressEntry.
            if (this.contactCard != null && this.contactCard.AddressType == MsoContactCardAddressType.msoContactCardAddressTypeSMTP)
            {
                // if selected item is contact card and it has address type SMTP address
                return this.contactCard.Address;
            }

            return null;
        }

        protected override Boolean isConferenceNotification()
        {
            return false;
        }

    }
}
