/*
 * Signals that an endpoint operation does not fit the current state. It derives from
 * EndpointDelegateException, so a general catch still covers it.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{

    public class EndpointInvalidStateException : EndpointDelegateException
    {
        public EndpointInvalidStateException() { }

        public EndpointInvalidStateException(string message)
            : base(message) { }

        public EndpointInvalidStateException(string message, System.Exception inner)
            : base(message, inner) { }
    }
}
