/*
 * Builds API Subscription objects from remote-control subscriptions. It copies userId, translates
 * the status with SubscriptionStatusMapper and attaches a direction supplied by the caller. The
 * array overload reuses the single-item overload and applies the same direction to every element.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    public sealed class SubscriptionMapper
    {
        private SubscriptionMapper() { }

        public static SubscriptionMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// A null subscription throws NullReferenceException because userId is read without a
        /// check.
        /// </summary>
        public Subscription mapToAPISubscription(OptiClient.RemoteControlObjects.Subscription odcSubscription, Subscription.Direction direction)
        {
            return new Subscription(odcSubscription.userId, SubscriptionStatusMapper.getInstance().mapToAPIStatus(odcSubscription.status), direction);
        }

        public Subscription[] mapToAPISubscription(OptiClient.RemoteControlObjects.Subscription[] odcSubscriptions, Subscription.Direction direction)
        {
            // A null array returns an empty array, so a missing list and an empty list look the
            // same to the caller. Output positions match input positions.
            if (odcSubscriptions == null)
                return new Subscription[0];

            Subscription[] apiSubscriptions = new Subscription[odcSubscriptions.Length];
            for (int i = 0; i < odcSubscriptions.Length; i++)
                apiSubscriptions[i] = mapToAPISubscription(odcSubscriptions[i], direction);

            return apiSubscriptions;
        }

        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private static readonly SubscriptionMapper INSTANCE = new SubscriptionMapper();
    }
}
