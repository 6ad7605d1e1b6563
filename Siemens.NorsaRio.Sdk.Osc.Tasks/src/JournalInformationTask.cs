/*
 * Reads the number of unread missed calls as a scheduled task and throws the reading away if the
 * journal changed while the request was in flight. The constructor registers an event adapter on
 * the journal delegate. execute zeroes the count, clears journalChanged and requests the count
 * through the callback adapter. Record added and deleted events set journalChanged under syncLock,
 * so a reply that arrives afterwards reschedules the task instead of succeeding. Count-change
 * events write the count straight into the data object, and the event listener is removed on
 * success, on stop, or in the finalizer.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Journal;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	public class JournalInformationTask : Task
	{
		private object syncLock = new object();

		private static LogDispatcher log = LogDispatcher.Instance;

		private JournalInformationTask.MyJournalCallbackAdapter myJournalCallbackAdapter;
			
		private JournalInformationTask.MyJournalEventAdapter myJournalEventAdapter;

		private JournalInformationTaskData data;

		/// <summary>
		/// Set to null by removeDelegateLinks, which makes removing the listener a one-time step.
		/// </summary>
		private JournalDelegate journal;

		/// <summary>
		/// Set by journal record events between the request and its reply; it tells the reply
		/// handler that its count is stale.
		/// </summary>
		private bool journalChanged;

		public JournalInformationTask(TaskExecutionListener listener) :
			this(0, listener)
		{
		}

		/// <summary>
		/// Uses the shared default request timeout as the base task's first argument.
		/// </summary>
		public JournalInformationTask(int attempts, TaskExecutionListener listener) : 
			base(AbstractDelegate.getDefaultRequestTimeoutValue(), attempts, listener)
		{
			log.debug("Creating task");
			myJournalCallbackAdapter = new JournalInformationTask.MyJournalCallbackAdapter(this);
			myJournalEventAdapter = new JournalInformationTask.MyJournalEventAdapter(this);
			data = new JournalInformationTaskData();
			try
			{
				journal = JournalDelegateFactory.getInstance();
			}
			catch (Exception e)
			{
                log.error("Journal Delegate Factory Error! {0}", e);
			}
			// Events are watched for the whole life of the task, not only during a request.
			journal.addJournalEventListener(myJournalEventAdapter);
		}

		/// <summary>
		/// Logs any exception from removing the listener instead of letting it escape the
		/// finalizer.
		/// </summary>
		~JournalInformationTask()
		{
			try
			{
				removeDelegateLinks();
			}
			catch (Exception e)
			{
                log.error("Error removing journal event listener {0}", e);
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
				// The listener is removed before the data is handed on, so later count-change
				// events no longer write into the delivered object.
				removeDelegateLinks();
				onExecutionSucceeded(this.data);
			}
		}

		/// <summary>
		/// The null check makes the calls from success, stop and the finalizer harmless after the
		/// first one.
		/// </summary>
		private void removeDelegateLinks()
		{
			if (journal != null)
			{
				journal.removeJournalEventListener(myJournalEventAdapter);
				journal = null;
			}
		}

		protected override void execute()
		{
			try
			{
				log.debug("Retrieving number of unread missed calls");
				data.setNumberOfUnreadMissedCalls(0);
				// Cleared before the request goes out, so only changes that happen during this
				// request mark the reply as stale.
				journalChanged = false;
				journal.getNumberOfUnreadMissedCalls(myJournalCallbackAdapter, null);
			}
			catch (Exception e)
			{
				handleFailure(e);
			}
		}

		/// <summary>
		/// Takes syncLock so that stopping cannot interleave with handleSuccess or with a reply
		/// that is being processed.
		/// </summary>
		public override void stop()
		{
			lock (syncLock)
			{
				log.debug("Stopping task");
				removeDelegateLinks();
				base.stop();
			}
		}

		private class MyJournalCallbackAdapter : JournalCallbackAdapter
		{
            private static LogDispatcher log = LogDispatcher.Instance;

			private JournalInformationTask parent;

			public MyJournalCallbackAdapter(JournalInformationTask parent)
			{
				this.parent = parent;
			}

			public override void onFault(Exception e, object context)
			{
				parent.handleFailure(e);
			}

			public override void onGetNumberOfUnreadMissedCalls(ExecutionResult result, int numberOfUnreadMissedCalls, object context)
			{
				if (result.isSuccessful())
				{
					try
					{
						// Checks the flag and stores the count under the same lock the event
						// handlers use, so an event cannot slip between the check and the store.
						lock (parent.syncLock)
						{
							if (parent.journalChanged)
							{
								log.warning("Retrieved invalid data, so reschedule task");
								parent.rescheduleTask();
							}
							else
							{
								log.debug("Got all information, stopping the task");
								parent.data.setNumberOfUnreadMissedCalls(numberOfUnreadMissedCalls);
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

		private class MyJournalEventAdapter : JournalEventAdapter
		{
            private static LogDispatcher log = LogDispatcher.Instance;

			private JournalInformationTask parent;

			public MyJournalEventAdapter(JournalInformationTask parent)
			{
				this.parent = parent;
			}

			public override void onJournalRecordAdded(JournalRecord record)
			{
                log.debug("Journal Record has been added");
				lock (parent.syncLock)
				{
					parent.journalChanged = true;
				}
			}

			public override void onJournalRecordDeleted(string[] recordIDs, DeletionScope scope)
			{
				log.debug("Journal has been deleted");
				lock (parent.syncLock)
				{
					parent.journalChanged = true;
				}
			}

			public override void onNumberOfUnreadMissedCallsChanged(int numberOfUnreadMissedCalls)
			{
                log.debug("Number Of unread missed calls changed");
				lock (parent.syncLock)
				{
					// Updates the stored count directly without marking the reply stale.
					parent.data.setNumberOfUnreadMissedCalls(numberOfUnreadMissedCalls);
				}
			}
		}
	}
}
