namespace Fusion4Office.Outlook.Common.TaskScheduling
{
    using System;

    /// <summary>
    /// A listener gets at most one callback per task, and none after the task is stopped.
    /// </summary>
    public interface TaskExecutionListener
    {
        /**
	 * Invoked whenever a task has been succesfully executed.
	 * <p>
	 * Note that the result is of type {@link Object}, but may be null.
	 * 
	 * @param result
	 */

        void onTaskExecutionSucceeded(Object result);

        /**
         * Invoked whenever a task has failed to be succesfully executed.
         * 
         * @param taskID
         */

        void onTaskExecutionFailed(int internalID, Exception e);
    }
}
