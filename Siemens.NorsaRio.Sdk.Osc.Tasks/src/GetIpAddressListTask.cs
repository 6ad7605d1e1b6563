/*
 * Gets the IP address list through the lifecycle delegate as a scheduled task, with MAX_ATTEMPTS
 * attempts unless the caller gives another count. execute only sends the request, and the nested
 * adapter hands the string array to the execution listener on success. Every failure path ends in
 * handleFailure, which logs and then calls the base failure hook: an exception while sending, an
 * unsuccessful result, a fault callback, or an exception from the listener.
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
	public class GetIpAddressListTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
	{
		private static LogDispatcher log = LogDispatcher.Instance;
		private const int MAX_ATTEMPTS = 3;

		private LifecycleDelegate lifecycleDelegate;
		private MyLifecycleCallbackAdapter myLifecycleCallbackAdapter;

		public GetIpAddressListTask(TaskExecutionListener listener) : this(MAX_ATTEMPTS, listener){}

		/// <summary>
		/// Factory errors are not caught here, so a failing factory makes the constructor throw.
		/// </summary>
		public GetIpAddressListTask(int attempts, TaskExecutionListener listener) : base(AbstractDelegate.getDefaultRequestTimeoutValue(), attempts, listener)
		{
	         lifecycleDelegate = LifecycleDelegateFactory.getInstance();
	         myLifecycleCallbackAdapter = new MyLifecycleCallbackAdapter(this);
		}

		private void handleFailure(Exception e)
		{
			log.debug("Cannot get the IP address list, handling error");
			base.onExecutionFailed(e);
		}

		protected override void execute()
		{
			try
			{
			   // The context is null, and the answer arrives at onGetIPAddressList.
			   lifecycleDelegate.getIPAddressList(myLifecycleCallbackAdapter, null);
			}
			catch (Exception e)
			{
				handleFailure(e);
			}
		}

		private class MyLifecycleCallbackAdapter : LifecycleCallbackAdapter
		{
			private static LogDispatcher log = LogDispatcher.Instance;
			private GetIpAddressListTask parent;

			public MyLifecycleCallbackAdapter(GetIpAddressListTask parent)
			{
				this.parent = parent;
			}

			public override void onGetIPAddressList(ExecutionResult result, string[] ipAddressList, Object context)
			{
				if (result.isSuccessful())
				{
					try
					{
						// The array is passed on exactly as received, including null or empty,
						// with no check.
						parent.executionListener.onExecutionSucceeded(ipAddressList);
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
