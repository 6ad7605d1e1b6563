/*
 * Fetches the license type for a product and then its license profile, and reports both together
 * once both have arrived. execute calls getLicense. onGetLicense stores the type and, if the
 * delegate reference is still set, requests the profile. onGetLicenseProfile stores the profile
 * and succeeds, or reschedules when the profile is null. Clearing the delegate reference on
 * success or on stop ends the chain for a late license reply, and faults other than
 * SDKNotAuthorizedException are reported as failures.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	public class LicenseInformationTask : Task
	{
		private object syncLock = new object();

        private static LogDispatcher log = LogDispatcher.Instance;

		private string productId = "";

		private LicenseDelegate license;

		private LicenseInformationTask.CallbackAdapter adapter;

		private LicenseInformationTaskData data;

		/// <summary>
		/// The default request timeout is passed as the delay argument.
		/// </summary>
		public LicenseInformationTask(string productId, TaskExecutionListener listener) :
			this(productId, AbstractDelegate.getDefaultRequestTimeoutValue(), 0, listener)
		{
		}

		public LicenseInformationTask(string productId, int delay, TaskExecutionListener listener) :
			this(productId, delay, 0, listener)
		{
		}

		/// <summary>
		/// delay becomes the base task's first argument.
		/// </summary>
		public LicenseInformationTask(string productId, int delay, int attempts, TaskExecutionListener listener) : 
			base(delay, attempts, listener)
		{
			this.productId = productId;
			
			adapter = new LicenseInformationTask.CallbackAdapter(this);
			data = new LicenseInformationTaskData();
			try
			{
				license = LicenseDelegateFactory.getInstance();
			}
			catch (Exception e)
			{
                log.error("License Delegate Factory Error! {0}", e);
			}
		}

		private void handleFailure(Exception e)
		{
			lock (syncLock)
			{
				onExecutionFailed(e);
			}
		}

		private void handleSuccess()
		{
			lock (syncLock)
			{
				removeDelegateLinks();
				onExecutionSucceeded(data);
			}
		}

		/// <summary>
		/// Nothing is unregistered here; the only effect is that onGetLicense sees a null delegate
		/// and stops the chain.
		/// </summary>
		private void removeDelegateLinks()
		{
			license = null;
		}

		protected override void execute()
		{
			try
			{
                log.debug("Retrieving license for " + productId);
				license.getLicense(productId, adapter, null);
			}
			catch (Exception e)
			{
				handleFailure(e);
			}
		}

		public override void stop()
		{
			lock (syncLock)
			{
                log.debug("Stopping task");
				removeDelegateLinks();
				base.stop();
			}
		}

		private class CallbackAdapter : LicenseCallbackAdapter
		{
            private static LogDispatcher log = LogDispatcher.Instance;

			private LicenseInformationTask parent;

			public CallbackAdapter(LicenseInformationTask parent)
			{
				this.parent = parent;
			}

			public override void onFault(Exception e, object context)
			{
				// SDKNotAuthorizedException faults are dropped, so no failure is reported for
				// them.
				if (!(e is SDKNotAuthorizedException))
				{
					parent.handleFailure(e);
				}
			}

			public override void onGetLicense(ExecutionResult result, LicenseType licenseType, object context)
			{
				// A successful reply that carries LicenseType.UNKNOWN is also sent to
				// handleFailure, with whatever cause the result holds.
				if (result.isSuccessful() && !licenseType.Equals(LicenseType.UNKNOWN))
				{
					try
					{
						lock (parent.syncLock)
						{
							// A null delegate means stop or success already ran, so the reply is
							// ignored.
							if (parent.license != null)
							{
								parent.data.License = licenseType;
                                log.debug("Retrieving license profile");
								parent.license.getLicenseProfile(this, null);
							}
							else
							{
                                log.debug("No delegate available, task seems to be stopped");
							}
						}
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

			public override void onGetLicenseProfile(ExecutionResult result, LicenseProfile licenseProfile, object context)
			{
				if (result.isSuccessful())
				{
					try
					{
						lock (parent.syncLock)
						{
							// A successful reply without a profile is retried through rescheduling
							// instead of failing.
							if (licenseProfile == null)
							{
                                log.warning("Retrieved invalid data, so reschedule task");
								parent.rescheduleTask();
							}
							else
							{
                                log.debug("Got all information, stopping the task");
								parent.data.Profile = licenseProfile;
								parent.handleSuccess();
							}
						}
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
		}
	}
}
