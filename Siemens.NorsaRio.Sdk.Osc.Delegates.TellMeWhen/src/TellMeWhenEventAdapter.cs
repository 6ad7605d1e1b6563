/*
 * Implements all three tell-me-when events as empty virtual methods, so a subclass overrides only
 * the events it cares about and ignores the rest.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    public class TellMeWhenEventAdapter : TellMeWhenEventListener
    {
        public virtual void onObservationCreated(string observationId, string observedUser)
        {
        }

        public virtual void onObservationExpired(string observationId, string observedUser)
        {
        }

        public virtual void onObservationConditionMet(string observationId, string observedUser)
        {
        }
    }
}
