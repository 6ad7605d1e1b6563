/*
 * Fetches licensing details through an SDK license delegate as a scheduled task, chaining four
 * asynchronous requests: license type, license profile, limited mode status and web client
 * address. The nested adapter receives each result, stores it in the shared data object and issues
 * the next request; the last callback reports success with the filled data. A failed step goes to
 * the base task's failure handling, while a null profile reschedules the task instead. Callbacks,
 * stop and the success and failure paths all lock the same object, and stop clears the delegate so
 * the license callback issues no further request.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    internal class LicenseInformationTask : Task
    {
        /// <summary>
        /// Attempt count used only by the two-argument constructor.
        /// </summary>
        private static readonly int GET_LYNC_LICENSE_TENTATIVE = 3;

        protected static LogDispatcher log = LogDispatcher.Instance;

        private CallbackAdapter adapter;

        private LicenseInformationTaskData data;

        private LicenseDelegate license;

        private object syncLock = new object();

        /// <summary>
        /// Uses the SDK's default request timeout as the delay and passes 0 attempts, not the
        /// attempt constant above.
        /// </summary>
        public LicenseInformationTask(TaskExecutionListener listener)
            : this(AbstractDelegate.getDefaultRequestTimeoutValue(), 0, listener)
        {
        }

        public LicenseInformationTask(int delay, TaskExecutionListener listener)
            : this(delay, GET_LYNC_LICENSE_TENTATIVE, listener)
        {
        }

        /// <summary>
        /// If the factory throws, the error is only logged and license stays null; execute then
        /// warns, and the call on the null delegate throws and is reported through handleFailure.
        /// </summary>
        public LicenseInformationTask(int delay, int attempts, TaskExecutionListener listener)
            : base(delay, attempts, listener)
        {
            adapter = new CallbackAdapter(this);
            data = new LicenseInformationTaskData();

            try
            {
                log.debug("creating new License Delegate");
                license = LicenseDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("License Delegate Factory Error! {0}", new[] { e });
            }
        }

        /// <summary>
        /// Taking syncLock keeps a failure report from interleaving with stop or with a callback
        /// that is mid-step.
        /// </summary>
        private void handleFailure(Exception e)
        {
            lock (syncLock)
            {
                onExecutionFailed(e);
            }
        }

        private void handleSuccess()
        {
            lock (syncLock)
            {
                // Remove delegate which will interrupt the "task" otherwise, so it comes to the stop state correctly
                removeDelegateLinks();

                onExecutionSucceeded(data);
            }
        }

        /// <summary>
        /// Once this is null, onGetLicense logs and issues no profile request, which ends the
        /// chain.
        /// </summary>
        private void removeDelegateLinks()
        {
            license = null;
        }

        /// <summary>
        /// This only starts the chain; its results arrive later through the adapter. Exceptions
        /// thrown synchronously by getLicense are reported as failures here.
        /// </summary>
        protected override void execute()
        {
            try
            {
                if (license == null)
                    log.warning("license delegate is null, maybe a constructor exception?" );

                var licenseType = "OSC_OUTLOOK";
                log.debug("Retrieving license for " + licenseType);
                license.getLicense(licenseType, adapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        /// <summary>
        /// Clearing the delegate under syncLock means no callback can be halfway through issuing
        /// its next request while the base task stops.
        /// </summary>
        public override void stop()
        {
            lock (syncLock)
            {
                log.debug("Stopping task");
                removeDelegateLinks();
                base.stop();
            }
        }

        /// <summary>
        /// The same adapter instance is passed to every request, so every result of the chain
        /// returns to these overrides.
        /// </summary>
        private class CallbackAdapter : LicenseCallbackAdapter
        {
            private LicenseInformationTask parent;

            public CallbackAdapter(LicenseInformationTask parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// An SDKNotAuthorizedException reports nothing, so this callback neither fails nor
            /// finishes the task.
            /// </summary>
            public override void onFault(Exception e, Object context)
            {
                if (!(e is SDKNotAuthorizedException))
                {
                    parent.handleFailure(e);
                }
            }

            public override void onGetLicense(ExecutionResult result, LicenseType licenseType, Object context)
            {
                // A successful result carrying OSC_UNDEFINED is treated as a failure and passes
                // result.getCause() on.
                if (result.isSuccessful() && (licenseType != LicenseType.OSC_UNDEFINED))
                {
                    try
                    {
                        lock (parent.syncLock)
                        {
                            // Null here means stop or handleSuccess already ran, so the chain ends
                            // quietly.
                            if (parent.license != null)
                            {
                                parent.data.License = licenseType;

                                log.debug("Retrieving license profile");
                                parent.license.getLicenseProfile(this, null);
                            }
                            else
                            {
                                log.debug("No delegate available, task seems to be stopped");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        parent.handleFailure(ex);
                    }
                }
                else
                {
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onGetLicenseProfile(ExecutionResult result, LicenseProfile licenseProfile, Object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        lock (parent.syncLock)
                        {
                            // A successful result with no profile reschedules the whole task
                            // rather than failing it.
                            if (licenseProfile == null)
                            {
                                log.warning("Retrieved invalid data, so reschedule task");
                                parent.rescheduleTask();
                            }
                            else
                            {
                                log.debug("Storing the profile");
                                parent.data.Profile = licenseProfile;

                                log.debug("Retrieving limited mode status");
                                parent.license.getLimitedModeStatus(this);
                            }
                        };
                    }
                    catch (Exception e)
                    {
                        parent.handleFailure(e);
                    }
                }
                else
                {
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onGetLimitedMode(ExecutionResult result, bool limitedModeStatus)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        lock (parent.syncLock)
                        {
                            log.debug("Limited mode status retrived: " + limitedModeStatus.ToString() + " sttoping the task");
                            parent.data.LimitedModeActive = limitedModeStatus;
                            // Success is not reported yet; it waits for the web client address
                            // callback.
                            parent.license.getWebClientAddress(this);
                        }
                    }
                    catch (Exception e)
                    {
                        parent.handleFailure(e);
                    }
                }
                else
                {
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onGetWebClientAddress(ExecutionResult result, WebClientAddressInfo wcInfo)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        lock (parent.syncLock)
                        {
                            log.debug("Web Client address retrived: " + wcInfo.getWCAddress() + " sttoping the task");
                            parent.data.WCAddressInfo = wcInfo;
                            // handleSuccess locks syncLock again, which is allowed because a C#
                            // lock can be re-entered by the thread that already holds it.
                            parent.handleSuccess();
                        }
                    }
                    catch (Exception e)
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
    }
}
