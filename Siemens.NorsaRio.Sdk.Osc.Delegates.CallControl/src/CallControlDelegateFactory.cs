/*
 * Supplies the CallControlDelegate implementation from the shared AbstractDelegateFactory.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl
{
    public class CallControlDelegateFactory
    {
        public static CallControlDelegate getInstance()
        {
            // If the factory returns an object that does not implement CallControlDelegate, the
            // cast throws InvalidCastException.
            return (CallControlDelegate)AbstractDelegateFactory.getInstance(typeof(CallControlDelegate));
        }

        /// <summary>
        /// The private constructor stops instances being created, leaving only the static accessor.
        /// </summary>
        private CallControlDelegateFactory() { }
    }
}
