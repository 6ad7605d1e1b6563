/*
 * Turns the reply to one call control request into a call on the matching
 * CallControlCallbackListener method, choosing the branch by the reply's runtime type. Replies
 * that carry data, the window details or the voicemail count, are cast to read their fields before
 * being passed on; the others forward only the execution result and the caller's context. Reply
 * types with no branch are logged as warnings and reach no listener method. After a reply the
 * handler drops its listener.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.CallControl
{
    using Siemens.NorsaRio.Sdk.Osc.Common;
    using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
    using PridaLor.Logger;    

    /// <summary>
    /// Handler to process received callback events of call control delegate
    /// </summary>
    internal sealed class CallControlCallbackHandler : AbstractCallbackHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="listener">Listener to process received callback events</param>
        internal CallControlCallbackHandler(CallControlCallbackListener listener)
            : base(listener)
        {
        }

        /// <summary>
        /// Callback invoked when an event reply with execution result is sent back
        /// </summary>
        /// <param name="result">Execution Result</param>
        /// <param name="reply">Response received</param>
        /// <param name="context">User context passed by the application</param>
        public sealed override void onResult(ExecutionResult result, OptiClient.RemoteControlObjects.Reply reply, object context)
        {
            // The constructor hands only a CallControlCallbackListener to the base, so this cast
            // holds for the first reply.
            CallControlCallbackListener callbackListener = (CallControlCallbackListener)listener;
            if (reply is OptiClient.RemoteControlObjects.ShowCallControlWindowReply)
            {
                OptiClient.RemoteControlObjects.ShowCallControlWindowReply showCallControlWindowReply = (OptiClient.RemoteControlObjects.ShowCallControlWindowReply)reply;
                // Window title, handle and process id are passed straight through from the reply
                // to the listener.
                callbackListener.onShowCallControlWindow(result, showCallControlWindowReply.windowTitle, showCallControlWindowReply.windowHandle, showCallControlWindowReply.windowProcessId, context);
            }
            else if (reply is OptiClient.RemoteControlObjects.ShowEMailConfigurationWindowReply)
            {
                callbackListener.onShowEmailNotificationConfigurationWindow(result, context);
            }
            else if (reply is OptiClient.RemoteControlObjects.ShowDirectorySearchWindowReply)
            {
                callbackListener.onShowDirectorySearchWindow(result, context);
            }
            else if (reply is OptiClient.RemoteControlObjects.MakeCallByNumberReply)
            {
                callbackListener.onMakeCall(result, context);
            }
            else if (reply is OptiClient.RemoteControlObjects.ShowVoiceMailAccessWindowReply)
            {
                callbackListener.onShowVoiceMailAccessWindow(result, context);
            }
            else if (reply is OptiClient.RemoteControlObjects.ShowVoiceMailConfigurationWindowReply)
            {
                callbackListener.onShowVoiceMailConfigurationWindow(result, context);
            }
            else if (reply is OptiClient.RemoteControlObjects.GetNumberOfUnhearedVoiceMailsReply)
            {
                OptiClient.RemoteControlObjects.GetNumberOfUnhearedVoiceMailsReply getNumberOfUnhearedVoiceMailsReply = (OptiClient.RemoteControlObjects.GetNumberOfUnhearedVoiceMailsReply)reply;
                // The count arrives only on this reply type, so it must be read from the cast
                // reply.
                callbackListener.onGetNumberOfUnhearedVoiceMails(result, getNumberOfUnhearedVoiceMailsReply.numberOfUnhearedVoiceMails, context);
            }
            else if (reply is OptiClient.RemoteControlObjects.MakeCallFromGivenDeviceReply)
            {
                // Both kinds of call request end in onMakeCall, so the listener gets the same
                // callback whether the call was made by number or from a given device.
                callbackListener.onMakeCall(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply.ToString());
            }

            // This runs on the unknown-reply branch too, so after one reply the handler no longer
            // holds the listener.
            listener = null;
        }

        /// <summary>
        /// A single logger instance is shared by all handlers.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
