/*
 * Receives replies from the remote-control SDK and routes each one to a handler chosen by its
 * runtime type. Both listener entry points converge on onReplyReceived: onReply logs the reply and
 * context types, then forwards. A null reply is dropped. Any other reply is passed as a dynamic
 * value, so the runtime binder picks the matching private overload. A reply with no matching
 * overload ends in the catch block and is logged as a warning instead of reaching the caller.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Replyhandling;

namespace PridaLor.Connector.RCA
{
    /// <summary>
    /// Implements both listener contracts, so one instance can be registered wherever either
    /// callback style is expected; its only state is the shared logger.
    /// </summary>
    class RCAReplyListener : ReplyListener, CallbackListener
    {
        /// <summary>
        /// Taken from the singleton once per listener, and every callback below logs through it.
        /// </summary>
        LogDispatcher log = LogDispatcher.Instance;

        #region CallbackListener implementation

        /// <summary>
        /// A failed request is only logged together with its context; nothing is retried and no
        /// exception leaves this method.
        /// </summary>
        public void onFault(Exception exception, object context)
        {
            log.error("Reply error. Context {0}, Exception {1}", context, exception);
        }

        /// <summary>
        /// Logging the full type names first leaves a trace of what arrived, even when dispatch
        /// later finds no handler for it.
        /// </summary>
        public void onReply(Reply reply, object context)
        {
            log.verbose("Received reply of type {0}", reply == null ? "null" : reply.GetType().FullName);
            log.verbose("Reply context of type {0}", context == null ? "null" : context.GetType().FullName);
            // The as cast yields null when the context is not a ReplyContext, so onReplyReceived
            // then gets a null context instead of an exception.
            onReplyReceived(reply, context as ReplyContext);
        }

        #endregion

        #region ReplyListener implementation

        public void onReplyReceived(Reply reply, ReplyContext replyContext)
        {
            // The warning in the catch below calls GetType on the reply, which needs a non-null
            // value.
            if (reply == null)
                return;

            // use dynamic method call to dispatch
            // handlers defined with proper type as they appear below
            dynamic d = reply;
            try {
                // Overload resolution runs at run time against the reply's actual type, so a value
                // typed only as the Reply base still reaches, for example, the GetConferenceReply
                // overload. A type that matches none of the overloads makes the binder throw, and
                // the catch turns that into a warning.
                dispatch_reply_dynamically(d);
            }
            catch {
                // The catch takes every exception, so an exception thrown by a handler during
                // dispatch is also reported through this same warning.
                log.warning("received an unknown reply type {0}", reply.GetType().FullName);
            }
        }

        #endregion

        #region DynamicMethods
        /// <summary>
        /// Each overload below is a dispatch target keyed by its parameter type. Handling a new
        /// reply type means adding an overload with that parameter type. Private access still binds
        /// because the dynamic call site is inside this class.
        /// </summary>
        private void dispatch_reply_dynamically(GetWebClientAddressReply reply)
        {
        }
        private void dispatch_reply_dynamically(ConfigurationReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetObservationsReply reply)
        {
        }
        private void dispatch_reply_dynamically(DeleteObservationReply reply)
        {
        }
        private void dispatch_reply_dynamically(CreateObservationReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetOwnUserIdReply reply)
        {
        }
        private void dispatch_reply_dynamically(FindUserByExternalIdReply reply)
        {
        }
        private void dispatch_reply_dynamically(FindUserByExternalSystemReply reply)
        {
        }
        private void dispatch_reply_dynamically(FindUserByONSReply reply)
        {
        }
        private void dispatch_reply_dynamically(CreateAppShareReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetHlmConfigurationReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetLicenseProfile2Reply reply)
        {
        }
        private void dispatch_reply_dynamically(GetLicenseProfileReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetLicenseReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetLimitedModeServiceStatusReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetWebServiceStatusReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetClientsConnectedReply reply)
        {
        }
        private void dispatch_reply_dynamically(ShowMessageWindowReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetIndicatorReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetComponentInfoReply reply)
        {
        }
        private void dispatch_reply_dynamically(StopOdcReply reply)
        {
        }
        private void dispatch_reply_dynamically(ShowScheduleConferenceWindowReply reply)
        {
        }
        private void dispatch_reply_dynamically(ShowCreateAdHocConferenceWindowReply reply)
        {
        }
        private void dispatch_reply_dynamically(SetWebConnectorUserPropertiesReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetWebConnectorUserPropertiesReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetConferencesReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetConferenceReply reply)
        {
        }
        private void dispatch_reply_dynamically(StopConferenceReply reply)
        {
        }
        private void dispatch_reply_dynamically(StartConference2Reply reply)
        {
        }
        private void dispatch_reply_dynamically(StartConferenceReply reply)
        {
        }
        private void dispatch_reply_dynamically(SaveConferenceReply reply)
        {
        }
        private void dispatch_reply_dynamically(DeleteConferenceReply reply)
        {
        }
        private void dispatch_reply_dynamically(CreateConferenceReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetConfiguredWebConferenceProviderInstancesReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetAvailableWebConferenceProviderTypesReply reply)
        {
        }
        private void dispatch_reply_dynamically(StartAdHocConference2Reply reply)
        {
        }
        private void dispatch_reply_dynamically(StartAdHocConferenceReply reply)
        {
        }
        private void dispatch_reply_dynamically(ShowConferenceWindowReply reply)
        {
        }
        private void dispatch_reply_dynamically(ShowExtendedViewWindowReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetConnectorsReply reply)
        {
        }
        private void dispatch_reply_dynamically(UpdateContactReply reply)
        {
        }
        private void dispatch_reply_dynamically(DeleteContactReply reply)
        {
        }
        private void dispatch_reply_dynamically(ModifyContactReply reply)
        {
        }
        private void dispatch_reply_dynamically(AddContactReply reply)
        {
        }
        private void dispatch_reply_dynamically(FindContactByUserIdReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetCachedContactListReply reply)
        {
        }
        private void dispatch_reply_dynamically(FindContactByNameReply reply)
        {
        }
        private void dispatch_reply_dynamically(FindContactByNumberReply reply)
        {
        }
        private void dispatch_reply_dynamically(FindContactByEmailReply reply)
        {
        }
        private void dispatch_reply_dynamically(GetDeploymentModeReply reply)
        {
        }
        /// <summary>
        /// ErrorReply is dispatched like any other reply type; faults delivered through onFault
        /// take a separate path and never reach these overloads.
        /// </summary>
        private void dispatch_reply_dynamically(ErrorReply reply)
        {
        }
        #endregion
    }
}
