/*
 * Fetches an IP address list from INet and reports it to a lifecycle listener. The task's listener
 * is cast to LifecycleCallbackListener, and onGetIPAddressList is invoked once, either with a
 * default ExecutionResult and the addresses, or with an error result and an empty array.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.CallbackTask;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Windows;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Common 
{
	/// <summary>
	/// Asynchronous task for GetIPAddressList() API
	/// </summary>
	public class GetIPAddressListTask : AsyncCallbackTask 
	{
		/// <summary>
		/// Constructor with parameters
		/// </summary>
		/// <param name="listener">Callback object</param>
		/// <param name="reqParams">Callback parameters object</param>
		public GetIPAddressListTask(LifecycleCallbackListener listener,
			RequestParams reqParams) : base(listener, reqParams)
		{

		}

		/// <summary>
		/// Method for running asynchronous task
		/// </summary>
		public override void methodToExecute() 
		{
			base.methodToExecute();
			LifecycleCallbackListener callback =
				(LifecycleCallbackListener)getListener();
			// With no listener, INet is never queried and nothing is reported.
			if (callback != null) 
			{
				try 
				{
					String[] IPAdrsList = INet.retrieveIPAddressList();
					callback.onGetIPAddressList(new ExecutionResult(), IPAdrsList,
							getContext());
				} 
				catch (Exception error) 
				{
					// Failures still reach the listener, with an empty array rather than null and
					// the same context as a success.
					callback.onGetIPAddressList(new ExecutionResult(
							new LifecycleDelegateException(
									"Unable to retrieve IP Address Information",
									error)), new String[0],
							getContext());
				}
			}
		}
	}
}
