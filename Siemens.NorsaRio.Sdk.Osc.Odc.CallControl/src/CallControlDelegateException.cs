namespace Siemens.NorsaRio.Sdk.Osc.Odc.CallControl
{
    using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
    using System;
    /// <summary>
    /// Exception class for call control delegate.
    /// </summary>
    public class CallControlDelegateException : SDKException
    {
        /// <summary>
        /// Constructors
        /// </summary>
        public CallControlDelegateException(){}

        /// <summary>
        /// Constructor with error message.
        /// </summary>
        /// <param name="message">Error message</param>
        public CallControlDelegateException(String message) : base(message){}

        /// <summary>
        /// Constructor with error message and exception object
        /// </summary>
        /// <param name="message">Error message</param>
        /// <param name="inner">Exception object</param>
        public CallControlDelegateException(String message, Exception inner) : base(message, inner){}

    }
}
