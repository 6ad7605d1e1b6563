using System.Collections.Generic;

namespace Siemens.NorsaRio.Sdk.Osc.Communication
{
    /// <summary>
    /// Holds one contact's addresses. Phone numbers are reordered once, at construction, and the
    /// raw address stays null until setRawAddress is called.
    /// </summary>
    public class CommunicationAddress : ICommunicationAddress
    {
        private List<PhoneNumber> phoneNumbers;
        private List<PhoneNumber> ucPhoneNumbers;
        private string emailAddress;
        private string chatAddress;
        private string pridaLorAddress;
        private string name;
        private string raw;

        /// <summary>
        /// This overload leaves the UC list null, so getUCPhoneNumbers returns null and
        /// IsThereUCPhoneNumbers returns false.
        /// </summary>
        public CommunicationAddress(List <PhoneNumber> numbers, string email, string chat, string pridaLor, string displayName)
        {
            phoneNumbers = SortNumbers(numbers);
            emailAddress = email;
            chatAddress = chat;
            pridaLorAddress = pridaLor;
            name = displayName;
        }

        public CommunicationAddress(List<PhoneNumber> numbers, List<PhoneNumber> ucNumbers, string email, string chat, string pridaLor, string displayName) 
        {
            // UC numbers are ordered on their own and never merged with the normal numbers.
            ucPhoneNumbers = SortNumbers(ucNumbers);
            phoneNumbers = SortNumbers(numbers);
            emailAddress = email;
            chatAddress = chat;
            pridaLorAddress = pridaLor;
            name = displayName;
        }


        /// <summary>
        /// Returns the raw address for calling.
        /// This could be in the format &lt;Displayname&gt;&lt;ip@domain&gt;, etc.
        /// </summary>
        /// <returns></returns>
        public string getRawAddress()
        {
            return raw;
        }

        /// <summary>
        /// Used to set the raw address
        /// </summary>
        /// <param name="raw"></param>
        public void setRawAddress(string raw)
        {
            this.raw = raw;
        }

        /// <summary>
        /// Returns a list of PhoneNumber with details of each number
        /// </summary>
        /// <returns></returns>
        public List<PhoneNumber> getPhoneNumbers()
        {
            return phoneNumbers;
        }

        /// <summary>
        /// Returns a string containing the email address
        /// </summary>
        /// <returns></returns>
        public string getEmailAddress()
        {
            return emailAddress;
        }

        /// <summary>
        /// Returns a string containing the chat address
        /// </summary>
        /// <returns></returns>
        public string getChatAddress()
        {
            return chatAddress;
        }

        /// <summary>
        /// Returns a string containing the osi address
        /// </summary>
        /// <returns></returns>
        public string getPridaLorAddress()
        {
            return pridaLorAddress;
        }

        /// <summary>
        /// Returns a string containing the display name
        /// </summary>
        /// <returns></returns>
        public string getName()
        {
            return name;
        }

        /// <summary>
        /// Returns a list of UC PhoneNumber with details of each UC number
        /// </summary>
        /// <returns></returns>
        public List<PhoneNumber> getUCPhoneNumbers()
        {
            return ucPhoneNumbers;
        }

        /// <summary>
        /// Is there any UC Phone Numbers.
        /// </summary>
        /// <returns></returns>
        public bool IsThereUCPhoneNumbers()
        {
            // A null list and an empty list both count as no UC numbers.
            if (ucPhoneNumbers != null && ucPhoneNumbers.Count > 0)
            {// there is some UC phone numbers.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lists with more than one entry go into a new list in the order Business, Business2,
        /// Mobile, Home, Home2, then all other types in their original order. Only the first entry
        /// of each of those five types is kept. Example: Other C, Business A, Business B gives A,
        /// C.
        /// </summary>
        private List<PhoneNumber> SortNumbers(List<PhoneNumber> numberList)
        {
            // Add the numbers in order: Business numbers, then Mobile, then Home, then anything else.
            List<PhoneNumber> sortList = new List<PhoneNumber>(); //OSCAS00120024

            // A null, empty or single-entry list is returned as the caller's own instance, not a
            // copy, so later changes to it show through getPhoneNumbers.
            if (numberList != null && numberList.Count > 1)
            {
                //OSCAS00120024 ->
                int OriginalAddresses = numberList.Count;
                int FoundAddresses = 0;

                if (PhoneAdded(ref sortList, numberList, PhoneNumber.Types.BusinessTelephoneNumber)) FoundAddresses++;
                if (PhoneAdded(ref sortList, numberList, PhoneNumber.Types.Business2TelephoneNumber)) FoundAddresses++;
                if (PhoneAdded(ref sortList, numberList, PhoneNumber.Types.MobileTelephoneNumber)) FoundAddresses++;
                if (PhoneAdded(ref sortList, numberList, PhoneNumber.Types.HomeTelephoneNumber)) FoundAddresses++;
                if (PhoneAdded(ref sortList, numberList, PhoneNumber.Types.Home2TelephoneNumber)) FoundAddresses++;

                // If every entry matched one of the five types, the remaining pass is skipped.
                // Example: Mobile, Business gives 2 found out of 2.
                if (FoundAddresses < OriginalAddresses) PhoneAddedRemaining(ref sortList, numberList);
                //OSCAS00120024 <-
            }
            else
            {
                sortList = numberList;
            }

            return sortList;
        }

        /// <summary>
        /// Adds only the first entry of the type, in list order, and reports whether one was found.
        /// </summary>
        private bool PhoneAdded(ref List<PhoneNumber> sortList, List<PhoneNumber> normalList, PhoneNumber.Types phoneType)
        {
            foreach (PhoneNumber pn in normalList)
            {
                if (pn.Type == phoneType)
                {
                    sortList.Add(pn);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps the relative order of the entries that are not of the five preferred types.
        /// </summary>
        private void PhoneAddedRemaining(ref List<PhoneNumber> sortList, List<PhoneNumber> normalList)
        {
            foreach (PhoneNumber pn in normalList)
            {
                if ((pn.Type != PhoneNumber.Types.BusinessTelephoneNumber) &&
                    (pn.Type != PhoneNumber.Types.Business2TelephoneNumber) &&
                    (pn.Type != PhoneNumber.Types.MobileTelephoneNumber) &&
                    (pn.Type != PhoneNumber.Types.HomeTelephoneNumber) &&
                    (pn.Type != PhoneNumber.Types.Home2TelephoneNumber))
                {
                    sortList.Add(pn);
                }
            }
        }
    }
}
