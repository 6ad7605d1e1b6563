using System;

using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Escape
{
    /// <summary>
    /// This class is used to represent the Escape delegate exceptions. This exception is thrown by the Escape method of Escape delegate.
    /// </summary>
    public class EscapeDelegateException : SDKException
    {
        /// <summary>
        /// This constructor constructs an instance of the object.
        /// </summary>
        public EscapeDelegateException()
            : base()
        {

        }
        /// <summary>
        /// This constructor constructs an instance of the object.
        /// </summary>
        /// <param name="message">Described message.</param>
        public EscapeDelegateException(String message)
            : base(message)
        {

        }
        /// <summary>
        ///  This constructor constructs an instance of the object.
        /// </summary>
        /// <param name="message">Described message.</param>
        /// <param name="inner">Inner exception.</param>
        public EscapeDelegateException(String message, Exception inner)
            : base(message, inner)
        {

        }


    }
}
