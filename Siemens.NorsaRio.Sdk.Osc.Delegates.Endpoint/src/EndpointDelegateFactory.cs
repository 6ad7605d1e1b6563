/*
 * Hands out the EndpointDelegate by asking AbstractDelegateFactory for an object by that interface
 * type and casting the result. The private constructor stops anyone from creating instances.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    public class EndpointDelegateFactory
    {
        public static EndpointDelegate getInstance()
        {
            return (EndpointDelegate) AbstractDelegateFactory.getInstance(typeof(EndpointDelegate));
        }

        private EndpointDelegateFactory()
        {            
        }
    }
}
