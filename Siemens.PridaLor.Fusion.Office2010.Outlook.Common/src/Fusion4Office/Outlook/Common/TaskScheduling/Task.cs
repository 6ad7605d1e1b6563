/*
 * Base class for deferred, retryable work run by TaskScheduler. runAfterDelay stamps a time and
 * queues the task, and the scheduler calls run once the delay has passed, but only while
 * isScheduled is true. run counts the attempt and calls the subclass's execute, which reports
 * through onExecutionSucceeded, or through onExecutionFailed or rescheduleTask to be queued again.
 * The listener is notified at most once and is then released; stop also releases it, so a stopped
 * task reports nothing.
 */
namespace Fusion4Office.Outlook.Common.TaskScheduling
{
    using System;
    using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
    using PridaLor.Logger;
    using Trace = System.Diagnostics.Trace;

    public abstract class Task : Runnable
    {
        protected static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;

        /// <summary>
        /// When maxAttempts is 0, onExecutionFailed never gives up and requeues the task after
        /// every failure.
        /// </summary>
        public const int UNLIMITED_ATTEMPTS = 0;

        /// <summary>
        /// Milliseconds to wait after queuing. The scheduler only checks on its one-second timer
        /// ticks, so the real wait can be longer.
        /// </summary>
        private static readonly int DEFAULT_DELAY = 10;

        private int attempts;

        private int maxAttempts;

        private bool scheduled;

        private bool stopped;

        private bool success;

        protected TaskExecutionListener executionListener;

        private DateTime taskCreationTime;

        protected abstract void execute();

        private int delay = DEFAULT_DELAY;

        private object syncLock = new object();

        private Task()
        {
        }

        public Task(int delay, TaskExecutionListener resultListener) : this(delay, UNLIMITED_ATTEMPTS, resultListener)
        {
        }

        /// <summary>
        /// attempts is the retry limit, not a starting count; attempts starts at 0 and grows in
        /// run.
        /// </summary>
        public Task(int delay, int attempts, TaskExecutionListener resultListener)
        {
            this.delay = delay;
            this.maxAttempts = attempts;
            this.executionListener = resultListener;
        }

        public void run()
        {
            try
            {
                // The attempt is counted before execute, so onExecutionFailed, reached from the
                // catch below or from execute itself, compares the updated count with maxAttempts.
                attempts++;
                success = true;
                // Cleared before execute, so the scheduler drops this task unless execute or
                // onExecutionFailed sets it again.
                scheduled = false;
                execute();
            }
            catch (Exception x)
            {
                // An exception from execute counts as a failed attempt with internal ID 0 and goes
                // through the same retry limit.
                onExecutionFailed(0, x);
            }
        }

        public void runAfterDelay()
        {
            try
            {
                scheduled = true;
                // The scheduler measures the delay from this time, so it must be set before the
                // task is added.
                taskCreationTime = DateTime.Now;
                TaskScheduler.addTask(this);
            }
            catch (Exception x)
            {
                Trace.Write("Exception during task scheduling" + x.Message.ToString());
                // TaskScheduler.addTask throws once scheduling is stopped; the task is then
                // stopped so it releases its listener.
                stop();
            }
        }

        public virtual void stop()
        {
            stopped = true;
            success = false;
            scheduled = false;
            // The listener is cleared under the same lock used while notifying it, so a stop from
            // another thread waits for a callback that is already running.
            lock (syncLock)
            {
                if (executionListener != null)
                {
                    executionListener = null;
                }
            }
        }

        /// <summary>
        /// Asks for another try without an exception; this still counts toward maxAttempts, because
        /// run has already counted the attempt.
        /// </summary>
        protected void rescheduleTask()
        {
            //just do a run after the set delay...
            onExecutionFailed(0, null);
        }

        protected void onExecutionFailed(int internalID, Exception e)
        {
            if (stopped)
            {
                return;
            }

            if (e != null)
            {
                log.error("Exception during task execution " + e.Message);
            }

            success = false;
            // With maxAttempts 2, the first failure leaves attempts at 1 and the task is requeued;
            // after the second, attempts is 2, so onTaskExecutionFailed is called and the listener
            // is released.
            if (maxAttempts != UNLIMITED_ATTEMPTS && attempts >= maxAttempts)
            {
                lock (syncLock)
                {
                    if (executionListener != null)
                    {
                        executionListener.onTaskExecutionFailed(internalID, e);
                        executionListener = null;
                    }
                }
                return;
            }

            try
            {
                // The requeue gets a fresh timestamp, so each retry waits the full delay again.
                scheduled = true;
                taskCreationTime = DateTime.Now;
                TaskScheduler.addTask(this);
            }
            catch (Exception x)
            {
                Trace.Write("Exception during task scheduling: " + x.Message);
                stop();
            }
        }

        protected void onExecutionSucceeded(object result)
        {
            if (stopped)
            {
                return;
            }

            success = true;
            scheduled = false;
            lock (syncLock)
            {
                if (executionListener != null)
                {
                    executionListener.onTaskExecutionSucceeded(result);
                    executionListener = null;
                }
            }
        }

        /// <summary>
        /// Returns true if and only if this task is scheduled to be executed at a later time.
        /// </summary>
        /// <returns></returns>
        public bool isScheduled()
        {
            return scheduled;
        }

        /// <summary>
        /// Returns true if and only if this task has been succesfully completed.
        /// </summary>
        /// <returns></returns>
        public bool isSuccessful()
        {
            return success;
        }

        /// <summary>
        /// Returns the number of execution attempts so far for this task.
        /// </summary>
        /// <returns></returns>
        public int getAttempts()
        {
            return attempts;
        }

        /// <summary>
        /// Returns the maximum number of execution attempts, or UNLIMITED_ATTEMPTS.
        /// </summary>
        /// <returns></returns>
        public int getMaxAttempts()
        {
            return maxAttempts;
        }

        /// <summary>
        /// Returns the time when this task was created.
        /// </summary>
        /// <returns></returns>
        internal DateTime getCreationTime()
        {
            // Only set when the task is queued; before runAfterDelay it holds the default
            // DateTime.
            return taskCreationTime;
        }

        /// <summary>
        /// Returns the delay (in milliseconds) before this task can be executed.
        /// </summary>
        /// <returns></returns>
        internal int getDelay()
        {
            return delay;
        }
    }
}
