/*
 * Runs as a scheduled task that fetches the number of unheard voice mails from the call control
 * delegate. execute sets the count to zero and sends the request. The callback stores the count
 * and finishes, unless a change event has raised voiceMailChanged in the meantime, in which case
 * it reschedules. A VoiceMailIndicatorNotConfiguredException is reported as success with a count
 * of zero. syncLock guards the flag, the data and the delegate reference, and removeDelegateLinks
 * detaches the listener and sets callControl to null.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class VoiceMailInformationTask : Task
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private object syncLock = new object();
        private CallControlDelegate callControl;
        private MyCallControlCallbackAdapter myCallControlCallbackAdapter;
        private VoiceMailInformationTaskData data;
        private MyCallControlEventAdapter myCallControlEventAdapter;
        private bool voiceMailChanged;

        public VoiceMailInformationTask(TaskExecutionListener listener)
            : this(0, listener)
        {
        }

        /// <summary>
        /// attempts is passed to the base Task together with the default request timeout. If the
        /// factory fails, the error is only logged; callControl stays null, and execute then logs a
        /// warning and sends no request.
        /// </summary>
        public VoiceMailInformationTask(int attempts, TaskExecutionListener listener)
            : base(AbstractDelegate.getDefaultRequestTimeoutValue(), attempts, listener)
        {
            log.debug("Creating task");
            myCallControlCallbackAdapter = new MyCallControlCallbackAdapter(this);
            myCallControlEventAdapter = new MyCallControlEventAdapter(this);
            data = new VoiceMailInformationTaskData();
            try
            {
                callControl = CallControlDelegateFactory.getInstance();
                callControl.addCallControlEventListener(myCallControlEventAdapter);
            }
            catch (System.Exception e)
            {
                log.error("Call Control Delegate Factory Error! {0}", e);
            }
        }

        ~VoiceMailInformationTask()
        {
            try {
                removeDelegateLinks();
            }
            catch (System.Exception e) {
                log.error("Error removing call control event listener {0}", e);
            }
        }

        /// <summary>
        /// A voice mail indicator that isn't configured ends the task as a success with zero
        /// unheard mails. It detaches and notifies the listener directly. Any other exception goes
        /// to onExecutionFailed.
        /// </summary>
        private void handleFailure(System.Exception e)
        {
            lock (syncLock)
            {
                if (e is VoiceMailIndicatorNotConfiguredException)
                {
                    log.info("Voice mail indicator is not configured, so stopping information retrieval");
                    data.setNumberOfUnheardVoiceMails(0);
                    removeDelegateLinks();
                    executionListener.onExecutionSucceeded(data);
                    return;
                }
                onExecutionFailed(e);
            }
        }

        /// <summary>
        /// Detaches before reporting, so change events that come later can't raise the flag of a
        /// finished task.
        /// </summary>
        private void handleSuccess()
        {
            lock (syncLock)
            {
                removeDelegateLinks();
                onExecutionSucceeded(data);
            }
        }

        private void removeDelegateLinks()
        {
            if (callControl != null)
            {
                callControl.removeCallControlEventListener(myCallControlEventAdapter);
                callControl = null;
            }
        }

        /// <summary>
        /// Sets the count to zero and clears the change flag before each request, so a rescheduled
        /// attempt starts with no value from the previous one.
        /// </summary>
        protected override void execute()
        {
            try
            {
                log.debug("Retrieving number of unheard voicemails");
                if (data != null)
                {
                    data.setNumberOfUnheardVoiceMails(0);
                }
                else
                {
                    log.warning("data is null");
                }

                voiceMailChanged = false;
                if (callControl != null)
                {
                    callControl.getNumberOfUnhearedVoiceMails(myCallControlCallbackAdapter, null);
                }
                else
                {
                    log.warning("delegate is null");
                }
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

        /// <summary>
        /// Unlinks under the lock. The call control callbacks don't check callControl, so a reply
        /// that is still in flight is handled as usual.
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

        private class MyCallControlCallbackAdapter : CallControlCallbackAdapter
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;
            private VoiceMailInformationTask parent;

            public MyCallControlCallbackAdapter(VoiceMailInformationTask parent)
            {
                this.parent = parent;
            }

            public override void onFault(System.Exception e, System.Object context)
            {
                parent.handleFailure(e);
            }

            /// <summary>
            /// If a change event arrived after the request, the count may be stale, so the task
            /// reschedules. For example: the request is sent, then a change event arrives, then the
            /// reply reports 2. The flag is set, so the 2 is discarded, and the next execute clears
            /// the flag and asks again.
            /// </summary>
            public override void onGetNumberOfUnhearedVoiceMails(ExecutionResult result, int numberOfUnhearedVoiceMails, System.Object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        lock (parent.syncLock)
                        {
                            if (parent.voiceMailChanged)
                            {
                                log.warning("Retrieved invalid data, so reschedule task");
                                parent.rescheduleTask();
                                return;
                            }
                            log.debug("Got all information, stopping the task");
                            parent.data.setNumberOfUnheardVoiceMails(numberOfUnhearedVoiceMails);
                            // handleSuccess takes syncLock again inside this lock, which works
                            // because the lock is reentrant.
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
        }

        private class MyCallControlEventAdapter : CallControlEventAdapter
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;
            private VoiceMailInformationTask parent;

            public MyCallControlEventAdapter(VoiceMailInformationTask parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// Only raises voiceMailChanged; the new count in the event is not used. The count
            /// always comes from a fresh request.
            /// </summary>
            public override void onNumberOfUnhearedVoiceMailsChanged(int numberOfUnhearedVoiceMails)
            {
                log.debug("VoiceMail has changed");
                lock (parent.syncLock)
                {
                    parent.voiceMailChanged = true;
                }
            }
        }
    }
}
