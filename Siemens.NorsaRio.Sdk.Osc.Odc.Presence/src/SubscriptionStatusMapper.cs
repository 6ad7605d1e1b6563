/*
 * Translates SubscriptionStatus between the remote-control enum and the API enum. Both methods are
 * internal and reached through the shared instance, SubscriptionMapper for example. Subscribe,
 * Block and Cancel map by name. Unsubscribe is the fallback in both directions.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    public sealed class SubscriptionStatusMapper
    {
        private SubscriptionStatusMapper() { }

        public static SubscriptionStatusMapper getInstance()
        {
            return INSTANCE;
        }

        internal SubscriptionStatus mapToAPIStatus(OptiClient.RemoteControlObjects.SubscriptionStatus odcStatus)
        {
            switch (odcStatus)
            {
                case OptiClient.RemoteControlObjects.SubscriptionStatus.Subscribe: return SubscriptionStatus.Subscribe;
                case OptiClient.RemoteControlObjects.SubscriptionStatus.Block: return SubscriptionStatus.Block;
                case OptiClient.RemoteControlObjects.SubscriptionStatus.Cancel: return SubscriptionStatus.Cancel;
                // Unsubscribe and any unlisted remote value become Unsubscribe. An unknown status
                // therefore reaches the API as Unsubscribe, with no error and no log entry.
                default: return SubscriptionStatus.Unsubscribe;
            }
        }

        internal OptiClient.RemoteControlObjects.SubscriptionStatus mapToODCStatus(SubscriptionStatus apiStatus)
        {
            switch (apiStatus)
            {
                case SubscriptionStatus.Subscribe: return OptiClient.RemoteControlObjects.SubscriptionStatus.Subscribe;
                case SubscriptionStatus.Block: return OptiClient.RemoteControlObjects.SubscriptionStatus.Block;
                case SubscriptionStatus.Cancel: return OptiClient.RemoteControlObjects.SubscriptionStatus.Cancel;
                // Uses the same fallback as mapToAPIStatus, so all four named values come back
                // unchanged after a round trip.
                default: return OptiClient.RemoteControlObjects.SubscriptionStatus.Unsubscribe;
            }
        }

        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private static readonly SubscriptionStatusMapper INSTANCE = new SubscriptionStatusMapper();
    }
}
