/*
 * Runs Task objects one at a time, in queue order, on a dedicated background thread. Enqueue adds
 * to a synchronized queue and pulses its SyncRoot. Run waits on that monitor, takes one item under
 * the lock and hands it to HandleTask outside the lock. HandleTask arms a one-shot timer, and if a
 * task is still running when it fires, HandleClientTimeout cancels it, aborts its thread and
 * starts a replacement worker. Start must be called before tasks run. Shutdown cancels pending
 * tasks, stops the thread and leaves a fresh unstarted one, so Start works again.
 */
using System;
using System.Text;
using System.Collections;
using System.Threading;

namespace Siemens.OptiClient.SharedServices
{
    //
    // Worker Thread, common code used by both Consumer and Module sides
    //
    public class WorkerThread
    {
        //
        // Trace category
        //
        protected string              traceCategory;
        /// <summary>
        /// Kept so Shutdown can give the replacement thread it builds the same priority.
        /// </summary>
        protected ThreadPriority      threadPriority;

        //
        // Processor of Tasks
        //
        protected Thread              taskProcessor;
        /// <summary>
        /// Thread running the current HandleTask call. HandleClientTimeout aborts it and compares
        /// it with taskProcessor to decide whether a new worker is needed. Only one task can be
        /// tracked at a time.
        /// </summary>
        protected Thread              curTaskProcessor;
        /// <summary>
        /// Wrapped by Queue.Synchronized, yet every access that must be atomic with a wait or pulse
        /// still locks SyncRoot, the monitor Run waits on.
        /// </summary>
        protected Queue               taskQueue;
        /// <summary>
        /// Volatile, so the worker loop sees a false set by Stop on another thread. While it is
        /// false, queued and newly enqueued tasks are cancelled instead of run.
        /// </summary>
        [System.CLSCompliant(false)]
        protected volatile bool       proceed;
        [System.CLSCompliant(false)]
        protected volatile bool       started;

        /// <summary>
        /// The task currently under the hang timer, or null when none is running. It is read and
        /// written only while holding the clientTimer lock.
        /// </summary>
        protected Task                clientMsg;
        protected TimerCallback       clientTimerHandler;
        protected Timer               clientTimer;

        /// <summary>
        /// Milliseconds a single task may run before HandleClientTimeout fires: 30 seconds.
        /// </summary>
        private const int             maxTimeToSend     = 30000;
        /// <summary>
        /// Milliseconds HandleClientTimeout waits for an aborted thread to end: two minutes.
        /// </summary>
        private const int             maxTimeToAbort    = 120000;

