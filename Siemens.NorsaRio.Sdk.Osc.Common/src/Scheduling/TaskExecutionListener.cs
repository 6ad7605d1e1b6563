using System;

namespace Siemens.NorsaRio.Sdk.Osc.Common.Scheduling
{
    /// <summary>
    /// Told the outcome of a Task: exactly one of the three calls, at most once per task.
    /// </summary>
    public interface TaskExecutionListener
    {
        /// <summary>
        /// Invoked when the task has been executed successfully. The result may be null.
        /// </summary>
        void onExecutionSucceeded(Object result);

        /// <summary>
        /// Invoked when the last allowed attempt has failed; e is null if the task was only
        /// rescheduled without an exception.
        /// </summary>
        void onExecutionFailed(System.Exception e);

        /// <summary>
        /// Invoked when the task has been stopped, with the number of attempts made so far.
        /// </summary>
        void onExecutionStopped(int attempts);
    }
}
