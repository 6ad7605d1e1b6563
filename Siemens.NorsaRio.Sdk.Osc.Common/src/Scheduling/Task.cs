using PridaLor.Logger;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Common.Scheduling
{
    /// <summary>
    /// A task can be retried after a failure. The listener is notified at most once, because every
    /// notification clears it.
    /// </summary>
    public abstract class Task : Runnable
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public const int UNLIMITED_ATTEMPTS = 0;
        private static readonly int DEFAULT_DELAY = 60; // default delay for rescheduling is 60sec

        /// <summary>
        /// The delay is in seconds and is measured by the scheduler from the time taken at each
        /// scheduling.
        /// </summary>
        private int delay = DEFAULT_DELAY;
        private int attempts = 0;
        /// <summary>
        /// 0 means unlimited attempts. For example, with 3 the task is rescheduled after failed
        /// attempts 1 and 2, and after the third failure the listener gets onExecutionFailed.
        /// </summary>
        private int maxAttempts = 0;
        private bool scheduled = false;
        private bool stopped = false;
        private bool success = false;
        private object syncLock = new Object();
        private DateTime taskCreationTime;

        protected TaskExecutionListener executionListener = null;

        private Task() { } // no default, attempts always needed

        public Task(int delay, TaskExecutionListener resultListener)
            : this(delay, 0, resultListener) { }

        /// <param name="delay">the delay for the execution of the task. if 60, the task will get executed 
        /// after 60 seconds</param>
        /// <param name="attempts">maximum number of attempts to execute this task. if 0, it will
        /// be endlessly executed until really successful</param>
        public Task(int delay, int attempts, TaskExecutionListener resultListener)
        {
            this.delay = delay;
            this.maxAttempts = attempts;
            this.executionListener = resultListener;
        }

        /// <summary>
        /// Runs the task immediately without delay.
        /// Don't use it if task has been scheduled by a scheduler!
        /// </summary>
        public void run()
        {
            try
            {
                // Attempts are counted only here, so a task retried by the scheduler must pass
                // through run.
                attempts++;
                // Success is assumed before execute runs. execute must call rescheduleTask or
                // onExecutionFailed to report a failure and onExecutionSucceeded to notify the
                // listener.
                success = true;
                scheduled = false;
                execute();
            }
            catch (System.Exception e)
            {
                onExecutionFailed(e);
            }
        }

        /// <summary>
        /// Runs the task within the specified delay which got passed in the constructor.
        /// Don't use it if task has been scheduled by a scheduler!
        /// </summary>
        public void runAfterDelay()
        {
            try
            {
                scheduled = true;
                // The scheduler compares the delay against this time, so it is set before the task
                // is queued.
                taskCreationTime = DateTime.Now; // set base time to check the delay correctly
                TaskScheduler.addTask(this);
            }
            catch (System.Exception e)
            {
                log.error("Exception during task scheduling {0}", e);
                stop();
            }
        }

        public virtual void stop()
        {
            // After stop, later success or failure reports are ignored. The listener receives the
            // number of attempts made so far.
            stopped = true;
            success = false;
            scheduled = false;

            // synchronized
            lock (syncLock)
            {
                if (executionListener != null)
                {
                    executionListener.onExecutionStopped(attempts);
                    executionListener = null;
                }
            }
        }

        protected abstract void execute();

        protected void rescheduleTask()
        {
            // Without an exception, the listener's final onExecutionFailed receives null.
            onExecutionFailed(null);
        }

        protected void onExecutionFailed(System.Exception e)
        {
            // A stopped task is never requeued and never reports again.
            if (stopped)
                return;

            if (e != null)
                log.error("Exception during task execution {0}", e);

            success = false;

            // if endless attempts or not yet reached max attempts return back onto queue
            if ((maxAttempts == UNLIMITED_ATTEMPTS) || (maxAttempts > 0 && attempts < maxAttempts))
            {
                // .. schedule unsuccessfull task again
                try
                {
                    scheduled = true;
                    // The time is reset so that each retry waits a full delay again.
                    taskCreationTime = DateTime.Now; // reset base time to check the delay correctly
                    TaskScheduler.addTask(this);
                }
                catch (System.Exception ex)
                {
                    log.error("Exception during task scheduling {0}", ex);
                    stop();
                }
            }
            else
            {
                // synchronized
                lock (syncLock)
                {
                    if (executionListener != null)
                    {
                        // notify listener about failed attempts
                        executionListener.onExecutionFailed(e);
                        executionListener = null;
                    }
                }
            }
        }

        protected void onExecutionSucceeded(Object result)
        {
            if (stopped)
                return;

            success = true;
            scheduled = false;

            // synchronized
            lock (syncLock)
            {
                // notify result listener at the end of teh execution!
                if (executionListener != null)
                {
                    executionListener.onExecutionSucceeded(result);
                    executionListener = null;
                }
            }
        }

        public bool isScheduled()
        {
            return scheduled;
        }

        public bool isSuccessful()
        {
            return success;
        }

        public int getAttempts()
        {
            return attempts;
        }

        public int getMaxAttempts()
        {
            return maxAttempts;
        }

        internal DateTime getCreationTime()
        {
            return taskCreationTime;
        }

        internal Int32 getDelay()
        {
            return this.delay;
        }
    }
}
