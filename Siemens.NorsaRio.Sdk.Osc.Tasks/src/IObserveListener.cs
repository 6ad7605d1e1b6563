/*
 * Callback contract for an observation that either fails with an exception or stops.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public interface IObserveListener
    {
        void onObservationFailed(Exception e);
        void onObservationStopped();
    }
}
