/*
 * Resolver for appointment items that identifies the contact by the appointment's organizer. At
 * construction the organizer's address goes into the inherited raw field, and the organizer entry
 * is returned as the address entry. The phone, name, e-mail and conference-notification overrides
 * return null or false.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    public class AppointmentItemAddressResolver : AbstractCommunicationAddressResolver
    {
        private AppointmentItem appointmentItem;

        /// <summary>
        /// Ctor
        /// </summary>
         public AppointmentItemAddressResolver(AppointmentItem appointmentItem)
        {
            this.appointmentItem = appointmentItem;
            try
            {
                // A failure here, including a null organizer, is swallowed and leaves raw at its
                // inherited value.
                this.raw = appointmentItem.GetOrganizer().Address;
            }
            catch
            {
            }
        }

 
        /// <summary>
         /// for Meeting Item the organizer is stored on Appointmentitem
        /// </summary>
        protected override AddressEntry getAddressEntry()
        {
            // if meeting exists then Organizer is in appointmentItem
            if (this.appointmentItem != null)
            {
                return this.appointmentItem.GetOrganizer();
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
        protected override Boolean isConferenceNotification()
        {
            return false;
        }

           }
}
