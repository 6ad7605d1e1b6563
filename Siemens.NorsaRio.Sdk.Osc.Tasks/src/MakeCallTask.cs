/*
 * Places one outgoing call to a phone number as a scheduled task. execute passes the number to the
 * call-control delegate. onMakeCall reports the number straight to the listener as the success
 * value, and both failed results and faults go to onExecutionFailed. No lock is taken anywhere in
 * this task.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	public class MakeCallTask : Task
	{
		private static LogDispatcher log = LogDispatcher.Instance;

		/// <summary>
		/// Attempt count used by the two-argument constructor.
		/// </summary>
		private const int MAX_ATTEMPTS = 1;

		private CallControlDelegate callControl;

		private string phoneNo;

		private MakeCallTask.MyCallControlCallbackAdapter myCallControlCallbackAdapter;

		public MakeCallTask(string phoneNo, TaskExecutionListener listener) :
			this(phoneNo, MAX_ATTEMPTS, listener)
		{
		}

		/// <summary>
		/// 60 is passed as the base task's first argument.
		/// </summary>
		public MakeCallTask(string phoneNo, int attempts, TaskExecutionListener listener) : 
			base(60, attempts, listener)
		{
			try
			{
				// A factory failure is only logged, leaving callControl null; the call in execute
				// then throws and ends in handleFailure.
				callControl = CallControlDelegateFactory.getInstance();
			}
			catch (Exception e)
			{
                log.error("Call Control Delegate Factory Error! {0}", e);
			}
			this.myCallControlCallbackAdapter = new MakeCallTask.MyCallControlCallbackAdapter(this);
			this.phoneNo = phoneNo;

		}

		private void handleFailure(Exception e)
		{
			onExecutionFailed(e);
		}

		protected override void execute()
		{
			try
			{
				callControl.makeCall(phoneNo, myCallControlCallbackAdapter, null);
			}
			catch (Exception e)
			{
				handleFailure(e);
			}
		}

		private class MyCallControlCallbackAdapter : CallControlCallbackAdapter
		{
            private static LogDispatcher log = LogDispatcher.Instance;

			private MakeCallTask parent;

			public MyCallControlCallbackAdapter(MakeCallTask parent)
			{
				this.parent = parent;
			}

			public override void onMakeCall(ExecutionResult result, object context)
			{
				if (result.isSuccessful())
				{
					try
					{
						// Calls the listener directly instead of going through
						// onExecutionSucceeded; an exception thrown by the listener is reported as
						// a failure.
						parent.executionListener.onExecutionSucceeded(parent.phoneNo);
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

			public override void onFault(Exception exception, object context)
			{
                log.error("Error during service request {0}", exception);
				parent.handleFailure(exception);
			}
		}
	}
}
