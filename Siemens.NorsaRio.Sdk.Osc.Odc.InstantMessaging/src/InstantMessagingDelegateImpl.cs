/// <summary>
/// Implementation of <seealso cref="InstantMessagingDelegate"/>
/// </summary>

using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.InstantMessaging;
using Siemens.NorsaRio.Sdk.Osc.Odc.InstantMessaging.CallbackHandler;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.InstantMessaging
{
    /// <summary>
    /// Implementation of the interface <seealso cref="InstantMessagingDelegate"/>
    /// </summary>
    /// <version>1.0.0</version>
    public sealed class InstantMessagingDelegateImpl : AbstractDelegate, InstantMessagingDelegate
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <seealso cref="InstantMessagingDelegate.createIMSession(string)"/>
        public void createIMSession(string imAddress)
        {
            this.createIMSession(imAddress, new RequestParams());
        }

        /// <seealso cref="InstantMessagingDelegate.createIMSession(string, RequestParams)"/>
        public void createIMSession(string imAddress, RequestParams reqParams)
        {
            // Blocks until the reply arrives, with no subject and no listener; outcome reaches the
            // caller only through awaitReply.
            this.createIMSessionAsync(imAddress, null, null, reqParams).awaitReply();
        }

        /// <seealso cref="InstantMessagingDelegate.createIMSession(string, string, InstantMessagingCallbackListener, RequestParams)"/>
        public void createIMSession(string imAddress, string subject, InstantMessagingCallbackListener listener, RequestParams reqParams)
        {
            // Returns at once without waiting; with a listener the result arrives through
            // onCreateIMSession, with none it is not reported.
            this.createIMSessionAsync(imAddress, subject, listener, reqParams);
        }

        /// <summary>
        /// Starts message session
        /// </summary>
        /// <param name="imAddress"> the IM address</param>
        /// <param name="subject"> the IM subject</param>
        /// <param name="listener"> the listener</param>
        /// <param name="reqParams"> the request params</param>
        /// <returns> request handle</returns>
        private RequestHandle createIMSessionAsync(string imAddress, string subject, InstantMessagingCallbackListener listener, RequestParams reqParams)
        {
            // Null and empty are told apart so callers get ArgumentNullException for null and
            // ArgumentException for an empty string; nothing is sent in either case.
            if (String.IsNullOrEmpty(imAddress))
            {
                if (imAddress == null)
                {
                    throw new ArgumentNullException("Address must not be null.");
                }
                throw new ArgumentException("Address must not be empty.");
            }

            CreateIMSessionRequest req = new CreateIMSessionRequest();
            req.partnerID = imAddress;
            // Subject may be null, as the blocking overloads always pass.
            req.mailSubject = subject;
            // Marks the partner ID as an instant-messaging address rather than another address
            // kind.
            req.addressType = AddressType.ADDRESS_TYPE_IM;

            return this.sendInstantMessagingRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Sends an instant messaging request, with a callback handler when a listener is given.
        /// </summary>
        /// <param name="req"> the request</param>
        /// <param name="listener"> the listener</param>
        /// <param name="reqParams"> the request params</param>
        /// <returns> request handle</returns>
        private RequestHandle sendInstantMessagingRequest(Request req, InstantMessagingCallbackListener listener, RequestParams reqParams)
        {
            // Only a listener gets a callback handler; without one the request is sent plainly and
            // the result is seen through the returned handle.
            if (listener != null)
            {
                return this.sendRequest(req, new InstantMessagingCallbackHandler(listener), reqParams);
            }
            else
            {
                return this.sendRequest(req, reqParams);
            }
        }

        protected override sealed Type getEventGroupType()
        {
            // This delegate subscribes to no event group.
            return null;
        }

        /// <seealso cref="InstantMessagingDelegate.showIMWindow()"/>
        public void showIMWindow()
        {
            // Passes null request params, unlike createIMSession(string), which passes a new
            // RequestParams.
            this.showIMWindow(null);
        }

        /// <seealso cref="InstantMessagingDelegate.showIMWindow(RequestParams)"/>
        public void showIMWindow(RequestParams reqParams)
        {
            this.showIMWindowAsync(null, reqParams).awaitReply();
        }

        /// <seealso cref="InstantMessagingDelegate.showIMWindow(InstantMessagingCallbackListener, RequestParams)"/>
        public void showIMWindow(InstantMessagingCallbackListener listener, RequestParams reqParams)
        {
            // Does not wait; the outcome reaches the listener, if any, through onShowIMWindow.
            this.showIMWindowAsync(listener, reqParams);
        }

        /// <seealso cref="InstantMessagingDelegate.showIMWindow(InstantMessagingCallbackListener, RequestParams)"/>
        private RequestHandle showIMWindowAsync(InstantMessagingCallbackListener listener, RequestParams reqParams)
        {
            ShowIMWindowRequest req = new ShowIMWindowRequest();

            if (listener != null)
            {
                // Uses ShowIMWindow as handler, since InstantMessagingCallbackHandler only
                // recognises create-session replies.
                return this.sendRequest(req, new ShowIMWindow(listener), reqParams);
            }
            else
            {
                return this.sendRequest(req, reqParams);
            }
        }
    }
}
