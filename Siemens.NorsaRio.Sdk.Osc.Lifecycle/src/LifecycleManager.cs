/*
 * Gives every caller the same LifecycleManager through getInstance and forwards each lifecycle
 * call to one static LifecycleObserver, logging the call first. The manager and the observer are
 * each created once, when the type is first initialised, so all callers share one observer state
 * and one watchdog thread.
 */
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Lifecycle
{
    public class LifecycleManager : Lifecycle
    {
        /*singleton*/
        private static LogDispatcher log = LogDispatcher.Instance;
        private static readonly LifecycleManager INSTANCE = new LifecycleManager();
        /// <summary>
        /// Static and readonly, so the observer, and the delegate it fetches in its constructor,
        /// cannot be replaced for the life of the process.
        /// </summary>
        private static readonly LifecycleObserver observer = new LifecycleObserver();

        /// <summary>
        /// Private, so getInstance is the only way to reach the manager.
        /// </summary>
        private LifecycleManager()
        {
        }

        public static LifecycleManager getInstance()
        {
            return INSTANCE;
        }

        public void start()
        {
            //start observer
            log.info("Start lifecycle observer");

            observer.start();
        }

        public void start(bool startIpcEndpoint)
        {
            //start observer
            log.info("Start lifecycle observer with startIpcEndpoint: " + startIpcEndpoint);

            observer.start(startIpcEndpoint);
        }

        public void startIpcEndpoint()
        {
            //start observer
            log.info("Start IPC Endpoint");

            observer.startIpcEndpoint();
        }

        public void stopIpcEndpoint()
        {
            //stop observer
            log.info("Stop IPC Endpoint");

            observer.stopIpcEndpoint();
        }

        public void stop()
        {
            //stop observer
            log.info("Stop lifecycle observer");

            observer.stop();
        }
    }
}
