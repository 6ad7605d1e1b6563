/*
 * Runs as a scheduled task that fetches the preferred target and then the full target set from the
 * target delegate, and reports both together in a TargetInformationTaskData. execute clears the
 * data and asks for the preferred target. The callback adapter checks that result, stores it and
 * then asks for the targets, and onGetTargets checks those before finishing through handleSuccess.
 * While this runs, the event adapter on the delegate raises targetsChanged on any device, device
 * list or preferred target event, and a raised flag makes the targets callback reschedule instead
 * of reporting a mixed snapshot. All of this state is guarded by syncLock; removeDelegateLinks
 * clears target, which the callbacks read as the task having stopped.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class TargetInformationTask : Task
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private object syncLock = new object();
        private TargetInformationTaskData targetInfoTaskData;
        private TargetDelegate target;
        /// <summary>
        /// Raised by any target event and cleared when a new request starts; while raised, the
        /// targets result is thrown away and the task is rescheduled.
        /// </summary>
        private bool targetsChanged;
        private MyTargetCallbackAdapter myTargetCallbackAdapter;
        private MyTargetEventAdapter myTargetEventAdapter;

        /// <summary>
        /// If the factory or the listener registration throws, the error is only logged. target can
        /// then stay null, so execute's call throws, and that exception is reported through
        /// handleFailure.
        /// </summary>
        public TargetInformationTask(TaskExecutionListener listener)
            : base(AbstractDelegate.getDefaultRequestTimeoutValue(), listener)
        {
            log.debug("Creating task");
            myTargetCallbackAdapter = new MyTargetCallbackAdapter(this);
            myTargetEventAdapter = new MyTargetEventAdapter(this);
            targetInfoTaskData = new TargetInformationTaskData();
            try
            {
                target = TargetDelegateFactory.getInstance();
                target.addTargetEventListener(myTargetEventAdapter);
            }
            catch (System.Exception e)
            {
                log.error("Target Delegate Factory Error! {0}", e);
            }
        }

        /// <summary>
        /// Detaches the event listener if the task was dropped while still linked; errors are
        /// logged because the finalizer must not throw.
        /// </summary>
        ~TargetInformationTask()
        {
            try {
                removeDelegateLinks();
            }
            catch (System.Exception e) {
                log.error("Error removing target event listener {0}", e);
            }
        }

        /// <summary>
        /// Taking syncLock keeps the failure report in order with the callbacks and stop. C# locks
        /// are reentrant, so callers already holding syncLock can call this.
        /// </summary>
        private void handleFailure(System.Exception e)
        {
            lock (syncLock)
            {
                onExecutionFailed(e);
            }
        }

        /// <summary>
        /// Detaches from the delegate before reporting, so no later event can change the flag of a
        /// finished task.
        /// </summary>
        private void handleSuccess()
        {
            lock (syncLock)
            {
                removeDelegateLinks();
                onExecutionSucceeded(targetInfoTaskData);
            }
        }

        /// <summary>
        /// Idempotent: the second call finds target null and does nothing, and that null is the
        /// "stopped" signal the callbacks check.
        /// </summary>
        private void removeDelegateLinks()
        {
            if (target != null) {
                target.removeTargetEventListener(myTargetEventAdapter);
                target = null;
            }
        }

        /// <summary>
        /// Each run, including each reschedule, first clears both results and the change flag, so
        /// nothing from an earlier attempt is reported. Any exception from the request, including a
        /// null delegate, goes to handleFailure.
        /// </summary>
        protected override void execute()
        {
            try
            {
                lock (syncLock)
                {
                    log.debug("Retrieving preferred target");
                    targetInfoTaskData.setPreferredTarget(null);
                    targetInfoTaskData.setTargets(null);
                    targetsChanged = false;
                    target.getPreferredTarget(myTargetCallbackAdapter, null);
                }
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

        /// <summary>
        /// Unlinks under the lock, so a callback that arrives later sees target null and drops its
        /// result.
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
        /// Receives the delegate's asynchronous replies and moves the task forward: preferred
        /// target, then targets, then success. It also routes faults and failed results to
        /// handleFailure.
        /// </summary>
        private class MyTargetCallbackAdapter : TargetCallbackAdapter
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;
            private TargetInformationTask parent;

            public MyTargetCallbackAdapter(TargetInformationTask parent)
            {
                this.parent = parent;
            }

            public override void onGetPreferredTarget(ExecutionResult result, PreferredTarget preferredTarget, System.Object context)
            {
                // A failed result is reported with its cause; it is not rescheduled.
                if (result.isSuccessful())
                {
                    try
                    {
                        lock (parent.syncLock)
                        {
                            if (parent.target != null)
                            {
                                // A missing preferred target, or one with a null or empty incoming
                                // target ID, counts as invalid and starts a new attempt.
                                if (preferredTarget == null || preferredTarget.getIncomingTargetID() == null || preferredTarget.getIncomingTargetID().Length <= 0)
                                {
                                    log.warning("Retrieved invalid data, so reschedule task");
                                    parent.rescheduleTask();
                                    return;
                                }
                                parent.targetInfoTaskData.setPreferredTarget(preferredTarget);
                                log.debug("Retrieving targets");
                                // Passes this adapter again as the callback, so the reply arrives
                                // in onGetTargets below.
                                parent.target.getTargets(this, null);
                                // Cleared only after the targets request is issued; the lock stops
                                // any event from running in between, so only changes after this
                                // point invalidate the targets.
                                parent.targetsChanged = false;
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

            public override void onGetTargets(ExecutionResult result, Targets targets, System.Object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        lock (parent.syncLock)
                        {
                            // Reschedules if a target event arrived since the request, if any part
                            // of the reply is null, if its preferred target ID is null or empty,
                            // or if no preferred target was stored for this attempt.
                            if (parent.targetsChanged || targets == null || targets.getDeviceLists() == null || targets.getDevices() == null ||
                                    targets.getPreferredTarget() == null || targets.getPreferredTarget().getIncomingTargetID() == null ||
                                    targets.getPreferredTarget().getIncomingTargetID().Length <= 0 || parent.targetInfoTaskData.getPreferredTarget() == null)
                            {
                                log.warning("Retrieved invalid data, so reschedule task");
                                parent.rescheduleTask();
                                return;
                            }
                            log.debug("Got all information, stopping the task");
                            parent.targetInfoTaskData.setTargets(targets);
                            // Called while still holding syncLock; the lock is reentrant, so
                            // handleSuccess can lock it again.
                            parent.handleSuccess();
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

            public override void onFault(System.Exception e, System.Object context)
            {
                parent.handleFailure(e);
            }
        }

        /// <summary>
        /// Every override only raises targetsChanged; the arrays passed in are ignored. For
        /// example, if a device is added while getTargets is in flight, onGetTargets sees the flag
        /// and reschedules.
        /// </summary>
        private class MyTargetEventAdapter : TargetEventAdapter
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;
            private TargetInformationTask parent;

            public MyTargetEventAdapter(TargetInformationTask parent)
            {
                this.parent = parent;
            }

            public override void onDeviceAdded(Device[] device)
            {
                log.debug("Device has been added");
                lock (parent.syncLock)
                {
                    parent.targetsChanged = true;
                }
            }

            public override void onDeviceChanged(Device[] device)
            {
                log.debug("Device has been changed");
                lock (parent.syncLock)
                {
                    parent.targetsChanged = true;
                }
            }

            public override void onDeviceDeleted(Device[] device)
            {
                log.debug("Targets have changed");
                lock (parent.syncLock)
                {
                    parent.targetsChanged = true;
                }
            }

            public override void onDeviceListAdded(DeviceList[] deviceList)
            {
                log.debug("Device list has been added");
                lock (parent.syncLock)
                {
                    parent.targetsChanged = true;
                }
            }

            public override void onDeviceListChanged(DeviceList[] deviceList)
            {
                log.debug("Device list has been changed");
                lock (parent.syncLock)
                {
                    parent.targetsChanged = true;
                }
            }

            public override void onDeviceListDeleted(DeviceList[] deviceList)
            {
                log.debug("Device list has been deleted");
                lock (parent.syncLock)
                {
                    parent.targetsChanged = true;
                }
            }

            public override void onPreferredTargetChanged(PreferredTarget preferredTarget)
            {
                log.debug("Preferred target has changed");
                lock (parent.syncLock)
                {
                    parent.targetsChanged = true;
                }
            }
        }
    }
}
