/*
 * Fetches presence information for a set of user IDs as a retrying scheduled task, then reports
 * the result array and the event filter IDs it registered to the listener. execute starts one of
 * two callback chains on the presence delegate. With ACL monitoring, it first reads the
 * transmitted subscriptions, splits the users into subscribed and unsubscribed, may subscribe the
 * latter, and then sets an event filter. Without it, the chain goes straight to setting the
 * filter. Each callback passes its user list as request context to the next call, ending in
 * getPresenceInfoForUser. A failed step clears the adapter's lists and reschedules, and success
 * and failure reports are serialized on syncLock.
 */
using System;
using System.Collections.Generic;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	public class GetUserPresenceTask : Task
	{
        private static LogDispatcher log = LogDispatcher.Instance;

		/// <summary>
		/// Attempt count used by the constructors that take no attempts argument.
		/// </summary>
		private static int PRECENSE_DEFAULT_ATTEMPTS = 2;

		/// <summary>
		/// Passed as the base task's timeout by every constructor; the base class decides what unit
		/// it is in.
		/// </summary>
		private static int PRECENSE_DEFAULT_TIMEOUT = (30 * 1000);

		private PresenceDelegate presenceDelegate;

		/// <summary>
		/// The adapter is typed as the base callback type because it is handed to every delegate
		/// call; it is the same object as myGetUserPresenceCallbackAdapterInternal.
		/// </summary>
		private PresenceCallbackAdapter myGetUserPresenceCallbackAdapter;

		/// <summary>
		/// Written by the adapter only when the final presence request succeeds, then handed to the
		/// listener by handleSuccess.
		/// </summary>
		private UserPresenceInfoForUser[] userPresenceInfoForUsers;

		/// <summary>
		/// Filter IDs copied from the adapter on success; handleSuccess passes them to the listener
		/// only if it implements IPresenceFilter.
		/// </summary>
		private List<string> usedPresenceFilters;

		/// <summary>
		/// Same instance as myGetUserPresenceCallbackAdapter, kept under its concrete type so
		/// execute can call RequestUsersPresence.
		/// </summary>
		private MyPresenceCallbackAdapter myGetUserPresenceCallbackAdapterInternal;

		/// <summary>
		/// Serializes issuing the first request in execute with the success and failure reports
		/// that the callbacks trigger.
		/// </summary>
		private object syncLock = new object();

		private string[] userIdsToSyncronize;

		/// <summary>
		/// Chooses the path in execute: true reads transmitted subscriptions first, false requests
		/// presence for all users directly.
		/// </summary>
		private bool bACLMonitoring = false;

		/// <summary>
		/// Read by the adapter through isSubscribeAllUsers; the three-argument constructor keeps
		/// the field default of true.
		/// </summary>
		private bool subscribeAllUsers = true;

		private List<string> subscribedUserIdsToSyncronize = new List<string>();

		public GetUserPresenceTask(string[] userIds, TaskExecutionListener listener) :
			this(userIds, PRECENSE_DEFAULT_ATTEMPTS, listener)
		{
		}

		/// <summary>
		/// This constructor leaves ACL monitoring off, so execute requests presence for all users
		/// directly.
		/// </summary>
		public GetUserPresenceTask(string[] userIds, int attempts, TaskExecutionListener listener) :
			base(PRECENSE_DEFAULT_TIMEOUT, attempts, listener)
		{
			// The adapter keeps the full user list and its own working lists, which persist across
			// the callbacks of one run.
			this.myGetUserPresenceCallbackAdapter = new MyPresenceCallbackAdapter(this, userIds);
			this.myGetUserPresenceCallbackAdapterInternal = (MyPresenceCallbackAdapter)myGetUserPresenceCallbackAdapter;
			try
			{
				// A factory failure is only logged and leaves presenceDelegate null, so the first
				// call in execute throws and ends in handleFailure.
				presenceDelegate = PresenceDelegateFactory.getInstance();
			}
			catch (Exception e)
			{
                log.error("Presence Delegate Factory Error! {0}", e);
			}
		}

		public GetUserPresenceTask(string[] userIds, bool subscribeAllUsers, TaskExecutionListener listener) :
			this(userIds, subscribeAllUsers, PRECENSE_DEFAULT_ATTEMPTS, listener, false)
		{
		}

		/// <summary>
		/// Monitoring of users subscription is activated, only users that are not subscribed yet will be subscribed
		/// for use with ACL (it results in less network traffic)
		/// </summary>
		/// <param name="userIds"></param>
		/// <param name="subscribeAllUsers"></param>
		/// <param name="listener"></param>
		public GetUserPresenceTask(string[] userIds, bool subscribeAllUsers, TaskExecutionListener listener, bool acl) :
			this(userIds, subscribeAllUsers, PRECENSE_DEFAULT_ATTEMPTS, listener, acl)
		{
		}

		/// <summary>
		/// Target of the two constructors that take subscribeAllUsers; only this path sets the ACL
		/// flag.
		/// </summary>
		public GetUserPresenceTask(string[] userIds, bool subscribeAllUsers, int attempts, TaskExecutionListener listener, bool acl) :
			base(PRECENSE_DEFAULT_TIMEOUT, attempts, listener)
		{
			bACLMonitoring = acl;
			if (!bACLMonitoring)
				log.debug("Do not perform any ACL check");

			this.subscribeAllUsers = subscribeAllUsers;
			this.myGetUserPresenceCallbackAdapter = new MyPresenceCallbackAdapter(this, userIds);
			this.myGetUserPresenceCallbackAdapterInternal = (MyPresenceCallbackAdapter)myGetUserPresenceCallbackAdapter;
			// Keeps the caller's array and a list copy of its entries.
			userIdsToSyncronize = userIds;
			foreach (string user in userIdsToSyncronize)
			{
				this.subscribedUserIdsToSyncronize.Add(user);
			}
			try
			{
				presenceDelegate = PresenceDelegateFactory.getInstance();
			}
			catch (Exception e)
			{
                log.error("Presence Delegate Factory Error! {0}", e);
			}
		}

		/// <summary>
		/// Lets the nested adapter see whether unsubscribed users should be subscribed or skipped.
		/// </summary>
		public bool isSubscribeAllUsers()
		{
			return subscribeAllUsers;
		}

		private void handleFailure(Exception e)
		{
			lock (syncLock)
			{
				onExecutionFailed(e);
			}
		}

		/// <summary>
		/// The listener gets the filter IDs before the success call. When the chain ends without
		/// fetching presence, userPresenceInfoForUsers is still whatever was stored before, which
		/// is null on a first run.
		/// </summary>
		private void handleSuccess()
		{
			lock (syncLock)
			{
                if (executionListener is IPresenceFilter)
                {
                    ((IPresenceFilter)executionListener).onPresenceFilter(usedPresenceFilters);
                }

				onExecutionSucceeded(this.userPresenceInfoForUsers);
			}
		}

		/// <summary>
		/// The lock covers only issuing the first request; the callbacks that follow take it only
		/// through handleSuccess or handleFailure.
		/// </summary>
		protected override void execute()
		{
			try
			{
				lock (syncLock)
				{
					if (bACLMonitoring)
					{
						// A null context is passed because onGetTransmittedSubscriptions works
						// from the adapter's own userIds.
						presenceDelegate.getTransmittedSubscriptions(SubscriptionStatus.SUBSCRIBED, myGetUserPresenceCallbackAdapter, null);
					}
					else
					{
						myGetUserPresenceCallbackAdapterInternal.RequestUsersPresence();
					}
				}
			}
			catch (Exception e)
			{
				handleFailure(e);
			}
		}

		/// <summary>
		/// Needed to reuse all callbacks
		/// </summary>
		private class MyPresenceCallbackAdapter : PresenceCallbackAdapter
		{
			private GetUserPresenceTask getUserPresenceTask;

			private string[] userIds;

			/// <summary>
			/// Filter IDs gathered during a run, each added once; cleared by initDataOnFailure.
			/// </summary>
			private List<string> usedPresenceFilters = new List<string>();

			/// <summary>
			/// Users treated as subscribed in the current run; it grows across callbacks and is
			/// cleared only on failure.
			/// </summary>
			private List<string> subscribedUserIds = new List<string>();

            private static LogDispatcher log = LogDispatcher.Instance;

			/// <summary>
			/// Recomputed on every subscriptions reply. False marks a mixed case, where the filter
			/// is set later in onSubscribe for all users together.
			/// </summary>
			private bool allSubscribedOrAllUnsubscribed = true;

			public MyPresenceCallbackAdapter(GetUserPresenceTask getUserPresenceTask, string[] userIds)
			{
				this.userIds = userIds;
				this.getUserPresenceTask = getUserPresenceTask;
			}

			public override void onGetTransmittedSubscriptions(
				ExecutionResult executionResult, Subscription[] subscriptions, object context)
			{
				List<Subscription> subscriptionList = new List<Subscription>(subscriptions);
                log.debug("onGetTransmittedSubscriptions: number = " + subscriptionList.Count + "; result=" +
                    executionResult.isSuccessful());

				if (executionResult.isSuccessful())
				{
					// Key=userId, Value=Subscription
					List<string> remainingUserIds = new List<string>(userIds);
					// The dictionary is keyed by user ID: subscriptions with an empty ID are
					// dropped, and for duplicate IDs the first subscription wins.
					Dictionary<string, Subscription> subscribedUsers = new Dictionary<string, Subscription>();
					foreach (Subscription subscription in subscriptions)
					{
						if (!String.IsNullOrEmpty(subscription.getuserId()) &&
							!subscribedUsers.ContainsKey(subscription.getuserId()))
						{
							log.debug("Adding userdId: " + subscription.getuserId() +
                                " status: " + subscription.getStatus());
							subscribedUsers.Add(subscription.getuserId(), subscription);
						}
					}

					// check result whether there is a subscription for the given users
					foreach (string userId in userIds)
					{
						// Example: userIds {a,b,c} with subscriptions for a and c gives
						// subscribedUserIds {a,c} and remainingUserIds {b}; the Contains check
						// stops a user from being added twice.
						if (subscribedUsers.ContainsKey(userId) && !subscribedUserIds.Contains(userId))
						{
							subscribedUserIds.Add(userId);
							remainingUserIds.Remove(userId);
						}
					}

                    log.debug("Number of subscribed Users: " + subscribedUserIds.Count);
                    log.debug("Number of not subscribed Users: " + remainingUserIds.Count);

					if (getUserPresenceTask.isSubscribeAllUsers())
					{
						log.debug("Unsubscribed users will be subscribed.");
						// Example: {a,c} subscribed and {b} not subscribed sets the flag to false,
						// so only subscribe(b) is sent and onSubscribe sets one filter for
						// {b,a,c}. If all users are subscribed, or none are, the flag stays true.
						if (remainingUserIds.Count > 0 && subscribedUserIds.Count > 0)
						{
							allSubscribedOrAllUnsubscribed = false;
						}
						else
						{
							allSubscribedOrAllUnsubscribed = true;
						}
					}
					else
					{
						// Unsubscribed users are dropped here. If none of the users was
						// subscribed, the task succeeds at once and neither request below is sent,
						// because both lists are empty.
						log.debug("Unsubscribed users will be ignored, no subscription.");
                        log.debug("Number of unsubscribed users is: " + remainingUserIds.Count);
						foreach (string userId in remainingUserIds)
						{
                            log.debug("Unsubscribed userId: " + userId);
						}

						// Clear remainingUserIds is essential, otherwise an presence entrys will be remaining
						remainingUserIds.Clear();
						allSubscribedOrAllUnsubscribed = true;

						if (subscribedUserIds.Count == 0)
						{
							log.debug("No user subscribed, so task is finished.");
							getUserPresenceTask.handleSuccess();
						}
					}

					// Filter for changes of all userIds, including the initial presence 
					if (subscribedUserIds.Count > 0 && allSubscribedOrAllUnsubscribed)
					{
						string[] userIds = new string[subscribedUserIds.Count];
						subscribedUserIds.CopyTo(userIds);
						RequestParams requestParams = new RequestParams();
						// The live list is passed as context, and onSetPresenceForUserEventFilter
						// casts it back to List<string>.
						requestParams.setContext(subscribedUserIds);
						getUserPresenceTask.presenceDelegate.setPresenceForUserEventFilter(userIds, this, requestParams);
					}

					// There are new users 
					if (remainingUserIds.Count > 0)
					{
						string[] userIds = new string[remainingUserIds.Count];
						remainingUserIds.CopyTo(userIds);
						RequestParams requestParams = new RequestParams();
						requestParams.setContext(remainingUserIds);
						getUserPresenceTask.presenceDelegate.subscribe(userIds, this, requestParams);
					}
				}
				else
				{
					// Clears the gathered lists so the rescheduled attempt starts from empty ones.
					initDataOnFailure();
					getUserPresenceTask.rescheduleTask();
				}
			}

			/// <summary>
			/// Path used when ACL monitoring is off: every user is appended to subscribedUserIds,
			/// and one filter is set for all of them without checking subscriptions.
			/// </summary>
			public void RequestUsersPresence()
			{
				foreach (string userId in userIds)
				{
					subscribedUserIds.Add(userId);
				}
				string[] userIdEntries = new string[subscribedUserIds.Count];
				subscribedUserIds.CopyTo(userIdEntries);
				RequestParams requestParams = new RequestParams();
				requestParams.setContext(subscribedUserIds);
				getUserPresenceTask.presenceDelegate.setPresenceForUserEventFilter(userIdEntries, this, requestParams);
			}

			public override void onSetPresenceForUserEventFilter(ExecutionResult executionResult,
				string filterId, object context)
			{
				// The context is expected to be the List<string> that the caller passed with the
				// filter request.
				List<string> newSubscriptions = context as List<string>;
                log.debug("onSetPresenceForUserEventFilter: number of users = " + newSubscriptions.Count +
                        "; result=" + executionResult.isSuccessful());

				if (executionResult.isSuccessful())
				{
					if (!usedPresenceFilters.Contains(filterId))
					{
                        log.debug("Received filterId: " + filterId);
						usedPresenceFilters.Add(filterId);
					}

					string[] newSubscriptionsEntries = new string[newSubscriptions.Count];
					newSubscriptions.CopyTo(newSubscriptionsEntries);
					RequestParams requestParams = new RequestParams();
					requestParams.setContext(newSubscriptions);
					// Asks for presence for exactly the users that the filter covered, again
					// passing the list as context.
					getUserPresenceTask.presenceDelegate.getPresenceInfoForUser(newSubscriptionsEntries, this, requestParams);
				}
				else
				{
					initDataOnFailure();
					getUserPresenceTask.rescheduleTask();
				}
			}

			public override void onGetPresenceInfoForUser(ExecutionResult result,
				UserPresenceInfoForUser[] userPresenceInfoForUsers, object context)
			{
				log.debug("onGetPresenceInfoForUser: users = " + userPresenceInfoForUsers + "; result=" + result.isSuccessful());
				if (result.isSuccessful())
				{
                    // Stores the array on the task, and the adapter's filter list by reference
                    // rather than as a copy, before reporting success.
                    getUserPresenceTask.userPresenceInfoForUsers = userPresenceInfoForUsers;
					getUserPresenceTask.usedPresenceFilters = usedPresenceFilters;
					getUserPresenceTask.handleSuccess();
				}
				else
				{
					log.debug("User Presence information not retrievable: " + result.getCause());
					initDataOnFailure();
					getUserPresenceTask.rescheduleTask();
				}
			}

			/// <summary>
			/// userIds is the list reported back by the subscribe reply; a null or empty array is
			/// treated as an empty list.
			/// </summary>
			public override void onSubscribe(ExecutionResult executionResult, string[] userIds, object context)
			{
				List<string> myUserIds = null;
				List<string> newSubscriptions = null;

				if (userIds != null && userIds.Length > 0)
				{
					myUserIds = new List<string>(userIds);
					newSubscriptions = new List<string>(userIds);
				}
				else
				{
					myUserIds = new List<string>();
					newSubscriptions = new List<string>();
				}

                log.debug("onSubscribe: number of users = " + myUserIds.Count);
                log.debug("onSubscribe: number of subsribedUserIds = " + newSubscriptions.Count);
                log.debug("onSubscribe: result = " + executionResult.isSuccessful());

				if (executionResult.isSuccessful())
				{
					// Merges the newly subscribed users with the users already subscribed, e.g.
					// {b} plus {a,c} gives {b,a,c}, so one filter covers all of them.
					newSubscriptions.AddRange(subscribedUserIds);
					if (newSubscriptions.Count > 0)
					{
                        log.debug("setPresenceForUserEventFilter: users = " + newSubscriptions);

						string[] userIdsEntries = new string[newSubscriptions.Count];
						newSubscriptions.CopyTo(userIdsEntries);
						RequestParams requestParams = new RequestParams();
						requestParams.setContext(newSubscriptions);
						getUserPresenceTask.presenceDelegate.setPresenceForUserEventFilter(userIdsEntries, this, requestParams);
					}
					else
					{
                        log.debug("onSubscribe: subsribedUserIds.Count = 0");
                        log.debug("onSubscribe: No additional filters have to be set (user might be no PridaLor user).");
                        getUserPresenceTask.handleSuccess();
					}
				}
				else
				{
					initDataOnFailure();
					getUserPresenceTask.rescheduleTask();
				}
			}

			/// <summary>
			/// Called before every reschedule, so each new attempt rebuilds the lists from the user
			/// IDs.
			/// </summary>
			private void initDataOnFailure()
			{
				log.debug("Initialisation of data due to problems in task execution.");
				usedPresenceFilters.Clear();
				subscribedUserIds.Clear();
			}
		}
	}
}
