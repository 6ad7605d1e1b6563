/*
 * Receives observation lifecycle events, each naming the observation id and the observed user it
 * concerns.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    public interface TellMeWhenEventListener
    {
        void onObservationCreated(string observationId, string observedUser);
        void onObservationExpired(string observationId, string observedUser);
        void onObservationConditionMet(string observationId, string observedUser);
    }
}
