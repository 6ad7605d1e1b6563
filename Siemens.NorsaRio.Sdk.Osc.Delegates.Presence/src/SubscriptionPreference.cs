/*
 * Subscription preference values. None is assigned explicitly, so the six members take the
 * distinct values 0 through 5.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* SubscriptionPreference enum */
    public enum SubscriptionPreference {
        USER_PREFERENCE_BLOCK,
        USER_PREFERENCE_ALLOW,
        USER_PREFERENCE_PROMPT,
        Direct,
        OnlyIfSubscribed,
        Task
    }
}
