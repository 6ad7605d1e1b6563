/*
 * Relays the desktop client's three observation callbacks (created, condition met and expired) as
 * events. Each event carries the observation id and the observed user. Nothing is raised when no
 * handler is attached.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.TellMeWhen
{
    /// <summary>
    /// Passes the desktop client's observation events on as .NET events.
    /// </summary>
    class SimpleTellMeWhenEventAdapter : TellMeWhenEventAdapter
    {
        public delegate void TMWEventDelegate(string observationId, string userId);

        public event TMWEventDelegate OnCreated;
        public event TMWEventDelegate OnConditionMet;
        public event TMWEventDelegate OnExpired;

        /// <summary>
        /// Arguments pass through unchanged, the id first and the user second.
        /// </summary>
        public override void onObservationCreated(string observationId, string observedUser)
        {
            OnCreated?.Invoke(observationId, observedUser);
        }

        public override void onObservationConditionMet(string observationId, string observedUser)
        {
            OnConditionMet?.Invoke(observationId, observedUser);
        }

        public override void onObservationExpired(string observationId, string observedUser)
        {
            OnExpired?.Invoke(observationId, observedUser);
        }
    }
}
