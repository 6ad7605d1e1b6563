/*
 * Extension methods that read MAPI properties of an Outlook Recipient through its
 * PropertyAccessor. The SMTP address and display name getters return an empty string for a
 * non-string value, but a COM error from a missing property propagates. Most phone getters go
 * through getStringPropertyOrNull, which turns a COMException into null so that ?? chains can fall
 * back to the next property. The mobile and other number getters call GetProperty directly and can
 * throw.
 */
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    public static class RecipientExtensions
    {
        public static string getSmtpAddress(this Recipient recipient) {
            PropertyAccessor propertyAccessor = recipient.PropertyAccessor;
            return propertyAccessor.GetProperty(MapiPropertyTags.PR_SMTP_ADDRESS) as string ?? string.Empty;
        }

        public static string getDisplayName(this Recipient recipient) {
            PropertyAccessor propertyAccessor = recipient.PropertyAccessor;
            return propertyAccessor.GetProperty(MapiPropertyTags.PR_DISPLAY_NAME) as string ?? string.Empty;
        }

        public static string getMainTelephoneNumber(this Recipient recipient) {
            PropertyAccessor propertyAccessor = recipient.PropertyAccessor;
            // The first non-null value wins, in this order: primary, business, business 2, mobile,
            // home, home 2, other. With no primary number but a business number of "123", the
            // result is "123". An empty string counts as found because ?? only tests for null, and
            // if every property is missing the result is null.
            return getStringPropertyOrNull(propertyAccessor, MapiPropertyTags.PR_PRIMARY_TELEPHONE_NUMBER) ??
                   getStringPropertyOrNull(propertyAccessor, MapiPropertyTags.PR_BUSINESS_TELEPHONE_NUMBER) ??
                   getStringPropertyOrNull(propertyAccessor, MapiPropertyTags.PR_BUSINESS2_TELEPHONE_NUMBER) ??
                   getStringPropertyOrNull(propertyAccessor, MapiPropertyTags.PR_MOBILE_TELEPHONE_NUMBER) ??
                   getStringPropertyOrNull(propertyAccessor, MapiPropertyTags.PR_HOME_TELEPHONE_NUMBER) ??
                   getStringPropertyOrNull(propertyAccessor, MapiPropertyTags.PR_HOME2_TELEPHONE_NUMBER) ??
                   getStringPropertyOrNull(propertyAccessor, MapiPropertyTags.PR_OTHER_TELEPHONE_NUMBER);
        }

        /// <summary>
        /// Only COMException is swallowed, so other exceptions still reach the caller. The 'as'
        /// cast also gives null for a value that is not a string.
        /// </summary>
        private static string getStringPropertyOrNull(PropertyAccessor propertyAccessor, string schemaName) {
            try {
                return propertyAccessor.GetProperty(schemaName) as string;
            } catch (COMException) {
                return null;
            }
        }
        
        public static string getBusinessTelephoneNumber(this Recipient recipient) {
            PropertyAccessor propertyAccessor = recipient.PropertyAccessor;
            // Falls back to the second business number only when the first is missing or not a
            // string.
            return getStringPropertyOrNull(propertyAccessor, MapiPropertyTags.PR_BUSINESS_TELEPHONE_NUMBER) ??
                   getStringPropertyOrNull(propertyAccessor, MapiPropertyTags.PR_BUSINESS2_TELEPHONE_NUMBER);
        }
        
        public static string getMobileTelephoneNumber(this Recipient recipient) {
            PropertyAccessor propertyAccessor = recipient.PropertyAccessor;
            return propertyAccessor.GetProperty(MapiPropertyTags.PR_MOBILE_TELEPHONE_NUMBER) as string;
        }
        public static string getHomeTelephoneNumber(this Recipient recipient) {
            PropertyAccessor propertyAccessor = recipient.PropertyAccessor;
            return getStringPropertyOrNull(propertyAccessor, MapiPropertyTags.PR_HOME_TELEPHONE_NUMBER) ??
                   getStringPropertyOrNull(propertyAccessor, MapiPropertyTags.PR_HOME2_TELEPHONE_NUMBER);
        }
        public static string getOtherTelephoneNumber(this Recipient recipient) {
            PropertyAccessor propertyAccessor = recipient.PropertyAccessor;
            return propertyAccessor.GetProperty(MapiPropertyTags.PR_OTHER_TELEPHONE_NUMBER) as string;
        }
    }

}
