/*
 * Runs one application-sharing session request as a scheduled task and reports the outcome to a
 * listener. The constructor gets the sharing delegate from its factory and builds a private
 * callback adapter bound to this task. When the scheduler calls execute, it sends createSession
 * with the stored address, the address type and a request timeout. The reply arrives on the
 * adapter, which on success first copies the session details onto this task's read-only properties
 * and then notifies the listener, so the listener can read them in its success handler. Every
 * failure after construction goes through handleFailure.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.AppShare;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{

	//Summary:
	//              This class is used to request for app sharing, update the application sharing
    // status
	//Description:
	/// AppShareTask handles application sharing: createSession 
	/// 

	/// <exception cref="NorsaRio.Sdk.Osc.Common.Exception.ExecutionException"> if execution is fail</exception> 
	public  class AppShareTask : Common.Scheduling.Task
	{
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        private AppShareDelegate appShare;

        /// <summary>
        /// These session details are set only by a successful createSession reply; until then they
        /// keep their defaults, false or null.
        /// </summary>
        public bool LyncProvider { get; private set; }
        public string GUID { get; private set; }
        public string FaultString { get; private set; }
        public string StatusMessage { get; private set; }
        public string StatusCode { get; private set; }
        public string  WebClientURL { get; private set; }
        public string  MasterURL { get; private set; }
        public string  ParticipantURL { get; private set; }
        public string  CachedMasterURL { get; private set; }
        public string  CachedParticipantURL { get; private set; }

        /// <summary>
        /// Attempts count passed to the base Task by the constructors that take none.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private string address;

        private string addressType;

        private MyAppShareCallbackAdapter myAppShareCallbackAdapter;

        /// <summary>
        /// Uses "EMAIL" as the address type when the caller gives none.
        /// </summary>
        public AppShareTask(string address, Common.Scheduling.TaskExecutionListener listener)
			: this(address, "EMAIL", MAX_ATTEMPTS, listener)
		{
		}

        public AppShareTask(string address, string addressType, Common.Scheduling.TaskExecutionListener listener)
            : this(address, addressType, MAX_ATTEMPTS, listener)
        {
        }

        /// <summary>
        /// A factory failure is only logged and leaves appShare null. The call in execute then
        /// throws, and that exception fails the task through handleFailure, so the task fails at
        /// run time rather than at construction.
        /// </summary>
        public AppShareTask(string address, string addressType, int attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
		{
            try
            {
                appShare = AppShareDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("AppShareDelegateFactory Error! {0}", e);
            }

            // The adapter holds this task so that replies can set its properties and reach its
            // listener.
            myAppShareCallbackAdapter = new MyAppShareCallbackAdapter(this);
            this.address = address;
            this.addressType = addressType;
        }

        /// <summary>
        /// Every failure goes through here into the base task's failure handling, whether it was
        /// thrown while sending or reported by the reply.
        /// </summary>
        private void handleFailure(Exception e)
        {
            onExecutionFailed(e);
        }

        protected override void execute()
		{
            try
            {
                Communication.Request.RequestParams requestParams = new RequestParams();
                // The request carries its own timeout, set apart from the 60 given to the base
                // constructor; changing one does not change the other.
                requestParams.setTimeout(60000);
                appShare.createSession(address, addressType, myAppShareCallbackAdapter, requestParams);
            }
            catch (Exception exception)
            {
                handleFailure(exception);
            }
		}

        private class MyAppShareCallbackAdapter : AppShareCallbackAdapter
        {
            private readonly LogDispatcher log = LogDispatcher.Instance;

            private AppShareTask parent;

            public MyAppShareCallbackAdapter(AppShareTask parent)
            {
                this.parent = parent;
            }

            public override void onCreateSession(ExecutionResult result, object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        // The right-hand names resolve to members the adapter inherits, not to the
                        // parent's properties. Each parent property therefore receives the value
                        // the adapter holds when the reply arrives.
                        parent.FaultString = FaultString;
                        parent.GUID = GUID;
                        parent.LyncProvider = LyncProvider;
                        parent.StatusCode = StatusCode;
                        parent.StatusMessage = StatusMessage;
                        parent.WebClientURL = WebClientURL;
                        parent.MasterURL = MasterURL;
                        parent.ParticipantURL = ParticipantURL;
                        parent.CachedMasterURL = CachedMasterURL;
                        parent.CachedParticipantURL = CachedParticipantURL;

                        // Reports success straight to the listener, with the address as the
                        // result, after the properties above are set. An exception thrown by the
                        // listener becomes a task failure.
                        parent.executionListener.onExecutionSucceeded(parent.address);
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
                // Transport-level errors are logged and then fail the task the same way as an
                // unsuccessful result.
                log.error("Error during service request {0}", exception);
                parent.handleFailure(exception);
            }
        }
	}
}
