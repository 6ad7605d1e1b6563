/*
 * Sends a set of connection event types to the delegate as the event filter, as a scheduled task.
 * The constructor gets the delegate and a callback adapter bound to this task, and keeps the
 * filter array. execute sends the array; a successful reply reports that same array to the
 * listener, and errors go through handleFailure.
 */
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
	//             This will set the event filter for call control
	//Description:
	//             SetConnectionEventFilterTask handles execution of setConnectionEventFilter request 
	/// 

	/// <exception cref="Common.Exception.ExecutionException"> if execution is fail</exception> 
	public  class SetConnectionEventFilterTask : Common.Scheduling.Task
	{
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Attempts count passed to the base Task when the caller gives none.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private BComDelegate bcom;

        private ConnectionEventType[] eventFilter;

        private MyBComCallbackAdapter myBComCallbackAdapter;

        public  SetConnectionEventFilterTask(ConnectionEventType[] eventFilter, Common.Scheduling.TaskExecutionListener listener): this(eventFilter, MAX_ATTEMPTS, listener)
		{
		}

		/// <summary>
		/// Factory errors are only logged; bcom then stays null, and execute fails with the
		/// exception from calling it. The array reference is kept, not copied, so later changes by
		/// the caller affect what is sent and reported.
		/// </summary>
		public  SetConnectionEventFilterTask(ConnectionEventType[] eventFilter, int attempts, Common.Scheduling.TaskExecutionListener listener) : base(60, attempts, listener)
		{
			try
			{
                bcom = BComDelegateFactory.getInstance();
			}
			catch (Exception e)
			{
				log.error("BCom Delegate Factory Error! {0}", e);
			}

			myBComCallbackAdapter = new MyBComCallbackAdapter(this);
			this.eventFilter = eventFilter;
		}

		private void handleFailure(Exception e)
		{
			onExecutionFailed(e);
		}

		protected  override void execute()
		{
			try
			{
                bcom.setConnectionEventFilter(eventFilter, myBComCallbackAdapter, null);
			}
			catch (Exception exception)
			{
				handleFailure(exception);
			}
		}

		private class MyBComCallbackAdapter : BComCallbackAdapter
		{
			private static readonly LogDispatcher log = LogDispatcher.Instance;

			private SetConnectionEventFilterTask parent;

			public MyBComCallbackAdapter(SetConnectionEventFilterTask parent)
			{
				this.parent = parent;
			}

			public override void onSetConnectionEventFilter(ExecutionResult result, object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        // Reports the filter array that was sent as the task result. An exception
                        // thrown by the listener becomes a task failure.
                        parent.executionListener.onExecutionSucceeded(parent.eventFilter);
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
                // Transport-level errors are logged and then fail the task.
                log.error("Error during service request {0}", exception);
                parent.handleFailure(exception);
            }
		}
	}
}
