/*
 * Turns an Outlook contact's telephone fields into PhoneNumber objects, either as a fixed
 * three-slot array or as one preferred number, reading the contact without keeping any state.
 */
using Microsoft.Office.Interop.Outlook;
using Siemens.NorsaRio.Office.Resources;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Office.Conference
{
    static class CalendarHelper
    {

        private static LogDispatcher log = LogDispatcher.Instance;



        public static PhoneNumber[] GetPhonesFromContact(ContactItem contact)
        {
            // Slots are fixed by position (0 business, 1 mobile, 2 home), and a missing field
            // leaves its slot null, so callers must null-check each entry.
            var numbers = new PhoneNumber[3];

            if (contact.BusinessTelephoneNumber != null) 
            { 
                numbers[0] = new PhoneNumber(contact.BusinessTelephoneNumber);
            }
            if (contact.MobileTelephoneNumber != null)
            {
                numbers[1] = new PhoneNumber(contact.MobileTelephoneNumber);
            }
            if (contact.HomeTelephoneNumber != null)
            {
                numbers[2] = new PhoneNumber(contact.HomeTelephoneNumber);
            }            
            return numbers;
        }

        public static PhoneNumber GetValidPhoneFromContact(ContactItem contact)
        {
            // Only the mobile number counts here, so a contact with just a business or home number
            // yields null.
            if (contact.MobileTelephoneNumber != null)
            {
                return new PhoneNumber(contact.MobileTelephoneNumber);
            }
            
            return null ;
        }

    }
}
