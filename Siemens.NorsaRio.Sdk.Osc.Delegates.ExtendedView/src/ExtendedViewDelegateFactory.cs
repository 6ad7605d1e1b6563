/*
 * Obtains the extended view delegate from the shared delegate factory, keyed by the interface
 * type; the private constructor leaves the static method as the only entry point.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView
{
    public class ExtendedViewDelegateFactory
    {
        public static ExtendedViewDelegate getInstance()
        {
            // The cast throws InvalidCastException if the returned object does not implement
            // ExtendedViewDelegate.
            return (ExtendedViewDelegate)AbstractDelegateFactory.getInstance(typeof(ExtendedViewDelegate));
        }

        private ExtendedViewDelegateFactory()
        {
        }
    }
}
