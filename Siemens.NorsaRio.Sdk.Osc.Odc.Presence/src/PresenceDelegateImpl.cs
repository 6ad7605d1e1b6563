/*
 * Exposes presence operations as request/reply exchanges sent through the base class. These cover
 * client windows, the user's own state, note, location and timezone, subscriptions to other users,
 * subscriber handling, access lists, preferences and per-user event filters. Nearly every
 * operation has the same shape: a short overload fills in null request parameters, a blocking
 * overload calls a private ...Async helper and waits in awaitReply before mapping or discarding
 * the reply, and a listener overload calls the same helper and returns at once. Each helper
 * validates its arguments, fills a request object and chooses the sendRequest overload by whether
 * a listener was given. Separately, adding an event listener subscribes this object to the
 * presence event group, and handleEvent turns incoming events into listener calls.
 */
using System;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler;
using Subscription = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.Subscription;
using ACLInfo = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.ACLInfo;
using SubscriptionPreference = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.SubscriptionPreference;
using DeploymentMode = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.DeploymentMode;
using UserPresenceInfo = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.UserPresenceInfo;
using UserPresenceInfo2 = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.UserPresenceInfo2;
using SubscriptionStatus = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.SubscriptionStatus;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    /// <summary>
    /// This is the Implementation of the <see cref="PresenceDelegate"/>-interface.
    /// </summary>
    public sealed class PresenceDelegateImpl : AbstractDelegate, PresenceDelegate, Siemens.NorsaRio.Sdk.Osc.Common.EventHandler
    {
        /// <summary>
        /// Static, so every instance shares one dispatcher; in this class it is used only by
        /// handleEvent, to report an event that no branch recognises.
        /// </summary>
        private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;
        /// <summary>
        /// The single registered event listener. handleEvent delivers nothing while it is null, and
        /// a second addPresenceEventListener call replaces the stored value rather than adding to
        /// it.
        /// </summary>
        private PresenceEventListener listener;
        /// <summary>
        /// Handle returned by base.subscribe when a listener is added, kept so that
        /// removePresenceEventListener can pass it back to base.unsubscribe; the removal code does
        /// not reset it to null.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Common.Subscription subscription;

        /// <summary>
        /// Blocking form with default parameters. The null argument binds to the RequestParams
        /// overload below, which is the only one-argument overload, so the call is not ambiguous.
        /// </summary>
        public void showAccessControlListWindow()
        {
            this.showAccessControlListWindow(null);
        }
        /// <summary>
        /// Passes a null listener so the helper takes the plain sendRequest path, then blocks in
        /// awaitReply until the request completes; the returned reply object is not inspected.
        /// </summary>
        public void showAccessControlListWindow(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.showAccessControlListWindowAsync(null, reqParams).awaitReply();
        }
        /// <summary>
        /// Non-blocking form: the RequestHandle returned by the helper is dropped here, so the
        /// caller learns the outcome only through the listener it supplied.
        /// </summary>
        public void showAccessControlListWindow(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.showAccessControlListWindowAsync(listener, reqParams);
        }
        /// <summary>
        /// Shared by both public forms. With a listener, the listener is wrapped in a
        /// ShowAccessControlListWindow callback object and passed to sendRequest together with the
        /// request. Without one, the two-argument sendRequest is used, and its handle is what the
        /// blocking overload waits on. This request carries no fields, so there is nothing to
        /// validate.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle showAccessControlListWindowAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            ShowAccessControlListWindowRequest request = new ShowAccessControlListWindowRequest();

            if (listener != null)
            {
                // The request is cast to the base Request type because sendRequest takes the
                // common type; the callback wrapper is created fresh for every call.
                return base.sendRequest((Request)request, new ShowAccessControlListWindow(listener), reqParams);
            }
            else
            {
                // Reached only from the blocking overloads, which pass a null listener.
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Same three-overload pattern as the access-control window, applied to the presence
        /// configuration window request.
        /// </summary>
        public void showPresenceConfigurationWindow()
        {
            this.showPresenceConfigurationWindow(null);
        }
        public void showPresenceConfigurationWindow(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // Waits for completion in awaitReply; whatever the reply contains is ignored, so this
            // overload only returns or throws.
            this.showPresenceConfigurationWindowAsync(null, reqParams).awaitReply();
        }
        public void showPresenceConfigurationWindow(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.showPresenceConfigurationWindowAsync(listener, reqParams);
        }
        /// <summary>
        /// Builds an empty ShowPresenceConfigurationWindowRequest. When a listener is present, it
        /// is wrapped in the matching callback object so that the result can be routed to it.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle showPresenceConfigurationWindowAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            ShowPresenceConfigurationWindowRequest request = new ShowPresenceConfigurationWindowRequest();

            if (listener != null)
            {
                return base.sendRequest((Request)request, new ShowPresenceConfigurationWindow(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Blocking status-text-window request with default request parameters.
        /// </summary>
        public void showStatusTextWindow()
        {
            this.showStatusTextWindow(null);
        }
        public void showStatusTextWindow(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // Blocks until the request completes; the reply is discarded.
            this.showStatusTextWindowAsync(null, reqParams).awaitReply();
        }
        public void showStatusTextWindow(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.showStatusTextWindowAsync(listener, reqParams);
        }
        /// <summary>
        /// Takes no arguments to check; only whether a listener is present changes which
        /// sendRequest overload is used.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle showStatusTextWindowAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            ShowStatusTextWindowRequest request = new ShowStatusTextWindowRequest();

            if (listener != null)
            {
                return base.sendRequest((Request)request, new ShowStatusTextWindow(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Location window follows the same pattern: default parameters first, then the blocking
        /// call.
        /// </summary>
        public void showPresenceLocationWindow()
        {
            this.showPresenceLocationWindow(null);
        }
        public void showPresenceLocationWindow(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.showPresenceLocationWindowAsync(null, reqParams).awaitReply();
        }
        public void showPresenceLocationWindow(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.showPresenceLocationWindowAsync(listener, reqParams);
        }
        /// <summary>
        /// Builds an empty ShowPresenceLocationWindowRequest and sends it either with the
        /// ShowPresenceLocationWindow callback wrapper or plainly.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle showPresenceLocationWindowAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            ShowPresenceLocationWindowRequest request = new ShowPresenceLocationWindowRequest();

            if (listener != null)
            {
                return base.sendRequest((Request)request, new ShowPresenceLocationWindow(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Returns the deployment mode through the blocking overload with null request parameters.
        /// </summary>
        public DeploymentMode getDeploymentMode()
        {
            return this.getDeploymentMode(null);
        }
        public DeploymentMode getDeploymentMode(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // The awaited reply is cast to GetDeploymentModeReply, so a reply of any other runtime
            // type raises InvalidCastException at this point.
            GetDeploymentModeReply reply = (GetDeploymentModeReply)this.getDeploymentModeAsync(null, reqParams).awaitReply();
            // The reply's raw deploymentMode field is converted to the API DeploymentMode type by
            // the DeploymentModeMapper singleton before it is returned.
            return DeploymentModeMapper.getInstance().mapToAPIInfo(reply.deploymentMode);
        }
        /// <summary>
        /// The callback form returns nothing; any result reaches the caller through the listener,
        /// which is wrapped in a GetDeploymentMode object.
        /// </summary>
        public void getDeploymentMode(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getDeploymentModeAsync(listener, reqParams);
        }
        /// <summary>
        /// Sends an empty GetDeploymentModeRequest, with or without the GetDeploymentMode callback
        /// wrapper.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getDeploymentModeAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetDeploymentModeRequest request = new GetDeploymentModeRequest();

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetDeploymentMode (listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Supported states are obtained with the same request type as the deployment mode and read
        /// through a different mapper.
        /// </summary>
        public SupportedUserPresenceStates getSupportedPresenceStates()
        {
            return this.getSupportedPresenceStates(null);
        }
        public SupportedUserPresenceStates getSupportedPresenceStates(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // The reply is cast to GetDeploymentModeReply because getSupportedPresenceStatesAsync
            // sends a GetDeploymentModeRequest.
            GetDeploymentModeReply reply = (GetDeploymentModeReply)this.getSupportedPresenceStatesAsync(null, reqParams).awaitReply();
            // Unlike getDeploymentMode, the whole reply is handed to
            // SupportedUserPresenceStatesMapper.mapToSupportedStates rather than a single field.
            return SupportedUserPresenceStatesMapper.getInstance().mapToSupportedStates(reply);
        }
        public void getSupportedPresenceStates(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getSupportedPresenceStatesAsync(listener, reqParams);
        }
        /// <summary>
        /// Builds the same GetDeploymentModeRequest as getDeploymentModeAsync. Only the callback
        /// wrapper differs: GetSupportedPresenceStates is used here, so the listener path is
        /// handled by a different callback object.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getSupportedPresenceStatesAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetDeploymentModeRequest request = new GetDeploymentModeRequest();

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetSupportedPresenceStates (listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Blocking set with default request parameters.
        /// </summary>
        public void setLocation(String location)
        {
            this.setLocation(location, null);
        }
        public void setLocation(String location, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // Waits for completion; the reply is not examined.
            this.setLocationAsync(location, null, reqParams).awaitReply();
        }
        public void setLocation(String location, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.setLocationAsync(location, listener, reqParams);
        }
        /// <summary>
        /// Rejects null before any request is built, so nothing is sent for a null location. An
        /// empty string passes the check and is sent as given.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle setLocationAsync(String location, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (location == null)
            {
                throw new System.ArgumentNullException("Location must not be null.");
            }

            SetLocationRequest request = new SetLocationRequest();
            request.location = location;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new SetLocation(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Unlike most single-argument overloads here, this one calls the helper directly with a
        /// null listener and never calls awaitReply. It therefore returns as soon as the request
        /// has been sent, without waiting for the reply.
        /// </summary>
        public void setPresenceState(UserPresenceState state)
        {
            this.setPresenceStateAsync(state, null, null);
        }
        /// <summary>
        /// This overload, by contrast, blocks in awaitReply until the request completes.
        /// </summary>
        public void setPresenceState(UserPresenceState state, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.setPresenceStateAsync(state, null, reqParams).awaitReply();
        }
        public void setPresenceState(UserPresenceState state, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.setPresenceStateAsync(state, listener, reqParams);
        }
        /// <summary>
        /// The state is checked for null first. It is then translated by
        /// UserPresenceStateMapper.mapToODCState into the type the request field holds, so a state
        /// the mapper cannot handle fails before anything is sent.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle setPresenceStateAsync(UserPresenceState state, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (state == null)
            {
                throw new System.ArgumentNullException("User Presence State must not be null.");
            }

            SetPresenceStateRequest request = new SetPresenceStateRequest();
            request.state = UserPresenceStateMapper.getInstance().mapToODCState(state);

            if (listener != null)
            {
                return base.sendRequest((Request)request, new SetPresenceState (listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Like setPresenceState(state), sends the request without awaiting the reply and returns
        /// immediately.
        /// </summary>
        public void setNote(String note)
        {
            this.setNoteAsync(note, null, null);
        }
        public void setNote(String note, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // Blocking variant: waits in awaitReply and ignores the reply.
            this.setNoteAsync(note, null, reqParams).awaitReply();
        }
        public void setNote(String note, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.setNoteAsync(note, listener, reqParams);
        }
        /// <summary>
        /// A null note throws ArgumentNullException. An empty note is accepted and sent, unlike the
        /// user-id and subscriber checks elsewhere in this class, which also reject empty strings.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle setNoteAsync(String note, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (note == null)
            {
                throw new System.ArgumentNullException("Note must not be null.");
            }

            SetNoteRequest request = new SetNoteRequest();
            request.note = note;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new SetNote(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Sends without waiting, the same way as the single-argument setNote.
        /// </summary>
        public void setTimezone(String timezone)
        {
            this.setTimezoneAsync(timezone, null, null);
        }
        public void setTimezone(String timezone, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // Blocking variant with caller-supplied request parameters.
            this.setTimezoneAsync(timezone, null, reqParams).awaitReply();
        }
        public void setTimezone(String timezone, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.setTimezoneAsync(timezone, listener, reqParams);
        }
        /// <summary>
        /// Only null is rejected; the timezone string is copied into SetTimeZoneRequest without any
        /// format check.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle setTimezoneAsync(String timezone, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (timezone == null)
            {
                throw new System.ArgumentNullException("Timezone must not be null.");
            }

            SetTimeZoneRequest request = new SetTimeZoneRequest();
            request.timezone = timezone;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new SetTimeZone(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Returns the current user's presence with default request parameters.
        /// </summary>
        public UserPresenceInfo getPresenceInfo()
        {
            return this.getPresenceInfo(null);
        }
        public UserPresenceInfo getPresenceInfo(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // The cast to GetPresenceInfoReply assumes the reply matches the request type; any
            // other reply fails here with InvalidCastException.
            GetPresenceInfoReply reply = (GetPresenceInfoReply)this.getPresenceInfoAsync(null, reqParams).awaitReply();
            // Only the reply's status field is used, mapped to UserPresenceInfo by the singleton
            // mapper.
            return UserPresenceInfoMapper.getInstance().mapToAPIInfo(reply.status);
        }
        public void getPresenceInfo(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getPresenceInfoAsync(listener, reqParams);
        }
        /// <summary>
        /// Sends an empty GetPresenceInfoRequest, optionally with the GetPresenceInfo callback
        /// wrapper.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getPresenceInfoAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetPresenceInfoRequest request = new GetPresenceInfoRequest();

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetPresenceInfo(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }
        /// <summary>
        /// Second presence-info variant with its own request, reply and mapper types; otherwise it
        /// follows the same flow as getPresenceInfo.
        /// </summary>
        public UserPresenceInfo2 getPresenceInfo2()
        {
            return this.getPresenceInfo2(null);
        }
        public UserPresenceInfo2 getPresenceInfo2(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetPresenceInfo2Reply reply = (GetPresenceInfo2Reply)this.getPresenceInfo2Async(null, reqParams).awaitReply();
            // Maps the reply's status through UserPresenceInfo2Mapper, which yields the
            // UserPresenceInfo2 type rather than UserPresenceInfo.
            return UserPresenceInfo2Mapper.getInstance().mapToAPIInfo(reply.status);
        }
        public void getPresenceInfo2(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getPresenceInfo2Async(listener, reqParams);
        }
        /// <summary>
        /// Builds an empty GetPresenceInfo2Request and sends it plainly or with the
        /// GetPresenceInfo2 callback wrapper.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getPresenceInfo2Async(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetPresenceInfo2Request request = new GetPresenceInfo2Request();

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetPresenceInfo2 (listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Looks up presence for several users in one request, using default request parameters.
        /// </summary>
        public UserPresenceInfoForUser[] getPresenceInfoForUser(String[] userIds)
        {
            return this.getPresenceInfoForUser(userIds, null);
        }
        public UserPresenceInfoForUser[] getPresenceInfoForUser(String[] userIds, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetPresenceInfoForUserReply reply = (GetPresenceInfoForUserReply)this.getPresenceInfoForUserAsync(userIds, null, reqParams).awaitReply();
            // The reply's userPresenceInfos collection is mapped as a whole into the returned
            // array, so the result's length comes from the reply, not from userIds.
            return UserPresenceInfoForUserMapper.getInstance().mapToAPIInfo(reply.userPresenceInfos);
        }
        public void getPresenceInfoForUser(String[] userIds, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getPresenceInfoForUserAsync(userIds, listener, reqParams);
        }
        /// <summary>
        /// Validation runs before anything is sent: first the null array, then the empty array,
        /// then each entry in index order. For example, {"u1", ""} fills Address 0 and then throws
        /// ArgumentException for UserId[1], so no request leaves this method.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getPresenceInfoForUserAsync(String[] userIds, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (userIds == null)
            {
                throw new System.ArgumentNullException("UserId Array must not be null.");
            }

            int num = userIds.Length;

            if (num == 0)
            {
                throw new System.ArgumentException("UserId Array must not be empty.");
            }

            GetPresenceInfoForUserRequest request = new GetPresenceInfoForUserRequest();
            // The address array is allocated at the input length, so index i of the request
            // corresponds to index i of userIds.
            request.address = new Address[num];

            for (int i = 0; i < num; i++)
            {
                // IsNullOrEmpty catches both bad cases; the inner test only decides whether
                // ArgumentNullException or ArgumentException is thrown.
                if (string.IsNullOrEmpty(userIds[i]))
                {
                    if (userIds[i] == null)
                    {
                        throw new System.ArgumentNullException("UserId[" + i + "] must not be null.");
                    }
                    else
                    {
                        throw new System.ArgumentException("UserId[" + i + "] must not be empty.");
                    }
                }
                else
                {
                    // Every valid entry becomes a fresh Address of type USER whose name is the raw
                    // user id string.
                    request.address[i] = new Address();
                    request.address[i].addressType = AddressType.USER;
                    request.address[i].name = userIds[i];
                }
            }

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetPresenceInfoForUser(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Subscribes to a single user with default request parameters.
        /// </summary>
        public void subscribe(String userId)
        {
            this.subscribe(userId, null);
        }
        public void subscribe(String userId, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // The reply is cast, which checks its runtime type, but its contents are never used.
            SubscribeForSingleUserReply reply = (SubscribeForSingleUserReply)this.subscribeAsync(userId, null, reqParams).awaitReply();
        }
        public void subscribe(String userId, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.subscribeAsync(userId, listener, reqParams);
        }
        /// <summary>
        /// Null and empty user ids are rejected with different exception types; a valid id is sent
        /// unchanged as the request's presentity.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle subscribeAsync(String userId, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(userId))
            {
                if (userId == null)
                {
                    throw new System.ArgumentNullException("UserId must not be null.");
                }
                else
                {
                    throw new System.ArgumentException("UserId must not be empty.");
                }
            }

            SubscribeForSingleUserRequest request = new SubscribeForSingleUserRequest();
            request.presentity = userId;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new SubscribeForSingleUser(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Subscribes to several users at once and returns the ids that the reply lists.
        /// </summary>
        public String[] subscribe(String[] userIds)
        {
            return this.subscribe(userIds, null);
        }
        public String[] subscribe(String[] userIds, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            SubscribeForMultipleUserReply reply = (SubscribeForMultipleUserReply)this.subscribeAsync(userIds, null, reqParams).awaitReply();
            // A null subscribedPresentities in the reply is replaced by an empty array, so this
            // overload never returns null.
            if (reply.subscribedPresentities != null)
            {
                return reply.subscribedPresentities;
            }
            else
            {
                return new String[0];
            }
        }
        public void subscribe(String[] userIds, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.subscribeAsync(userIds, listener, reqParams);
        }
        /// <summary>
        /// Uses the same validation order as getPresenceInfoForUserAsync. Entries are copied one by
        /// one into a new presentities array, so later changes to the caller's array do not reach
        /// the request.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle subscribeAsync(String[] userIds, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (userIds == null)
            {
                throw new System.ArgumentNullException("UserId Array must not be null.");
            }

            int num = userIds.Length;

            if (num == 0)
            {
                throw new System.ArgumentException("UserId Array must not be empty.");
            }

            SubscribeForMultipleUserRequest request = new SubscribeForMultipleUserRequest();
            // The request array has the same length as the input and is filled only if every entry
            // passes, because any bad entry throws before sendRequest.
            request.presentities = new String[num];

            for (int i = 0; i < num; i++)
            {
                if (string.IsNullOrEmpty(userIds[i]))
                {
                    if (userIds[i] == null)
                    {
                        throw new System.ArgumentNullException("UserId[" + i + "] must not be null.");
                    }
                    else
                    {
                        throw new System.ArgumentException("UserId[" + i + "] must not be empty.");
                    }
                }
                else
                {
                    request.presentities[i] = userIds[i];
                }
            }

            if (listener != null)
            {
                return base.sendRequest((Request)request, new SubscribeForMultipleUser(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Removes a single-user subscription with default request parameters.
        /// </summary>
        public void unsubscribe(String userId)
        {
            this.unsubscribe(userId, null);
        }
        public void unsubscribe(String userId, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // The reply is cast and then discarded; the method only completes or throws.
            UnsubscribeForSingleUserReply reply = (UnsubscribeForSingleUserReply)this.unsubscribeAsync(userId, null, reqParams).awaitReply();
        }
        public void unsubscribe(String userId, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.unsubscribeAsync(userId, listener, reqParams);
        }
        /// <summary>
        /// Same null and empty checks as subscribeAsync(String); the id becomes the presentity of
        /// an UnsubscribeForSingleUserRequest.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle unsubscribeAsync(String userId, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(userId))
            {
                if (userId == null)
                {
                    throw new System.ArgumentNullException("UserId must not be null.");
                }
                else
                {
                    throw new System.ArgumentException("UserId must not be empty.");
                }
            }

            UnsubscribeForSingleUserRequest request = new UnsubscribeForSingleUserRequest();
            request.presentity = userId;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new UnsubscribeForSingleUser(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Accept, block and reject below share one shape: a subscriber string that must be neither
        /// null nor empty is copied into the request's subscriber field.
        /// </summary>
        public void acceptSubscriber(String subscriber)
        {
            this.acceptSubscriber(subscriber, null);
        }
        public void acceptSubscriber(String subscriber, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // Blocks until the accept completes; the cast reply is not used.
            AcceptSubscriberReply reply = (AcceptSubscriberReply)this.acceptSubscriberAsync(subscriber, null, reqParams).awaitReply();
        }
        public void acceptSubscriber(String subscriber, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.acceptSubscriberAsync(subscriber, listener, reqParams);
        }
        /// <summary>
        /// Throws ArgumentNullException for null and ArgumentException for an empty string, then
        /// sends an AcceptSubscriberRequest.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle acceptSubscriberAsync(String subscriber, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(subscriber))
            {
                if (subscriber == null)
                {
                    throw new System.ArgumentNullException("Subscriber must not be null.");
                }
                else
                {
                    throw new System.ArgumentException("Subscriber must not be empty.");
                }
            }

            AcceptSubscriberRequest request = new AcceptSubscriberRequest();
            request.subscriber = subscriber;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new AcceptSubscriber(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Blocks a subscriber with default request parameters.
        /// </summary>
        public void blockSubscriber(String subscriber)
        {
            this.blockSubscriber(subscriber, null);
        }
        public void blockSubscriber(String subscriber, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            BlockSubscriberReply reply = (BlockSubscriberReply)this.blockSubscriberAsync(subscriber, null, reqParams).awaitReply();
        }
        public void blockSubscriber(String subscriber, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.blockSubscriberAsync(subscriber, listener, reqParams);
        }
        /// <summary>
        /// Same subscriber checks as acceptSubscriberAsync; only the request type and the
        /// BlockSubscriber callback wrapper differ.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle blockSubscriberAsync(String subscriber, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(subscriber))
            {
                if (subscriber == null)
                {
                    throw new System.ArgumentNullException("Subscriber must not be null.");
                }
                else
                {
                    throw new System.ArgumentException("Subscriber must not be empty.");
                }
            }

            BlockSubscriberRequest request = new BlockSubscriberRequest();
            request.subscriber = subscriber;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new BlockSubscriber(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Rejects a subscriber with default request parameters.
        /// </summary>
        public void rejectSubscriber(String subscriber)
        {
            this.rejectSubscriber(subscriber, null);
        }
        public void rejectSubscriber(String subscriber, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            RejectSubscriberReply reply = (RejectSubscriberReply)this.rejectSubscriberAsync(subscriber, null, reqParams).awaitReply();
        }
        public void rejectSubscriber(String subscriber, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.rejectSubscriberAsync(subscriber, listener, reqParams);
        }
        /// <summary>
        /// Same subscriber checks again, followed by a RejectSubscriberRequest sent with or without
        /// the RejectSubscriber wrapper.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle rejectSubscriberAsync(String subscriber, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(subscriber))
            {
                if (subscriber == null)
                {
                    throw new System.ArgumentNullException("Subscriber must not be null.");
                }
                else
                {
                    throw new System.ArgumentException("Subscriber must not be empty.");
                }
            }

            RejectSubscriberRequest request = new RejectSubscriberRequest();
            request.subscriber = subscriber;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new RejectSubscriber(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Lists received subscriptions that match a status, using default request parameters.
        /// </summary>
        public Subscription[] getReceivedSubscriptions(SubscriptionStatus status)
        {
            return this.getReceivedSubscriptions(status, null);
        }
        public Subscription[] getReceivedSubscriptions(SubscriptionStatus status, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetReceivedSubscriptionsReply reply = (GetReceivedSubscriptionsReply)this.getReceivedSubscriptionsAsync(status, null, reqParams).awaitReply();
            // Passes Direction.RECEIVED to the mapper so each returned Subscription is tagged as
            // received; getTransmittedSubscriptions passes TRANSMIT to the same mapper.
            return SubscriptionMapper.getInstance().mapToAPISubscription(reply.subscriptions, Subscription.Direction.RECEIVED);
        }
        public void getReceivedSubscriptions(SubscriptionStatus status, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getReceivedSubscriptionsAsync(status, listener, reqParams);
        }
        /// <summary>
        /// The API status is converted by SubscriptionStatusMapper.mapToODCStatus before it is
        /// placed on the request; no other argument needs checking.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getReceivedSubscriptionsAsync(SubscriptionStatus status, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetReceivedSubscriptionsRequest request = new GetReceivedSubscriptionsRequest();
            request.status = SubscriptionStatusMapper.getInstance().mapToODCStatus(status);

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetReceivedSubscriptions(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Lists transmitted subscriptions that match a status, using default request parameters.
        /// </summary>
        public Subscription[] getTransmittedSubscriptions(SubscriptionStatus status)
        {
            return this.getTransmittedSubscriptions(status, null);
        }
        public Subscription[] getTransmittedSubscriptions(SubscriptionStatus status, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetTransmittedSubscriptionsReply reply = (GetTransmittedSubscriptionsReply)this.getTransmittedSubscriptionsAsync(status, null, reqParams).awaitReply();
            // Same mapper as the received list, with Direction.TRANSMIT as the tag.
            return SubscriptionMapper.getInstance().mapToAPISubscription(reply.subscriptions, Subscription.Direction.TRANSMIT);
        }
        public void getTransmittedSubscriptions(SubscriptionStatus status, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getTransmittedSubscriptionsAsync(status, listener, reqParams);
        }
        /// <summary>
        /// Mirrors getReceivedSubscriptionsAsync, with the transmitted request type and callback
        /// wrapper.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getTransmittedSubscriptionsAsync(SubscriptionStatus status, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetTransmittedSubscriptionsRequest request = new GetTransmittedSubscriptionsRequest();
            request.status = SubscriptionStatusMapper.getInstance().mapToODCStatus(status);

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetTransmittedSubscriptions (listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Writes one access-list entry, with default request parameters.
        /// </summary>
        public void setACL(ACLInfo info)
        {
            this.setACL(info, null);
        }
        public void setACL(ACLInfo info, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // The SetACLReply is cast and discarded.
            SetACLReply reply = (SetACLReply)this.setACLAsync(info, null, reqParams).awaitReply();
        }
        public void setACL(ACLInfo info, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.setACLAsync(info, listener, reqParams);
        }
        /// <summary>
        /// Checks the ACLInfo itself first, then its subscriber through getSubscriber(), which is
        /// called a second time only when the first value was null or empty. Only after both checks
        /// pass is the info converted by ACLInfoMapper.mapToODCInfo.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle setACLAsync(ACLInfo info, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (info == null)
            {
                throw new System.ArgumentNullException("ACLInfo must not be null.");
            }

            if (string.IsNullOrEmpty(info.getSubscriber()))
            {
                if (info.getSubscriber() == null)
                {
                    throw new System.ArgumentNullException("Subscriber must not be null.");
                }
                else
                {
                    throw new System.ArgumentException("Subscriber must not be empty.");
                }
            }

            SetACLRequest request = new SetACLRequest();
            request.info = ACLInfoMapper.getInstance().mapToODCInfo(info);

            if (listener != null)
            {
                return base.sendRequest((Request)request, new SetACL(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Deletes the access-list entry for one subscriber, using default request parameters.
        /// </summary>
        public void deleteACL(String subscriber)
        {
            this.deleteACL(subscriber, null);
        }
        public void deleteACL(String subscriber, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            DeleteACLReply reply = (DeleteACLReply)this.deleteACLAsync(subscriber, null, reqParams).awaitReply();
        }
        public void deleteACL(String subscriber, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.deleteACLAsync(subscriber, listener, reqParams);
        }
        /// <summary>
        /// Requires a subscriber that is neither null nor empty, then sends DeleteACLRequest
        /// carrying only that string.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle deleteACLAsync(String subscriber, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(subscriber))
            {
                if (subscriber == null)
                {
                    throw new System.ArgumentNullException("Subscriber must not be null.");
                }
                else
                {
                    throw new System.ArgumentException("Subscriber must not be empty.");
                }
            }

            DeleteACLRequest request = new DeleteACLRequest();
            request.subscriber = subscriber;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new DeleteACL(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Single-subscriber lookup; the parameterless getACL further down returns an array
        /// instead.
        /// </summary>
        public ACLInfo getACL(String subscriber)
        {
            return this.getACL(subscriber, null);
        }
        public ACLInfo getACL(String subscriber, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetACLForSingleSubscriberReply reply = (GetACLForSingleSubscriberReply)this.getACLAsync(subscriber, null, reqParams).awaitReply();
            // Converts the single info object in the reply with the single-object overload of
            // ACLInfoMapper.mapToAPIInfo.
            return ACLInfoMapper.getInstance().mapToAPIInfo(reply.info);
        }
        public void getACL(String subscriber, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getACLAsync(subscriber, listener, reqParams);
        }
        /// <summary>
        /// Same subscriber checks as deleteACLAsync, followed by a
        /// GetACLForSingleSubscriberRequest.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getACLAsync(String subscriber, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(subscriber))
            {
                if (subscriber == null)
                {
                    throw new System.ArgumentNullException("Subscriber must not be null.");
                }
                else
                {
                    throw new System.ArgumentException("Subscriber must not be empty.");
                }
            }

            GetACLForSingleSubscriberRequest request = new GetACLForSingleSubscriberRequest();
            request.subscriber = subscriber;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetACLForSingleSubscriber(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// The cast on null is required: getACL(null) alone would be ambiguous between
        /// getACL(String) and getACL(RequestParams), because null converts to both.
        /// </summary>
        public ACLInfo[] getACL()
        {
            return this.getACL((Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams)null);
        }
        public ACLInfo[] getACL(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // The null here binds to the two-parameter getACLAsync(listener, reqParams) and not to
            // the subscriber overload, which takes three arguments.
            GetACLForUserReply reply = (GetACLForUserReply)this.getACLAsync(null, reqParams).awaitReply();
            // The reply's infos collection goes through the array overload of mapToAPIInfo, so the
            // result is an ACLInfo array.
            return ACLInfoMapper.getInstance().mapToAPIInfo(reply.infos);
        }
        public void getACL(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getACLAsync(listener, reqParams);
        }
        /// <summary>
        /// Sends an empty GetACLForUserRequest, optionally wrapped with the GetACLForUser callback.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getACLAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetACLForUserRequest request = new GetACLForUserRequest();

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetACLForUser(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Stores the subscription preference, using default request parameters.
        /// </summary>
        public void setUserPreferenceSubscription(SubscriptionPreference preference)
        {
            this.setUserPreferenceSubscription(preference, null);
        }
        public void setUserPreferenceSubscription(SubscriptionPreference preference, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            SetUserPreferenceSubscriptionReply reply = (SetUserPreferenceSubscriptionReply)this.setUserPreferenceSubscriptionAsync(preference, null, reqParams).awaitReply();
        }
        public void setUserPreferenceSubscription(SubscriptionPreference preference, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.setUserPreferenceSubscriptionAsync(preference, listener, reqParams);
        }
        /// <summary>
        /// The preference is converted by SubscriptionPreferenceMapper; unlike the string setters,
        /// nothing here is validated before sending.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle setUserPreferenceSubscriptionAsync(SubscriptionPreference preference, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            SetUserPreferenceSubscriptionRequest request = new SetUserPreferenceSubscriptionRequest();
            request.preference = SubscriptionPreferenceMapper.getInstance().mapToODCPreference(preference);

            if (listener != null)
            {
                return base.sendRequest((Request)request, new SetUserPreferenceSubscription(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Reads the subscription preference with default request parameters.
        /// </summary>
        public SubscriptionPreference getUserPreferenceSubscription()
        {
            return this.getUserPreferenceSubscription(null);
        }
        public SubscriptionPreference getUserPreferenceSubscription(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetUserPreferenceSubscriptionReply reply = (GetUserPreferenceSubscriptionReply)this.getUserPreferenceSubscriptionAsync(null, reqParams).awaitReply();
            // Converts the reply's preference back to the API type with the reverse method of the
            // same mapper that the setter uses.
            return SubscriptionPreferenceMapper.getInstance().mapToAPIPreference(reply.preference);
        }
        public void getUserPreferenceSubscription(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getUserPreferenceSubscriptionAsync(listener, reqParams);
        }
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getUserPreferenceSubscriptionAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetUserPreferenceSubscriptionRequest request = new GetUserPreferenceSubscriptionRequest();

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetUserPreferenceSubscription(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Sets the reciprocate flag with default request parameters.
        /// </summary>
        public void  setUserPreferenceReciprocate(bool reciprocate)
        {
            this.setUserPreferenceReciprocate(reciprocate, null);
        }
        public void setUserPreferenceReciprocate(bool reciprocate, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            SetUserPreferenceReciprocateReply reply = (SetUserPreferenceReciprocateReply)this.setUserPreferenceReciprocateAsync(reciprocate, null, reqParams).awaitReply();
        }
        public void setUserPreferenceReciprocate(bool reciprocate, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.setUserPreferenceReciprocateAsync(reciprocate, listener, reqParams);
        }
        /// <summary>
        /// The bool is stored as given; both true and false are valid values, so there is nothing
        /// to check.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle setUserPreferenceReciprocateAsync(bool reciprocate, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            SetUserPreferenceReciprocateRequest request = new SetUserPreferenceReciprocateRequest();
            request.reciprocate = reciprocate;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new SetUserPreferenceReciprocate(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Reads the reciprocate flag with default request parameters.
        /// </summary>
        public bool getUserPreferenceReciprocate()
        {
            return this.getUserPreferenceReciprocate(null);
        }
        public bool getUserPreferenceReciprocate(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetUserPreferenceReciprocateReply reply = (GetUserPreferenceReciprocateReply)this.getUserPreferenceReciprocateAsync(null, reqParams).awaitReply();
            // Returns the reply's reciprocate flag directly, with no mapping step.
            return reply.reciprocate;
        }
        public void getUserPreferenceReciprocate(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getUserPreferenceReciprocateAsync(listener, reqParams);
        }
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getUserPreferenceReciprocateAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetUserPreferenceReciprocateRequest request = new GetUserPreferenceReciprocateRequest();

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetUserPreferenceReciprocate(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Sets the maximum-calls preference with default request parameters.
        /// </summary>
        public void  setUserPreferenceMaxCalls(int maxCalls)
        {
            this.setUserPreferenceMaxCalls(maxCalls, null);
        }
        public void setUserPreferenceMaxCalls(int maxCalls, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            SetUserPreferenceMaxCallsReply reply = (SetUserPreferenceMaxCallsReply)this.setUserPreferenceMaxCallsAsync(maxCalls, null, reqParams).awaitReply();
        }
        public void setUserPreferenceMaxCalls(int maxCalls, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.setUserPreferenceMaxCallsAsync(maxCalls, listener, reqParams);
        }
        /// <summary>
        /// maxCalls is copied unchecked, so zero or negative values reach the request unchanged.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle setUserPreferenceMaxCallsAsync(int maxCalls, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            SetUserPreferenceMaxCallsRequest request = new SetUserPreferenceMaxCallsRequest();
            request.maxCalls = maxCalls;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new SetUserPreferenceMaxCalls(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Reads the maximum-calls preference with default request parameters.
        /// </summary>
        public int getUserPreferenceMaxCalls()
        {
            return this.getUserPreferenceMaxCalls(null);
        }
        public int getUserPreferenceMaxCalls(Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetUserPreferenceMaxCallsReply reply = (GetUserPreferenceMaxCallsReply)this.getUserPreferenceMaxCallsAsync(null, reqParams).awaitReply();
            // Returns the reply's maxCalls integer as is.
            return reply.maxCalls;
        }
        public void getUserPreferenceMaxCalls(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.getUserPreferenceMaxCallsAsync(listener, reqParams);
        }
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle getUserPreferenceMaxCallsAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            GetUserPreferenceMaxCallsRequest request = new GetUserPreferenceMaxCallsRequest();

            if (listener != null)
            {
                return base.sendRequest((Request)request, new GetUserPreferenceMaxCalls(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Creates a per-user event filter and returns the identifier taken from the reply.
        /// </summary>
        public String setPresenceForUserEventFilter(String[] userIds)
        {
            return this.setPresenceForUserEventFilter(userIds, null);
        }
        public String setPresenceForUserEventFilter(String[] userIds, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            SetPresenceForUserEventFilterReply reply = (SetPresenceForUserEventFilterReply)this.setPresenceForUserEventFilterAsync(userIds, null, reqParams).awaitReply();
            // Keep this filterId: modifyPresenceForUserEventFilter and
            // deletePresenceForUserEventFilter take it to address the same filter.
            return reply.filterId;
        }
        public void setPresenceForUserEventFilter(String[] userIds, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.setPresenceForUserEventFilterAsync(userIds, listener, reqParams);
        }
        /// <summary>
        /// Applies the same null, empty and per-entry checks as the other user-id arrays, but this
        /// loop only validates and copies nothing.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle setPresenceForUserEventFilterAsync(String[] userIds, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (userIds == null)
            {
                throw new System.ArgumentNullException("UserId Array must not be null.");
            }

            int num = userIds.Length;

            if (num == 0)
            {
                throw new System.ArgumentException("UserId Array must not be empty.");
            }

            for (int i = 0; i < num; i++)
            {
                if (string.IsNullOrEmpty(userIds[i]))
                {
                    if (userIds[i] == null)
                    {
                        throw new System.ArgumentNullException("UserId[" + i + "] must not be null.");
                    }
                    else
                    {
                        throw new System.ArgumentException("UserId[" + i + "] must not be empty.");
                    }
                }
            }

            SetPresenceForUserEventFilterRequest request = new SetPresenceForUserEventFilterRequest();
            // The caller's array itself is stored on the request rather than a copy, so the
            // request and the caller share one array object.
            request.userIds = userIds;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new SetPresenceForUserEventFilter(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Replaces the user list of an existing filter, with default request parameters.
        /// </summary>
        public void modifyPresenceForUserEventFilter(String filterId, String[] userIds)
        {
            this.modifyPresenceForUserEventFilter(filterId, userIds, null);
        }
        public void modifyPresenceForUserEventFilter(String filterId, String[] userIds, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            ModifyPresenceForUserEventFilterReply reply = (ModifyPresenceForUserEventFilterReply)this.modifyPresenceForUserEventFilterAsync(filterId, userIds, null, reqParams).awaitReply();
        }
        public void modifyPresenceForUserEventFilter(String filterId, String[] userIds, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.modifyPresenceForUserEventFilterAsync(filterId, userIds, listener, reqParams);
        }
        /// <summary>
        /// No checks are made here: filterId and userIds, including null or empty values, go into
        /// the request exactly as passed, and the array is shared with the caller.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle modifyPresenceForUserEventFilterAsync(String filterId, String[] userIds, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            ModifyPresenceForUserEventFilterRequest request = new ModifyPresenceForUserEventFilterRequest();
            request.filterId = filterId;
            request.userIds = userIds;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new ModifyPresenceForUserEventFilter(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Removes a filter by id, with default request parameters.
        /// </summary>
        public void deletePresenceForUserEventFilter(String filterId)
        {
            this.deletePresenceForUserEventFilter(filterId, null);
        }
        public void deletePresenceForUserEventFilter(String filterId, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            DeletePresenceForUserEventFilterReply reply = (DeletePresenceForUserEventFilterReply)this.deletePresenceForUserEventFilterAsync(filterId, null, reqParams).awaitReply();
        }
        public void deletePresenceForUserEventFilter(String filterId, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.deletePresenceForUserEventFilterAsync(filterId, listener, reqParams);
        }
        /// <summary>
        /// filterId is copied into the request without any null or empty check.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle deletePresenceForUserEventFilterAsync(String filterId, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.PresenceCallbackListener listener, Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            DeletePresenceForUserEventFilterRequest request = new DeletePresenceForUserEventFilterRequest();
            request.filterId = filterId;

            if (listener != null)
            {
                return base.sendRequest((Request)request, new DeletePresenceForUserEventFilter(listener), reqParams);
            }
            else
            {
                return base.sendRequest((Request)request, reqParams);
            }
        }

        /// <summary>
        /// Null is rejected. The listener is stored first, and then this object subscribes to the
        /// PresenceEvent group with itself as handler, so handleEvent forwards events from that
        /// point on. A later call replaces both the stored listener and the stored subscription
        /// handle.
        /// </summary>
        public void addPresenceEventListener(PresenceEventListener listener)
        {
            if (listener == null)
            {
                throw new System.ArgumentNullException("Presence Event Listener must not be null.");
            }

            this.listener = listener;
            this.subscription = base.subscribe(typeof(PresenceEvent), (Siemens.NorsaRio.Sdk.Osc.Common.EventHandler)this);
        }
        /// <summary>
        /// The argument is only null-checked; the stored listener is cleared whichever listener is
        /// passed. Clearing it before unsubscribing makes handleEvent ignore any event that still
        /// arrives in between.
        /// </summary>
        public void removePresenceEventListener(PresenceEventListener listener)
        {
            if (listener == null)
            {
                throw new System.ArgumentNullException("Presence Event Listener must not be null.");
            }

            this.listener = null;

            // Skips the unsubscribe when no listener was ever added and therefore no handle
            // exists.
            if (this.subscription != null)
            {
                base.unsubscribe(this.subscription);
            }
        }
        /// <summary>
        /// Dispatches on the event's runtime type with as/is tests in a fixed order and returns
        /// after the first match. While no listener is registered, events are ignored completely
        /// and nothing is logged.
        /// </summary>
        public void handleEvent(Siemens.OptiClient.RemoteControlObjects.Event evt)
        {
            if(listener != null)
            {
                // A change to the user's own presence: the status is mapped with
                // UserPresenceInfoMapper, the same mapper that getPresenceInfo uses.
                PresenceInfoChangedEvent presenceInfoChanged = evt as PresenceInfoChangedEvent;

                if (presenceInfoChanged != null)
                {
                    UserPresenceInfo info = UserPresenceInfoMapper.getInstance().mapToAPIInfo(presenceInfoChanged.status);
                    listener.onPresenceInfoChanged(info);
                    return;
                }

                // A media presence change: the status is mapped into an array of MediaState values
                // by the common MediaStateMapper.
                MediaPresenceChangedEvent mediaPresenceChanged = evt as MediaPresenceChangedEvent;

                if (mediaPresenceChanged != null)
                {
                    Siemens.NorsaRio.Sdk.Osc.Delegates.Common.MediaState[] mediaState = Siemens.NorsaRio.Sdk.Osc.Odc.Common.MediaStateMapper.getInstance().mapToAPIState(mediaPresenceChanged.status);
                    listener.onMediaPresenceChanged(mediaState);
                    return;
                }

                // A presence prompt hands only the event's subscriber to the listener, without any
                // mapping.
                PresencePromptEvent presencePrompt = evt as PresencePromptEvent;

                if (presencePrompt != null)
                {
                    listener.onPresencePrompt(presencePrompt.subscriber);
                    return;
                }

                // ACL updates and subscription-preference updates are recognised and dropped here,
                // so they neither reach the listener nor get logged as unknown.
                if (evt is ACLUpdateEvent)
                {
                    return;
                }

                if (evt is SubscriptionPreferenceUpdateEvent)
                {
                    return;
                }

                // A per-user presence change is mapped with UserPresenceInfoForUser2Mapper, not
                // with the mapper that getPresenceInfoForUser uses.
                PresenceInfoForUserChangedEvent presenceInfoForUserChanged = evt as PresenceInfoForUserChangedEvent;

                if (presenceInfoForUserChanged != null)
                {
                    listener.onPresenceInfoForUserChanged(UserPresenceInfoForUser2Mapper.getInstance().mapToAPIInfo(presenceInfoForUserChanged.userPresenceInfo));
                    return;
                }

                // A per-user media presence change is mapped by MediaPresenceForUserMapper before
                // the listener is called.
                MediaPresenceForUserChangedEvent mediaPresenceForUserChanged = evt as MediaPresenceForUserChangedEvent;

                if (mediaPresenceForUserChanged != null)
                {
                    listener.onMediaPresenceForUserChanged(MediaPresenceForUserMapper.getInstance().mapToAPIInfo(mediaPresenceForUserChanged.mediaPresenceInfo));
                    return;
                }

                // Any other event type reaches this line and is logged as an error with its
                // ToString text; the listener is not called.
                log.error("Received unknown Event: " + evt.ToString());
            }
        }
        /// <summary>
        /// Reports the same PresenceEvent type that addPresenceEventListener passes to
        /// base.subscribe.
        /// </summary>
        protected override Type getEventGroupType()
        {
            return typeof(PresenceEvent);
        }
    }
}
