/*
 * Declares the call-control operations, most in three overloads: no arguments, with RequestParams,
 * or with a CallControlCallbackListener plus RequestParams. The listener overloads return void, so
 * their results reach the listener's matching on... method instead. Change notices come separately
 * through registered CallControlEventListener objects.
 */
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl
{
    public interface CallControlDelegate
    {
        void showVoiceMailAccessWindow();
        void showVoiceMailAccessWindow(RequestParams reqParams);
        void showVoiceMailAccessWindow(CallControlCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// The two overloads without a listener return the count directly, while the listener
        /// overload below returns void and passes it to onGetNumberOfUnhearedVoiceMails.
        /// </summary>
        int getNumberOfUnhearedVoiceMails();
        int getNumberOfUnhearedVoiceMails(RequestParams reqParams);
        void getNumberOfUnhearedVoiceMails(CallControlCallbackListener listener, RequestParams reqParams);
        void showDirectorySearchWindow(bool extended);
        void showDirectorySearchWindow(bool extended, RequestParams reqParams);
        void showDirectorySearchWindow(bool extended, CallControlCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Alternative directory search that takes a search string instead of the extended flag,
        /// with the same three overload forms.
        /// </summary>
        void showDirectorySearchWindow(string searchCriteria);
        void showDirectorySearchWindow(string searchCriteria, RequestParams reqParams);
        void showDirectorySearchWindow(string searchCriteria, CallControlCallbackListener listener, RequestParams reqParams);
        void showCallControlWindow();
        void showCallControlWindow(RequestParams reqParams);
        void showCallControlWindow(CallControlCallbackListener listener, RequestParams reqParams);
        void makeCall(string phoneNo);
        void makeCall(string phoneNo, RequestParams reqParams);
        void makeCall(string phoneNo, CallControlCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Two-string form that takes both the device to call and the device to place the call
        /// from.
        /// </summary>
        void makeCall(string deviceToCall, string deviceToUse);
        void makeCall(string deviceToCall, string deviceToUse, RequestParams reqParams);
        void makeCall(string deviceToCall, string deviceToUse, CallControlCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Listeners added here receive onNumberOfUnhearedVoiceMailsChanged updates until they are
        /// removed.
        /// </summary>
        void addCallControlEventListener(CallControlEventListener listener);
        void removeCallControlEventListener(CallControlEventListener listener);
    }
}
