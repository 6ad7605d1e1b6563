/*
 * Looks up contacts by user id through the contact delegate and reports the Contact array, or the
 * failure, to the base task. execute sends a single request with one fixed connector id and at
 * most MAX_RESULTS results. The reply reaches the nested callback adapter, which passes success to
 * handleSuccess and errors to handleFailure. Those methods take the same lock as execute, so a
 * report waits until the send has left the lock. The adapter also accepts a connectors reply: it
 * collects the connector ids and then issues the lookup again.
 */
using System;

using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;

using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;


namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	public class FindContactByUserIdTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
	{
		private static LogDispatcher log = LogDispatcher.Instance;
		/// <summary>
		/// Upper limit on the number of contacts requested; both findContactByUserId calls use it.
		/// </summary>
		private const int MAX_RESULTS = 20;
		/// <summary>
		/// The base task is given a single attempt.
		/// </summary>
		private const int DEFAULT_NUMBER_OF_ATTEMPTS = 1;

		private ContactDelegate contactDelegate;
		private MyContactCallbackAdapter myContactCallbackAdapter;
		private string user;
		private string[] connectorsToUse;

		private FindContactByUserIdTask findContactByUserIdTask;

		/// <summary>
		/// execute, handleSuccess and handleFailure share this lock, so this task never enters the
		/// base hooks at the same time as the send. Because C# lock is reentrant, a callback that
		/// arrives synchronously on the same thread does not deadlock.
		/// </summary>
		private object syncLock = new object();

		/// <summary>
		/// A factory error is only logged and contactDelegate stays null. The call in execute then
		/// throws inside its try and is reported through handleFailure.
		/// </summary>
		public FindContactByUserIdTask(string user, TaskExecutionListener listener) : base(AbstractDelegate.getDefaultRequestTimeoutValue(), DEFAULT_NUMBER_OF_ATTEMPTS, listener)
		{
			this.myContactCallbackAdapter = new MyContactCallbackAdapter(this);
			this.user = user;
			try
			{
				contactDelegate = ContactDelegateFactory.getInstance();
			}
			catch (Exception ex)
			{
				log.error("Contact Delegate Factory Error! {0}", new object[] { ex });
			}
		}

		private void handleFailure(Exception e)
		{
			lock (this.syncLock)
			{
				base.onExecutionFailed(e);
			}
		}

		private void handleSuccess(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts)
		{
			lock (syncLock)
			{
				base.onExecutionSucceeded(contacts);
			}
		}

		protected override void execute()
		{
			try
			{
				lock (this.syncLock)
				{
					// The connector list is rebuilt on every run with one fixed id, so the request
					// always carries exactly one connector.
					this.connectorsToUse = new string[1];
					this.connectorsToUse[0] = "svc-globalcontactlist";
					if (this.connectorsToUse.Length != 0)
					{
						RequestParams extraHTTPHeaders = new RequestParams();
						// A fresh, empty set of request parameters is used for each call. The
						// outcome arrives through myContactCallbackAdapter, not as a return value.
						this.contactDelegate.findContactByUserId(this.user, MAX_RESULTS, this.connectorsToUse, myContactCallbackAdapter, extraHTTPHeaders);
					}
					else
					{
						log.debug("No connector available");
						this.findContactByUserIdTask.handleSuccess(null);
					}
					log.info("Find users directly with static connector");
				}

			}
			catch (Exception e)
			{
				handleFailure(e);
			}
		}

		/// <summary>
		/// Receives the delegate callbacks and forwards every outcome to the owning task's
		/// handleSuccess or handleFailure.
		/// </summary>
		private class MyContactCallbackAdapter : ContactCallbackAdapter
		{
			private static LogDispatcher log = LogDispatcher.Instance;
			private FindContactByUserIdTask findContactByUserIdTask;
			private string[] connectorsToUse;
			public MyContactCallbackAdapter(FindContactByUserIdTask findContactByUserIdTask)
			{
				this.findContactByUserIdTask = findContactByUserIdTask;
			}

			public override void onFault(Exception exception, Object context)
			{
				log.error("Error during service request {0}", new object[] { exception });
				findContactByUserIdTask.handleFailure(exception);
			}

			/// <summary>
			/// On success, copies the connector ids into connectorsToUse in order (three connectors
			/// give a three-element array) and then sends a lookup for the task's user, with this
			/// adapter as the callback. An unsuccessful result passes on its cause as the failure.
			/// </summary>
			public override void onGetConnectors(ExecutionResult result, Connector[] connectors, Object context)
			{
				string[] connectorsIncludeArchivedConversations = null;
				log.info("GetConnectors success is: " + result.isSuccessful());
				if (result.isSuccessful())
				{
					try
					{
						if (connectors != null && connectors.Length != 0)
						{
							this.connectorsToUse = new string[connectors.Length];
							int count = 0;
							foreach (Connector myConnector in connectors)
							{
									this.connectorsToUse[count++] = myConnector.getId();
							}
						}
						if (this.connectorsToUse.Length != 0)
						{
							RequestParams extraHTTPHeaders = new RequestParams();
							this.findContactByUserIdTask.contactDelegate.findContactByUserId(this.findContactByUserIdTask.user, MAX_RESULTS, connectorsIncludeArchivedConversations, this, extraHTTPHeaders);
						}
						else
						{
							log.debug("No connector available");
							this.findContactByUserIdTask.handleSuccess(null);
						}
					}
					catch (Exception e)
					{
						this.findContactByUserIdTask.handleFailure(e);
					}
				}
				else
				{
					this.findContactByUserIdTask.handleFailure(result.getCause());
				}
			}

			/// <summary>
			/// A successful result passes the contacts array to handleSuccess as it was delivered,
			/// even if it is null or empty. If the listener throws there, the exception is turned
			/// into a failure.
			/// </summary>
			public override void onFindContactByUserId(ExecutionResult result, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] contacts, Object context)
			{
				log.info("FindContactByUserId success is: " + result.isSuccessful());
				if (result.isSuccessful())
				{
					try
					{
						this.findContactByUserIdTask.handleSuccess(contacts);
					}
					catch (Exception e)
					{
						this.findContactByUserIdTask.handleFailure(e);
					}
				}
				else
				{
					this.findContactByUserIdTask.handleFailure(result.getCause());
				}
			}

		}
	}
}
