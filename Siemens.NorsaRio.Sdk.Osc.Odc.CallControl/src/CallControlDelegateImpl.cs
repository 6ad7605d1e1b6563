namespace Siemens.NorsaRio.Sdk.Osc.Odc.CallControl
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Siemens.NorsaRio.Sdk.Osc.Common;
    using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
    using PridaLor.Logger;
    using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

    /// <summary>
    /// <p>Allows controlling OpenScope Client applications.</p>
    /// <p>Features includes
    /// <ul>
    /// <li>Showing Call-Control window of OpenScope Client</li>
    /// <li>Show DirectorySearch window of OpenScope Client</li>
    /// <li>Making a call</li>
    /// <li>Showing Voicemail access window of OpenScope Client</li>
    /// <li>Showing Voicemail configurarion window of OpenScope Client</li>
    /// <li>Showing EMail notification configuration dialog of OpenScope Client</li>
    /// <li>Retrieving the number of unheared voicemails</li>
    /// </ul>
    /// </p>
    /// </summary>
    public sealed class CallControlDelegateImpl : AbstractDelegate, CallControlDelegate, Siemens.NorsaRio.Sdk.Osc.Common.EventHandler
    {
        /// <summary>
        /// Shows the VoiceMail access window.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        public void showVoiceMailAccessWindow()
        {
            // The parameterless overloads all send a fresh default RequestParams rather than null.
            this.showVoiceMailAccessWindow(new RequestParams());
        }

        /// <summary>
        /// Show the VoiceMail access window.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <param name='reqParams'>Parameters for the session</param>
        public void showVoiceMailAccessWindow(RequestParams reqParams)
        {
            // A null listener makes sendCallControlRequest send without a callback handler, so the
            // reply is collected through the handle instead. awaitReply blocks this thread until
            // it arrives.
            RequestHandle handle = this.showVoiceMailAccessWindowAsync(null, reqParams);
            handle.awaitReply();
        }

        /// <summary>
        /// Shows the VoiceMail access window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void showVoiceMailAccessWindow(CallControlCallbackListener listener,RequestParams reqParams)
        {
            // The returned handle is discarded. The caller learns the outcome only through the
            // listener.
            this.showVoiceMailAccessWindowAsync(listener, reqParams);
        }

        /// <summary>
        /// Shows the VoiceMail access window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        /// <returns>
        /// Identification for received requests
        /// </returns>
        private RequestHandle showVoiceMailAccessWindowAsync(CallControlCallbackListener listener, RequestParams reqParams)
        {
            OptiClient.RemoteControlObjects.Request req = new OptiClient.RemoteControlObjects.ShowVoiceMailAccessWindowRequest();
            return this.sendCallControlRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Retrieves the number of currently unheared voicemails.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <returns>Current number of voicemails</returns>
        public int getNumberOfUnhearedVoiceMails()
        {
            // This passes null parameters, unlike the other parameterless overloads, which build a
            // new RequestParams.
            return this.getNumberOfUnhearedVoiceMails(null);
        }

        /// <summary>
        /// Retrieves the number of currently unheared voicemails.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <param name='reqParams'>Parameters for the session</param>
        /// <returns>Current number of voicemails</returns>
        public int getNumberOfUnhearedVoiceMails(RequestParams reqParams)
        {
            RequestHandle handle = this.getNumberOfUnhearedVoiceMailsAsync(null, reqParams);
            // The cast assumes the reply to a GetNumberOfUnhearedVoiceMailsRequest is always a
            // GetNumberOfUnhearedVoiceMailsReply. Any other reply type would throw
            // InvalidCastException here.
            OptiClient.RemoteControlObjects.GetNumberOfUnhearedVoiceMailsReply reply = (OptiClient.RemoteControlObjects.GetNumberOfUnhearedVoiceMailsReply)handle.awaitReply();

            return reply.numberOfUnhearedVoiceMails;
        }

        /// <summary>
        /// Retrieves the number of currently unheared voicemails.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void getNumberOfUnhearedVoiceMails(CallControlCallbackListener listener,RequestParams reqParams)
        {
            // The count is not returned from this overload. It arrives in
            // onGetNumberOfUnhearedVoiceMails on the listener.
            this.getNumberOfUnhearedVoiceMailsAsync(listener, reqParams);
        }

        /// <summary>
        /// Retrieves the number of currently unheared voicemails.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        /// <returns>
        /// Identification for received requests
        /// </returns>
        private RequestHandle getNumberOfUnhearedVoiceMailsAsync(CallControlCallbackListener listener, RequestParams reqParams)
        {
            OptiClient.RemoteControlObjects.Request req = new OptiClient.RemoteControlObjects.GetNumberOfUnhearedVoiceMailsRequest();
            return this.sendCallControlRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Shows the VoiceMail configuration window.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        public void showVoiceMailConfigurationWindow()
        {
            this.showVoiceMailConfigurationWindow(new RequestParams());
        }

        /// <summary>
        /// Shows the VoiceMail configuration window.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <param name='reqParams'>Parameters for the session</param>
        public void showVoiceMailConfigurationWindow(RequestParams reqParams)
        {
            RequestHandle handle = this.showVoiceMailConfigurationWindowAsync(null, reqParams);
            handle.awaitReply();
        }

        /// <summary>
        /// Shows the VoiceMail configuration window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void showVoiceMailConfigurationWindow(CallControlCallbackListener listener, RequestParams reqParams)
        {
            this.showVoiceMailConfigurationWindowAsync(listener, reqParams);
        }

        /// <summary>
        /// Shows the VoiceMail configuration window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        /// <returns>
        /// Identification for received requests
        /// </returns>
        private RequestHandle showVoiceMailConfigurationWindowAsync(CallControlCallbackListener listener, RequestParams reqParams)
        {
            OptiClient.RemoteControlObjects.Request req = new OptiClient.RemoteControlObjects.ShowVoiceMailConfigurationWindowRequest();
            return this.sendCallControlRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Shows the EMail Configuration window.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        public void showEmailNotificationConfigurationWindow()
        {
            this.showEmailNotificationConfigurationWindow(new RequestParams());
        }

        /// <summary>
        /// Shows the EMail Configuration window.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <param name='reqParams'>Parameters for the session</param>
        public void showEmailNotificationConfigurationWindow(RequestParams reqParams)
        {
            RequestHandle handle = this.showEmailNotificationConfigurationWindowAsync(null, reqParams);
            handle.awaitReply();
        }

        /// <summary>
        /// Shows the EMail Configuration window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void  showEmailNotificationConfigurationWindow(CallControlCallbackListener listener, RequestParams reqParams)
        {
            this.showEmailNotificationConfigurationWindowAsync(listener, reqParams);
        }

        /// <summary>
        /// Shows the EMail Configuration window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        /// <returns>
        /// Identification for received requests
        /// </returns>
        private RequestHandle showEmailNotificationConfigurationWindowAsync(CallControlCallbackListener listener, RequestParams reqParams)
        {
            OptiClient.RemoteControlObjects.Request req = new OptiClient.RemoteControlObjects.ShowEMailConfigurationWindowRequest();
            return this.sendCallControlRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Shows the Directory Search Window.
        /// </summary>
        /// <param name='extended'>Show extended search elements</param>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        public void showDirectorySearchWindow(bool extended)
        {
            this.showDirectorySearchWindow(extended, new RequestParams());
        }

        /// <summary>
        /// Shows the Directory Search Window.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <param name='extended'>Show extended search elements</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void showDirectorySearchWindow(bool extended, RequestParams reqParams) {
            // The bool overload sends ShowDirectorySearchWindowRequest. The string overload sends
            // ShowDirectorySearchWindow2Request. Both replies are handled by checking for
            // ShowDirectorySearchWindowReply in the callback handler.
            RequestHandle handle = this.showDirectorySearchWindowAsync(extended, null, reqParams);
            handle.awaitReply();
        }

        /// <summary>
        /// Shows the Directory Search Window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='extended'>Show extended search elements</param>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void showDirectorySearchWindow(bool extended, CallControlCallbackListener listener, RequestParams reqParams) {
            this.showDirectorySearchWindowAsync(extended, listener, reqParams);
        }

        /// <summary>
        /// Shows the Directory Search Window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='extended'>Show extended search elements</param>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        /// <returns>
        /// Identification for received requests
        /// </returns>
        private RequestHandle showDirectorySearchWindowAsync(bool extended, CallControlCallbackListener listener, RequestParams reqParams) 
        {
            // The extended flag is the only data this request carries. No search text is sent with
            // it.
            OptiClient.RemoteControlObjects.Request req = new OptiClient.RemoteControlObjects.ShowDirectorySearchWindowRequest();
            ((OptiClient.RemoteControlObjects.ShowDirectorySearchWindowRequest)req).extended = extended;
            return this.sendCallControlRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Shows the Directory Search Window.
        /// </summary>
        /// <param name='searchCriteria'>Directory Search Text to show</param>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        public void showDirectorySearchWindow(string searchCriteria)
        {
            this.showDirectorySearchWindow(searchCriteria, new RequestParams());
        }

        /// <summary>
        /// Shows the Directory Search Window.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <param name='searchCriteria'>Directory Search Text to show</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void showDirectorySearchWindow(string searchCriteria, RequestParams reqParams) {
            RequestHandle handle = this.showDirectorySearchWindowAsync(searchCriteria, null, reqParams);
            handle.awaitReply();
        }

        /// <summary>
        /// Shows the Directory Search Window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='searchCriteria'>Directory Search Text to show</param>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void showDirectorySearchWindow(string searchCriteria, CallControlCallbackListener listener, RequestParams reqParams) {
            this.showDirectorySearchWindowAsync(searchCriteria, listener, reqParams);
        }

        /// <summary>
        /// Shows the Directory Search Window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='searchCriteria'>Directory Search Text to show</param>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        /// <returns>
        /// Identification for received requests
        /// </returns>
        private RequestHandle showDirectorySearchWindowAsync(string searchCriteria, CallControlCallbackListener listener, RequestParams reqParams) {
            // Null and empty text are told apart so callers get ArgumentNullException for null and
            // ArgumentException for "". The check runs before anything is sent, so invalid text
            // never reaches the client. The string passed to ArgumentNullException becomes its
            // parameter name, not its message.
            if (string.IsNullOrEmpty(searchCriteria))
            {
                if (searchCriteria == null)
                {
                    throw new ArgumentNullException("Search Text must not be null.");
                }
                else
                {
                    throw new ArgumentException("Search Text must not be empty.");
                }
            } 

            // A separate request type carries the search text; the extended flag is not set on
            // this one.
            OptiClient.RemoteControlObjects.Request req = new OptiClient.RemoteControlObjects.ShowDirectorySearchWindow2Request ();
            ((OptiClient.RemoteControlObjects.ShowDirectorySearchWindow2Request)req).searchCriteria = searchCriteria;
            return this.sendCallControlRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Shows the Call Control Window.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        public void showCallControlWindow() {
            this.showCallControlWindow(new RequestParams());
        }

        /// <summary>
        /// Shows the Call Control Window.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <param name='reqParams'>Parameters for the session</param>
        public void showCallControlWindow(RequestParams reqParams)
        {
            RequestHandle handle = this.showCallControlWindowAsync(null, reqParams);
            handle.awaitReply();
        }

        /// <summary>
        /// Shows the Call Control Window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void showCallControlWindow(CallControlCallbackListener listener, RequestParams reqParams)
        {
            this.showCallControlWindowAsync(listener, reqParams);
        }

        /// <summary>
        /// Shows the Call Control Window.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        /// <returns>
        /// Identification for received requests
        /// </returns>
        private RequestHandle showCallControlWindowAsync(CallControlCallbackListener listener, RequestParams reqParams)
        {
            OptiClient.RemoteControlObjects.Request req = new OptiClient.RemoteControlObjects.ShowCallControlWindowRequest();
            return this.sendCallControlRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Makes a call with the specified phone number or device.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <param name='phoneNo'>Phone number to dial</param>
        public void makeCall(string phoneNo)
        {
            // Both the single-number and the device overloads of makeCall end up in
            // sendCallControlRequest, but they build different request types.
            this.makeCall(phoneNo, new RequestParams());
        }

        /// <summary>
        /// Makes a call with the specified phone number or device.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <param name='phoneNo'>Phone number to dial</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void makeCall(string phoneNo, RequestParams reqParams)
        {
            RequestHandle handle = this.makeCallAsync(phoneNo, null, reqParams);
            handle.awaitReply();
        }

        /// <summary>
        /// Makes a call with the specified phone number or device.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='phoneNo'>Phone number to dial</param>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void makeCall(string phoneNo, CallControlCallbackListener listener, RequestParams reqParams)
        {
            this.makeCallAsync(phoneNo, listener, reqParams);
        }

        /// <summary>
        /// Makes a call with the specified phone number or device.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='phoneNo'>Phone number to dial</param>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        /// <returns>
        /// Identification for received requests
        /// </returns>
        private RequestHandle makeCallAsync(string phoneNo, CallControlCallbackListener listener, RequestParams reqParams)
        {
            // Validation runs on the raw input, before slashes are removed. An input made only of
            // '/' or '\' therefore passes this check and is sent as an empty number. For example,
            // "/" becomes "".
            if (string.IsNullOrEmpty(phoneNo))
            {
                if (phoneNo == null)
                {
                    throw new ArgumentNullException("Phone Number must not be null.");
                }
                else
                {
                    throw new ArgumentException("Phone Number must not be empty.");
                }
            } 

            // Only this path strips characters from the number. The device-based makeCall passes
            // deviceToCall and deviceToUse through unchanged.
            OptiClient.RemoteControlObjects.Request req = new OptiClient.RemoteControlObjects.MakeCallByNumberRequest ();
            ((OptiClient.RemoteControlObjects.MakeCallByNumberRequest)req).number = removeUnwantedCharsFromPhone (phoneNo);
            return this.sendCallControlRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Makes a call with the specified phone number or device.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <param name='deviceToCall'>The phone number or device to call</param>
        /// <param name='deviceToUse'>The desired device (e. g. "MainMemberNode") for call.</param> 
        public void makeCall(string deviceToCall, string deviceToUse)
        {
            this.makeCall(deviceToCall, deviceToUse, new RequestParams());
        }

        /// <summary>
        /// Makes a call with the specified phone number or device.
        /// </summary>
        /// <remarks>
        /// This is a synchronous method and waits until reply is received from OpenScope Client.
        /// </remarks>
        /// <param name='deviceToCall'>The phone number or device to call</param>
        /// <param name='deviceToUse'>The desired deivce (e. g. "MainMemberNode") for call.</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void makeCall(string deviceToCall, string deviceToUse, RequestParams reqParams)
        {
            RequestHandle handle = this.makeCallAsync(deviceToCall, deviceToUse, null, reqParams);
            handle.awaitReply();
        }

        /// <summary>
        /// Makes a call with the specified phone number or device.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='deviceToCall'>The phone number or device to call</param>
        /// <param name='deviceToUse'>The desired device (e. g. "MainMemberNode") for call.</param>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        public void makeCall(string deviceToCall, string deviceToUse, CallControlCallbackListener listener, RequestParams reqParams)
        {
            this.makeCallAsync(deviceToCall, deviceToUse, listener, reqParams);
        }

        /// <summary>
        /// Makes a call with the specified phone number or device.
        /// </summary>
        /// <remarks>
        /// The call returns immediately and result is posted asynchronously.
        /// </remarks>
        /// <param name='deviceToCall'>The phone number or device to call</param>
        /// <param name='deviceToUse'>The desired device (e. g. "MainMemberNode") for call.</param>
        /// <param name='listener'>Method for listening to replies</param>
        /// <param name='reqParams'>Parameters for the session</param>
        /// <returns>
        /// Identification for received requests
        /// </returns>
        private RequestHandle makeCallAsync(string deviceToCall, string deviceToUse, CallControlCallbackListener listener, RequestParams reqParams)
        {
            // deviceToCall is validated before deviceToUse. When both are invalid, the exception
            // names deviceToCall.
            if (string.IsNullOrEmpty(deviceToCall))
            {
                if (deviceToCall == null)
                {
                    throw new ArgumentNullException("Device to call must not be null.");
                }
                else
                {
                    throw new ArgumentException("Device to call must not be empty.");
                }
            }

            if (string.IsNullOrEmpty(deviceToUse))
            {
                if (deviceToUse == null)
                {
                    throw new ArgumentNullException("Device to use must not be null.");
                }
                else
                {
                    throw new ArgumentException("Device to use must not be empty.");
                }
            }

            // Both values are sent as given, with no slash removal, unlike makeCall by number.
            OptiClient.RemoteControlObjects.Request req = new OptiClient.RemoteControlObjects.MakeCallFromGivenDeviceRequest();
            ((OptiClient.RemoteControlObjects.MakeCallFromGivenDeviceRequest)req).deviceToCall = deviceToCall;
            ((OptiClient.RemoteControlObjects.MakeCallFromGivenDeviceRequest)req).deviceToUse = deviceToUse;
            return this.sendCallControlRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Sends the specific request for CallControl
        /// </summary>
        /// <param name='req'>Call Control request</param>
        /// <param name='listener'>Async result listener</param>
        /// <param name='reqParams'>Parameters for the request</param>
        private RequestHandle sendCallControlRequest(OptiClient.RemoteControlObjects.Request req, CallControlCallbackListener listener, RequestParams reqParams)
        {
            // This is the single point where every call-control request is sent. Whether a
            // listener is present decides between callback delivery and reply-by-handle delivery.
            RequestHandle result;
            
            if (listener != null)
            {
                // A new handler is made per request, because each handler releases its listener
                // after one reply.
                result = this.sendRequest(req, new CallControlCallbackHandler(listener), reqParams);
            }
            else
            {
                // Without a handler the reply is only available through the returned
                // RequestHandle. The synchronous overloads rely on this to call awaitReply.
                result = this.sendRequest(req, reqParams);
            }
            
            return result;
        }

        /// <summary>
        /// Adds a CallControl event listener.
        /// </summary>
        /// <param name='listener'>The listener to be added</param>
        public void addCallControlEventListener(CallControlEventListener listener)
        {
            // The check throws before any state changes, so a failed call leaves the stored
            // listener and subscription as they were.
            if (listener == null) {
                throw new ArgumentNullException ("Call Control Listener must not be null.");
            }
            
            // Only one event listener is held. Adding a second one replaces the first rather than
            // adding to it.
            this.listener = listener;
            // A subscription from an earlier call is released before subscribing again, so each
            // event is handled once and removeCallControlEventListener releases the only one.
            if (subscription != null)
            {
                this.unsubscribe(subscription);
            }
            subscription = this.subscribe(typeof(OptiClient.RemoteControlObjects.CallControlEvent), this);
        }

        /// <summary>
        /// Removes a CallControl event listener.
        /// </summary>
        /// <param name='listener'>The listener to be removed</param>
        public void removeCallControlEventListener(CallControlEventListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException ("CallControl Listener must not be null.");
            }

            // The argument is only checked for null. Whatever listener is stored is cleared, even
            // if a different instance was passed.
            this.listener = null;

            // The subscription is null when no listener was ever added. In that case there is
            // nothing to unsubscribe.
            if (subscription != null)
            {
                this.unsubscribe(subscription);
            }
         }

        /// <summary>
        /// Handles the received event
        /// </summary>
        /// <param name='evt'>Callcontrol event</param>
        public void handleEvent(OptiClient.RemoteControlObjects.Event evt)
        {
            // Events that arrive while no listener is stored, such as after removal, are dropped
            // without logging.
            if (this.listener != null)
            {
                // NumberOfUnhearedVoiceMailsChanged is the only event forwarded. Other
                // CallControlEvent types are only logged.
                if (evt is OptiClient.RemoteControlObjects.NumberOfUnhearedVoiceMailsChanged)
                {
                    OptiClient.RemoteControlObjects.NumberOfUnhearedVoiceMailsChanged n = (OptiClient.RemoteControlObjects.NumberOfUnhearedVoiceMailsChanged) evt;
                    listener.onNumberOfUnhearedVoiceMailsChanged(n.numberOfUnhearedVoiceMails);
                }
                else
                {
                    log.warning("Received unknown Event: " + evt.ToString());
                }
            }
        }
        
        /// <summary>
        /// Gets the CallControl Event Group Type.
        /// </summary>
        /// <returns>The Type of the CallControl event group</returns>
        protected override Type getEventGroupType()
        {
            // Presumably the base class uses this type to decide which events belong to this
            // delegate. It matches the type subscribed to in addCallControlEventListener.
            return typeof(OptiClient.RemoteControlObjects.CallControlEvent);
        }

        /// <summary>
        /// Removes unwanted characters from the phone number
        /// </summary>
        /// <returns>String value of phone number</returns>
        /// <param name='value'>Value of  phone number</param>
        public static string removeUnwantedCharsFromPhone(string value)
        {
            // Only '/' and '\' are removed; spaces, '+', '-' and other characters stay. For
            // example, "+49/89\123" becomes "+4989123". An empty input returns "". A null input
            // throws when Length is read, because no null check is made here. makeCallAsync
            // rejects null before calling.
            string temp = "";
            for (int i = 0; i < value.Length; i++)
            {
                string subString = value.Substring(i, 1);
                // Each character is compared as a one-character string. The verbatim @"\" is a
                // single backslash.
                if(!(subString.Equals("/")||subString.Equals(@"\")))
                {
                    // The result is rebuilt by repeated string concatenation, so the cost grows
                    // with the square of the input length. For phone-number lengths this stays
                    // small.
                    temp = temp + subString;
                }
            }

            return temp;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// This holds at most one event listener at a time. It is set by add and cleared by remove.
        /// </summary>
        private CallControlEventListener listener;
        /// <summary>
        /// This holds the subscription from the most recent addCallControlEventListener. It is not
        /// reset after unsubscribe.
        /// </summary>
        private Subscription subscription;
    }
}
