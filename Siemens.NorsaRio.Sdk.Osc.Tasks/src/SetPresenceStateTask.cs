/*
 * Asks the presence delegate to switch the user to one given UserPresenceState and reports the
 * outcome through the scheduling Task base. Each constructor goes through init, which fetches the
 * shared delegate, creates the callback adapter and stores the state. execute starts the
 * asynchronous setPresenceState call, and onSetPresenceState passes the same state object to the
 * listener on success. A failed result, a fault, or an exception in execute or in the listener all
 * lead to handleFailure and onExecutionFailed.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class SetPresenceStateTask : Task
    {

        private static LogDispatcher log = LogDispatcher.Instance;
        private PresenceDelegate presence;
        private UserPresenceState presenceState;
        /// <summary>
        /// Default attempt count, used by the two-argument constructor.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private MyPresenceCallbackAdapter myPresenceCallbackAdapter;


        // Constructors
        // ------------
        public SetPresenceStateTask(UserPresenceState presenceState, TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init(presenceState);
        }

        public SetPresenceStateTask(UserPresenceState presenceState, int attempts, TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init(presenceState);
        }

        /// <summary>
        /// Only this form lets the caller choose the first base argument; the other two
        /// constructors pass 60 there.
        /// </summary>
        public SetPresenceStateTask(UserPresenceState presenceState, int delay, int attempts, TaskExecutionListener listener)
            : base(delay, attempts, listener)
        {
            init(presenceState);
        }

        private void init(UserPresenceState presenceState)
        {
            try
            {
                // A factory error is only logged; presence then stays null and execute's
                // setPresenceState call throws, which handleFailure turns into a failed execution.
                presence = PresenceDelegateFactory.getInstance();
                
            }
            catch (Exception e)
            {
                log.error("Presence Delegate Factory Error! {0}", e);
            }
            myPresenceCallbackAdapter = new MyPresenceCallbackAdapter(this);
            this.presenceState = presenceState;
        }


        // Public methods
        // -------------

        public UserPresenceState getPresenceState() { return presenceState; }


        // Overridden methods
        // -------------------

        protected override void execute()
        {
            try
            {
                presence.setPresenceState(presenceState, myPresenceCallbackAdapter, null);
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
            log.debug("State not successfully set, handling error", new object[0]);
            // Every failure path ends here: errors thrown in execute, unsuccessful results,
            // operation faults and exceptions raised by the listener on success.
            onExecutionFailed(e);
        }


        // Inner classes
        // -------------

        class MyPresenceCallbackAdapter : PresenceCallbackAdapter
        {
            private SetPresenceStateTask parent;

            public MyPresenceCallbackAdapter(SetPresenceStateTask parent)
            {
                this.parent = parent;
            }

            // called after an asynchronous call to 'PresenceDelegate.setPresenceState(..)'
            public override void onSetPresenceState(Common.Exception.ExecutionResult result, object context) 
			{
				if (result.isSuccessful())
                {
                    try
                    {
						log.debug("State successfully set, stopping the task", new object[0]);
						// The result handed to the listener is the state object given to the
						// constructor, not anything read back from the reply.
						parent.executionListener.onExecutionSucceeded(parent.presenceState);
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
