/*
 * A distinct exception type derived from PresenceDelegateException that adds no state of its own.
 * Its constructors forward an optional message and inner exception, so handlers can catch it alone
 * or through its base types.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* PresenceMissingPermissionException */
    public class PresenceMissingPermissionException : PresenceDelegateException {
        public PresenceMissingPermissionException() {}
    
        public PresenceMissingPermissionException(String message)
            : base(message) {}

	    public PresenceMissingPermissionException(System.String message, System.Exception inner) : base(message, inner) { }
    }
}
