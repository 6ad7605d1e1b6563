using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	//Summary:
	//              This class is used to delete an observation
	//Description:
	//              DeleteObservationTask handles execution of deleteObservation request
	/// <exception cref="NorsaRio.Sdk.Osc.Common.Exception.ExecutionException"> if execution fails</exception> 
	public  class DeleteObservationTask : Common.Scheduling.Task
	{
		/// <summary>
		/// One logger instance shared by every DeleteObservationTask.
		/// </summary>
		private static readonly LogDispatcher log = LogDispatcher.Instance;

        private TellMeWhenDelegate tellMeWhenDelegate;

        private TellMeWhenCallbackAdapter callbackAdapter;

        /// <summary>
        /// One try, no retry. No constructor accepts another count.
        /// </summary>
        private const int DEFAULT_NUMBER_OF_ATTEMPTS = 1;

        private string observationId;

        /// <summary>
        /// Serializes sending the request with reporting its outcome, because callbacks may arrive
        /// on another thread.
        /// </summary>
        private object syncLock = new object();

        /// <summary>
        /// Uses the library's default request timeout instead of a fixed 60.
        /// </summary>
        public  DeleteObservationTask(string observationId, Common.Scheduling.TaskExecutionListener listener) : base(AbstractDelegate.getDefaultRequestTimeoutValue(), DEFAULT_NUMBER_OF_ATTEMPTS, listener)
		{
			this.observationId = observationId;
			// The adapter is created before the delegate, so it exists even when the factory
			// fails.
			callbackAdapter = new MyTellMeWhenCallbackAdapter(this, this.observationId);

			try
			{
                tellMeWhenDelegate = TellMeWhenDelegateFactory.getInstance();
			}
			catch (System.Exception e)
			{
				log.error("TellMeWhen Delegate Factory Error! {0}", e);
			}
			
		}
		
		//Summary:
		//              Executes the request.
		protected  override void execute()
		{
			try
			{
				lock (syncLock)
				{
					// With a null delegate nothing is sent and no failure is reported, so the
					// outcome rests on the scheduler's timeout.
					if (tellMeWhenDelegate != null)
					{
                        tellMeWhenDelegate.deleteObservation(observationId, callbackAdapter, null);
					}
				}
				// Logged after the lock is released, even when nothing was sent.
				log.info("deleteObservation sent");
			}
			catch (Exception exception)
			{
				handleFailure(exception);
			}
		}

		private void handleFailure(Exception e)
		{
			lock (syncLock)
			{
				onExecutionFailed(e);
			}
		}
		
		/// <summary>
		/// Reports the observation id under the same lock used for sending and for failures.
		/// </summary>
		private void handleSuccess()
		{
			lock (syncLock)
			{
				//reports the observation id to the scheduler
				onExecutionSucceeded(observationId);
				return;
			}
		} 

		/// <summary>
		/// Turns the delegate's deleteObservation callbacks into scheduler success or failure.
		/// </summary>
		private class MyTellMeWhenCallbackAdapter : TellMeWhenCallbackAdapter
		{

            private DeleteObservationTask task;

            private string observationId;

            public  MyTellMeWhenCallbackAdapter(DeleteObservationTask task, string observationId)
			{
				this.observationId = observationId;
				this.task = task;
			}

			//Summary:
			//              This method will be called whenever receives error occurred during deleteObservation request
			//              operation of the application
			//Params:
			//              throwable:
			//                          an exception object indicating the reason for the error
			//              context:
			//                          the object provided by the application.
			public override void onFault(System.Exception exception, object context)
			{
				log.error("Error during service request {0}", exception);
				task.handleFailure(exception);
			}
			
			//Summary:
			//              This method is to process the response for deleteObservation message.
			//Params:
			//              result:
			//                          the result of the execution.
			//              context:
			//                          the object provided by the application.
			public override void onDeleteObservation(ExecutionResult result, object context)
			{
				log.info("deleteObservation success is: " + result.isSuccessful());
				if (result.isSuccessful())
				{
					try
					{
						// An exception thrown during success reporting becomes a failure of this
						// task.
						task.handleSuccess();
					}
					catch (Exception e)
					{
						task.handleFailure(e);
					}
				}
				else
				{
					task.handleFailure(result.getCause());
				}
			}
		}
	} 
}
