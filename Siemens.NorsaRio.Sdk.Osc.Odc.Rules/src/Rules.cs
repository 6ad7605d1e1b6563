/*
 * Bridges rule-set operations between callers and a remote service. Each public operation builds a
 * request, then either waits for the reply on the returned handle or, when a callback listener is
 * given, attaches one of the nested handlers that converts the reply later. Replies carry rule
 * entries with an id and a displayName, which both the waiting paths and the handlers copy into
 * RuleSet objects. A missing active rule becomes null and a missing list becomes an empty array.
 * Separately, one event listener can be registered: registering subscribes this object to the
 * RulesEvent group, and handleEvent turns incoming change events into listener calls.
 */
using System;
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Rules;
using RuleSet = Siemens.NorsaRio.Sdk.Osc.Delegates.Rules.RuleSet;
using Subscription = Siemens.NorsaRio.Sdk.Osc.Common.Subscription;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Rules
{
    namespace CallbackHandler
    {
        /// <summary>
        /// Delivers the active-rule-set reply to a RulesCallbackListener; the listener given to the
        /// base constructor is read back from the inherited listener field and cast back to its
        /// rules type.
        /// </summary>
        public sealed class GetActiveRuleSet : AbstractCallbackHandler
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            public GetActiveRuleSet(RulesCallbackListener listener) : base(listener)
            {
            }

            public override void onResult(ExecutionResult result, Reply reply, object context)
            {
                RulesCallbackListener cbListener = (RulesCallbackListener) listener;
                // The as-cast means a reply of another type, or a null reply, only logs an error,
                // and the listener gets no call at all.
                GetActiveRuleSetReply repl = reply as GetActiveRuleSetReply;
                if (repl != null)
                {
                    // A reply without activeRule reaches the listener as a null RuleSet, not as an
                    // empty one.
                    if (repl.activeRule == null)
                    {
                        cbListener.onGetActiveRuleSet(result, null, context);
                    }
                    else
                    {
                        cbListener.onGetActiveRuleSet(result, new RuleSet(repl.activeRule.id, repl.activeRule.displayName),
                            context);
                    }
                }
                else
                {
                    log.error("Received unknown Reply: " + reply, new object[0]);
                }

                // After this the handler holds no listener, so each instance serves a single
                // reply.
                listener = null;
            }
        }

        public sealed class GetAllRuleSets : AbstractCallbackHandler
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            public GetAllRuleSets(RulesCallbackListener listener) : base(listener)
            {
            }

            public override void onResult(ExecutionResult result, Reply reply, object context)
            {
                RulesCallbackListener cbListener = (RulesCallbackListener) listener;
                GetAllRuleSetsReply repl = reply as GetAllRuleSetsReply;
                if (repl != null)
                {
                    RuleSet[] resultArray;
                    // Copies entries in order: a reply with three entries gives a three-element
                    // array whose i-th RuleSet takes the id and displayName of the i-th entry. A
                    // null list becomes an empty array, so the listener never receives null here.
                    if (repl.ruleSets != null)
                    {
                        int length = repl.ruleSets.Length;
                        resultArray = new RuleSet[length];
                        for (int i = 0; i < length; i++)
                        {
                            resultArray[i] = new RuleSet(repl.ruleSets[i].id, repl.ruleSets[i].displayName);
                        }
                    }
                    else
                    {
                        resultArray = new RuleSet[0];
                    }

                    cbListener.onGetAllRuleSets(result, resultArray, context);
                }
                else
                {
                    log.error("Received unknown Reply: " + reply, new object[0]);
                }

                listener = null;
            }
        }

        public sealed class SetActiveRuleSet : AbstractCallbackHandler
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            public SetActiveRuleSet(RulesCallbackListener listener) : base(listener)
            {
            }

            public override void onResult(ExecutionResult result, Reply reply, object context)
            {
                RulesCallbackListener cbListener = (RulesCallbackListener) listener;
                // Only the reply type is checked, and nothing from the reply is forwarded, so the
                // listener gets just the result and the context.
                if (reply is SetActiveRuleSetReply)
                {
                    cbListener.onSetActiveRuleSet(result, context);
                }
                else
                {
                    log.error("Received unknown Reply: " + reply, new object[0]);
                }

                listener = null;
            }
        }

        public sealed class ShowRulesConfigurationWindow : AbstractCallbackHandler
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            public ShowRulesConfigurationWindow(RulesCallbackListener listener) : base(listener)
            {
            }

            public override void onResult(ExecutionResult result, Reply reply, object context)
            {
                RulesCallbackListener cbListener = (RulesCallbackListener) listener;
                // As with SetActiveRuleSet, the reply's type decides whether the listener is
                // called or an error is logged.
                if (reply is ShowRulesConfigurationWindowReply)
                {
                    cbListener.onShowRulesConfiguration(result, context);
                }
                else
                {
                    log.error("Received unknown Reply: " + reply, new object[0]);
                }

                listener = null;
            }
        }
    }

    /// <summary>
    /// Offers each rules operation in three forms: a waiting overload, a listener overload that
    /// returns at once, and a private Async method that both share. It also serves as its own event
    /// handler for the RulesEvent group.
    /// </summary>
    public sealed class RulesDelegateImpl : AbstractDelegate, RulesDelegate, Common.EventHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Holds the single event listener; addRulesEventListener sets it and handleEvent reads it.
        /// </summary>
        private RulesEventListener listener;
        /// <summary>
        /// Holds the subscription from the last addRulesEventListener call, which
        /// removeRulesEventListener passes to unsubscribe.
        /// </summary>
        private Subscription subscription;

        public void showRulesConfigurationWindow()
        {
            // Unlike the other parameterless overloads, this one passes a new RequestParams
            // instead of null.
            showRulesConfigurationWindow(new RequestParams());
        }

        public void showRulesConfigurationWindow(RequestParams reqParams)
        {
            // The reply is awaited but discarded, since this operation returns nothing to the
            // caller.
            showRulesConfigurationWindowAsync(null, reqParams).awaitReply();
        }

        public void showRulesConfigurationWindow(RulesCallbackListener listener, RequestParams reqParams)
        {
            // Returns without waiting; the outcome arrives later through the listener's
            // onShowRulesConfiguration.
            showRulesConfigurationWindowAsync(listener, reqParams);
        }

        /// <summary>
        /// With a listener, the request goes out with a handler that forwards the reply. Without
        /// one, it is sent plain and the reply is reached only through the returned handle.
        /// </summary>
        private RequestHandle showRulesConfigurationWindowAsync(RulesCallbackListener listener, RequestParams reqParams)
        {
            ShowRulesConfigurationWindowRequest request = new ShowRulesConfigurationWindowRequest();
            if (listener != null)
            {
                return sendRequest(request, new CallbackHandler.ShowRulesConfigurationWindow(listener), reqParams);
            }

            return sendRequest(request, reqParams);
        }

        public RuleSet getActiveRuleSet()
        {
            return getActiveRuleSet(null);
        }

        public RuleSet getActiveRuleSet(RequestParams reqParams)
        {
            // The hard cast throws InvalidCastException if awaitReply yields another reply type,
            // whereas the callback handler logs an error in that case.
            GetActiveRuleSetReply response = (GetActiveRuleSetReply) getActiveRuleSetAsync(null, reqParams).awaitReply();
            if (response.activeRule == null)
            {
                return null;
            }

            return new RuleSet(response.activeRule.id, response.activeRule.displayName);
        }

        public void getActiveRuleSet(RulesCallbackListener listener, RequestParams reqParams)
        {
            getActiveRuleSetAsync(listener, reqParams);
        }

        private RequestHandle getActiveRuleSetAsync(RulesCallbackListener listener, RequestParams reqParams)
        {
            GetActiveRuleSetRequest request = new GetActiveRuleSetRequest();
            if (listener != null)
            {
                return sendRequest(request, new CallbackHandler.GetActiveRuleSet(listener), reqParams);
            }

            return sendRequest(request, reqParams);
        }

        public RuleSet[] getAllRuleSets()
        {
            return getAllRuleSets(null);
        }

        /// <summary>
        /// Uses the same conversion as the GetAllRuleSets handler: a null list gives an empty
        /// array, and otherwise each entry becomes one RuleSet in reply order.
        /// </summary>
        public RuleSet[] getAllRuleSets(RequestParams reqParams)
        {
            RuleSet[] resultArray;
            GetAllRuleSetsReply response = (GetAllRuleSetsReply) getAllRuleSetsAsync(null, reqParams).awaitReply();
            if (response.ruleSets != null)
            {
                int length = response.ruleSets.Length;
                resultArray = new RuleSet[length];
                for (int i = 0; i < length; i++)
                {
                    resultArray[i] = new RuleSet(response.ruleSets[i].id, response.ruleSets[i].displayName);
                }
            }
            else
            {
                resultArray = new RuleSet[0];
            }

            return resultArray;
        }

        public void getAllRuleSets(RulesCallbackListener listener, RequestParams reqParams)
        {
            getAllRuleSetsAsync(listener, reqParams);
        }

        private RequestHandle getAllRuleSetsAsync(RulesCallbackListener listener, RequestParams reqParams)
        {
            GetAllRuleSetsRequest request = new GetAllRuleSetsRequest();
            if (listener != null)
            {
                return sendRequest(request, new CallbackHandler.GetAllRuleSets(listener), reqParams);
            }

            return sendRequest(request, reqParams);
        }

        public void setActiveRuleSet(string ruleSetID)
        {
            setActiveRuleSet(ruleSetID, null);
        }

        public void setActiveRuleSet(string ruleSetID, RequestParams reqParams)
        {
            setActiveRuleSetAsync(ruleSetID, null, reqParams).awaitReply();
        }

        public void setActiveRuleSet(string ruleSetID, RulesCallbackListener listener, RequestParams reqParams)
        {
            setActiveRuleSetAsync(ruleSetID, listener, reqParams);
        }

        private RequestHandle setActiveRuleSetAsync(string ruleSetID, RulesCallbackListener listener,
            RequestParams reqParams)
        {
            // Only an empty string is rejected here. For example, "" throws
            // ArgumentOutOfRangeException, while a null ID passes the check and is placed in the
            // request as is.
            if (string.IsNullOrEmpty(ruleSetID) && ruleSetID != null)
            {
                throw new ArgumentOutOfRangeException("RuleSet ID must not be empty.");
            }

            SetActiveRuleSetRequest request = new SetActiveRuleSetRequest();
            request.ruleSetID = ruleSetID;
            if (listener != null)
            {
                return sendRequest(request, new CallbackHandler.SetActiveRuleSet(listener), reqParams);
            }

            return sendRequest(request, reqParams);
        }

        public void addRulesEventListener(RulesEventListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException("Rules Listener must not be null.");
            }

            // Replaces any earlier listener, then subscribes this object, not the listener, to the
            // RulesEvent group, so events reach the listener only through handleEvent.
            this.listener = listener;
            subscription = subscribe(typeof(RulesEvent), this);
        }

        public void removeRulesEventListener(RulesEventListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException("Rules Listener must not be null.");
            }

            // The argument is only null-checked; whatever listener is stored is cleared, even if a
            // different one was passed.
            this.listener = null;
            if (subscription != null)
            {
                unsubscribe(subscription);
            }
        }

        public void handleEvent(Event evt)
        {
            // Events that arrive while no listener is set are dropped without logging.
            if (listener != null)
            {
                // The active-rule check comes first and the list-changed check second; any other
                // event type in the group falls through to the warning.
                OnActiveRuleSetChangedEvent activeRuleSetChangedEvent = evt as OnActiveRuleSetChangedEvent;
                if (activeRuleSetChangedEvent != null)
                {
                    // An event without an activeRuleSet becomes a null RuleSet, as in the reply
                    // handlers.
                    listener.onActiveRuleSetChanged(activeRuleSetChangedEvent.activeRuleSet == null ? null
                        : new RuleSet(activeRuleSetChangedEvent.activeRuleSet.id,
                        activeRuleSetChangedEvent.activeRuleSet.displayName));
                    return;
                }

                if (evt is OnRuleSetsChangedEvent)
                {
                    listener.onRuleSetsChanged();
                    return;
                }

                log.warning("Received unknown Event: " + evt, new object[0]);
            }
        }

        /// <summary>
        /// Returns the same type that addRulesEventListener subscribes to.
        /// </summary>
        protected override Type getEventGroupType()
        {
            return typeof(RulesEvent);
        }
    }
}
