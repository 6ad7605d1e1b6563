/*
 * Sets the user's presence note to one fixed text through the presence delegate's setNote and
 * reports the result through the scheduling Task base. init fetches the shared delegate, builds
 * the callback adapter and keeps the text. execute sends the asynchronous request, and onSetNote
 * or onFault in the nested adapter receives the reply. On success the listener gets the text
 * string back. Every failure goes to handleFailure, whether it is thrown in execute, returned as
 * an unsuccessful result, raised as a fault or thrown by the listener.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class SetPresenceStatusTextTask : Task
    {

        private static LogDispatcher log = LogDispatcher.Instance;
        private PresenceDelegate presence;
        private string presenceStatusText;
        /// <summary>
        /// Attempt count for the two-argument constructor; the three- and four-argument forms take
        /// theirs from the caller.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private MyPresenceCallbackAdapter myPresenceCallbackAdapter;


        // Constructors
        // ------------
        public SetPresenceStatusTextTask(string presenceStatusText, TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init(presenceStatusText);
        }

        public SetPresenceStatusTextTask(string presenceStatusText, int attempts, TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init(presenceStatusText);
        }

        public SetPresenceStatusTextTask(string presenceStatusText, int delay, int attempts, TaskExecutionListener listener)
            : base(delay, attempts, listener)
        {
            init(presenceStatusText);
        }

        private void init(string presenceStatusText)
        {
            try
            {
                // Errors here are logged and swallowed, leaving presence null; execute's setNote
                // then throws, so the task fails through handleFailure rather than at
                // construction.
                presence = PresenceDelegateFactory.getInstance();
                
            }
            catch (Exception e)
            {
                log.error("Presence Delegate Factory Error! {0}", e);
            }
            myPresenceCallbackAdapter = new MyPresenceCallbackAdapter(this);
            this.presenceStatusText = presenceStatusText;
        }


        // Public methods
        // -------------

        public string getPresenceStatusText() { return presenceStatusText; }


        // Overridden methods
        // -------------------

        protected override void execute()
        {
            try
            {
                // The null context is not used by onSetNote or onFault.
                presence.setNote(presenceStatusText, myPresenceCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }


        // Private methods
        // ---------------

        private void handleFailure(Exception e)
        {
            log.debug("Presence status text not successfully set, handling error", new object[0]);
            // Logs, then hands the exception to the base class's onExecutionFailed; this class
            // itself neither retries nor stops.
            onExecutionFailed(e);
        }


        // Inner classes
        // -------------

        class MyPresenceCallbackAdapter : PresenceCallbackAdapter
        {
            private SetPresenceStatusTextTask parent;

            public MyPresenceCallbackAdapter(SetPresenceStatusTextTask parent)
            {
                this.parent = parent;
            }

            public override void onSetNote(Common.Exception.ExecutionResult result, object context)
            {
				if (result.isSuccessful())
                {
                    try
                    {
						log.debug("Presence status text successfully set, stopping the task", new object[0]);
						// The string returned to the listener is the text passed to the
						// constructor; an exception from the listener is caught below and reported
						// as a failure.
						parent.executionListener.onExecutionSucceeded(parent.presenceStatusText);
                    }
                    catch(Exception e)
                    {
						parent.handleFailure(e);
                    }
				}
				// Failure case
				else
				{
					parent.handleFailure(result.getCause());
				}		
            }

            public override void onFault(Exception exception, object context) 
            {
                log.error("Error during service request {0}", exception);
                // need to handle this as failure here too, because otherwise no notification will be sent to UI and it will not recover
                parent.handleFailure(exception);
			}
        }
    }
}
