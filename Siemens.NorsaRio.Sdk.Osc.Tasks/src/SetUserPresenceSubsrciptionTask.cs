/*
 * Makes sure the task's users have presence subscriptions and then fetches their presence
 * information, as a chain of delegate requests driven by one callback adapter. execute asks for
 * the transmitted subscriptions, and the adapter splits the requested ids into already subscribed
 * and not subscribed. It then subscribes the missing ones, sets a presence event filter on the
 * full set, and finally requests presence info, which becomes the task's success result. An
 * unsuccessful result at any step clears the adapter's gathered state and reschedules the task,
 * while onFault clears it and fails the task. The request in execute and the base completion calls
 * share one lock.
 */
using System;
using System.Collections.Generic;
using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Subscription = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.Subscription;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class SetUserPresenceSubsrciptionTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Lock shared by the request in execute and the base success and failure reports, so none
        /// of them overlaps another.
        /// </summary>
        private object syncLock = new object();
        private PresenceDelegate presenceDelegate = null;
        private PresenceCallbackAdapter myGetUserPresenceCallbackAdapter;
        /// <summary>
        /// Set by the adapter to the presence info from the last step, just before handleSuccess
        /// passes it to the base task.
        /// </summary>
        private UserPresenceInfoForUser[] userPresenceInfoForUsers;


        /// <summary>
        /// Passes 0 as the attempt count to the other constructor.
        /// </summary>
        public SetUserPresenceSubsrciptionTask(string[] userIds, TaskExecutionListener listener) : 
            this(userIds, 0, listener)
        {

        }
        /// <summary>
        /// The base delay is the delegate's default request timeout value. The adapter is built
        /// before the delegate lookup. A factory exception is only logged and leaves
        /// presenceDelegate null, so the request in execute throws and ends in handleFailure.
        /// </summary>
        public SetUserPresenceSubsrciptionTask(string[] userIds, int attempts, TaskExecutionListener listener) : 
            base(AbstractDelegate.getDefaultRequestTimeoutValue(), attempts, listener)
        {
            this.myGetUserPresenceCallbackAdapter = new MyPresenceCallbackAdapter(this, userIds);
            try
            {
                presenceDelegate = PresenceDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("Presence Delegate Factory Error! {0}", e);
            }
        }

        private void handleFailure(Exception e)
        {
            lock (syncLock)
            {
                base.onExecutionFailed(e);
            }
        }

        private void handleSuccess()
        {
            lock (syncLock)
            {
                base.onExecutionSucceeded(this.userPresenceInfoForUsers);
            }
        }

        protected override void execute()
        {
            try
            {
                lock (syncLock)
                {
                    // Asks for subscriptions in the NONE, PENDING and ACTIVE states combined; the
                    // answer arrives in onGetTransmittedSubscriptions.
                    this.presenceDelegate.getTransmittedSubscriptions(SubscriptionStatus.NONE | SubscriptionStatus.PENDING | SubscriptionStatus.ACTIVE, this.myGetUserPresenceCallbackAdapter, null);
                }
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }


        #region Some inner classes for callback handling

        /// <summary>
        /// Carries state across the request chain: the requested ids, the ids found already
        /// subscribed, and the filter ids seen. This state lives as long as the adapter, across
        /// every request the task sends, and only initDataOnFailure empties it.
        /// </summary>
        private class MyPresenceCallbackAdapter : PresenceCallbackAdapter
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            private SetUserPresenceSubsrciptionTask setUserPresenceSubsrciptionTask;

            //gathers all presencefilters used per notifiation listener
            private List<string> usedPresenceFilters= new List<string>();

            /// <summary>
            /// The ids the task was created with; each run compares the transmitted subscriptions
            /// against them.
            /// </summary>
            private string[] userIds;


            //Used to collect all subscribedUserIds. 
            //This list contains all users which already got a subscription.
            List<string> subscribedUserIds = new List<string>();

            //Bool value which handles the case of a partially subscribed user.
            // The goal of that boolean is to prevent notifications in this case.
            private bool allSubscribedOrAllUnsubscribed = true;

            public MyPresenceCallbackAdapter(SetUserPresenceSubsrciptionTask setUserPresenceSubsrciptionTask, string[] userIds)
            {
                this.userIds = userIds;
                this.setUserPresenceSubsrciptionTask = setUserPresenceSubsrciptionTask;
            }

            public override void onGetTransmittedSubscriptions(ExecutionResult executionResult, Subscription[] subscriptions, System.Object context)
            {
                // A null subscriptions array makes this list constructor throw before the result
                // is checked.
                List<Subscription> list = new List<Subscription>(subscriptions);
                log.info("onGetTransmittedSubscriptions: " + list + "; result=" + executionResult.isSuccessful());
                if (executionResult.isSuccessful())
                {
                    //Update lists. We check which subscriptions exists already
                    List<string> notSubscribedUserIds = new List<string>(userIds);
                    //The result of GetTransmittedSubscription contains a list of Subscriptions for particular users
                    //all stored in a Dict<username, subscription>
                    Dictionary<string, Subscription> subscribedUsers = new Dictionary<string, Subscription>();
                    //create list of users with their already attached subscriptions
                    foreach (Subscription one in subscriptions)
                    {
                        // Subscriptions without a user id are skipped, and for a user with several
                        // subscriptions only the first one is kept.
                        if (!String.IsNullOrEmpty(one.getuserId()))
                        {
                            if (!subscribedUsers.ContainsKey(one.getuserId()))
                            {
                                log.debug("Adding userdId: " + one.getuserId() + " status: " + one.getStatus());
                                subscribedUsers.Add(one.getuserId(), one);
                            }
                        }
                    }
                    //see if there are any subscriptions matching with the requested userids
                    foreach (string userid in userIds)
                    {
                        // An id is added to subscribedUserIds only once. For a duplicated
                        // requested id, the later copies stay in notSubscribedUserIds, because
                        // Remove takes out only the first match.
                        if (subscribedUsers.ContainsKey(userid) && !subscribedUserIds.Contains(userid))
                        {
                            subscribedUserIds.Add(userid);
                            notSubscribedUserIds.Remove(userid);
                        }
                    }
                    //Delta list to subscribe to the not subscribed users
                    log.info("subscribedUserIds: " + subscribedUserIds);
                    log.info("notSubscribedUserIds: " + notSubscribedUserIds);
                    //Check the complex case of partially subscribed users
                    if (notSubscribedUserIds.Count > 0 && subscribedUserIds.Count > 0)
                    {
                        // Both lists being non-empty means a mix. Requesting {a, b} with only a
                        // subscribed gives subscribed [a], not subscribed [b] and the flag false.
                        // The filter below is then skipped and only b is subscribed; a is added
                        // back in onSubscribe.
                        allSubscribedOrAllUnsubscribed = false;
                    }
                    else
                    {
                        allSubscribedOrAllUnsubscribed = true;
                    }

                    //create presence filter on the subscribed users
                    if (subscribedUserIds.Count > 0 && allSubscribedOrAllUnsubscribed)
                    {
                        // Reached only when no requested id is missing. The filter covers all
                        // subscribed ids, and that list is attached as the context that
                        // onSetPresenceForUserEventFilter reads.
                        string[] uids = new string[subscribedUserIds.Count];
                        subscribedUserIds.CopyTo(uids);
                        RequestParams requestParams = new RequestParams();
                        requestParams.setContext(subscribedUserIds);
                        this.setUserPresenceSubsrciptionTask.presenceDelegate.setPresenceForUserEventFilter(uids, this, requestParams);

                    }
                    if (notSubscribedUserIds.Count > 0)
                    {
                        // Subscribes only the missing ids; the reply continues in onSubscribe. If
                        // userIds is empty, neither this request nor the filter request is sent.
                        string[] uids = new string[notSubscribedUserIds.Count];
                        notSubscribedUserIds.CopyTo(uids);
                        RequestParams requestParams = new RequestParams();
                        requestParams.setContext(notSubscribedUserIds);

                        //create list of subscriptions with the undone subscribtions
                        setUserPresenceSubsrciptionTask.presenceDelegate.subscribe(uids, this, requestParams);
                    }
                }
                else
                {
                    // Drops the gathered state so the rescheduled run sorts the ids from scratch.
                    initDataOnFailure();
                    this.setUserPresenceSubsrciptionTask.rescheduleTask();
                }
            }

            public override void onSetPresenceForUserEventFilter(ExecutionResult executionResult, string filterId, System.Object context)
            {
                // The context is the id list attached to the filter request: either the subscribed
                // ids or the combined list built in onSubscribe.
                List<string> users = context as List<string>;
                log.info("onSetPresenceForUserEventFilter: users = " + users + "; result=" + executionResult.isSuccessful());
                if (executionResult.isSuccessful())
                {
                    // Each filter id is recorded once; initDataOnFailure empties this record.
                    if (!usedPresenceFilters.Contains(filterId))
                    {
                        usedPresenceFilters.Add(filterId);
                    }
                    log.info("getPresenceInfoForUser: users = " + users);
                    string[] uids = new string[users.Count];
                    users.CopyTo(uids);
                    RequestParams requestParams = new RequestParams();
                    requestParams.setContext(users);
                    // Requests presence info for the same users and carries the list along as
                    // context again.
                    setUserPresenceSubsrciptionTask.presenceDelegate.getPresenceInfoForUser(uids, this, requestParams);
                }
                else
                {
                    initDataOnFailure();
                    this.setUserPresenceSubsrciptionTask.rescheduleTask();
                }
            }

            public override void onGetPresenceInfoForUser(ExecutionResult result, UserPresenceInfoForUser[] userPresenceInfoForUsers, System.Object context)
            {

                log.info("onGetPresenceInfoForUser: users = " + userPresenceInfoForUsers + "; result=" + result.isSuccessful());

                if (result.isSuccessful())
                {
                    //do something with user presence
                    setUserPresenceSubsrciptionTask.userPresenceInfoForUsers = userPresenceInfoForUsers;
                    // The array is stored on the task first, so handleSuccess hands it to the base
                    // as the success result.
                    setUserPresenceSubsrciptionTask.handleSuccess();

                }
                else
                {
                    // An unsuccessful presence query is not reported as a failure. Instead the
                    // state is cleared and the whole chain starts again through rescheduling.
                    log.info("User Presence information not retrievable: " + result.getCause());
                    initDataOnFailure();
                    this.setUserPresenceSubsrciptionTask.rescheduleTask();
                }

            }

            public override void onSubscribe(ExecutionResult executionResult, string[] userIds, System.Object context)
            {
                List<string> synUserIds = null;
                List<string> tryToSubsribedUserIds = null;
                // A null or empty id array in the reply is treated as an empty list.
                if (userIds != null && userIds.Length > 0)
                {
                    synUserIds = new List<string>(userIds);
                    tryToSubsribedUserIds = new List<string>(userIds);
                }
                else
                {
                    synUserIds = new List<string>();
                    tryToSubsribedUserIds = new List<string>();
                }
                log.info("onSubscribe: users = " + synUserIds);
                log.info("onSubscribe: subsribedUserIds = " + tryToSubsribedUserIds);
                log.info("onSubscribe: result = " + executionResult.isSuccessful());
                if (executionResult.isSuccessful())
                {
                    // Adds the ids found already subscribed, so the filter covers both groups.
                    // Continuing the example above, the reply [b] becomes [b, a].
                    tryToSubsribedUserIds.AddRange(this.subscribedUserIds);
                    if (tryToSubsribedUserIds.Count > 0)
                    {
                        log.info("setPresenceForUserEventFilter: users = " + tryToSubsribedUserIds);
                        string[] uids = new string[tryToSubsribedUserIds.Count];
                        tryToSubsribedUserIds.CopyTo(uids);
                        RequestParams requestParams = new RequestParams();
                        requestParams.setContext(tryToSubsribedUserIds);
                        setUserPresenceSubsrciptionTask.presenceDelegate.setPresenceForUserEventFilter(uids, this, requestParams);
                    }
                    else
                    {
                        // When nothing was returned and nothing was subscribed before, only
                        // logging happens and no further request is sent.
                        log.info("onSubscribe: tryToSubsribedUserIds.Count = 0");
                        log.info("onSubscribe: tryToSubsribedUserIds = " + tryToSubsribedUserIds);
                    }
                }
                else
                {
                    initDataOnFailure();
                    this.setUserPresenceSubsrciptionTask.rescheduleTask();
                }
            }

            /// <summary>
            /// Unlike an unsuccessful result, onFault ends the task with a failure instead of
            /// rescheduling it.
            /// </summary>
            public override void onFault(Exception exception, System.Object context)
            {
                log.error("Error during service request {0}", exception);
                initDataOnFailure();
                setUserPresenceSubsrciptionTask.handleFailure(exception);
            }

            /// <summary>
            /// Empties the gathered filter ids and subscribed ids. userIds is kept, so a later run
            /// starts over with the same requested users.
            /// </summary>
            private void initDataOnFailure()
            {
                log.info("Initialisation of data due to problems in task execution.");
                this.usedPresenceFilters.Clear();
                this.subscribedUserIds.Clear();
            }

        }

        #endregion
    }
}
