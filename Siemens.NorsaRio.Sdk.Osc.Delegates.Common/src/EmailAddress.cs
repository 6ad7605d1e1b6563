using System;
using System.Text;

using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
    /// <summary>
    /// class EmailAddress
    /// </summary>
    public class EmailAddress : CommunicationAddress
    {
        /**
         * logger instance
         */
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="value">value</param>
        public EmailAddress(String name, String value) :
            base(name, value, null)
        {

        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="type">type</param>
        /// <param name="name">name</param>
        /// <param name="value">value</param>
        public EmailAddress(AddressType type, String name, String value)
            : base(type, name, value, null)
        {
        }

        /// <summary>
        /// getAddress
        /// </summary>
        /// <returns>the value of this address. Please note that this method is a java-bean style getter method.
        /// It simply calls getValue.</returns>
        public String getAddress()
        {
            // E-mail addresses are always built with a null normalized value, so the raw value
            // returned here is the only form of the address.
            return getValue();
        }

        /// <summary>
        /// ToString
        /// 
        /// </summary>
        /// <returns>a string representation of this ont email address object.</returns>
        override public String ToString()
        {
            StringBuilder b = new StringBuilder();

            // The base text is placed between an opening and a closing EmailAddress tag. Each tag
            // ends in a newline, so the subtype shows in nested output.
            b.Append("<EmailAddress>\n");
            b.Append(base.ToString());
            b.Append("</EmailAddress>\n");

            return b.ToString();
        }
    }
}
