/*
 * Base exception for endpoint delegate failures, derived from SDKException.
 * EndpointInvalidArgumentException and EndpointInvalidStateException both extend it, so one catch
 * handles all three.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{

    public class EndpointDelegateException : SDKException
    {
        public EndpointDelegateException() { }

        public EndpointDelegateException(string message)
            : base(message) { }

        public EndpointDelegateException(string message, System.Exception inner)
            : base(message, inner) { }
    }
}
