/*
 * Holds one contact's addresses, display name and two phone-number lists. Cache stores these under
 * a lowercased ID, hands them out from GetContactInformation and FindContact, and
 * Cache.UpdateContact matches entries by EmailAddress and fills in only the fields that are still
 * empty.
 */
namespace Fusion4Office.Outlook.Common
{
    using System.Collections.Generic;

    using Siemens.NorsaRio.Sdk.Osc.Communication;

    public class ContactInformation
    {
        private string _chatAddress;

        private string _address;

        private string _smtpAddress;

        private string _name;

        private string _pridaLorAddress;

        /// <summary>
        /// Both lists start empty rather than null. Cache.UpdateContact copies numbers in only when
        /// a list is non-null and empty, so once a list is set to null, or holds any number, it is
        /// never filled again.
        /// </summary>
        private List<PhoneNumber> _phoneNumbers = new List<PhoneNumber>();

        private List<PhoneNumber> _ucPhoneNumbers = new List<PhoneNumber>();

        public ContactInformation()
        {
        }

        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        public List<PhoneNumber> PhoneNumbers
        {
            get
            {
                return _phoneNumbers;
            }
            set
            {
                _phoneNumbers = value;
            }
        }

        public List<PhoneNumber> UcPhoneNumbers
        {
            get
            {
                return _ucPhoneNumbers;
            }
            set
            {
                _ucPhoneNumbers = value;
            }
        }

        public string PridaLorAddress
        {
            get
            {
                return _pridaLorAddress;
            }

            set
            {
                _pridaLorAddress = value;
            }
        }

        public string ChatAddress
        {
            get
            {
                return _chatAddress;
            }

            set
            {
                _chatAddress = value;
            }
        }


        /// <summary>
        /// Backed by _smtpAddress. Cache.UpdateContact lowercases this value and compares it with
        /// the address it is given, so it has to be set on every cached entry.
        /// </summary>
        public string EmailAddress
        {
            get
            {
                return _smtpAddress;
            }

            set
            {
                _smtpAddress = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

    }
}
