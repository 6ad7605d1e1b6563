/*
 * Receives replies from the OptiClient remote-control layer and turns each into a call on the
 * ConferenceCallbackListener supplied at construction. onResult tests the reply against one reply
 * type after another using as-casts, calls the first matching callback and returns at once, so
 * each reply reaches at most one callback. Replies that carry conference records or provider
 * instances are first converted to API objects through the mapper singletons. The other replies
 * forward only the execution result and the caller's context. A reply that matches none of the
 * types is logged as an error, and the handler's listener reference is cleared.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using PridaLor.Logger;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Conference
{
    /// <summary>
    /// Callback handler for conference callbacks
    /// </summary>
    sealed class ConferenceCallbackHandler : AbstractCallbackHandler
    {
        /// <summary>
        /// A shared static logger, used only for the unknown-reply case.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="listener">Conference callback listener</param>
        internal ConferenceCallbackHandler(ConferenceCallbackListener listener) : base(listener)
        {
        }

        /// <summary>
        /// Calls the respective callback for the event. 
        /// </summary>
        /// <param name="result">Result of execution</param>
        /// <param name="reply">Reply object</param>
        /// <param name="context">Context object</param>
        public sealed override void onResult(ExecutionResult result, OptiClient.RemoteControlObjects.Reply reply, System.Object context)
        {
            // The base class keeps the listener as a more general type. The constructor accepts
            // only a ConferenceCallbackListener, so this cast back succeeds, and it yields null
            // once the field has been cleared at the end of this method.
            ConferenceCallbackListener myListener = (ConferenceCallbackListener)listener;

            // Each test uses as plus a null check. A reply of another type yields null and falls
            // through to the next test, and the first match returns, so the order of the tests
            // matters only if one reply class derives from another.
            OptiClient.RemoteControlObjects.ShowConferenceWindowReply showConferenceWindowReply = reply as OptiClient.RemoteControlObjects.ShowConferenceWindowReply;
            if (showConferenceWindowReply != null)
            {
                myListener.onShowConferenceWindow(result, context);
                return;
            }

            OptiClient.RemoteControlObjects.StartAdHocConferenceReply startAdHocConferenceReply = reply as OptiClient.RemoteControlObjects.StartAdHocConferenceReply;
            if (startAdHocConferenceReply != null)
            {
                myListener.onStartAdHocConference(result, context);
                return;
            }

            OptiClient.RemoteControlObjects.GetAvailableWebConferenceProviderTypesReply getAvailableWebConferenceProviderTypesReply = reply as OptiClient.RemoteControlObjects.GetAvailableWebConferenceProviderTypesReply;
            if (getAvailableWebConferenceProviderTypesReply != null)
            {
                // Provider types are forwarded as the reply's raw types array, without mapping.
                myListener.onGetAvailableWebConferenceProviderTypes(result, getAvailableWebConferenceProviderTypesReply.types, context);
                return;
            }

            OptiClient.RemoteControlObjects.GetConfiguredWebConferenceProviderInstancesReply getConfiguredWebConferenceProviderInstancesReply = reply as OptiClient.RemoteControlObjects.GetConfiguredWebConferenceProviderInstancesReply;
            if (getConfiguredWebConferenceProviderInstancesReply != null)
            {
                // Configured provider instances are converted to API objects by
                // WebConferenceProviderMapper before the listener sees them.
                myListener.onGetConfiguredWebConferenceProviderInstances(
                    result,
                    WebConferenceProviderMapper.getInstance().mapToAPIObject(
                        getConfiguredWebConferenceProviderInstancesReply.webConferenceProviders),
                    context);
                return;
            }

            OptiClient.RemoteControlObjects.CreateConferenceReply createConference = reply as OptiClient.RemoteControlObjects.CreateConferenceReply;
            if (createConference != null)
            {
                // The create, save and get replies all use ConferenceRecordMapper to turn the
                // returned record into its API form.
                myListener.onCreateConference(
                    result,
                    ConferenceRecordMapper.getInstance()
                        .mapToAPIObject(createConference.conferenceRecord),
                    context);
                return;
            }

            OptiClient.RemoteControlObjects.DeleteConferenceReply deleteConference = reply as OptiClient.RemoteControlObjects.DeleteConferenceReply;
            if (deleteConference != null)
            {
                myListener.onDeleteConference(result, context);
                return;
            }

            OptiClient.RemoteControlObjects.SaveConferenceReply saveConferenceReply = reply as OptiClient.RemoteControlObjects.SaveConferenceReply;
            if (saveConferenceReply != null)
            {
                myListener.onSaveConference(result,
                    ConferenceRecordMapper.getInstance()
                        .mapToAPIObject(saveConferenceReply.conferenceRecord),
                    context);
                return;
            }

            OptiClient.RemoteControlObjects.StartConferenceReply startConferenceReply =
                reply as OptiClient.RemoteControlObjects.StartConferenceReply;
            if (startConferenceReply != null)
            {
                myListener.onStartConference(result, context);
                return;
            }

            OptiClient.RemoteControlObjects.StopConferenceReply stopConferenceReply =
                reply as OptiClient.RemoteControlObjects.StopConferenceReply;
            if (stopConferenceReply != null)
            {
                myListener.onStopConference(result, context);
                return;
            }

            OptiClient.RemoteControlObjects.GetConferenceReply getConferenceReply =
                reply as OptiClient.RemoteControlObjects.GetConferenceReply;
            if (getConferenceReply != null)
            {
                myListener.onGetConference(result, ConferenceRecordMapper.getInstance()
                        .mapToAPIObject(getConferenceReply.conferenceRecord),
                    context);
                return;
            }

            OptiClient.RemoteControlObjects.GetConferencesReply getConferencesReply =
                reply as OptiClient.RemoteControlObjects.GetConferencesReply;
            if (getConferencesReply != null)
            {
                // The plural reply passes the whole conferenceRecords array to
                // ConferenceRecordMapper in one call.
                myListener.onGetConferences(result, ConferenceRecordMapper.getInstance()
                        .mapToAPIObject(getConferencesReply.conferenceRecords),
                    context);
                return;
            }

            OptiClient.RemoteControlObjects.StartAdHocConference2Reply startAdHocConference2ApiReply =
                reply as OptiClient.RemoteControlObjects.StartAdHocConference2Reply;
            if (startAdHocConference2ApiReply != null)
            {
                myListener.onStartAdHocConference2(result, context);
                return;
            }

            OptiClient.RemoteControlObjects.StartConference2Reply startConference2Reply =
                reply as OptiClient.RemoteControlObjects.StartConference2Reply;
            if (startConference2Reply != null)
            {
                myListener.onStartConference2(result, context);
                return;
            }

            OptiClient.RemoteControlObjects.ShowCreateAdHocConferenceWindowReply showAdHocConferenceWindowReply = reply as OptiClient.RemoteControlObjects.ShowCreateAdHocConferenceWindowReply;
            if (showAdHocConferenceWindowReply != null)
            {
                // The create-ad-hoc-window reply is reported through onStartAdHocConference, the
                // same callback used for StartAdHocConferenceReply.
                myListener.onStartAdHocConference(result, context);
                return;
            }

            OptiClient.RemoteControlObjects.ShowScheduleConferenceWindowReply showScheduleConferenceReply =
                   reply as OptiClient.RemoteControlObjects.ShowScheduleConferenceWindowReply;
            if (showScheduleConferenceReply != null)
            {
                myListener.onShowScheduleConferenceWindow(result, context);
                return;
            }

            // This is reached only when no type test matched. The error is logged and the listener
            // reference is set to null, so this handler no longer holds the listener.
            log.error("Received an unknown reply object.");
            listener = null;
        }
    }
}
