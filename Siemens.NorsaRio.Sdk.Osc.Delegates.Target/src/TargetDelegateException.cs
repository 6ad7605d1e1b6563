using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    /// <summary>
    /// Indicates that an error occured while working with the OSC SDK target delegate.
    /// </summary>
    public class TargetDelegateException : SDKException
    {
        public TargetDelegateException()
        {
        }

        public TargetDelegateException(string message) : base(message)
        {
        }

        /// <summary>
        /// Hands the underlying failure to SDKException with the message, so handlers can still
        /// inspect it.
        /// </summary>
        public TargetDelegateException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
