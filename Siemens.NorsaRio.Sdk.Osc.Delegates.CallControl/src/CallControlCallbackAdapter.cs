/*
 * Gives a no-op base for call-control result callbacks. Every method is virtual with an empty
 * body, so a subclass overrides only the results it needs and the rest are dropped.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl
{
    public class CallControlCallbackAdapter : CallControlCallbackListener
    {
        /// <summary>
        /// The window handle and process id arrive as 64-bit longs, wide enough for either 32-bit
        /// or 64-bit values.
        /// </summary>
        public virtual void onShowCallControlWindow(Common.Exception.ExecutionResult result, string windowTitle, long windowHandle, long processId, object context)
        {

        }
        public virtual void onShowVoiceMailAccessWindow(Common.Exception.ExecutionResult result, object context)
        {

        }
        public virtual void onGetNumberOfUnhearedVoiceMails(Common.Exception.ExecutionResult result, int numberOfUnhearedVoiceMails, object context)
        {

        }
        public virtual void onShowVoiceMailConfigurationWindow(Common.Exception.ExecutionResult result, object context)
        {

        }
        public virtual void onShowEmailNotificationConfigurationWindow(Common.Exception.ExecutionResult result, object context)
        {

        }
        public virtual void onShowDirectorySearchWindow(Common.Exception.ExecutionResult result, object context)
        {

        }
        public virtual void onMakeCall(Common.Exception.ExecutionResult result, object context)
        {

        }
        /// <summary>
        /// Takes a plain System.Exception rather than an ExecutionResult, so a subclass that
        /// ignores it gets no notice of the failure.
        /// </summary>
        public virtual void onFault(Exception exception, object context)
        {

        }
    }
}
