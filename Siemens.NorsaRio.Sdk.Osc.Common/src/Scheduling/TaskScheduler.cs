namespace Siemens.NorsaRio.Sdk.Osc.Common.Scheduling
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Timers;
    using PridaLor.Logger;
    using Timer = System.Timers.Timer;
    using Trace = System.Diagnostics.Trace;

    /// <summary>
    /// Static singleton that polls every TIMER_INTERVAL ms and runs the queued tasks whose delay
    /// has passed.
    /// </summary>
    public class TaskScheduler
    {
        private static readonly int TIMER_INTERVAL = 1000;
        private static Timer timer;
        private static List<Task> scheduledTasks;
        private static volatile bool running;

        private static bool busy = false;

        protected static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;

        /// <summary>
        /// Built when the type is first used, which starts the timer. The instance also serves as
        /// the lock for busy and running.
        /// </summary>
        private static TaskScheduler INSTANCE = new TaskScheduler();

        private TaskScheduler()
        {
            scheduledTasks = new List<Task>();
            timer = new Timer(TIMER_INTERVAL);
            timer.Elapsed += new ElapsedEventHandler(onTimerElapsed);
            timer.AutoReset = true;
            timer.Enabled = true;
            running = true;
        }

        /// <summary>
        /// attention: since this method is executed by the system timer
        /// it can happen, that it is executed multiple times
        /// in parallel, leading to concurrent access issues
        /// workaround is, to popup the list of current entries
        /// followed by a queue flush if tasks exist
        /// simultaneously multiple (newer..) services are involved to handle the operation...
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void onTimerElapsed(Object source, ElapsedEventArgs e)
        {
            // System.Timers can raise Elapsed at the same time on pool threads, so a tick that
            // overlaps a running one returns at once.
            lock (INSTANCE)
            {
                if (busy)
                {
                    log.warning("Scheduler is busy -> return");
                    return;
                }
                busy = true;
            }

            try
            {
                DateTime now = DateTime.Now;
                if (Thread.CurrentThread.Name == null)
                {
                    Thread.CurrentThread.Name = "TaskScheduler-" + now.ToLongTimeString();
                }

                List<Task> tasks = null;
                lock (scheduledTasks)
                {
                    //operate on a copy (otherwise threads may request a read & write at length on the task list leading to unitiated and unlimited wait..)
                    tasks = new List<Task>(scheduledTasks);
                    scheduledTasks.Clear();
                }

                foreach (Task task in tasks)
                {
                    if (!running)
                    {
                        log.debug("Terminating task execution due to scheduler stop");
                        tasks.Clear();
                        //ATTENTIONL dangerous!!
                        busy = false;
                        return;
                    }

                    // A task runs once creation time plus delay has passed, e.g. creation
                    // 10:00:00.000 with a 100 ms delay runs on the first tick at or after
                    // 10:00:00.100.
                    if ((task.getCreationTime().AddMilliseconds(task.getDelay()) <= now) && task.isScheduled())
                    {
                        try
                        {
                            if (task != null)
                            {
                                log.debug("Run task " + task.GetType().ToString());
                                task.run();
                            }
                        }
                        catch (Exception x)
                        {
                            log.debug("Error while executing task " + task.ToString() + " " + x.Message);
                        }
                    }
                    else
                    {
                        // A task that is not yet due is put back; an unscheduled one is dropped.
                        if (timer.Enabled && task.isScheduled())
                        {
                            lock (scheduledTasks)
                            {
                                scheduledTasks.Add(task);
                            }
                        }
                    }
                }

                /// enabled only if there still are some non executed tasks pending for
                /// execution, else disabled
                ///
                timer.Enabled = scheduledTasks.Count != 0;
                tasks.Clear();
            }
            catch (Exception x)
            {
                log.debug("Error: " + x.Message.ToString());
            }
            busy = false;
        }

        public static void addTask(Task task)
        {
            if (running)
            {
                lock (scheduledTasks)
                {
                    scheduledTasks.Add(task);
                }
                //ensures that we are up and running since there should be at least get a entry in the work queue
                timer.Enabled = true;
            }
            else
            {
                // Task.runAfterDelay catches this and stops the task.
                throw new Exception("Task cannot be scheduled since scheduler is stopped");
            }
        }

        /// <summary>
        /// Starts the scheduling.
        /// </summary>
        public static void startScheduling()
        {
            lock (INSTANCE)
            {
                log.debug("Start scheduling");
                busy = false;
                timer.Enabled = true;
                running = true;
            }
        }

        /// <summary>
        /// Stop any further task execution; all pending tasks are discarded, and
        /// runAfterDelay() on new tasks also does nothing.
        /// </summary>
        public static void stopScheduling()
        {
            lock (INSTANCE)
            {
                // Lock order is INSTANCE, then scheduledTasks; a tick only takes scheduledTasks.
                lock (scheduledTasks)
                {
                    log.debug("Stop scheduling");
                    timer.Enabled = false;
                    running = false;
                    busy = false;
                    foreach (Task task in scheduledTasks)
                    {
                        try
                        {
                            if (task != null)
                            {
                                task.stop();
                            }
                        }
                        catch (Exception x)
                        {
                            log.debug("Error stopping task " + task.ToString() + " " + x.Message);
                        }
                    }
                    scheduledTasks.Clear();
                }
            }
        }
    }
}
