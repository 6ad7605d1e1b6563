using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

/// \file TellMeWhenException.cs
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    /// <summary>
    /// Class for TellMeWhen exception
    /// </summary>
    public class TellMeWhenDelegateException : SDKException
    {
        /// <summary>
        /// Constructor for TellMeWhenDelegateException
        /// </summary>
        public TellMeWhenDelegateException() : base()
        {
        }

        /// <summary>
        /// Constructor for TellMeWhenDelegateException with message
        /// </summary>
        /// <param name="message">message</param>
        public TellMeWhenDelegateException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor for TellMeWhenDelegateException with message and exception
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="inner">Nested exception</param>
        public TellMeWhenDelegateException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Class for TellMeWhen condition already met exception
    /// </summary>
    public class TellMeWhenConditionAlreadyMetException : TellMeWhenDelegateException
    {
        /// <summary>
        /// Constructor for TellMeWhenConditionAlreadyMetException 
        /// </summary>
        public TellMeWhenConditionAlreadyMetException() : base()
        {
        }

        /// <summary>
        /// Constructor for TellMeWhenConditionAlreadyMetException with message
        /// </summary>
        /// <param name="message">message</param>
        public TellMeWhenConditionAlreadyMetException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor for TellMeWhenConditionAlreadyMetException with message and exception
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="inner">Nested exception</param>
        public TellMeWhenConditionAlreadyMetException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Class for TellMeWhen invalid address exception
    /// </summary>
    class TellMeWhenInvalidAddressException : TellMeWhenDelegateException
    {
        /// <summary>
        /// Constructor for TellMeWhenInvalidAddressException 
        /// </summary>
        public TellMeWhenInvalidAddressException() : base()
        {
        }

        /// <summary>
        /// Constructor for TellMeWhenInvalidAddressException with message
        /// </summary>
        /// <param name="message">message</param>
        public TellMeWhenInvalidAddressException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor for TellMeWhenInvalidAddressException with message and exception
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="inner">Nested exception</param>
        public TellMeWhenInvalidAddressException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Class for TellMeWhen user already observed exception
    /// </summary>
    public class TellMeWhenUserAlreadyObservedException : TellMeWhenDelegateException
    {
        /// <summary>
        /// Constructor for TellMeWhenUserAlreadyObservedException 
        /// </summary>
        public TellMeWhenUserAlreadyObservedException() : base()
        {
        }

        /// <summary>
        /// Constructor for TellMeWhenUserAlreadyObservedException with message
        /// </summary>
        /// <param name="message">message</param>
        public TellMeWhenUserAlreadyObservedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor for TellMeWhenUserAlreadyObservedException with message and exception
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="inner">Nested exception</param>
        public TellMeWhenUserAlreadyObservedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
