/*
 * Starts and stops the ODC process through a LifecycleDelegate from LifecycleDelegateFactory. Once
 * the IPC endpoint is started, a background thread polls the process status and asks the delegate
 * to start the process whenever it reports NOT_RUNNING. The stopped flag links the two parts:
 * startIpcEndpoint clears it and creates the thread, the thread loops while it stays false, and
 * stopIpcEndpoint sets it and aborts the thread. Every public method uses the same lock, so calls
 * from different threads do not interleave.
 */
using System.Threading;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Windows;

namespace Siemens.NorsaRio.Sdk.Osc.Lifecycle
{
    class LifecycleObserver : Lifecycle
    {
        private const int STARTUP_DELAY = 1000;
        private const int CHECK_DELAY = 10000;

        private static LogDispatcher log = LogDispatcher.Instance;

        private LifecycleDelegate lifecycleDelegate;
        private Thread observerThread;
        /// <summary>
        /// Replaced from configuration each time the endpoint starts, before the thread can read
        /// it, so the constant is only the initial value.
        /// </summary>
        private int startupDelay = STARTUP_DELAY;
        /// <summary>
        /// Starts true, so the first startIpcEndpoint call creates the thread.
        /// </summary>
        private bool stopped = true;
        private object locker = new object();
        public LifecycleObserver()
        {
            lifecycleDelegate = LifecycleDelegateFactory.getInstance();
        }

        public void start()
        {
            start(true);
        }

        public void start(bool startOfIpcEndpoint)
        {
            lock (locker)
            {
                if (lifecycleDelegate != null)
                {
                    // Starts the process with false; restarts from the watchdog pass true.
                    lifecycleDelegate.start(false);
                }
            }

            if (startOfIpcEndpoint)
            {
                startIpcEndpoint();
            }
        }

        public void startIpcEndpoint()
        {
            lock (locker)
            {
                if (stopped)
                {
                    stopped = false;
                    SdkConfiguration c = ConfigurationManager.getInstance();
                    startupDelay = c.odc.startupDelay;

                    // A thread that is still alive, for example after a quick stop and restart, is
                    // kept and sees stopped as false again, so no second thread is started.
                    if (observerThread == null || (observerThread != null && !observerThread.IsAlive))
                    {
                        log.info("Create and start LifecycleObserverThread");

                        observerThread = new Thread(new ThreadStart(runObserver))
                        {
                            Name = "LifecycleObserverThread"
                        };
                        observerThread.SetApartmentState(ApartmentState.MTA);
                        // A background thread does not keep the application from exiting.
                        observerThread.IsBackground = true;
                        observerThread.Start();
                    }
                }
            }
        }

        public void stopIpcEndpoint()
        {
            lock (locker)
            {
                if (!stopped)
                {
                    stopped = true;
                    try
                    {
                        // Exceptions from Abort are swallowed; stopped is already true, so a
                        // thread that keeps running leaves its loop the next time it checks the
                        // flag.
                        observerThread.Abort();
                    }
                    catch (System.Exception)
                    {
                        /* nothing to do*/
                    }
                }
            }
        }

        /// <summary>
        /// Stops the watchdog before the process, so a later check cannot find the process not
        /// running and start it again.
        /// </summary>
        public void stop()
        {
            //stop port
            stopIpcEndpoint();

            //stop odc lifecycle
            lock (locker)
            {
                if (lifecycleDelegate != null)
                {
                    lifecycleDelegate.stop();
                }
            }
        }

        private void runObserver()
        {
            log.info("LifecycleObserverThread is running");

            try
            {
                Thread.Sleep(startupDelay);
            }
            catch (System.Exception)
            {
                /* nothing to do*/
            }

            // Example: with a configured startupDelay of 1000 ms, the first check runs about 1 s
            // after the start, then every 10 s plus the time each check takes.
            while (!stopped)
            {
                checkLifecycle();

                try
                {
                    Thread.Sleep(CHECK_DELAY);
                }
                catch (System.Exception)
                {
                    /* nothing to do*/
                }
            }

            log.info("LifecycleObserverThread is terminating");
        }

        private void checkLifecycle()
        {
            try
            {
                log.debug("Check ODC life cycle");
                // Only NOT_RUNNING triggers a start; an exception from the status query is caught
                // below, so the loop keeps running.
                if (lifecycleDelegate.getProcessStatus() == ProcessStatus.NOT_RUNNING)
                {
                    // In this mode the process is only reported, never started.
                    if (Utils.IsPridaLorUcConnector)
                    {
                        log.info("ODC is not running");
                        return;
                    }

                    log.info("ODC not started: start ODC");

                    if (lifecycleDelegate != null)
                    {
                        // A failed start is logged apart from a failed status query.
                        try
                        {
                            if (lifecycleDelegate != null)
                            {
                                lifecycleDelegate.start(true);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            log.error("Error starting lifecycle! {0}", ex);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                log.error("Error getting Process Status {0}", ex);
            }
        }

    }
}
