/*
 * Base exception for presence delegate errors, derived from SDKException. Its three constructors
 * pass an optional message and inner exception straight to the base class.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    public class PresenceDelegateException : SDKException {
        public PresenceDelegateException() {}
    
        public PresenceDelegateException(String message)
            : base(message) {}

	    public PresenceDelegateException(System.String message, System.Exception inner) : base(message, inner) { }
    }
}
