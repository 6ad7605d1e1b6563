/*
 * Holds MAPI property tags in the proptag schema form that Outlook's PropertyAccessor accepts, so
 * values can be read by tag rather than through typed item properties. The tags cover contact
 * phone numbers, SMTP and e-mail addresses, sender and display names, and the entry ID. All
 * members are static readonly strings, so their values are read at run time rather than copied
 * into calling assemblies as const values would be.
 */
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    public static class MapiPropertyTags
    {
        /// <summary>
        /// Tags for the contact phone fields, one per named number type.
        /// </summary>
        public static readonly string PR_BUSINESS_TELEPHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A08001E";
        public static readonly string PR_BUSINESS2_TELEPHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A1B001E";
        public static readonly string PR_CALLBACK_TELEPHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A02001E";
        public static readonly string PR_CAR_TELEPHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A1E001E";
        public static readonly string PR_HOME_TELEPHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A09001E";
        public static readonly string PR_HOME2_TELEPHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A2F001E";
        public static readonly string PR_MOBILE_TELEPHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A1C001E";
        public static readonly string PR_OTHER_TELEPHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A1F001E";
        public static readonly string PR_PAGER_TELEPHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A21001E";
        public static readonly string PR_PRIMARY_TELEPHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A1A001E";
        public static readonly string PR_RADIO_TELEPHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A1D001E";
        /// <summary>
        /// The _A_MV entries share their leading tag part with HOME2 and BUSINESS2 above, and
        /// differ only in the trailing part.
        /// </summary>
        public static readonly string PR_HOME2_TELEPHONE_NUMBER_A_MV = "http://schemas.microsoft.com/mapi/proptag/0x3A2F101F";
        public static readonly string PR_BUSINESS2_TELEPHONE_NUMBER_A_MV = "http://schemas.microsoft.com/mapi/proptag/0x3A1B101F";
        public static readonly string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
        public static readonly string PR_SENDER_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x5D01001F";
        public static readonly string PR_EMAIL_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x3003001F";
        public static readonly string PR_ENTRYID = "http://schemas.microsoft.com/mapi/proptag/0x0FFF0102";
        public static readonly string PR_TTYTDD_PHONE_NUMBER = "http://schemas.microsoft.com/mapi/proptag/0x3A4B001E";
        /// <summary>
        /// Each name with an _A suffix differs from its unsuffixed partner only in the last four
        /// hex digits of the tag, so the two must be kept in step when either is changed.
        /// </summary>
        public static readonly string PR_SENDER_NAME = "http://schemas.microsoft.com/mapi/proptag/0x0C1A001F";
        public static readonly string PR_SENDER_NAME_A = "http://schemas.microsoft.com/mapi/proptag/0x0C1A001E";
        public static readonly string PR_DISPLAY_NAME = "http://schemas.microsoft.com/mapi/proptag/0x3001001F";
        public static readonly string PR_DISPLAY_NAME_A = "http://schemas.microsoft.com/mapi/proptag/0x3001001E";
        public static readonly string PR_SENDER_EMAIL_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x0C1F001F";
        public static readonly string PR_SENDER_EMAIL_ADDRESS_A = "http://schemas.microsoft.com/mapi/proptag/0x0C1F001E";
    }
}
