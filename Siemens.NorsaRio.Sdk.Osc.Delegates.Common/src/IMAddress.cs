using System;
using System.Text;

using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
    /**
     * class IMAddress
     */
    public class IMAddress :CommunicationAddress
    {
        // logger instance
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Both constructors pass null as the normalized value, so an IM address keeps only its raw
        /// value.
        /// </summary>
        public IMAddress(String name, String value) :

            base(name, value, null)
        {
        }
        /// <summary>
        /// Same as above, with an explicit address type.
        /// </summary>
        public IMAddress(AddressType type, String name, String value) :

            base(type, name, value, null) {}

        /// <summary>
        /// getAddress
        /// </summary>
        /// <returns>the value of this address. Note that this
        /// method is a java-bean style getter method. It
        /// simply calls getValue().</returns>
        public String getAddress()
        {
            return getValue();
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>a string representation of this im address.</returns>
        override public String ToString()
        {
            StringBuilder b = new StringBuilder();

            // The base text is framed by IMAddress tags, each followed by a newline.
            b.Append("<IMAddress>\n");
            b.Append(base.ToString());
            b.Append("</IMAddress>\n");

            return b.ToString();
        }

    }
}
