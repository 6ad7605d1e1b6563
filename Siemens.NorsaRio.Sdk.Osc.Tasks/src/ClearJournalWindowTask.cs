using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Journal;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	//Summary:
	//              This class is for clearing journal window
	//Description:
	//              ClearJournalWindowTask handles execution of clear journal window request 
	/// 

	/// <exception cref="Common.Exception.ExecutionException"> if execution is fail</exception> 
	public  class ClearJournalWindowTask : Common.Scheduling.Task
	{
		/// <summary>
		/// One logger instance shared by every ClearJournalWindowTask.
		/// </summary>
		private static readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Default attempt count: one try, no retry.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private JournalDelegate theDelegate;

		private MyCallbackAdapter myCallbackAdapter;

		/// <summary>
		/// Both constructors use a timeout of 60 and share init.
		/// </summary>
		public  ClearJournalWindowTask(Common.Scheduling.TaskExecutionListener listener) : base(60, MAX_ATTEMPTS, listener)
		{
			init();
		}

		public  ClearJournalWindowTask(int attempts, Common.Scheduling.TaskExecutionListener listener) : base(60, attempts, listener)
		{
			init();
		}


		/// <summary>
		/// Gets the journal delegate and builds the callback adapter. Both constructors call this.
		/// </summary>
		private void init()
		{
			// A factory failure is only logged. theDelegate then stays null, so execute throws and
			// that exception goes to the failure path.
			try
			{
                theDelegate = JournalDelegateFactory.getInstance();
			}
			catch (System.Exception e)
			{
				log.error("CallControlDelegateFactory Error! {0}", e);
			}

			myCallbackAdapter = new MyCallbackAdapter(this);
		}

		private void handleFailure(System.Exception e)
		{
			onExecutionFailed(e);
		}

		protected  override void execute()
		{
			try
			{
                // Asynchronous with no context. The outcome arrives in MyCallbackAdapter.
                theDelegate.clearJournalWindow(myCallbackAdapter, null);
			}
			catch (System.Exception exception)
			{
				handleFailure(exception);
			}
		}

		/// <summary>
		/// Turns the delegate's clearJournalWindow callbacks into scheduler success or failure.
		/// </summary>
		private class MyCallbackAdapter : JournalCallbackAdapter
		{
			private static readonly LogDispatcher log = LogDispatcher.Instance;

			private ClearJournalWindowTask parent;

			public MyCallbackAdapter(ClearJournalWindowTask parent)

			{
				this.parent = parent;
			}

			//Summary:
			//              callback for clear  journal window requests. This would be called
			//              in response to the asynchronous request of clear Journal Window API
			//Params:
			//              result:
			//                          the result of the execution.
			//              context:
			//                          the object provided by the application.
			//See also:
			//              Siemens.NorsaRio.Sdk.Osc.Common.Exception.ExecutionResult
			public override void onClearJournalWindow(ExecutionResult result, object context)
			{
				if (result.isSuccessful())
				{
					try
					{
                        // Clearing produces no value, so the listener receives null.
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
			//              This method will be called whenever receives error occurred during clear
			//              journal window operation of the application
			//Params:
			//              throwable:
			//                          an exception object indicating the reason for the error
			//              context:
			//                          the object provided by the application.
			public override void onFault(Exception e, object context)
			{
				log.error("Error during service request {0}", e);
				parent.handleFailure(e);
			}
		}

	}
}
