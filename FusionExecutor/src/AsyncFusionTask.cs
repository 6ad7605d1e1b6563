/*
 * Runs the Fusion client connection on a background thread and records the outcome as one of three
 * statuses, which callers read after joining that thread. connect starts the thread, and the
 * thread calls FusionClient.connect and sets CONNECTED or LICENSED depending on whether a license
 * type is known. Exceptions are retried after a pause, while a false return from connect ends at
 * DISCONNECTED. getStatus and waitConnect both block on the thread, so connect has to be called
 * first. disconnect resets the status and closes the static FusionClient connection.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Siemens.NorsaRio.Sdk.Osc.Delegates.License;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class AsyncFusionTask
    {
        private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;

        public enum FusionStatus { DISCONNECTED, CONNECTED, LICENSED };

        /// <summary>
        /// Written by the worker thread and read by getStatus after Join, which ensures the caller
        /// sees the final write.
        /// </summary>
        private FusionStatus statusField = FusionStatus.DISCONNECTED;

        private Thread fusionThreadField = null;

        /// <summary>
        /// Passed to FusionClient.connect. The connect overload that takes a flag sets it before
        /// the thread starts, so the thread sees the chosen value.
        /// </summary>
        private bool retrieveProfile = true;

        public AsyncFusionTask()
        {
        }

        /// <summary>
        /// Blocks until the connect thread finishes, so the returned status is the final result
        /// rather than the initial DISCONNECTED. The thread field is only assigned in connect, so
        /// connect must have been called first.
        /// </summary>
        public FusionStatus getStatus()
        {
            fusionThreadField.Join();
            return statusField;
        }

        public void connect(bool retrieveProfile)
        {
            this.retrieveProfile = retrieveProfile;
            this.connect();

        }

        public void connect()
        {
            log.info("AsyncFusionTask.connect() called.");

            fusionThreadField = new Thread(new ThreadStart(connectFusionClient));
            // A background thread does not keep the process alive if a connect attempt hangs.
            fusionThreadField.IsBackground = true;
            fusionThreadField.Name = "Asyncronous Fusion Connect Thread " + fusionThreadField.ManagedThreadId.ToString();
            fusionThreadField.Start();
        }

        /// <summary>
        /// Worker body. Only an exception causes a retry: each one is logged, then the thread
        /// sleeps 5 seconds and increments retryCounter. Retrying continues while the counter is at
        /// most 10, so at most 11 attempts are made. For example, eleven failures push the counter
        /// from 1 to 11 and the loop stops after about 55 seconds of sleep. A false return ends the
        /// loop at once through disconnect.
        /// </summary>
        private void connectFusionClient()
        {
            log.info("AsyncFusionTask.connectFusionClient() called.");
            int retryCounter = 0;

            bool retryConnect = false;
            bool tryConnect = false;
            do
            {
                try
                {
                    // Cleared at the start of each attempt so that only an exception in this
                    // attempt requests another one.
                    retryConnect = false;

                    if (FusionClient.connect(retrieveProfile))
                    {
                        // An UNKNOWN license type means connected but unlicensed and is reported
                        // as CONNECTED. Any other type counts as LICENSED.
                        if (FusionClient.getLicenseType() == Delegates.License.LicenseType.UNKNOWN)
                        {
                            statusField = FusionStatus.CONNECTED;
                        }
                        else
                        {
                            statusField = FusionStatus.LICENSED;
                        }
                    }
                    else
                    {
                        this.disconnect();
                    }
                }
                catch (Exception exc)
                {
                    log.error("Exception occured when try establish Connection to Fusion Client:  {0}", exc);

                    log.debug("Request to try again [" + retryCounter + "]");
                    Thread.Sleep(5000);
                    retryCounter++;
                    retryConnect = true;
                }

                if(retryConnect) // " if(retryConnect == true)" bedeutet das gleiche wie " if(retryConnect) "
                {
                    if (retryCounter <= 10)
                    {
                        tryConnect = true;
                    }
                    else
                    {
                        tryConnect = false;
                    }
                }
                else
                {
                    tryConnect = false;
                }
             }
            while (tryConnect);

            // Still true only when the last attempt threw and the retry limit was passed.
            if (retryConnect)
            {
                log.error("AsyncFusionTask Fail after Try " + retryCounter + " times.");
                this.disconnect();
                statusField = FusionStatus.DISCONNECTED;
            }
        }

        public LicenseType getLicense()
        {
            return FusionClient.getLicenseType();
        }

        public LicenseProfile getProfile()
        {
            return FusionClient.getLicenseProfile();
        }

        /// <summary>
        /// Unlike getStatus, this does nothing when the thread was never started.
        /// </summary>
        public void waitConnect()
        {
            log.info("AsyncFusionTask.waitConnect() called.");
            if (fusionThreadField != null)
            {
                fusionThreadField.Join();

                log.debug("Fusion Task joined.");
            }
        }

        /// <summary>
        /// Called from the worker thread after a refused connect, or from the task that owns this
        /// object.
        /// </summary>
        public void disconnect()
        {
            log.info("AsyncFusionTask.disconnect() called.");
            statusField = FusionStatus.DISCONNECTED;
            FusionClient.disconnect();
        }
    }
}
