/*
 * Gets the software update info through the lifecycle delegate as a scheduled task, with
 * MAX_ATTEMPTS attempts unless the caller gives another count. execute only sends the request, and
 * the nested adapter's onGetSWUpdateInfo hands the single SWUpdateInfo object to the execution
 * listener on success. These go to handleFailure, which logs and calls the base failure hook: an
 * exception while sending, an unsuccessful result, a fault callback, or an exception from the
 * listener.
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
	public class GetSoftwareUpdateInfoTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
	{
		private static LogDispatcher log = LogDispatcher.Instance;
		private const int MAX_ATTEMPTS = 3;

		private LifecycleDelegate lifecycleDelegate;
		private MyLifecycleCallbackAdapter myLifecycleCallbackAdapter;

		public GetSoftwareUpdateInfoTask(TaskExecutionListener listener) : this(MAX_ATTEMPTS, listener){}

		/// <summary>
		/// A factory error is only logged and leaves the delegate and the adapter null. execute
		/// then fails inside its try and reports through handleFailure.
		/// </summary>
		public GetSoftwareUpdateInfoTask(int attempts, TaskExecutionListener listener) : base(AbstractDelegate.getDefaultRequestTimeoutValue(), attempts, listener)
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
			log.debug("Cannot get the Software Update Info, handling error");
			base.onExecutionFailed(e);
		}

		protected override void execute()
		{
			try
			{
				// The context is null, and the answer arrives at onGetSWUpdateInfo.
				lifecycleDelegate.getSWUpdateInfo(myLifecycleCallbackAdapter, null);
			}
			catch (Exception e)
			{
				handleFailure(e);
			}
		}

		private class MyLifecycleCallbackAdapter : LifecycleCallbackAdapter
		{
			private static LogDispatcher log = LogDispatcher.Instance;
			private GetSoftwareUpdateInfoTask parent;

			public MyLifecycleCallbackAdapter(GetSoftwareUpdateInfoTask parent)
			{
				this.parent = parent;
			}

			public override void onGetSWUpdateInfo(ExecutionResult result, SWUpdateInfo updateInfo, Object context)
			{
				if (result.isSuccessful())
				{
					try
					{
						// A single object is passed on, not an array, and it is not checked for
						// null.
						parent.executionListener.onExecutionSucceeded(updateInfo);
					}
					catch (Exception e)
					{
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
