/*
 * Provides a singleton that starts delegates on new background threads and runs delegates from
 * other threads synchronously on the thread that created it. The constructor takes the current
 * thread as the UI thread and builds a hidden form holding a BackgroundWorker. The worker's DoWork
 * parks on an event until Dispose releases it. Its ProgressChanged event is the route that
 * runInUiThread uses to reach the UI thread. The caller blocks until the delegate finishes, and
 * any exception is rethrown on the caller's side.
 */
using System.ComponentModel;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;
using System;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport
{
    // Background thread helper class
    public class ThreadHelper : IDisposable
    {

        /// <summary>
        /// Static logger shared by the helper and its nested BackgroundThread class.
        /// </summary>
        protected static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Wraps one Thread that sleeps for delay milliseconds and then calls the stored delegate.
        /// The constructor used decides whether the delegate takes a parameter.
        /// </summary>
        private class BackgroundThread
        {
            /// <summary>
            /// Passed to Thread.Sleep, so 0 only yields the time slice and -1 blocks forever.
            /// </summary>
            private int delay;
            private ThreadStart method;
            private ParameterizedThreadStart methodWithParameter;
            private Thread thread;
            private object parameter;

            public BackgroundThread(string name, ThreadStart method, int delay)
            {
                this.method = method;
                this.delay = delay;
                // The thread enters worker rather than the delegate itself, so the delay runs
                // first.
                thread = new Thread(new ThreadStart(worker));
                init(name);
            }

            public BackgroundThread(string name, ParameterizedThreadStart methodWithParameter, object parameter, int delay)
            {
                this.methodWithParameter = methodWithParameter;
                this.parameter = parameter;
                this.delay = delay;
                thread = new Thread(new ParameterizedThreadStart(workerWithParameter));
                init(name);
            }

            private void init(string name)
            {
                // ManagedThreadId is already assigned before Start, so a name of "Sync" on thread
                // 12 becomes "Sync-12".
                thread.Name = name + "-" + thread.ManagedThreadId;

                // Apartment state can only be set before the thread starts. A failure is logged,
                // not thrown.
                if (!thread.TrySetApartmentState(ApartmentState.MTA))
                {
                    log.verbose("Could not set appartment state of thread '{0}'", thread.Name);
                }

                // Background threads do not keep the process alive once foreground threads have
                // ended.
                thread.IsBackground = true;

                log.verbose("Background thread '" + thread.Name + "' created");
            }

            public void abort()
            {
                log.debug("Aborting " + thread.Name);
                thread.Abort();
            }

            public void start()
            {
                log.debug("Starting " + thread.Name);
                thread.Start();
            }

            /// <summary>
            /// The argument reaches workerWithParameter through Thread.Start.
            /// </summary>
            public void start(object parameter)
            {
                thread.Start(parameter);
            }

            private void worker()
            {
                Thread.Sleep(delay);
                method();
            }

            private void workerWithParameter(object parameter)
            {
                Thread.Sleep(delay);
                methodWithParameter(parameter);
            }

            public bool isAlive()
            {
                return thread.IsAlive;
            }

            public string getName()
            {
                return thread.Name;
            }

            public Thread getThread()
            {
                return thread;
            }
        }

        // Dummy form which contains BackgroundWorker
        // member reference. Required for InvokeRequired
        // method call from background thread!
        private class ThreadForm : Form
        {
            /// <summary>
            /// Its DoWork holds a pool thread for the helper's lifetime, and its ProgressChanged
            /// carries delegates to the UI thread.
            /// </summary>
            private BackgroundWorker backgroundWorker;

            public ThreadForm()
            {
                backgroundWorker = new BackgroundWorker();
                SuspendLayout();
                // ReportProgress throws InvalidOperationException unless this is true.
                backgroundWorker.WorkerReportsProgress = true;
                backgroundWorker.WorkerSupportsCancellation = true;
                Name = "ThreadForm";
                Text = "ThreadForm";
                ResumeLayout(false);
            }

            /// <summary>
            /// Stops base.Dispose from running more than once when Dispose is called again.
            /// </summary>
            private bool disposed = false;

            protected override void Dispose(bool disposing)
            {
                if (!this.disposed)
                {
                    base.Dispose(disposing);
                }
                disposed = true;
            }

            public BackgroundWorker getWorker()
            {
                return backgroundWorker;
            }
        }

        // ThreadHelper members

        private static ThreadHelper instance = null;
        /// <summary>
        /// When true, runInUiThread neither runs nor posts delegates and returns false.
        /// </summary>
        private bool skipUiTaskExecution;
        /// <summary>
        /// Set by the parked DoWork thread once it ends, and awaited by Dispose.
        /// </summary>
        private AutoResetEvent syncTermThread;
        /// <summary>
        /// Set by the UI-side handler when a posted delegate has finished, and awaited by the
        /// posting caller.
        /// </summary>
        private AutoResetEvent syncUiThread;
        /// <summary>
        /// Releases the parked DoWork thread during Dispose.
        /// </summary>
        private AutoResetEvent syncWorkerThread;
        private ThreadForm threadForm;
        private CultureInfo uiCulture;
        /// <summary>
        /// The thread that first created the singleton, against which callers are compared.
        /// </summary>
        private Thread uiThread;
        /// <summary>
        /// Exception thrown by the last posted delegate, or null. It is guarded by the lock in
        /// runInUiThread.
        /// </summary>
        private Exception uiThreadException;

        // ThreadHelper constructor
        private ThreadHelper()
        {
            log.debug("Creating thread helper");
            // Whichever thread triggers construction becomes the UI thread, and its UI culture
            // becomes the one applied to posted delegates.
            uiThread = Thread.CurrentThread;
            uiCulture = uiThread.CurrentUICulture;
            syncTermThread = new AutoResetEvent(false);
            syncUiThread = new AutoResetEvent(false);
            syncWorkerThread = new AutoResetEvent(false);
            // Creating a control installs a Windows Forms synchronization context on this thread.
            // BackgroundWorker captures that context, so ProgressChanged runs here.
            threadForm = new ThreadForm();
            threadForm.getWorker().DoWork += new DoWorkEventHandler(worker_DoWork);
            threadForm.getWorker().ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            threadForm.getWorker().RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // Handlers are attached before RunWorkerAsync, so DoWork is subscribed when the worker
            // starts.
            threadForm.getWorker().RunWorkerAsync();
        }

        // Get ThreadHelper instance.
        // This method should always be used to access
        // the ThreadHelper service. ThreadHelper object
        // is always created in single thread (UI Thread)
        // context!
        public static ThreadHelper getInstance()
        {
            // The check and creation are not locked, so the first call must complete before other
            // threads call in.
            if (instance == null)
            {
                instance = new ThreadHelper();
            }
            return instance;
        }

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Dispose method. Required to be called when
        // the object is not used anymore (usually in
        // program termination).
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    log.debug("Disposing thread helper");
                    // The worker is released first and then awaited. Closing the events before
                    // that would leave it waiting on a closed handle.
                    syncWorkerThread.Set();
                    syncTermThread.WaitOne();
                    syncTermThread.Close();
                    syncUiThread.Close();
                    syncWorkerThread.Close();
                    threadForm.Dispose();
                }
                log.debug("Thread helper disposed");
            }
            // Set on both paths, so a later call does nothing.
            disposed = true;
        }

        public void setSkipUiTaskExecution(bool skipUiTaskExecution)
        {
            this.skipUiTaskExecution = skipUiTaskExecution;
        }

        public bool isSkipUiTaskExecution()
        {
            return skipUiTaskExecution;
        }

        // Launch method asynchronously in new thread.
        public Thread runInBackground(string name, ThreadStart method)
        {
            // A delay of 0 starts the delegate almost at once.
            BackgroundThread backgroundThread = new BackgroundThread(name, method, 0);
            backgroundThread.start();
            return backgroundThread.getThread();
        }

        public Thread runInBackground(string name, ThreadStart method, int delay)
        {
            BackgroundThread backgroundThread = new BackgroundThread(name, method, delay);
            backgroundThread.start();
            return backgroundThread.getThread();
        }

        public Thread runInBackground(string name, ParameterizedThreadStart method, object parameter)
        {
            BackgroundThread backgroundThread = new BackgroundThread(name, method, parameter, 0);
            backgroundThread.start(parameter);
            return backgroundThread.getThread();
        }

        public Thread runInBackground(string name, ParameterizedThreadStart method, object parameter,
            int delay)
        {
            BackgroundThread backgroundThread = new BackgroundThread(name, method, parameter, delay);
            backgroundThread.start(parameter);
            return backgroundThread.getThread();
        }

        // Launch method synchronously in UI thread with exception rethrow
        public bool runInUiThread(ThreadStart method)
        {
            // Returns true when the delegate ran, and false only when skipping is on.
            bool isExecuted = true;
            if (!skipUiTaskExecution)
            {
                // On the UI thread the delegate runs directly, and its exceptions propagate
                // unwrapped. Posting and waiting here would deadlock, because the handler needs
                // this same thread.
                if (Thread.CurrentThread.Equals(uiThread))
                {
                    method();
                }
                else
                {
                    // Wait for previous job to finish
                    lock (threadForm.getWorker())
                    {
                        // Cleared under the lock, so a previous job's exception is not rethrown.
                        uiThreadException = null;
                        // The percentage is unused, and the delegate travels as UserState.
                        threadForm.getWorker().ReportProgress(0, (object)method);
                        // Returns once the handler's finally block signals, which it does even
                        // when the delegate throws.
                        syncUiThread.WaitOne();
                        if (uiThreadException != null)
                        {
                            // The original exception is kept as InnerException.
                            throw new Exception("Exception in UI thread", uiThreadException);
                        }
                    }
                }
            }
            else
            {
                isExecuted = false;
            }
            return isExecuted;
        }

        #region BACKGROUND THREAD

        // Background worker thread
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            log.debug("Background thread started");
            Thread.CurrentThread.Name = "ThreadHelper.BackgroundWorkerThread";
            // Parks this pool thread until Dispose sets syncWorkerThread.
            syncWorkerThread.WaitOne();
            log.debug("Background worker thread finished");
            // Lets Dispose go on to close the events.
            syncTermThread.Set();
        }
        #endregion

        #region UI THREAD

        // UI thread
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // runInUiThread only ever posts ThreadStart values.
            if (e.UserState is ThreadStart)
            {
                log.debug("Executing ThreadStart delegate");
                // A message filter is installed for the call's duration. Its RetryRejectedCall
                // returns 99 for reject type 2, so those COM calls are retried.
                MessageFilter.Register();
                // Saves the UI thread's current UI culture so it can be restored afterwards.
                CultureInfo cultureWorkerThread = uiThread.CurrentUICulture;
                try
                {
                    // Applies the culture captured at construction while the delegate runs.
                    uiThread.CurrentUICulture = uiCulture;
                    ((ThreadStart)e.UserState)();
                }
                catch (Exception ex)
                {
                    // Kept for the waiting caller to wrap and rethrow.
                    uiThreadException = ex;
                }
                finally
                {
                    // Culture restore and filter revocation happen before the caller is woken.
                    uiThread.CurrentUICulture = cultureWorkerThread;
                    MessageFilter.Revoke();
                    // Signalled last, so the caller reads uiThreadException only after the handler
                    // has finished.
                    syncUiThread.Set();
                }
            }
            else
            {
                log.error("No ThreadStart delegate received to execute");
            }
        }

        /// <summary>
        /// Raised once DoWork returns, which happens only after Dispose releases it.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            log.debug("Worker completed");
        }

        #endregion
    }
}
