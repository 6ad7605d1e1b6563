/*
 * Creates one observation of a user's presence or media state as a scheduled task and reports the
 * observation id from the reply. Each constructor stores the user, the notification, the expiry
 * time and one of the two states, creates the callback adapter and then gets the delegate from its
 * factory. execute sends the matching createObservation overload. The adapter's reply handlers
 * call handleSuccess with the id or handleFailure with the error. All three take the same lock, so
 * a reply arriving on another thread is not reported while the request is still being sent.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	    //Summary:
	    //              This class is used to create an observation.
		//Description:
		//              CreateObservationTask handles execution of createObservation request.
	    /// <exception cref="NorsaRio.Sdk.Osc.Common.Exception.ExecutionException"> 
	    ///              if execution fails
	    ///            </exception> 
    public  class CreateObservationTask : Common.Scheduling.Task
	{
		private static readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Attempts count passed to the base Task by both constructors.
        /// </summary>
        private const int DEFAULT_NUMBER_OF_ATTEMPTS = 1;

        private string userId;

        private UserPresenceState userPresenceState;

        private MediaState mediaState;

        private string expiryTime;

        private Notification notification;

        private TellMeWhenDelegate tellMeWhenDelegate;

        private TellMeWhenCallbackAdapter myTellMeWhenCallbackAdapter;

        /// <summary>
        /// Guards sending the request and reporting its outcome. C# locks are re-entrant, so a
        /// reply delivered on the same thread during the send can still take this lock.
        /// </summary>
        private object syncLock = new object();

        /// <summary>
        /// The timeout comes from the delegate layer's default value. The adapter is built before
        /// the factory call, so it exists even when the factory fails; in that case
        /// tellMeWhenDelegate stays null and execute fails with the exception from calling it.
        /// </summary>
        public CreateObservationTask(string userId, Notification notification, UserPresenceState userPresenceState, string expiryTime, Common.Scheduling.TaskExecutionListener listener)
            : base(AbstractDelegate.getDefaultRequestTimeoutValue(),DEFAULT_NUMBER_OF_ATTEMPTS, listener)
		{
			this.userId = userId;
			this.expiryTime = expiryTime;
			this.notification = notification;
            this.userPresenceState = userPresenceState;
			myTellMeWhenCallbackAdapter = new MyTellMeWhenCallbackAdapter(this, this.userId);

			try
			{
                tellMeWhenDelegate = TellMeWhenDelegateFactory.getInstance();
			} 
			catch (System.Exception e)
			{
				log.error("TellMeWhen Delegate Factory Error! {0}", e);
			}
		} 

        /// <summary>
        /// Works like the presence constructor but records a media state; userPresenceState is left
        /// unassigned here.
        /// </summary>
        public CreateObservationTask(string userId, Notification notification, MediaState mediaState, string expiryTime, Common.Scheduling.TaskExecutionListener listener)
            : base(AbstractDelegate.getDefaultRequestTimeoutValue(), DEFAULT_NUMBER_OF_ATTEMPTS, listener)
		{
			this.userId = userId;
			this.expiryTime = expiryTime;
			this.notification = notification;
            this.mediaState = mediaState;
			myTellMeWhenCallbackAdapter = new MyTellMeWhenCallbackAdapter(this, this.userId);

			try
			{
                tellMeWhenDelegate = TellMeWhenDelegateFactory.getInstance();
			} 
			catch (System.Exception e)
			{
				log.error("TellMeWhen Delegate Factory Error! {0}", e);
			}
		} 
		private void handleFailure(System.Exception e)
		{
			lock (syncLock)
			{
				onExecutionFailed(e);
			}
		}
		/// <summary>
		/// Reports through the base task's own success path, with the observation id as the result.
		/// </summary>
		private void handleSuccess(string observationId)
		{
			lock (syncLock)
			{
				//reports the observation id to the scheduler
				onExecutionSucceeded(observationId);
				return;
			}
		} 
		protected  override void execute()
		{	
			try
			{
				lock (syncLock)
				{				
					// The overload is chosen only by whether userPresenceState is non-null.
					// Otherwise the media overload is used, even when mediaState was never set.
					if (userPresenceState != null)
					{
						tellMeWhenDelegate.createObservation(userId, notification, userPresenceState, expiryTime, myTellMeWhenCallbackAdapter, null);
					}
					else
					{
						tellMeWhenDelegate.createObservation(userId, notification, mediaState, expiryTime, myTellMeWhenCallbackAdapter, null);
					}
				}
				// Logged after the lock is released, once the send returns without throwing.
				log.info("createObservation sent");
			}
			catch (Exception exception)
			{
				// The exception has already left the lock, so handleFailure takes the lock again
				// for the report.
				handleFailure(exception);
			}
		} 
		private class MyTellMeWhenCallbackAdapter : TellMeWhenCallbackAdapter
		{
			private CreateObservationTask createObservationTask;
			
			private string userId;
			
			public  MyTellMeWhenCallbackAdapter(CreateObservationTask createObservationTask, string userId)
			{
				this.userId = userId;
				this.createObservationTask = createObservationTask;
			}

			//Summary:
			//              This method will be called whenever receives error occurred during the createObservation  
			//              operation of the application
			//Params:
			//              throwable:
			//                          an exception object indicating the reason for the error
			//              context:
			//                          the object provided by the application.
			public override void onFault(System.Exception exception, object context)
			{
                // log here is the enclosing task's static logger.
                log.error("Error during service request {0}", exception);
				createObservationTask.handleFailure(exception);
			}
			
			//Summary:
			//              This method is to handle response from the createObservation request.
			//Params:
			//              result:
			//                          the result of the execution.
			//              context:
			//                          the object provided by the application.
			public override void onCreateObservation(ExecutionResult result, string observationId, object context)
			{
                // Logs the outcome before branching, for success and for failure alike.
                log.info("Create Observation success is: " + result.isSuccessful());
				if (result.isSuccessful())
				{					
					try
					{
						createObservationTask.handleSuccess(observationId);
					}
					catch (Exception e)
					{
						// If reporting success throws, the task fails with that exception instead.
						createObservationTask.handleFailure(e);
					}
				}
				else
				{
					// An unsuccessful result fails the task with the cause the result carries.
					createObservationTask.handleFailure(result.getCause());
				}
			}
		}
	}
}
