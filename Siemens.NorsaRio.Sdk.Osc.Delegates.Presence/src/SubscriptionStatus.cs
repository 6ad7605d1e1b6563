/*
 * Subscription status values. The last six members are aliases: Subscribe, ACTIVE and SUBSCRIBED
 * equal SUBSCRIPTION_STATUS_ACTIVE, Block equals BLOCKED, PENDING equals the pending value, and
 * NONE equals SUBSCRIPTION_STATUS_ALL.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* SubscriptionStatus enum  */
    public enum SubscriptionStatus {
        SUBSCRIPTION_STATUS_ACTIVE,
        SUBSCRIPTION_STATUS_BLOCKED,
        SUBSCRIPTION_STATUS_PENDING,
        SUBSCRIPTION_STATUS_ALL,
        Cancel,
        Unsubscribe,
        Subscribe = SUBSCRIPTION_STATUS_ACTIVE,
        Block = SUBSCRIPTION_STATUS_BLOCKED,
        ACTIVE = SUBSCRIPTION_STATUS_ACTIVE,
        PENDING = SUBSCRIPTION_STATUS_PENDING,
        SUBSCRIBED = SUBSCRIPTION_STATUS_ACTIVE,
        NONE = SUBSCRIPTION_STATUS_ALL
    }
}
