/*
 * Three task listeners turn the task framework's success, failure and stop callbacks into single
 * events. The create and delete listeners carry the entry they act on. They report it with a
 * success flag and, on failure, a message. The create listener first stores the task result as the
 * entry's observation id. The get listener reports the observations it read, or null when the task
 * fails or stops.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.TellMeWhen
{
    /// <summary>
    /// Shared by the create and delete listeners: the success flag, a message that is set only on
    /// failure, and the entry concerned.
    /// </summary>
    delegate void EntryTaskCompletedDelegate(bool success, string failMessage, Entry observation);

    /// <summary>
    /// Reports the end of a create task for one entry; on success the entry takes the new observation id.
    /// </summary>
    class CreateObservationTaskListener : TaskExecutionListener
    {
        private readonly Entry entry;
        public event EntryTaskCompletedDelegate TaskCompleted;

        public CreateObservationTaskListener(Entry entry)
        {
            this.entry = entry;
        }

        public void onExecutionSucceeded(object result)
        {
            // A result that is not a string sets the id to null. The entry is changed in place, so
            // every holder of this Entry object sees the new id.
            entry.ObservationId = result as string;
            TaskCompleted?.Invoke(true, null, entry);
        }

        public void onExecutionFailed(Exception exception)
        {
            // A null exception gives a null message, the same as on success.
            TaskCompleted?.Invoke(false, exception == null ? null : exception.Message, entry);
        }

        public void onExecutionStopped(int attempts)
        {
            // For example, a task stopped after 3 attempts reports "Stopped after 3 attempts".
            TaskCompleted?.Invoke(false, "Stopped after " + attempts + " attempts", entry);
        }
    }

    /// <summary>
    /// Reports the end of a delete task for one entry.
    /// </summary>
    class DeleteObservationTaskListener : TaskExecutionListener
    {
        private readonly Entry entry;
        public event EntryTaskCompletedDelegate TaskCompleted;

        public DeleteObservationTaskListener(Entry entry)
        {
            this.entry = entry;
        }

        public void onExecutionSucceeded(object result)
        {
            // The result is not read; the entry is passed back unchanged.
            TaskCompleted?.Invoke(true, null, entry);
        }

        public void onExecutionFailed(Exception exception)
        {
            TaskCompleted?.Invoke(false, exception == null ? null : exception.Message, entry);
        }

        public void onExecutionStopped(int attempts)
        {
            TaskCompleted?.Invoke(false, "Stopped after " + attempts + " attempts", entry);
        }
    }

    /// <summary>
    /// Reports the observations read by a get task; a failed or stopped task reports none.
    /// </summary>
    class GetObservationsTaskListener : TaskExecutionListener
    {
        public delegate void ObservationsDelegate(bool success, Observation[] observations);
        public event ObservationsDelegate TaskCompleted;

        public void onExecutionSucceeded(object result)
        {
            // A result of any other type still reports success, but with a null array.
            TaskCompleted?.Invoke(true, result as Observation[]);
        }

        public void onExecutionFailed(Exception exception)
        {
            TaskCompleted?.Invoke(false, null);
        }

        public void onExecutionStopped(int attempts)
        {
            TaskCompleted?.Invoke(false, null);
        }
    }
}
