using System;
using System.Text;

using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
    /**
     * class PhoneAddress
     */
    public class PhoneAddress : CommunicationAddress
    {
        // logger instance
        private static LogDispatcher log = LogDispatcher.Instance;

        /**
         * constructor
         * @param name the name of this address for display purposes.
         * @param number the number of this adress
         * @param normalizedNumber the normalized number
         */
        public PhoneAddress(String name, String value, String normalizedNumber) :
            base(name, value, normalizedNumber)
        {
        }

        /**
         * constructor
         * @param name the name of this address for display purposes.
         * @param number the number of this adress
         * @param normalizedNumber the normalized number
        */
        public PhoneAddress(AddressType type, String name, String value, String normalizedNumber) :

            base(type, name, value, normalizedNumber)
        {
        }

        /**
         * constructor - normalizes the number by itself
         * @param type type
         * @param name name
         * @param value value
         */
        public PhoneAddress(AddressType type, String name, String value) :

            base(type, name, value, CommunicationAddress.normalizeValue(value))
        {
        }

        /**
         * getNumber
         * @return number
         */
        public String getNumber()
        {
            // This returns the value as passed to the constructor, never the normalized form.
            return getValue();
        }

        /**
         * getNormalizedNumber
         * @return normalized number
         */
        public String getNormalizedNumber()
        {
            // The two constructors that take normalizedNumber store it as given. Only the
            // constructor without that parameter computes it from value.
            return getNormalizedValue();
        }

        /**
         * normalizePhoneNumber
         * @param number
         * @return null when passed null
         * @return String with all phoneDigits (i.e. stages) inserted where necessary
         * @since 3.6
         */
        public static String normalizePhoneNumber(String number)
        {
            // This makes the same call the computing constructor uses, so a number normalized here
            // matches what that constructor stores.
            return CommunicationAddress.normalizeValue(number);
        }

        /**
         * ToString
         * @return a string representation of this address
         */
        override public String ToString()
        {
            StringBuilder b = new StringBuilder();

            // The base text is framed by PhoneAddress tags, each followed by a newline.
            b.Append("<PhoneAddress>\n");
            b.Append(base.ToString());
            b.Append("</PhoneAddress>\n");

            return b.ToString();
        }
    }
}
