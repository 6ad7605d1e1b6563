/*
 * Starts an app-share session with a partner address and reports the outcome. Every createSession
 * overload goes through createSessionAsync, which checks the address, picks an address type and
 * builds a CreateAppShareRequest. sendAppShareRequest then sends it through the base delegate,
 * adding a callback handler when a listener is given. Overloads without a listener block on
 * awaitReply, while listener overloads return at once. When the reply arrives,
 * AppShareCallbackHandler copies its fields onto the listener, derives LyncProvider, calls
 * onCreateSession and drops its listener reference.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.AppShare
{
    using PridaLor.Logger;
    using Siemens.OptiClient.RemoteControlObjects;
    using Siemens.NorsaRio.Sdk.Osc.Common;
    using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
    using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.AppShare;

    public sealed class AppShareDelegateImpl : AbstractDelegate, AppShareDelegate
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public void createSession(string address)
        {
            // Uses default request parameters and, through the next overload, blocks until the
            // reply arrives.
            createSession(address, new RequestParams());
        }

        public void createSession(string address, RequestParams reqParams)
        {
            // No listener is passed, so the request goes out without a callback handler and
            // awaitReply waits for the reply here.
            createSessionAsync(address, null, null, reqParams).awaitReply();
        }

        public void createSession(string address, AppShareCallbackListener listener, RequestParams reqParams)
        {
            // Returns without waiting; results reach the listener through AppShareCallbackHandler,
            // and the address type defaults to EMAIL.
            createSessionAsync(address, null, listener, reqParams);
        }

        public void createSession(string address, string addressType, AppShareCallbackListener listener, RequestParams reqParams)
        {
            createSessionAsync(address, addressType, listener, reqParams);
        }

        private RequestHandle createSessionAsync(string address, string addressType, AppShareCallbackListener listener, RequestParams reqParams)
        {
            // A null type defaults to EMAIL; any other string is matched by substring further
            // down.
            if (addressType == null)
            {
                addressType = "EMAIL";
            }

            if (string.IsNullOrEmpty(address))
            {
                // Null and empty addresses raise different exception types, and nothing is sent in
                // either case.
                if (address == null)
                {
                    throw new System.ArgumentNullException("Address must not be null.");
                }
                else
                {
                    throw new System.ArgumentException("Address must not be empty.");
                }
            }

            var request = new CreateAppShareRequest();

            request.partnerID = address;

            // Case-sensitive substring match: "TELEPHONE" or "MOBILE_TELEPHONE" map to TELEPHONE,
            // while anything else, including unknown values, falls back to EMAIL.
            if (addressType.Contains("TELEPHONE"))
            {
                request.addressType = AddressType.TELEPHONE;
            }
            else
            {
                request.addressType = AddressType.EMAIL;
            }

            return sendAppShareRequest(request, listener, reqParams);
        }

        protected override System.Type getEventGroupType()
        {
            // No event group type is supplied for app sharing.
            return null;
        }

        private RequestHandle sendAppShareRequest(Request req, AppShareCallbackListener listener, RequestParams reqParams)
        {
            RequestHandle reqHandle;

            // Without a listener the reply can only be reached through the returned handle.
            if (listener != null)
            {
                reqHandle = sendRequest(req, new AppShareCallbackHandler(listener), reqParams);
            }
            else
            {
                reqHandle = sendRequest(req, reqParams);
            }

            return reqHandle;
        }
    }

    internal sealed class AppShareCallbackHandler : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        internal AppShareCallbackHandler(AppShareCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            var listener = (AppShareCallbackListener)this.listener;

            if (reply is CreateAppShareReply)
            {
                var createAppSharereply = (CreateAppShareReply)reply;

                // LyncProvider is derived from the execution result and the reply's four URLs
                // rather than copied from the reply.
                listener.LyncProvider = calculateLyncProvider(result, createAppSharereply);
                listener.FaultString = createAppSharereply.faultString;
                listener.GUID = createAppSharereply.guid;
                listener.StatusCode = createAppSharereply.statusCode;
                listener.StatusMessage = createAppSharereply.statusMessage;
                listener.WebClientURL = createAppSharereply.webClientURL;
                listener.MasterURL = createAppSharereply.masterURL;
                listener.ParticipantURL = createAppSharereply.participantURL;
                listener.CachedMasterURL = createAppSharereply.cachedMasterURL;
                listener.CachedParticipantURL = createAppSharereply.cachedParticipantURL;
                // Every field is set before this call, so the listener can read them inside
                // onCreateSession.
                listener.onCreateSession(result, context);
            }
            else
            {
                // Only CreateAppShareReply is handled; any other reply is logged and the listener
                // is not notified.
                log.error("Received an unknown reply object.");
            }

            // Drops the listener reference after handling a reply, whether or not the reply type
            // was recognised.
            this.listener = null;
        }

        /// <summary>
        /// True only for a successful result whose four URLs are all null or empty. For example,
        /// success with masterURL "" and the other URLs null gives true, while any nonempty URL or
        /// a failed result gives false.
        /// </summary>
        private bool calculateLyncProvider(ExecutionResult result, CreateAppShareReply reply)
        {
            if (!result.isSuccessful())
            {
                return false;
            }

            if (reply.masterURL != null && reply.masterURL.Length > 0)
            {
                return false;
            }

            if (reply.participantURL != null && reply.participantURL.Length > 0)
            {
                return false;
            }

            if (reply.cachedMasterURL != null && reply.cachedMasterURL.Length > 0)
            {
                return false;
            }

            if (reply.cachedParticipantURL != null && reply.cachedParticipantURL.Length > 0)
            {
                return false;
            }

            return true;
        }
    }
}
