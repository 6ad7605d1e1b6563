/*
 * Converts SubscriptionPreference values between the remote-control enum and the API enum, in both
 * directions, through one shared instance. Direct and OnlyIfSubscribed map by name. Every other
 * value falls to Task in either direction, so Task is the fallback on both sides.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    public sealed class SubscriptionPreferenceMapper
    {
        private SubscriptionPreferenceMapper() { }

        public static SubscriptionPreferenceMapper getInstance()
        {
            return INSTANCE;
        }

        public SubscriptionPreference mapToAPIPreference(OptiClient.RemoteControlObjects.SubscriptionPreference odcPreference)
        {
             switch (odcPreference)
             {
                case OptiClient.RemoteControlObjects.SubscriptionPreference.Direct:
                    return SubscriptionPreference.Direct;
                case OptiClient.RemoteControlObjects.SubscriptionPreference.OnlyIfSubscribed:
                    return SubscriptionPreference.OnlyIfSubscribed;
                // Task and any unlisted remote value end up here. A number cast into the enum that
                // matches none of the cases is reported as Task, without an error or a log entry.
                default:
                    return SubscriptionPreference.Task;
             }
        }

        public OptiClient.RemoteControlObjects.SubscriptionPreference mapToODCPreference(SubscriptionPreference apiPreference)
        {
            switch (apiPreference)
            {
                case SubscriptionPreference.Direct:
                    return OptiClient.RemoteControlObjects.SubscriptionPreference.Direct;
                case SubscriptionPreference.OnlyIfSubscribed:
                    return OptiClient.RemoteControlObjects.SubscriptionPreference.OnlyIfSubscribed;
                // Mirrors the default above: Task and any unlisted API value become the remote
                // Task. So Direct, OnlyIfSubscribed and Task each come back unchanged after a
                // round trip.
                default:
                    return OptiClient.RemoteControlObjects.SubscriptionPreference.Task;
            }
        }

        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private static readonly SubscriptionPreferenceMapper INSTANCE = new SubscriptionPreferenceMapper();
    }
}
