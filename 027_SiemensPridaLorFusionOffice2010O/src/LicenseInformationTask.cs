using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// This task retrieves the license information from the server.
    /// </summary>
    internal class LicenseInformationTask:Task
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Necessary in order to get access to the methods from outside of this class while keeping them hidden from the users.
        /// </summary>
        private CallbackAdapter adapter;

        /// <summary>
        /// Data classes to store the result.
        /// </summary>
        private LicenseInformationTaskData data;

        /// <summary>
        /// Sdk delegate to retrieve license information.
        /// </summary>
        private LicenseDelegate license;

        /// <summary>
        /// Guards the delegate reference and the completion calls, so stop() and an SDK callback
        /// cannot clear the delegate or report a result while the other is part way through.
        /// </summary>
        private object syncLock = new object();
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="listener">The listener that wants to get notified.</param>
        public LicenseInformationTask(TaskExecutionListener listener)
            : this(AbstractDelegate.getDefaultRequestTimeoutValue(), 0, listener)
        {
            
        }

                       
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="delay">The initial delay to schedule this task.</param>
        /// <param name="listener">The listener that wants to get notified.</param>
        public LicenseInformationTask(int delay, TaskExecutionListener listener)
            : this(delay, 0, listener)
        {

        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="delay">The initial delay when to execute the task.</param>
        /// <param name="listener">The listener that wants to get notified.</param>
		/// <param name="attempts">The maximum attempts to try. Zero stands for infinite attempts.</param>
        public LicenseInformationTask(int delay, int attempts, TaskExecutionListener listener)
            :base(delay, attempts, listener)
        {
			adapter = new CallbackAdapter(this);
            data = new LicenseInformationTaskData();
            try
            {
                // If this throws, license stays null and the error is only logged; execute() will
                // then throw when it calls getLicense and report that through handleFailure.
                license = LicenseDelegateFactory.getInstance();
            }
            catch (System.Exception e)
            {
                log.error("License Delegate Factory Error. {0}", e);
            }
        }

        /// <summary>
        /// Notification of the failure. No further polling/processing will happen after this.
        /// </summary>
        /// <param name="e">The exception that occured during the processing.</param>
        private void handleFailure(System.Exception e)
        {
            // Taken so that a failure report cannot interleave with stop() or with the success
            // path, which take the same lock.
            lock (syncLock)
            {
                onExecutionFailed(e);
            }
        }

        /// <summary>
        /// Notification of success. No further polling/processing will happen after this.
        /// </summary>
        private void handleSuccess()
        {
            lock (syncLock)
            {
                // The delegate is dropped before the listener hears of success, so the guard in
                // onGetLicense treats any later callback as coming after the task finished.
                removeDelegateLinks();
                onExecutionSucceeded(data);
            }
        }

        /// <summary>
        /// Method to remove the links to the SDK delegates
        /// as soon as they are no longer needed.
        /// This prevents the delegate from responding to requests afterward.
        /// </summary>
        private void removeDelegateLinks()
        {
            license = null;
        }

        /// <summary>
        /// Method that allows the implementing class to execute the task.
        /// </summary>
        protected override void execute()
        {
            try
            {
                string integrationName = "OSC_LYNC";

                log.debug("Retrieving license for " + integrationName);
                // The answer arrives asynchronously on the adapter; execute() returns without
                // waiting for it.
                license.getLicense(integrationName, adapter, null);
            }
			catch(System.Exception e)
			{
				handleFailure(e);
			}
        }

        /// <summary>
        /// Called when the wrapping thread is finished before this task is finished.
        /// This allows the task to do some cleanup tasks.
        /// Beware: This method might be called in other threads. Possible multi-threaded execution like within onSucceded and onFailed()
        /// </summary>
        public override void stop()
        {
            lock (syncLock)
            {
                log.debug("Stopping task");
                // Clearing the delegate here is what onGetLicense checks under the same lock, so a
                // callback that arrives after stop() issues no profile request.
                removeDelegateLinks();
                base.stop();
            }
        }

        #region Private classes

        /// <summary>
        /// Adapter class that implemenst the callback interfaces and passes it through
        /// to its parent.
        /// </summary>
        private class CallbackAdapter : LicenseCallbackAdapter
        {
            LicenseInformationTask parent;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent"></param>
            public CallbackAdapter(LicenseInformationTask parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// Callback method indicating an occurred error during processing of this task.
            /// </summary>
            /// <param name="e">The exception that has occurred.</param>
			/// <param name="context"></param>
            public override void onFault(System.Exception e, object context)
            {
                // An SDKNotAuthorizedException reports nothing to the listener, so in that case
                // the task neither succeeds nor fails through this path.
                if (e is Siemens.NorsaRio.Sdk.Osc.Common.Exception.SDKNotAuthorizedException) // if there is exception from Mutitenancy and license not available then we are not handling that error
                {
                }
                else
                {
                    parent.handleFailure(e);
                }
                
            }

            public override void onGetLicense(ExecutionResult result, LicenseType licenseType, object context)
            {
                // A successful result that carries LicenseType.NONE counts as a failure, with
                // result.getCause() passed on as the exception.
                if (result.isSuccessful() && licenseType != LicenseType.NONE)
                {
                    try
                    {
                        lock (parent.syncLock)
                        {
                            // Check if we have been stopped since we've been called.
                            if (parent.license != null)
                            {
                                // The licence type is stored before the profile request goes out,
                                // so the data object already holds it when onGetLicenseProfile
                                // completes the task.
                                parent.data.License = licenseType;

                                log.debug("Retrieving license profile");
                                // The same adapter receives the profile answer in
                                // onGetLicenseProfile.
                                parent.license.getLicenseProfile(this, null);
                            }
                            else
                            {
                                log.debug("No delegate available, task seems to be stopped");
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        parent.handleFailure(e);
                    }
                }
                else
                {
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onGetLicenseProfile(ExecutionResult result, LicenseProfile licenseProfile, object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        lock (parent.syncLock)
                        {
                            // A successful result with no profile is treated as incomplete, and
                            // the task is scheduled again instead of being reported as failed.
                            if(licenseProfile == null)
                            {
                                log.warning("Retrieved invalid data, so reschedule task");

                                // This runs under the task lock, so stop() cannot clear the
                                // delegate while the reschedule is being requested.
                                parent.rescheduleTask();
                                return;
                            }
                            else
                            {
                                log.debug("Got all information, stopping the task");
                                // Store the result in the data class.
                                parent.data.Profile = licenseProfile;
                                parent.handleSuccess();
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        parent.handleFailure(e);
                    }
                }
                else
                {
                    parent.handleFailure(result.getCause());
                }
            }
        }

        #endregion Private classes
    }
}
