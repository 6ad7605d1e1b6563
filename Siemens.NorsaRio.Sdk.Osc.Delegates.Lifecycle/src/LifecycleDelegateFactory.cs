/*
 * getInstance asks AbstractDelegateFactory for an object by the LifecycleDelegate type and casts
 * it; the private constructor prevents instantiation.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    public class LifecycleDelegateFactory
    {
        public static LifecycleDelegate getInstance()
        {
            return (LifecycleDelegate)AbstractDelegateFactory.getInstance(typeof(LifecycleDelegate));
        }

        private LifecycleDelegateFactory()
        {
        }
    }
}
