/*
 * Fetches the component info list through the lifecycle delegate as a scheduled task, with
 * MAX_ATTEMPTS attempts unless the caller gives another count. execute only sends the request. The
 * nested adapter handles the reply: it reschedules the task when the list is null or empty, hands
 * a non-empty list to the execution listener, and sends faults and unsuccessful results to
 * handleFailure.
 */
using System;

using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;

using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;


namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	public class GetComponentInfoTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
	{
		private static LogDispatcher log = LogDispatcher.Instance;
		private const int MAX_ATTEMPTS = 3;

		private LifecycleDelegate lifecycleDelegate;
		private MyLifecycleCallbackAdapter myLifecycleCallbackAdapter;

		public GetComponentInfoTask(TaskExecutionListener listener) : this(MAX_ATTEMPTS, listener){}

		/// <summary>
		/// A factory error is only logged and leaves both the delegate and the adapter null.
		/// execute then fails inside its try and reports through handleFailure.
		/// </summary>
		public GetComponentInfoTask(int attempts, TaskExecutionListener listener) : base(AbstractDelegate.getDefaultRequestTimeoutValue(), attempts, listener)
		{
			try
			{
				lifecycleDelegate = LifecycleDelegateFactory.getInstance();
				myLifecycleCallbackAdapter = new MyLifecycleCallbackAdapter(this);
			}
			catch (Exception ex)
			{
				log.error("Lifecycle Delegate Factory Error! {0}", new object[] { ex });
			}
		}

		private void handleFailure(Exception e)
		{
			log.debug("Cannot get the Component Info, handling error");
			base.onExecutionFailed(e);
		}

		protected override void execute()
		{
			try
			{
				// The context is null, and the answer arrives at onGetComponentInfo.
				lifecycleDelegate.getComponentInfo(myLifecycleCallbackAdapter, null);
			}
			catch (Exception e)
			{
				handleFailure(e);
			}
		}

		private class MyLifecycleCallbackAdapter : LifecycleCallbackAdapter
		{
			private static LogDispatcher log = LogDispatcher.Instance;
			private GetComponentInfoTask parent;

			public MyLifecycleCallbackAdapter(GetComponentInfoTask parent)
			{
				this.parent = parent;
			}

			public override void onGetComponentInfo(ExecutionResult result, ComponentInfo[] infos, Object context)
			{
				if (result.isSuccessful())
				{
					try
					{
						// An empty reply counts as not ready yet, so the task is rescheduled
						// instead of failed, and nothing reaches the listener on this run.
						if (infos == null || infos.Length == 0)
						{
							log.warning("Retrieved invalid data, so reschedule task", new object[]{});
							parent.rescheduleTask();

						}
						else
						{
							log.debug("Got all information, stopping the task", new object[] { });
							// Success is reported on the listener field itself, not through a base
							// success hook.
							parent.executionListener.onExecutionSucceeded(infos);
						}
					}
					catch (Exception e)
					{
						// An exception thrown while rescheduling, or by the listener, becomes a
						// failure of the task.
						parent.handleFailure(e);
						return;
					}
				}
				else
				{
					parent.handleFailure(result.getCause());
				}
			}

			public override void onFault(Exception exception, Object context)
			{
				log.error("Error during service request {0}", new object[] { exception });
				parent.handleFailure(exception);
			}
		}
	}
}
