/*
 * Sends one request to open an instant-messaging session with an address and a subject, as a
 * scheduled task whose outcome goes to a listener. The constructor gets the messaging delegate
 * from its factory and binds a private callback adapter to this task. execute sends
 * createIMSession, and the adapter's reply handlers either report success with the address or pass
 * the error to handleFailure.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.InstantMessaging;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	//Summary:
	//              This class is for sending a chat message 
	//Description:
	//              ChatTask handles chat : createIMSession 
	/// 

	/// <exception cref="Common.Exception.ExecutionException"> if execution is fail</exception> 
	public  class ChatTask : Common.Scheduling.Task
	{
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Attempts count passed to the base Task when the caller gives none.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private InstantMessagingDelegate instantMessaging;

        private string imAddress;

        private string subject;

        private MyInstantMessagingCallbackAdapter myInstantMessagingCallbackAdapter;

        public ChatTask(string imAddress, string subject, Common.Scheduling.TaskExecutionListener listener)
            : this(imAddress, subject, MAX_ATTEMPTS, listener)
		{
		}

        /// <summary>
        /// If the factory throws, the error is only logged and instantMessaging stays null. The
        /// call in execute then throws and fails the task through handleFailure.
        /// </summary>
        public ChatTask(string imAddress, string subject, int attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
		{
            try
            {
                instantMessaging = InstantMessagingDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
            log.error("InstantMessagingDelegateFactory Error! {0}", e);
            }

            myInstantMessagingCallbackAdapter = new MyInstantMessagingCallbackAdapter(this);
            this.imAddress = imAddress;
            this.subject = subject;
        }

        private void handleFailure(Exception e)
        {
            onExecutionFailed(e);
        }

        protected override void execute()
		{
            try
            {
                // The last argument is null, so this task supplies no request parameters or
                // timeout of its own. The outcome arrives only through the adapter.
                instantMessaging.createIMSession(imAddress, subject, myInstantMessagingCallbackAdapter, null);
            }
            catch (Exception exception)
            {
                handleFailure(exception);
            }
		}

        private class MyInstantMessagingCallbackAdapter : InstantMessagingCallbackAdapter
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;

            private ChatTask parent;

            public MyInstantMessagingCallbackAdapter(ChatTask parent)
            {
                this.parent = parent;
            }

            public override void onCreateIMSession(ExecutionResult result, object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        // Success is reported with the IM address as the result. An exception
                        // thrown by the listener becomes a task failure.
                        parent.executionListener.onExecutionSucceeded(parent.imAddress);
                    }
                    catch (Exception e)
                    {
                        parent.handleFailure(e);
                    }
                }
                else
                {
                    // An unsuccessful result fails the task with the cause the result carries.
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onFault(Exception exception, object context)
            {
                // Transport-level errors are logged and then fail the task like an unsuccessful
                // result.
                log.error("Error during service request {0}", exception);
                parent.handleFailure(exception);
            }
        }
	}
}
