/*
 * Fetches LAN adapter data from INet, converts it with LANAdapterMapper, and reports the result to
 * a lifecycle listener. The listener is cast to LifecycleCallbackListener, and onGetLANAdapter is
 * invoked once, either with a default ExecutionResult and the mapped adapters, or with an error
 * result and an empty array.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.CallbackTask;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Windows;
using LANAdapter = Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.LANAdapter;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Common 
{
	/// <summary>
	/// Asynchronous task for GetLANAdapter() API
	/// </summary>
	public class GetLANAdapterTask : AsyncCallbackTask 
	{
		/// <summary>
		/// Constructor with parameters
		/// </summary>
		/// <param name="listener">Callback object</param>
		/// <param name="reqParams">Callback parameters object</param>
		public GetLANAdapterTask(LifecycleCallbackListener listener,
			RequestParams reqParams) 
				: base(listener, reqParams)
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
			// Without a listener the adapters are neither retrieved nor mapped.
			if (callback != null) 
			{
				try 
				{
					// Mapping happens inside the try, so an exception from the mapper is reported
					// the same way as one from INet.
					LANAdapter[] adapterarray = 
						LANAdapterMapper.mapToAPIObject(INet.retrieveLANAdapter());
					callback.onGetLANAdapter(new ExecutionResult(), adapterarray,
							getContext());
				} 
				catch (Exception error) 
				{
					// The original exception is kept as the inner cause, and an empty array is
					// passed so the listener never receives null.
					callback.onGetLANAdapter(new ExecutionResult(
							new LifecycleDelegateException(
									"Unable to retrieve LAN Adapter Information", error)),
							new LANAdapter[0], getContext());
				}
			}
		}
	}
}
