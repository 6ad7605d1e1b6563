/*
 * Requests the tell-me-when observations through their delegate and reports the Observation array,
 * or the failure, to the base task, with one attempt. execute sends the request while holding
 * syncLock. The nested adapter's callbacks report through handleSuccess and handleFailure, which
 * take the same lock, so within this task a report never overlaps the send. The adapter is created
 * before the factory call, so it exists even when the factory fails and that error is only logged.
 */
using System;

using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;

using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;


namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	public class GetTellMeWhenObservationsTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
	{
		private static LogDispatcher log = LogDispatcher.Instance;
		private const int DEFAULT_NUMBER_OF_ATTEMPTS = 1;

		private TellMeWhenDelegate tellMeWhenDelegate;
		private MyTellMeWhenCallbackAdapter myTellMeWhenCallbackAdapter;

		/// <summary>
		/// Shared by execute and both report methods. C# lock is reentrant, so a callback that
		/// arrives synchronously on the same thread inside execute does not deadlock.
		/// </summary>
		private object syncLock = new object();

		public GetTellMeWhenObservationsTask(TaskExecutionListener listener) : base(AbstractDelegate.getDefaultRequestTimeoutValue(), DEFAULT_NUMBER_OF_ATTEMPTS, listener)
		{
			this.myTellMeWhenCallbackAdapter = new MyTellMeWhenCallbackAdapter(this);
			try
			{
				this.tellMeWhenDelegate = TellMeWhenDelegateFactory.getInstance();
			}
			catch (Exception ex)
			{
				log.error("TellMeWhen Delegate Factory Error! {0}", new object[] { ex });
			}
		}

		private void handleFailure(Exception e)
		{
			lock (this.syncLock)
			{
				base.onExecutionFailed(e);
			}
		}

		private void handleSuccess(Observation[] observations)
		{
			lock (syncLock)
			{
				base.onExecutionSucceeded(observations);
			}
		}

		protected override void execute()
		{
			try
			{
				lock (this.syncLock)
				{
					// The context is null, and the answer arrives at onGetObservations.
					tellMeWhenDelegate.getObservations(myTellMeWhenCallbackAdapter, null);
					log.info("get Observations sent");
				}

			}
			catch (Exception e)
			{
				// This also covers a null delegate left behind by a factory error in the
				// constructor.
				handleFailure(e);
			}
		}

		private class MyTellMeWhenCallbackAdapter : TellMeWhenCallbackAdapter
		{
			private static LogDispatcher log = LogDispatcher.Instance;
			private GetTellMeWhenObservationsTask getTellMeWhenObservationsTask;

			public MyTellMeWhenCallbackAdapter(GetTellMeWhenObservationsTask getTellMeWhenObservationsTask)
			{
				this.getTellMeWhenObservationsTask = getTellMeWhenObservationsTask;
			}

			public override void onFault(Exception exception, Object context)
			{
				log.error("Error during service request {0}", new object[] { exception });
				getTellMeWhenObservationsTask.handleFailure(exception);
			}

			public override void onGetObservations(ExecutionResult result, Observation[] observations, Object context)
			{
				log.info("Getting Observations success is: " + result.isSuccessful());
				if (result.isSuccessful())
				{
					try
					{
						// The observations are passed on as delivered, including null or empty. If
						// the listener throws, the catch below reports that as a failure.
						getTellMeWhenObservationsTask.handleSuccess(observations);
					}
					catch (Exception e)
					{
						getTellMeWhenObservationsTask.handleFailure(e);
					}
				}
				else
				{
					getTellMeWhenObservationsTask.handleFailure(result.getCause());
				}
			}
		}
	}
}
