/*
 * Signals an invalid argument to an endpoint operation. Because it derives from
 * EndpointDelegateException, callers can catch it on its own or together with the other endpoint
 * exceptions.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{

    public class EndpointInvalidArgumentException : EndpointDelegateException
    {
        public EndpointInvalidArgumentException() { }

        public EndpointInvalidArgumentException(string message)
            : base(message) { }

        public EndpointInvalidArgumentException(string message, System.Exception inner)
            : base(message, inner) { }
    }
}
