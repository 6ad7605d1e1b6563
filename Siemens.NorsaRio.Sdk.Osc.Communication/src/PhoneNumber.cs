using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Communication.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Siemens.NorsaRio.Sdk.Osc.Communication
{
    /// <summary>
    /// The dialable and formatted forms are worked out on first read and then cached. Setting
    /// Number or Type afterwards does not refresh them.
    /// </summary>
    public class PhoneNumber
    {
        /// <summary>
        /// isDialable needs at least one of these characters. A '+' alone does not count.
        /// </summary>
        private static readonly char[] DIGITS = new char[] {
                                            '#', '*',
                                            '0', '1', '2', '3', '4',
                                            '5', '6', '7', '8', '9'};

        private const string DIALABLE_DIGITS = "01234567890+*#";
        /// <summary>
        /// Characters kept by format and allowed by isCompletelyDialable. Brackets,
        /// hyphens and spaces are included.
        /// </summary>
        private const string NUMBER_DIGITS = "01234567890+*#()- ";
        private string dialableNumber;
        private string formattedNumber;

        private static LogDispatcher log = LogDispatcher.Instance; //OSCAS00114308
        /// <summary>
        /// Filled once by the first constructor call and shared by all instances. Labels are read
        /// through ResourceManager with a null culture, so they use the UI culture that is current
        /// at that first construction.
        /// </summary>
        private static Dictionary<Types, string> typeNames = null;

        /// <summary>
        /// Defines the valid search types to locate the phone numbers via PIM for a contact
        /// </summary>
        public enum FindMode
        {
            /// <summary>
            /// Only return the phone numbers for the 'Business' location
            /// </summary>
            Business = 0,
            /// <summary>
            /// Only return the phone numbers for the 'Business', 'Mobile' and 'Home' locations
            /// </summary>
            BusinessMobileHome = 1,
            /// <summary>
            /// Returns all phone numbers
            /// </summary>
            All = 2,

            /// <summary>
            ///Only return the phone numbers for the 'Business' and 'Mobile' locations
            /// </summary>
            BusinessMobile = 3,
            // the names of the Outlook add-in's address resolvers and their callers
            FIND_STANDARD = Business, Normal = Business, FIND_CHANGE_ON_WAY = BusinessMobile,
            FIND_OTHER_THAN_DIALABLE = BusinessMobileHome, FIND_ALL = All, ALL = All, Full = All, SEARCH_EVERYTHING = All,
            UNKNOWN = 4, New = 5, INSTANT_MESSAGING = 6, OnlyFromDataSourceLookup = 7, FORCE = 8,
            SEARCH_EVERYTHING_BUT_DB = All, MOBILE_OR_HOME_OR_WORK = BusinessMobileHome
        }

        /// <summary>
        /// Defines the supported PIM phone number location types
        /// </summary>
        public enum Types
        {
            /// <summary>
            /// Zero, so this is the value Type holds by default.
            /// </summary>
            Undefined = 0,
            BusinessTelephoneNumber,
            Business2TelephoneNumber,
            CallbackTelephoneNumber,
            CarTelephoneNumber,
            CompanyMainTelephoneNumber,
            HomeTelephoneNumber,
            Home2TelephoneNumber,
            IsdnNumber,
            MobileTelephoneNumber,
            OtherTelephoneNumber,
            PagerTelephoneNumber,
            PrimaryTelephoneNumber,
            RadioTelephoneNumber,
            /// <summary>
            /// An email address stored as a number. DialableNumber and FormattedNumber return it
            /// unchanged, and it has an empty label.
            /// </summary>
            Email,
            // the names of the Outlook add-in's tell-me-when provider
            Office = BusinessTelephoneNumber,
            Work = BusinessTelephoneNumber,
            Home = HomeTelephoneNumber,
            Mobile = MobileTelephoneNumber,
            CarPhone = CarTelephoneNumber,
            CarPhone2 = CarTelephoneNumber,
            PhoneFax = OtherTelephoneNumber, // a fax is none of the locations a call goes to
            // the names of the Outlook add-in's address resolvers
            WORK = BusinessTelephoneNumber, BUSINESS = BusinessTelephoneNumber, WORK2 = Business2TelephoneNumber,
            BUSINESS2 = Business2TelephoneNumber, CALLBACK = CallbackTelephoneNumber, CAR = CarTelephoneNumber,
            COMPANY = CompanyMainTelephoneNumber, Company = CompanyMainTelephoneNumber, HOME = HomeTelephoneNumber,
            HOME2 = Home2TelephoneNumber, ISDN = IsdnNumber, MOBILE = MobileTelephoneNumber, OTHER = OtherTelephoneNumber,
            Other = OtherTelephoneNumber, PAGER = PagerTelephoneNumber, PRIMARY = PrimaryTelephoneNumber,
            RADIO = RadioTelephoneNumber, Fax = OtherTelephoneNumber, Assistant = OtherTelephoneNumber,
            // the names of the Outlook add-in: a voice number is a business one, a PC or Lync call goes to the e-mail address
            Business = BusinessTelephoneNumber, Business2 = Business2TelephoneNumber, BusinessMobile = MobileTelephoneNumber,
            BusinessFax = OtherTelephoneNumber, Primary = PrimaryTelephoneNumber, Home2 = Home2TelephoneNumber,
            Callback = CallbackTelephoneNumber, Car = CarTelephoneNumber, Radio = RadioTelephoneNumber,
            PagerRadio = PagerTelephoneNumber, Unknown = Undefined, VOICE = BusinessTelephoneNumber, PC = Email, LYNC = Email
        }

        /// <summary>
        /// Creates a new PhoneNumbers.
        /// </summary>
        public PhoneNumber(PhoneNumber.Types type, string number)
        {
            // Every Types member needs an entry here. Otherwise TypeName throws
            // KeyNotFoundException for that type.
            if (typeNames == null)
            {
                typeNames = new Dictionary<Types, string>();
                typeNames.Add(PhoneNumber.Types.Undefined, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Undefined);
                typeNames.Add(PhoneNumber.Types.BusinessTelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Business);
                typeNames.Add(PhoneNumber.Types.Business2TelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Business2);
                typeNames.Add(PhoneNumber.Types.CallbackTelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Callback);
                typeNames.Add(PhoneNumber.Types.CarTelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Car);
                typeNames.Add(PhoneNumber.Types.CompanyMainTelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Company);
                typeNames.Add(PhoneNumber.Types.HomeTelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Home);
                typeNames.Add(PhoneNumber.Types.Home2TelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Home2);
                typeNames.Add(PhoneNumber.Types.IsdnNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_ISDN);
                typeNames.Add(PhoneNumber.Types.MobileTelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Mobile);
                typeNames.Add(PhoneNumber.Types.OtherTelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Other);
                typeNames.Add(PhoneNumber.Types.PagerTelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Pager);
                typeNames.Add(PhoneNumber.Types.PrimaryTelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Primary);
                typeNames.Add(PhoneNumber.Types.RadioTelephoneNumber, Siemens.NorsaRio.Sdk.Osc.Communication.Properties.Resources.PhoneNumber_Types_Radio);
                typeNames.Add(PhoneNumber.Types.Email,"");
            }
            this.Type = type;
            this.Number = number;
        }

        public PhoneNumber(PhoneNumber.Types type, string number, string tag) : this(type, number)
        {
            this.Tag = tag;
        }

        /// <summary>
        /// Creates a new PhoneNumber copied from an existing PhoneNumber.
        /// </summary>
        public PhoneNumber(PhoneNumber number)
        {
            // Cached forms are not copied and are rebuilt on first read. The label table is
            // already filled, because the source instance passed through the other constructor.
            this.Type = number.Type;
            this.Number = number.Number;
            this.Tag = number.Tag;
        }

        /// <summary>
        /// Gets the number as it should be dialed. gets the Email address if the email is the Phonenumber.
        /// </summary> 
        public string DialableNumber
        {
            get
            {
                if (this.dialableNumber == null)
                {
                    if (this.Type == Types.Email)
                    {
                        this.dialableNumber = this.Number;
                    }
                    else
                    {
                        // normalize reads Length, so a null Number throws on the first read of
                        // this property. The same holds for FormattedNumber.
                        this.dialableNumber = normalize(this.Number);
                    }
                }
                return this.dialableNumber;
            }
        }

        /// <summary>
        /// Gets the number as it should be displayed.
        /// Returns the email address without cut it off if the email is the phonenumber.
        /// </summary>
        public string FormattedNumber
        {
            get
            {
                if (this.formattedNumber == null)
                {
                    if (this.Type == Types.Email)
                    {
                        this.formattedNumber = this.Number;
                    }
                    else
                    {
                        this.formattedNumber = format(this.Number);
                    }

                }
                return this.formattedNumber;
            }
        }

        /// <summary>
        /// Gets the number from PIM.
        /// </summary>
        public string Number { get; set; }


        /// <summary>
        /// Gets the tag from PIM.
        /// </summary>
        public string Tag { get; set; }


        /// <summary>
        /// Gets the type from PIM.
        /// </summary>
        public Types Type { get; set; }

        /// <summary>
        /// Gets the type name as defined by PIM.
        /// </summary>
        public string TypeName
        {
            get
            {
                // Throws KeyNotFoundException for a Type value with no entry in the table, such as
                // an integer cast outside the enum.
                return typeNames[this.Type];
            }
        }

        /// <summary>
        /// Some chars may contain for example also mnemotronics in an address
        /// before and after the phone number which is not dialable by the system.
        /// </summary>
        /// <param name="phoneNumber"></param>
        public static bool isCompletelyDialable(string phoneNumber)
        {
            // Null or empty gives false. Fewer than 4 characters gives false. Every character must
            // be in NUMBER_DIGITS. Example: "(089) 12" is true, "12ab" is false, "123" is false.
            bool check = !string.IsNullOrEmpty(phoneNumber);
            if (check)
            {
                // Check that the number is not simply a manageological address or something :-)
                check = phoneNumber.Length >= 4;
                if (check)
                {
                    for (int ix = 0; ix < phoneNumber.Length; ix++)
                    {
                        char ch = phoneNumber[ix];
                        if (NUMBER_DIGITS.IndexOf(ch) < 0)
                        {
                            check = false;
                            break;
                        }
                    }
                }
            }
            return check;
        }
        /// <summary>
        /// True when at least one digit, '*' or '#' appears anywhere, even if letters are present.
        /// Example: "Tel 123" is true. Null or empty returns false without logging. "+" or "abc"
        /// logs a warning.
        /// </summary>
        public static bool isDialable(string phoneNumber)
        {
            bool check = !string.IsNullOrEmpty(phoneNumber);
            if (check && phoneNumber.IndexOfAny(DIGITS) < 0)
            {
                check = false;
                log.warning("Invalid phone number to dial: " + phoneNumber);
            }
            return check;
        }

        /// <summary>
        /// Reduce phone numbers down to the 'digits+' format.
        /// Strips all mnemotronics from a phone number.
        /// </summary>
        public static string format(string phoneNumber)
        {
            // Drops every character not in NUMBER_DIGITS. Example: "089/1234-5" becomes
            // "0891234-5". Spaces and brackets stay.
            StringBuilder buff = new StringBuilder("");
            for (int ix = 0; ix < phoneNumber.Length; ix++)
            {
                char ch = phoneNumber[ix];
                if (NUMBER_DIGITS.IndexOf(ch) >= 0)
                {
                    buff.Append(ch);
                }
            }
            log.debug("Reducing: '" + phoneNumber + "' to '" + buff.ToString());
            return buff.ToString();
        }

        /// <summary>
        /// Keeps only the characters in DIALABLE_DIGITS, so brackets, hyphens and spaces are
        /// dropped from the dialable form.
        /// </summary>
        public static string normalize(string phoneNumber)
        {
            StringBuilder buff = new StringBuilder("");
            for (int ix = 0; ix < phoneNumber.Length; ix++)
            {
                char ch = phoneNumber[ix];
                if (DIALABLE_DIGITS.IndexOf(ch) >= 0)
                {
                    buff.Append(ch);
                }
            }
            log.debug("Reducing: '" + phoneNumber + "' to '" + buff.ToString());
            return buff.ToString();
        }

        /// <summary>
        /// Returns a textual representation of the contents of this
        /// PhoneNumber.
        /// </summary>
        public override string ToString()
        {
            return TypeName + ":\t" + FormattedNumber;
        }

        /// <summary>
        /// Returns a textual representation of the contents of this
        /// PhoneNumber.
        /// </summary>
        public string ToString(bool useTabs)
        {
            if (useTabs)
            {
                return ToString();
            }
            else
            {
                // Shows the stored Number, not FormattedNumber, so characters that format would
                // drop still appear here.
                return TypeName + ": " + Number;
            }
        }

        /// <summary>
        /// Separate from Number and Type. No constructor sets it, and the copy constructor does not
        /// carry it over.
        /// </summary>
        public string EmailAddress { get; set; }
    }
}
