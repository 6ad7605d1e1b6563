/*
 * Exposes user lookups and user settings through UserDelegate, each in three forms: blocking
 * without request parameters, blocking with them, and callback-based with a UserCallbackListener.
 * All three funnel into one private Async method per operation, which checks arguments, builds the
 * remote-control request and sends it through the inherited sendRequest, attaching a matching
 * CallbackHandler only when a listener is given. The blocking forms then take the reply from
 * awaitReply on the returned RequestHandle, cast it to its specific type and map or unwrap its
 * value; the callback form returns at once and leaves delivery to the handler.
 */
using System;
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;
using CallbackHandler = Siemens.NorsaRio.Sdk.Osc.Odc.User.CallbackHandler;
using RequestHandle = Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.User
{
    /// <summary>
    /// Holds no per-instance state of its own; every request goes through the members inherited
    /// from AbstractDelegate.
    /// </summary>
    public sealed class UserDelegateImpl : AbstractDelegate, UserDelegate
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Shortcut for the overload below with null request parameters.
        /// </summary>
        public Delegates.User.User[] findUserByONS(string ons)
        {
            return this.findUserByONS(ons, (RequestParams) null);
        }

        /// <summary>
        /// Passes a null listener so the Async method sends the plain request; the reply is then
        /// awaited, cast to FindUserByONSReply and its users mapped, where a null users field gives
        /// an empty array.
        /// </summary>
        public Delegates.User.User[] findUserByONS(string ons, RequestParams reqParams)
        {
            var findUserReply = (FindUserByONSReply) findUserByONSAsync(ons, null, reqParams).awaitReply();
            return UserMapper.mapToAPIObject(findUserReply.users);
        }

        /// <summary>
        /// The RequestHandle is discarded, so the caller can't wait on this request; the result
        /// arrives only through onFindUserByONS on the listener.
        /// </summary>
        public void findUserByONS(string ons, UserCallbackListener listener, RequestParams reqParams)
        {
            // Let callback handler handle result.
            this.findUserByONSAsync(ons, listener, reqParams);
        }

        /// <summary>
        /// Validation comes before anything is sent, so a bad ONS throws to the caller and no
        /// request or handler is created.
        /// </summary>
        private RequestHandle findUserByONSAsync(string ons, UserCallbackListener listener, RequestParams reqParams)
        {
            // Null and empty are told apart: null throws ArgumentNullException, an empty string
            // throws ArgumentException, and a string of spaces passes.
            if (string.IsNullOrEmpty(ons))
            {
                if (ons == null)
                    throw new ArgumentNullException("ONS must not be null.");
                else
                    throw new ArgumentException("ONS must not be empty.");
            }

            FindUserByONSRequest request = new FindUserByONSRequest();
            request.ons = ons;
            // Paging is fixed here rather than taken from the caller: index 0 and count -1 on
            // every ONS lookup.
            request.count = -1;
            request.index = 0;
            // The blocking overloads pass a null listener and reach the second branch; the
            // callback overload gets a FindUserByONS handler that calls the listener back.
            RequestHandle requestHandle = listener != null
                ? sendRequest(request, new CallbackHandler.FindUserByONS(listener), reqParams)
                : sendRequest(request, reqParams);

            return requestHandle;
        }

        /// <summary>
        /// Shortcut with null request parameters.
        /// </summary>
        public UserList findUserByExternalSystem(string systemId, int index, int count)
        {
            return this.findUserByExternalSystem(systemId, index, count, (RequestParams) null);
        }

        /// <summary>
        /// Unlike the ONS search, the result keeps the paging data: index, count and maxResult come
        /// from the reply, not from the arguments passed in.
        /// </summary>
        public UserList findUserByExternalSystem(string systemId, int index, int count, RequestParams reqParams)
        {
            var findUserReply = (FindUserByExternalSystemReply) findUserByExternalSystemAsync(systemId, index, count, null, reqParams).awaitReply();
            return new UserList(UserMapper.mapToAPIObject(findUserReply.users), findUserReply.index, findUserReply.count, findUserReply.maxResult);
        }

        /// <summary>
        /// Returns nothing; the UserList is built by the FindUserByExternalSystem handler and given
        /// to onFindUserByExternalSystem.
        /// </summary>
        public void findUserByExternalSystem(string systemId, int index, int count, UserCallbackListener listener, RequestParams reqParams)
        {
            // Let callback handler handle result.
            this.findUserByExternalSystemAsync(systemId, index, count, listener, reqParams);
        }

        /// <summary>
        /// Checks run in the order systemId, index, count, so with an empty systemId and a negative
        /// index only the systemId error is seen.
        /// </summary>
        private RequestHandle findUserByExternalSystemAsync(string systemId, int index, int count, UserCallbackListener listener, RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(systemId))
            {
                if (systemId == null)
                    throw new ArgumentNullException("SystemId must not be null.");
                else
                    throw new ArgumentException("SystemId must not be empty.");
            }
            // Index 0 is allowed; -1 throws.
            if (index < 0)
            {
                throw new ArgumentException("Index must not be negative.");
            }
            // Only zero is rejected: a negative count such as -1 passes and is sent as given.
            if (count == 0)
            {
                throw new ArgumentException("Count must not be zero.");
            }
            // Unlike the ONS request, index and count come from the caller.
            Siemens.OptiClient.RemoteControlObjects.FindUserByExternalSystemRequest request = new FindUserByExternalSystemRequest();
            request.systemId = systemId;
            request.index = index;
            request.count = count;

            RequestHandle requestHandle = listener != null
                ? sendRequest(request, new CallbackHandler.FindUserByExternalSystem(listener), reqParams)
                : sendRequest(request, reqParams);

            return requestHandle;
        }

        /// <summary>
        /// Shortcut with null request parameters.
        /// </summary>
        public Delegates.User.User findUserByExternalId(string externalId, string systemId)
        {
            return this.findUserByExternalId(externalId, systemId, (RequestParams)null);
        }

        /// <summary>
        /// Returns null when the reply carries no user, since the single-user mapper maps null to
        /// null.
        /// </summary>
        public Delegates.User.User findUserByExternalId(string externalId, string systemId, RequestParams reqParams)
        {
            var findUserReply = (FindUserByExternalIdReply)findUserByExternalIdAsync(externalId, systemId, null, reqParams).awaitReply();
            return UserMapper.mapToAPIObject(findUserReply.user);
        }

        /// <summary>
        /// The result goes only to onFindUserByExternalId on the listener; the handle is dropped.
        /// </summary>
        public void findUserByExternalId(string externalId, string systemId, UserCallbackListener listener, RequestParams reqParams)
        {
            // Let callback handler handle result.
            this.findUserByExternalIdAsync(externalId, systemId, listener, reqParams);
        }

        private RequestHandle findUserByExternalIdAsync(string externalId, string systemId, UserCallbackListener listener, RequestParams reqParams)
        {
            // systemId is checked before externalId, so when both are null the thrown exception
            // carries the SystemId text.
            if (string.IsNullOrEmpty(systemId))
            {
                if (systemId == null)
                    throw new ArgumentNullException("SystemId must not be null.");
                else
                    throw new ArgumentException("SystemId must not be empty.");
            }
            if (string.IsNullOrEmpty(externalId))
            {
                if (externalId == null)
                    throw new ArgumentNullException("ExternalId must not be null.");
                else
                    throw new ArgumentException("ExternalId must not be empty.");
            }
            // Only the two identifiers are set; no paging fields are touched for this request.
            FindUserByExternalIdRequest request = new FindUserByExternalIdRequest();
            request.systemId = systemId;
            request.externalId = externalId;

            RequestHandle requestHandle = listener != null
                ? sendRequest(request, new CallbackHandler.FindUserByExternalId(listener), reqParams)
                : sendRequest(request, reqParams);

            return requestHandle;
        }

        /// <summary>
        /// Shortcut with null request parameters.
        /// </summary>
        public string getOwnUserId()
        {
            return this.getOwnUserId((RequestParams) null);
        }

        /// <summary>
        /// The userId string is returned as the reply holds it, without mapping.
        /// </summary>
        public string getOwnUserId(RequestParams reqParams)
        {
            var getOwnUserIdReply = (GetOwnUserIdReply) getOwnUserIdAsync(null, reqParams).awaitReply();
            return getOwnUserIdReply.userId;
        }

        public void getOwnUserId(UserCallbackListener listener, RequestParams reqParams)
        {
            // Let callback handler handle result.
            this.getOwnUserIdAsync(listener, reqParams);
        }

        /// <summary>
        /// Takes no arguments to check; the request is sent with no fields set.
        /// </summary>
        private RequestHandle getOwnUserIdAsync(UserCallbackListener listener, RequestParams reqParams)
        {
            GetOwnUserIdRequest getOwnUserIdRequest = new GetOwnUserIdRequest();

            // Same listener-or-plain choice as the lookups, with a GetOwnUserId handler for the
            // callback form.
            RequestHandle requestHandle = listener != null
                ? sendRequest(getOwnUserIdRequest, new CallbackHandler.GetOwnUserId(listener), reqParams)
                : sendRequest(getOwnUserIdRequest, reqParams);

            return requestHandle;
        }

        /// <summary>
        /// Shortcut with null request parameters; the next three settings getters follow the same
        /// shape.
        /// </summary>
        public bool getWebRtcEnableScreenSharing()
        {
            return this.getWebRtcEnableScreenSharing((RequestParams)null);
        }

        public bool getWebRtcEnableScreenSharing(RequestParams reqParams)
        {
            // Blocking form: null listener, then awaitReply and a cast to the matching reply type
            // before the flag is read.
            var getWebRtcEnableScreenSharingReply = (GetWebRtcEnableScreenSharingReply)getWebRtcEnableScreenSharingAsync(null, reqParams).awaitReply();
            return getWebRtcEnableScreenSharingReply.webRtcEnableScreenSharing;
        }

        public void getWebRtcEnableScreenSharing(UserCallbackListener listener, RequestParams reqParams)
        {
            // Let callback handler handle result.
            this.getWebRtcEnableScreenSharingAsync(listener, reqParams);
        }

        /// <summary>
        /// Sends an empty request; with a listener, the GetWebRtcEnableScreenSharing handler
        /// receives the reply instead of the caller.
        /// </summary>
        private RequestHandle getWebRtcEnableScreenSharingAsync(UserCallbackListener listener, RequestParams reqParams)
        {
            GetWebRtcEnableScreenSharingRequest getWebRtcEnableScreenSharingRequest = new GetWebRtcEnableScreenSharingRequest();

            RequestHandle requestHandle = listener != null
                ? sendRequest(getWebRtcEnableScreenSharingRequest, new CallbackHandler.GetWebRtcEnableScreenSharing(listener), reqParams)
                : sendRequest(getWebRtcEnableScreenSharingRequest, reqParams);

            return requestHandle;
        }

        public bool getSurveyEnable()
        {
            return this.getSurveyEnable((RequestParams)null);
        }

        public bool getSurveyEnable(RequestParams reqParams)
        {
            // The reply field surveyEnableReply carries the flag returned here.
            var getSurveyEnableReply = (GetSurveyEnableReply)getSurveyEnableAsync(null, reqParams).awaitReply();
            return getSurveyEnableReply.surveyEnableReply;
        }

        public void getSurveyEnable(UserCallbackListener listener, RequestParams reqParams)
        {
            // Let callback handler handle result.
            this.getSurveyEnableAsync(listener, reqParams);
        }

        /// <summary>
        /// No validation: the request has no inputs, so it is built and sent straight away.
        /// </summary>
        private RequestHandle getSurveyEnableAsync(UserCallbackListener listener, RequestParams reqParams)
        {
            GetSurveyEnableRequest getSurveyEnableRequest = new GetSurveyEnableRequest();

            RequestHandle requestHandle = listener != null
                ? sendRequest(getSurveyEnableRequest, new CallbackHandler.GetSurveyEnable(listener), reqParams)
                : sendRequest(getSurveyEnableRequest, reqParams);

            return requestHandle;
        }

        public bool getIsUCV11()
        {
            return this.getIsUCV11((RequestParams)null);
        }

        public bool getIsUCV11(RequestParams reqParams)
        {
            // Returns isUCV11OrHigher from the reply as the result of getIsUCV11.
            var getIsUCV11Reply = (GetIsUCV11Reply)getIsUCV11Async(null, reqParams).awaitReply();
            return getIsUCV11Reply.isUCV11OrHigher;
        }

        public void getIsUCV11(UserCallbackListener listener, RequestParams reqParams)
        {
            // Let callback handler handle result.
            this.getIsUCV11Async(listener, reqParams);
        }

        /// <summary>
        /// Same empty-request pattern; the GetIsUCV11 handler is used only when a listener is
        /// passed.
        /// </summary>
        private RequestHandle getIsUCV11Async(UserCallbackListener listener, RequestParams reqParams)
        {
            GetIsUCV11Request getIsUCV11Request = new GetIsUCV11Request();

            RequestHandle requestHandle = listener != null
                ? sendRequest(getIsUCV11Request, new CallbackHandler.GetIsUCV11(listener), reqParams)
                : sendRequest(getIsUCV11Request, reqParams);

            return requestHandle;
        }

        public bool getMakeCallFromSoftphone()
        {
            return this.getMakeCallFromSoftphone((RequestParams)null);
        }

        public bool getMakeCallFromSoftphone(RequestParams reqParams)
        {
            var getMakeCallFromSoftphoneReply = (GetMakeCallFromSoftphoneReply)getMakeCallFromSoftphoneAsync(null, reqParams).awaitReply();
            // The flag comes from makeCallFromSoftphoneReply on the cast reply.
            return getMakeCallFromSoftphoneReply.makeCallFromSoftphoneReply;
        }

        public void getMakeCallFromSoftphone(UserCallbackListener listener, RequestParams reqParams)
        {
            // Let callback handler handle result.
            this.getMakeCallFromSoftphoneAsync(listener, reqParams);
        }

        /// <summary>
        /// Sends an empty request, routed to the GetMakeCallFromSoftphone handler when a listener
        /// is given.
        /// </summary>
        private RequestHandle getMakeCallFromSoftphoneAsync(UserCallbackListener listener, RequestParams reqParams)
        {
            GetMakeCallFromSoftphoneRequest getMakeCallFromSoftphoneRequest = new GetMakeCallFromSoftphoneRequest();

            RequestHandle requestHandle = listener != null
                ? sendRequest(getMakeCallFromSoftphoneRequest, new CallbackHandler.GetMakeCallFromSoftphone(listener), reqParams)
                : sendRequest(getMakeCallFromSoftphoneRequest, reqParams);

            return requestHandle;
        }

        /// <summary>
        /// Override of the base hook; this delegate returns null, so it names no event group type.
        /// </summary>
        protected override Type getEventGroupType()
        {
            return null;
        }
    }
}
