/*
 * Defines the contract for receiving the outcome of each asynchronous call-control request. It
 * extends CommonCallbackListener, so implementers must also meet that interface.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl
{
    public interface CallControlCallbackListener : CommonCallbackListener
    {
        /// <summary>
        /// Every callback takes an ExecutionResult first and a context object last, with any result
        /// data between them.
        /// </summary>
        void onShowCallControlWindow(ExecutionResult result, string windowTitle, long windowHandle, long processId, object context);
        void onShowVoiceMailAccessWindow(ExecutionResult result, object context);
        void onGetNumberOfUnhearedVoiceMails(ExecutionResult result, int numberOfUnhearedVoiceMails, object context);
        void onShowVoiceMailConfigurationWindow(ExecutionResult result, object context);
        void onShowEmailNotificationConfigurationWindow(ExecutionResult result, object context);
        void onShowDirectorySearchWindow(ExecutionResult result, object context);
        void onMakeCall(ExecutionResult result, object context);
    }
}
