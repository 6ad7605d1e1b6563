using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.BCom;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	//Summary:
	//              This class is used to delete the connection event filter 
	//Description:
	//              DeleteConnectionEventFilterTask handles execution of deleteConnectionEventFilter request 
	/// 

	public  class DeleteConnectionEventFilterTask : Common.Scheduling.Task
	{
        /// <summary>
        /// One logger instance shared by every DeleteConnectionEventFilterTask.
        /// </summary>
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Default attempt count: one try, no retry.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private BComDelegate bcom;

        private MyBComCallbackAdapter myBComCallbackAdapter;

        public  DeleteConnectionEventFilterTask(ConnectionEventType[] eventFilter, Common.Scheduling.TaskExecutionListener listener) : this(MAX_ATTEMPTS, listener)
		{
		}

        /// <summary>
        /// The base timeout is 60. The delegate and adapter are created here for both constructors.
        /// </summary>
        public DeleteConnectionEventFilterTask(int attempts, Common.Scheduling.TaskExecutionListener listener) : base(60, attempts, listener)
		{
            // A factory failure is only logged. bcom then stays null, so execute throws and that
            // exception goes to the failure path.
            try
            {
                bcom = BComDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("BCom Delegate Factory Error! {0}", e);
            }

            myBComCallbackAdapter = new MyBComCallbackAdapter(this);
		}

		private void handleFailure(Exception e)
		{
			onExecutionFailed(e);
		}

        protected  override void execute()
		{
            try
            {
                // The request takes no filter argument. The outcome arrives asynchronously in
                // MyBComCallbackAdapter.
                bcom.deleteConnectionEventFilter(myBComCallbackAdapter, null);
            }
            catch (Exception exception)
            {
                handleFailure(exception);
            }
        }

        /// <summary>
        /// Turns the delegate's deleteConnectionEventFilter callbacks into scheduler success or
        /// failure.
        /// </summary>
        private class MyBComCallbackAdapter : BComCallbackAdapter
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;

            private DeleteConnectionEventFilterTask parent;

            public MyBComCallbackAdapter(DeleteConnectionEventFilterTask parent)

            {
                this.parent = parent;
            }

            //Summary:
            //              callback for onDeleteConnectionEventFilter requests. This would be called
            //              in response to the asynchronous request of DeleteConnectionEventFilter API
            //Params:
            //              result:
            //                          the result of the execution.
            //              context:
            //                          the object provided by the application.
            //See also:
            //              Siemens.NorsaRio.Sdk.Osc.Common.Exception.ExecutionResult
            public override void onDeleteConnectionEventFilter(ExecutionResult result, object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        // Deleting produces no value, so the listener receives null.
                        parent.executionListener.onExecutionSucceeded(null);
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

            //Summary:
            //              This method will be called whenever receives error occurred during DeleteConnectionEventFilter request
            //              operation of the application
            //Params:
            //              throwable:
            //                          an exception object indicating the reason for the error
            //              context:
            //                          the object provided by the application.
            public override void onFault(Exception exception, object context)
            {
                log.error("Error during service request {0}", exception);
                parent.handleFailure(exception);
            }
        }

    }
}
