/*
 * Receives the outcome of the listener-taking TellMeWhenDelegate calls: an ExecutionResult, any
 * returned id or observations, and a context object.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    public interface TellMeWhenCallbackListener : CommonCallbackListener
    {
        void onCreateObservation(ExecutionResult result, string observationId, object context);

        void onDeleteObservation(ExecutionResult result, object context);

        void onGetObservations(ExecutionResult result, Observation[] observations, object context);
    }
}
