/*
 * Sends one new presence location string to the presence delegate and reports the outcome through
 * the scheduling Task base. Every constructor stores the location and fetches the shared delegate
 * through init. execute issues the asynchronous setLocation call, and the nested adapter receives
 * the reply. A successful reply hands the location string to the task's listener. An unsuccessful
 * result, an operation fault, or an exception thrown along the way all end in handleFailure and so
 * in onExecutionFailed.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class SetPresenceLocationTask : Task
    {

        private static LogDispatcher log = LogDispatcher.Instance;
        private PresenceDelegate presence;
        private string presenceLocation;
        /// <summary>
        /// Attempt count used by the constructor that takes no attempts argument.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private MyPresenceCallbackAdapter myPresenceCallbackAdapter;


        // Constructors
        // ------------
        public SetPresenceLocationTask(string presenceLocation, TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init(presenceLocation);
        }

        /// <summary>
        /// Passes the same 60 as the first constructor, in the slot the four-argument form fills
        /// from delay; only the attempt count is chosen by the caller.
        /// </summary>
        public SetPresenceLocationTask(string presenceLocation, int attempts, TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init(presenceLocation);
        }

        public SetPresenceLocationTask(string presenceLocation, int delay, int attempts, TaskExecutionListener listener)
            : base(delay, attempts, listener)
        {
            init(presenceLocation);
        }

        private void init(string presenceLocation)
        {
            myPresenceCallbackAdapter = new MyPresenceCallbackAdapter(this);
            try
            {
                // If the factory throws, the error is only logged and presence stays null, so the
                // later setLocation call in execute throws and is routed to handleFailure.
                presence = PresenceDelegateFactory.getInstance();
                
            }
            catch (Exception e)
            {
                log.error("Presence Delegate Factory Error! {0}", e);
            }
            this.presenceLocation = presenceLocation;

        }


        // Public methods
        // -------------

        public string getPresenceLocation() { return presenceLocation; }

        // Overridden methods
        // -------------------

        protected override void execute()
        {
            try
            {
                // The context argument is null and the callbacks ignore it; the reply arrives
                // later in onSetLocation or onFault.
                presence.setLocation(presenceLocation, myPresenceCallbackAdapter, null);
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
            log.debug("Location not successfully set, handling error", new object[0]);
            onExecutionFailed(e);
        }

        // Inner classes
        // -------------

        class MyPresenceCallbackAdapter : PresenceCallbackAdapter
        {
            private SetPresenceLocationTask parent;

            public MyPresenceCallbackAdapter(SetPresenceLocationTask parent)
            {
                this.parent = parent;
            }

            public override void onSetLocation(Common.Exception.ExecutionResult result, object context)
            {
				if (result.isSuccessful())
                {
                    try
                    {
						log.debug("Location successfully set, stopping the task", new object[0]);
						// Success goes straight to the listener with the location string as the
						// result; if the listener itself throws, the catch below turns that into a
						// failure.
						parent.executionListener.onExecutionSucceeded(parent.presenceLocation);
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
