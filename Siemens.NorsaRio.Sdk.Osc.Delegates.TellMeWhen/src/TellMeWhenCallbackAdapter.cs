/*
 * Gives every callback of the listener an empty virtual body, so a caller can subclass it and
 * override only the results it needs; any callback left alone, onFault included, is silently
 * ignored.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    public class TellMeWhenCallbackAdapter : TellMeWhenCallbackListener
    {
        public virtual void onCreateObservation(ExecutionResult result, string observationId, object context)
        {
        }

        public virtual void onDeleteObservation(ExecutionResult result, object context)
        {
        }

        public virtual void onGetObservations(ExecutionResult result, Observation[] observations, object context)
        {
        }

        public virtual void onFault(Exception exception, object context)
        {
        }
    }
}
