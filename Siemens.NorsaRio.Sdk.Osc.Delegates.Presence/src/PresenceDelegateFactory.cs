/*
 * Returns the PresenceDelegate by passing that interface type to
 * AbstractDelegateFactory.getInstance and casting the result. The private constructor blocks
 * instantiation.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    public class PresenceDelegateFactory {
        public static PresenceDelegate getInstance() {
            return (PresenceDelegate)AbstractDelegateFactory.getInstance(typeof(PresenceDelegate));
        }
    
        private PresenceDelegateFactory() {}
    }
}