        //
        // Initialize the worker thread
        //
        public WorkerThread(string traceCategory, ThreadPriority priority)
        {
            this.traceCategory = traceCategory;
            threadPriority = priority;

            proceed = true;
            started = false;
            // Enqueue may be called before Start. Such tasks stay queued, and Run takes them on
            // its first pass because the count is then non-zero and it does not wait.
            taskQueue = Queue.Synchronized(new Queue());

            taskProcessor = new Thread(new ThreadStart(Run));
            // A background thread does not keep the process alive, so a worker that is never shut
            // down does not hold up exit.
            taskProcessor.IsBackground = true;
            taskProcessor.Priority = priority;
            taskProcessor.Name = string.Format("{0}.workerThread", traceCategory);

            clientTimerHandler = new TimerCallback(HandleClientTimeout);
            // Created disabled, with infinite due time and period; only HandleTask arms it.
            clientTimer = new Timer(clientTimerHandler, clientMsg, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Defaults the worker to BelowNormal priority.
        /// </summary>
        public WorkerThread(string traceCategory)
            : this(traceCategory, ThreadPriority.BelowNormal)
        {
        }

        //
        // Stop all tasks, destroy the task queue and shut down the worker thread
        //
        private void Stop()
        {
            // Holding SyncRoot means the worker is either waiting or outside the lock, so it
            // cannot dequeue between the flag change and the clear.
            lock (taskQueue.SyncRoot)
            {
                proceed = false;

                // Abort outstanding requests
                IEnumerator enumerator = taskQueue.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ((Task) enumerator.Current).Cancel();  // Need to notify clients that task has been cancelled
                }
                taskQueue.Clear();

                // Wakes Run if it is blocked in Wait. It then finds an empty queue and a false
                // proceed, and leaves its loop.
                Monitor.Pulse(taskQueue.SyncRoot);
            }
        }

        //
        // Start and stop our tasks
        //
        public virtual void Start()
        {
            // Repeated calls are ignored while started. A Thread object cannot be started twice,
            // which is why Shutdown builds a new one.
            if (! started)
            {
                taskProcessor.Start();
                started = true;
            }
        }

        public virtual void Shutdown()
        {
            if (started)
            {
                if (Trace.Active)
                {
                    Trace.WriteLine(traceCategory, "WorkerThread.Shutdown", "");
                }
                if (taskProcessor.IsAlive)
                {
                    try
                    {
                        Stop();

                        // Gives the worker five seconds to finish its current task and exit. The
                        // mask test below is true only when the thread is neither Unstarted nor
                        // Stopped, and only then is it aborted.
                        taskProcessor.Join(5000);
                        if ((taskProcessor.ThreadState & (ThreadState.Unstarted | ThreadState.Stopped)) == 0)
                        {
                            taskProcessor.Abort();
                        }
                    }
                    catch (Exception e)
                    {
                        if (Trace.Active)
                        {
                            Trace.WriteLine(traceCategory, "WorkerThread.Shutdown", "Exception while shutting down: ", e.ToString());
                        }
                    }
                }

                //
                // Reset our worker thread
                //
                taskProcessor = null;
                // Swaps in a fresh unstarted thread and resets both flags, so Start can run the
                // worker again and Enqueue accepts tasks again. This happens even when the old
                // thread had already ended.
                taskProcessor = new Thread(new ThreadStart(Run));
                taskProcessor.IsBackground = true;
                taskProcessor.Priority = threadPriority;
                taskProcessor.Name = string.Format("{0}.workerThread", traceCategory);

                started = false;
                proceed = true;
            }
        }


        //
        // Processor thread
        //
        protected virtual void Run()
        {
            Task item = null;

            Trace.WriteLine(traceCategory, "WorkerThread", "Run (E)");

            try
            {
                // Each pass handles at most one item. proceed is checked again after the lock
                // because Stop may run between the dequeue and the handling.
                while (proceed)
                {
                    //
                    // Wait for a signal that there is work available
                    //
                    lock (taskQueue.SyncRoot)
                    {
                        if (taskQueue.Count == 0) // Guard against spurious wakeup
                        {
                            // Wait releases SyncRoot until a Pulse from Enqueue or Stop. The count
                            // is checked again on waking, since after Stop the queue is empty.
                            Monitor.Wait(taskQueue.SyncRoot);
                            if (taskQueue.Count > 0)
                            {
                                item = (Task) taskQueue.Dequeue();
                            }
                            else
                            {
                                item = null;    // Spurious wakeup, nothing to do
                            }
                        }
                        else
                        {
                            item = (Task) taskQueue.Dequeue();
                        }
                    } // end of lock - DO NOT handle items within the lock ...
                    //
                    // Check if we're still active
                    //
                    if (! proceed)
                    {
                        // An item dequeued just before Stop ran was not in the queue that Stop
                        // cancelled, so it gets its Cancel call here.
                        if (item != null)
                        {
                            item.Cancel();
                        }
                        break;
                    }

                    //
                    // Handle the item
                    //
                    if (item != null)
                    {
                        // Runs on this thread outside the lock, so Enqueue callers never wait for
                        // a task to finish.
                        HandleTask(item);
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // Aborts from Shutdown or HandleClientTimeout land here. The platform raises
                // ThreadAbortException again at the end of HandleTask's catch, so the loop ends
                // and this thread exits.
                if (Trace.Active)
                {
                    Trace.WriteLine(traceCategory, "WorkerThread", "ThreadAbortException - Thread Aborted");
                }
            }
            catch (Exception e)
            {
                // Any other exception also ends the loop, so no further tasks run on this thread.
                if (Trace.Active)
                {
                    Trace.WriteLine(traceCategory, "WorkerThread", "Exception while running Worker thread: ", e.ToString());
                }
            }
            finally
            {
                Trace.WriteLine(traceCategory, "WorkerThread", "Run (L)");
            }
        }


        //
        // Add a task to the taskQueue
        //
        public virtual void Enqueue(Task request)
        {
            lock (taskQueue.SyncRoot)
            {
                // From Stop until Shutdown resets the flag, requests are refused and cancelled at
                // once, under the same lock, instead of being queued.
                if (proceed)
                {
                    taskQueue.Enqueue(request);
                    Monitor.Pulse(taskQueue.SyncRoot);
                }
                else
                {
                    request.Cancel();  // Need to notify client that task has been aborted
                }
            }
        }

        /// <summary>
        /// Cancels and drops every queued task like Stop, but leaves proceed true and does not
        /// pulse, so the worker keeps running and later Enqueue calls are still accepted.
        /// </summary>
        protected void ClearTasks()
        {
            lock (taskQueue.SyncRoot)
            {
                // Abort outstanding requests
                IEnumerator enumerator = taskQueue.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ((Task) enumerator.Current).Cancel();  // Need to notify clients that task has been cancelled
                }

                taskQueue.Clear();
            }
        }

        /// <summary>
        /// Public and virtual, so it may run on a thread other than the worker. curTaskProcessor
        /// then records that thread, and a timeout aborts it without replacing the worker.
        /// </summary>
        public virtual void HandleTask(Task task)
        {
            //
            // Cancel and return if we're no longer active
            //
            if (! proceed)
            {
                // Covers a task that reaches HandleTask after proceed has gone false.
                task.Cancel();
                return;
            }

            //
            // Save the thread currently handling a client msg - in case we're asked to abort
            // Watch out that only one task can be handled at a time!
            //
            curTaskProcessor = Thread.CurrentThread;

            try
            {
                //
                // Start a timer to handle the case where a client hangs
                //
                lock (clientTimer)
                {
                    clientMsg = task;
                    // One-shot: due in 30000 ms with no period. Setting clientMsg and arming the
                    // timer under one lock means a firing timer sees the task it was armed for.
                    clientTimer.Change(maxTimeToSend, Timeout.Infinite);
                }

                // Exceptions from the task are logged and swallowed, so one failing task does not
                // end the worker loop.
                task.Handle();
            }
            catch (ThreadAbortException)
            {
                if (Trace.Active)
                {
                    Trace.WriteLine(traceCategory, "WorkerThread", "HandleSendRequest(): Task '", task.GetType().ToString(), "' Thread Aborted");
                }
            }
            catch (Exception e)
            {
                if (Trace.Active)
                {
                    Trace.WriteLine(traceCategory, "WorkerThread", "HandleSendRequest(): Task '", task.GetType().ToString(), "' caused an exception: ", e.ToString());
                }
            }
            finally
            {
                // Disarms the timer and clears clientMsg whether the task returned, threw or was
                // aborted. A timer callback already waiting on this lock then finds null and
                // returns.
                lock (clientTimer)
                {
                    clientTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    clientMsg = null;
                }
            }
        }

        //
        // Abort thread processing the current client's message
        // Start a new thread to start the task in the queue
        //
        protected void HandleClientTimeout(object state)
        {
            bool restarted = true;

            lock (clientTimer)
            {
                // Null means the task finished after the timer fired but before this callback took
                // the lock, so nothing is aborted.
                if (clientMsg == null)
                {
                    return;
                }

                if (Trace.Active)
                {
                    Trace.WriteLine(traceCategory, "WorkerThread", "Timeout processing task '", clientMsg.GetType().ToString(), "'.  Restarting WorkerThread.");
                }

                // The task gets Cancel before its thread is aborted.
                clientMsg.Cancel();
                clientTimer.Change(Timeout.Infinite, Timeout.Infinite);
                clientMsg = null;

                // True when the hung task ran on the worker thread itself. If it ran on another
                // caller of HandleTask, that thread is aborted but the worker is left alone. The
                // abort is issued inside the lock; the join below is not.
                restarted = (taskProcessor == curTaskProcessor);

                Trace.WriteLine(traceCategory, "WorkerThread", "HandleClientTimeout: RequestProcessor.Abort");
                curTaskProcessor.Abort();
            }

            //
            // Allow timed out request to leave proceed loop
            //
            if (! curTaskProcessor.Join(maxTimeToAbort))
            {
                // If the thread has not ended after two minutes, only a trace line is written, and
                // the replacement below is still started.
                if (Trace.Active)
                {
                    Trace.WriteLine(traceCategory, "WorkerThread", "RequestProcessor abort timed out.");
                }
            }

            //
            // Reset our worker thread if the timed out request was processed by the current worker thread
            //
            if (restarted)
            {
                // The new thread runs Run over the same queue, so tasks queued during the hang are
                // picked up; started stays true.
                taskProcessor = null;
                taskProcessor = new Thread(new ThreadStart(Run));
                taskProcessor.IsBackground = true;
                taskProcessor.Name = string.Format("{0}.workerThread", traceCategory);
                taskProcessor.Start();
            }
        }


        //
        // Handy tracing inner class
        //
        private static class Trace
        {
            public static bool Active
            {
                get
                {
                    return Siemens.Diagnostics.Trace.Active;
                }
            }

            /// <summary>
            /// Builds "[className] " followed by each argument's text with no separators. For
            /// example, className WorkerThread with the argument "Run (E)" gives "[WorkerThread]
            /// Run (E)". The result is passed to the diagnostics trace with the category. It checks
            /// Active itself, so callers that skip the check still write nothing when tracing is
            /// off.
            /// </summary>
            public static void WriteLine(string category, string className, params object[] args)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("[");
                    sb.Append(className);
                    sb.Append("] ");

                    // A null params array, from an explicit null argument, yields only the
                    // bracketed class name.
                    if (args != null)
                    {
                        foreach (object arg in args)
                        {
                            sb.Append(arg);
                        }
                    }

                    Siemens.Diagnostics.Trace.WriteLine(sb.ToString(), category);
                }
            }
        }
    }
}
