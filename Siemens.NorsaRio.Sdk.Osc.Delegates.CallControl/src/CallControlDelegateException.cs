/*
 * Defines the base exception for call-control delegate errors as an SDKException subtype. The
 * three constructors simply forward to the base class.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl
{
    /// <summary>
    /// Both more specific call-control exceptions derive from this, so one catch of this type
    /// handles all three.
    /// </summary>
    public class CallControlDelegateException : SDKException
    {
        public CallControlDelegateException() : base()
        {
        }

        public CallControlDelegateException(string message) : base(message)
        {
        }

        public CallControlDelegateException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
