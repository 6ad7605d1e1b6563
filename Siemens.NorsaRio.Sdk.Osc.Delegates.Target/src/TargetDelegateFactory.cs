/*
 * Obtains the TargetDelegate by asking AbstractDelegateFactory for that interface type and casting
 * the result; the private constructor prevents instances.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    public class TargetDelegateFactory
    {
        public static TargetDelegate getInstance()
        {
            return (TargetDelegate)AbstractDelegateFactory.getInstance(typeof(TargetDelegate));
        }

        private TargetDelegateFactory()
        {
        }
    }
}
