/*
 * Defines an exception derived from TargetDelegateException, so handlers that catch that type or
 * SDKException also catch it; its constructors pass the message and inner exception unchanged to
 * the base.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    /// <inheritdoc />
    public class TargetInvalidArgumentException : TargetDelegateException
    {
        public TargetInvalidArgumentException()
        {
        }
        
        public TargetInvalidArgumentException(string message) : base(message)
        {
        }

        public TargetInvalidArgumentException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
