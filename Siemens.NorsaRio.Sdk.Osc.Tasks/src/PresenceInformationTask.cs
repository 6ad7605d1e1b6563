using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    /// <summary>
    /// Fetches the user's presence and then its supported states in two chained asynchronous calls,
    /// and reports both together in a PresenceInformationTaskData. Every read or write of the
    /// shared fields happens under syncLock, because delegate callbacks and event notifications can
    /// arrive on other threads.
    /// </summary>
    public class PresenceInformationTask : Task
    {

        private static LogDispatcher log = LogDispatcher.Instance;	
		private object syncLock = new object();
        private PresenceInformationTaskData presenceInfoTaskData;
        private PresenceDelegate presence;
        /// <summary>
        /// Set by the event adapter when presence changes while a fetch is running. The callback
        /// then reschedules instead of returning data that may already be out of date.
        /// </summary>
        private bool presenceChanged;
        private MyPresenceCallbackAdapter myPresenceCallbackAdapter;
        private MyPresenceEventAdapter myPresenceEventAdapter;


        // Constructors
        // ------------

        public PresenceInformationTask(TaskExecutionListener listener) : this(0, listener)
        {
            //nop
        }
        public PresenceInformationTask(int attempts, TaskExecutionListener listener)
                    : base(AbstractDelegate.getDefaultRequestTimeoutValue(), attempts, listener)
        {
			myPresenceCallbackAdapter = new MyPresenceCallbackAdapter(this);
            myPresenceEventAdapter = new MyPresenceEventAdapter(this);
            presenceInfoTaskData = new PresenceInformationTaskData();
            try
            {
                // If the factory throws, presence stays null, and the first execute fails through
                // handleFailure.
                presence = PresenceDelegateFactory.getInstance();
                presence.addPresenceEventListener(myPresenceEventAdapter);
            }
            catch (Exception e)
            {
                log.error("Presence Delegate Factory Error! {0}", e);
            }
				
        }

        // Finalizer
        // ---------

        ~PresenceInformationTask() 
        {
            // Unhooks the event adapter so the delegate no longer holds a listener for a task that
            // has been collected.
            try
            {
                removeDelegateLinks();
            }
            catch (Exception e)
            {
                log.error("Error removing presence event listener {0}", e);
            }
        }


        // Overridden methods
        // -------------------

        protected override void execute()
        {
            try
            {
                lock (syncLock) {
					
					// Clears the results of any earlier attempt, so a rescheduled run never
					// reports stale data.
					presenceInfoTaskData.setUserPresenceInfo(null);
                    presenceInfoTaskData.setSupportedUserPresenceStates(null, 0);					
					// Reset before the request goes out, so only changes during this attempt
					// trigger a retry.
					presenceChanged = false;

                    // The call is made inside the lock. A callback on another thread cannot check
                    // presenceChanged until the state above has been reset.
                    presence.getPresenceInfo(myPresenceCallbackAdapter, null);


				}
            }
            catch (Exception e)
            {
                handleFailure(e);
 		    }
        }

        public override void stop()
        {
			lock (syncLock) {
				log.debug("Task stopped", new object[0]);
                // Setting presence to null here tells callbacks still in flight that the task was
                // stopped, so they do nothing.
                removeDelegateLinks();
				base.stop();
			}
        }


        // Private methods
        // ---------------

        private void  handleFailure(Exception e)
        {
			lock (syncLock) {
				// No need to remove delegate links here as this will be handled 
				// by the base class via a call to stop() since we are not rescheduling
				base.onExecutionFailed(e);
			}
        }
        /// <summary>
        /// Links are removed before success is reported, so no later presence event can touch a
        /// finished task.
        /// </summary>
        private void  handleSuccess()
        {
			lock (syncLock) {
				removeDelegateLinks();
				base.onExecutionSucceeded(presenceInfoTaskData);
			}
        }

        /// <summary>
        /// Safe to call more than once. The null check makes repeat calls from stop, success and
        /// the finalizer do nothing.
        /// </summary>
        private void  removeDelegateLinks()
        {
            if (presence != null)
            {
                presence.removePresenceEventListener(myPresenceEventAdapter);
                presence = null;
            }
        }


        // Inner classes
        // -------------

        // Adapter to handle the call back if a presence event occurs
        class MyPresenceEventAdapter : PresenceEventAdapter
        {
            private PresenceInformationTask parent;

            public MyPresenceEventAdapter(PresenceInformationTask parent)
            {
                this.parent = parent;
            }

            public override void onPresenceInfoChanged(UserPresenceInfo userPresenceInfo)
            {
                // After the execution of this method has returned the execution test will check 
				// for the flag presenceChanged and retry the task in case it is set (compare method Task.executionFailed(..))
				log.debug("Presence has changed", new object[0]);
				lock (parent.syncLock) 
				{	
					// Only sets the flag. The retry decision is made in the next callback, under
					// the same lock.
					parent.presenceChanged = true;				
				}
            }
        }

        class MyPresenceCallbackAdapter : PresenceCallbackAdapter
        {
            private PresenceInformationTask parent;

            public MyPresenceCallbackAdapter(PresenceInformationTask parent)
            {
                this.parent = parent;
            }

            // called after an asynchronous call to 'PresenceDelegate.getPresenceInfo()'
       
			public override void  onGetPresenceInfo(Common.Exception.ExecutionResult result, UserPresenceInfo userPresenceInfo, object context) 
			{
				if (result.isSuccessful())
				{
                    try
                    {
					    lock (parent.syncLock) {
                            // Presence is null once stop or success has run. A late response is
                            // then dropped and the listener is not notified.
                            if (parent.presence != null)  // Do not execute this section if delegate has already been removed, means the task was stopped 
                            {
                                // A null status is treated like a mid-fetch change: the task is
                                // rescheduled rather than failed.
                                if (parent.presenceChanged || (userPresenceInfo == null) || (userPresenceInfo.getUserPresenceStatus() == null))
                                {
                                    //Presence has changed during execution e.g. get invalid data, so reschedule task
									log.warning("Retrieved invalid data, so reschedule task", new object[0]);
									parent.rescheduleTask();
                                }
                                else
                                {
                                    //Now get the supportedPresenceStates 
									log.debug("Retrieving supported presence states", new object[0]);
									parent.presenceInfoTaskData.setUserPresenceInfo(userPresenceInfo);
                                    parent.presenceChanged = false; // this variable has to be reset because otherwise we go into an endless loop and rescheduling will occur
                                    // Passing this adapter means the second response arrives in
                                    // onGetSupportedPresenceStates on the same object.
                                    parent.presence.getSupportedPresenceStates(this, null);
                                }
                            }
                            else
                            {
                                log.debug("No delegate available, task seems to be stopped", new object[0]);
                            }
					    }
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

            public override void onGetSupportedPresenceStates(Common.Exception.ExecutionResult result, SupportedUserPresenceStates supportedUserPresenceStates, DeploymentMode mode, object context) 
			{
                if (result.isSuccessful())
                {
                    try
                    {
					    lock (parent.syncLock) {
						    //Check if StateInformation are still valid
						    if (supportedUserPresenceStates == null ||                                  // all information is only available once supportedPresenceStates has been successfully retrieved
							    (supportedUserPresenceStates.getSupportedPresenceStates() == null) ||
							    (supportedUserPresenceStates.getSupportedPresenceStates().Length == 0) ||
								(parent.presenceInfoTaskData.getUserPresenceInfo() == null))
						    {
							    //Presence has changed during execution e.g. get invalid data, so reschedule task
							    log.warning("Retrieved invalid data, so reschedule task", new object[0]);
								parent.rescheduleTask();
						    }
						    else
						    {		
							    log.debug("Got all information, stopping the task", new object[0]);
								parent.presenceInfoTaskData.setSupportedUserPresenceStates(supportedUserPresenceStates, mode);
								parent.handleSuccess();
						    }
					    }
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

            // called if an Operation Fault was received
            // e.g. because of wrong configuration, security fault and so on

            public override void 	onFault(Exception exception, object context)
			{
                log.error("Error during service request {0}", exception);
                // need to handle this as failure here too, because otherwise no notification will be sent to UI and it will not recover
                parent.handleFailure(exception);
			}
        }
    }
}
