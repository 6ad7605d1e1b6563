/*
 * Connects a call-control service interface to a servlet connector. It subscribes to the
 * connector's events, keeps the latest call information, and re-raises call, team, rule,
 * active-speaker, conference, web-conference, screen-sharing and failure notifications as its own
 * events, split by cause or state. Outgoing requests such as calls, transfers, holds, conference
 * management, recording and meeting lookups go to the connector's call-control connector. That
 * connector is read fresh on each use, and when it is null an operation only traces and returns
 * its default. On each Connected event the service records the softphone line number and the
 * conference bridge numbers, and MakeCall later compares destinations against them to mark the
 * next call's video inactive. Exceptions from the connector are caught and traced inside each
 * public operation rather than passed back to callers.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Symphonia.Services.CallControl;
using net.pridalor.clientapi.ServletConnector.proto;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using Siemens.OptiClient.PhoneControls;
using Siemens.OptiClient.UserDeviceService;
using Elmerio.OptiClient.ServletServices.UserService;
using Elmerio.OptiClient.ServletServices.Provider;
using Elmerio.OptiClient.ServletServices.ServletConnector;
using Siemens.Diagnostics;
using DeviceInfo = Siemens.OptiClient.UserDeviceService.DeviceInfo;
using ErrorCode = ServletConnector.net.pridalor.clientapi.ServletConnector.ErrorCode;

namespace Elmerio.OptiClient.ServletServices.CallControl
{
    /// <summary>
    /// One Service instance serves all three interfaces, so the call, team and web-conference
    /// operations share the same connector, the same cached _callInfo and the same bridge data.
    /// </summary>
    public class CallControlService : Service, ICallControl, ITeam, IWebConference
    {
        /// <summary>
        /// Trace source for this class. Every trace call below is guarded by Trace.Active, so with
        /// tracing off the argument lists are never evaluated.
        /// </summary>
        private Provider.Trace Trace = new Provider.Trace("USCCS");

        /// <summary>
        /// Source of every inbound event and of the call-control connector. If it is null, the
        /// constructor subscribes to nothing and every operation falls into its connector-is-null
        /// branch.
        /// </summary>
        private ServletConnectorService _servletConnectorService = null;
        /// <summary>
        /// Used to find the preferred outgoing device for bridge detection and desktop-phone calls,
        /// and to ask whether the softphone is the preferred inbound device. It is dereferenced
        /// without a null check in MakeCall's desktop branch and in HandleAutoAnswerConferenceCall.
        /// A null there throws inside the callers' try blocks and is caught there.
        /// </summary>
        private UserService.UserDeviceService _userDeviceService = null;
        /// <summary>
        /// Last CallInfo received from the connector, replaced on each CallInfo event and null
        /// until the first one arrives. DropCall, TransferCall, RetrieveCall and MergeCalls pass it
        /// to the connector, and TransferCall also inspects its calls.
        /// </summary>
        private CallInfo _callInfo = null;
        /// <summary>
        /// Conference bridge addresses gathered on connect. SIP URIs are kept verbatim, and other
        /// numbers are stored in reduced form only when longer than three characters. The field is
        /// readonly, so the same list is cleared and refilled rather than replaced.
        /// </summary>
        private readonly List<String> _bridgeNumberList = new List<String>();
        /// <summary>
        /// Reduced user id of the first line of the matching service provider, and null until such
        /// a line is seen. While it is null or empty, CheckIfBridgeNumber does nothing.
        /// </summary>
        private string _sSoftPhoneNumber = null;
        /// <summary>
        /// Backing field for the lazily loaded userProfiles property.
        /// </summary>
        private IUserProfiles _userProfiles = null;

        #region Events

        /// <summary>
        /// Raised with the connector's own event args after _callInfo has been updated from them.
        /// </summary>
        public event EventHandler CallInfo;
        /// <summary>
        /// Raised with the connector's args passed through unchanged and this service as sender.
        /// TeamCallInfo and RulesEventArrived work the same way.
        /// </summary>
        public event EventHandler<ActiveSpeakerEventArgs> ActiveSpeakerEvent;
        public event EventHandler TeamCallInfo;
        public event EventHandler RulesEventArrived;
        /// <summary>
        /// The five web-conference events are chosen by the incoming event's cause in
        /// servletConnectorService_WebConferenceInfo. The ConferenceCreated through
        /// ConferenceActive events below use the same causes for ordinary conferences.
        /// </summary>
        public event EventHandler<WebConferenceInfoEventArgs> WebConferenceCreated;
        public event EventHandler<WebConferenceInfoEventArgs> WebConferenceDeleted;
        public event EventHandler<WebConferenceInfoEventArgs> WebConferenceChanged;
        public event EventHandler<WebConferenceInfoEventArgs> WebConferenceTerminated;
        public event EventHandler<WebConferenceInfoEventArgs> WebConferenceActive;
        public event EventHandler<ConferenceInfoEventArgs> ConferenceCreated;
        public event EventHandler<ConferenceInfoEventArgs> ConferenceDeleted;
        public event EventHandler<ConferenceInfoEventArgs> ConferenceChanged;
        public event EventHandler<ConferenceInfoEventArgs> ConferenceTerminated;
        public event EventHandler<ConferenceInfoEventArgs> ConferenceActive;
        /// <summary>
        /// Raised only for call-control messages whose code ErrorCodeMapper maps to
        /// WEB_CONFERENCE_FAILED.
        /// </summary>
        public event EventHandler<CallControlMessageEventArgs> WebConferenceFailed;
        /// <summary>
        /// One event per screen-sharing state, chosen in servletConnectorService_ScreenSharing from
        /// the incoming event's state.
        /// </summary>
        public event EventHandler<ScreenSharingEventArgs> ScreenSharingCreated;
        public event EventHandler<ScreenSharingEventArgs> ScreenSharingRunning;
        public event EventHandler<ScreenSharingEventArgs> ScreenSharingTerminated;
        public event EventHandler<ScreenSharingEventArgs> ScreenSharingPresenterModified;
        public event EventHandler<ScreenSharingEventArgs> ScreenSharingPresenterStopped;

        /// <summary>
        /// Raised by HandleAutoAnswerConferenceCall when conference auto-answer is on, the
        /// softphone is not the preferred inbound device and simultaneous ring is enabled.
        /// </summary>
        public event EventHandler AutoAnswerConferenceCallFromSimultaneousRingEvent;

        #endregion Events
        
        /// <summary>
        /// Fetches the profile service from PluginManager on first use. If the lookup yields null,
        /// nothing is cached and it is retried on the next access. MakeCall and
        /// HandleAutoAnswerConferenceCall dereference the result without a check, so a null
        /// surfaces as an exception caught in their callers' try blocks.
        /// </summary>
        internal IUserProfiles userProfiles
        {
            get {
                if (_userProfiles == null)
                {
                    _userProfiles = (IUserProfiles)PluginManager.GetService(typeof(IUserProfiles));
                }
                return _userProfiles;
            }
        }


        #region Constructor
        /// <summary>
        /// Stores both collaborators and, when the servlet connector is present, attaches every
        /// inbound handler of this class to it. Subscriptions are made once here and this class
        /// never removes them. Without a connector the service raises no events and all operations
        /// take their null-connector branch.
        /// </summary>
        internal CallControlService(Siemens.OptiClient.Plugins.Providers.Provider provider, ServletConnectorService servletConnectorService, UserService.UserDeviceService userDeviceService) : base(provider, "CallControlService", "CallControlService")
        {
            this._servletConnectorService = servletConnectorService;
            this._userDeviceService = userDeviceService;

            if (servletConnectorService != null)
            {
                // CallInfo is the only inbound event whose payload is also stored, in _callInfo,
                // rather than only forwarded.
                servletConnectorService.CallInfo += new EventHandler<CallInfoEventArgs>(servletConnectorService_CallInfo);
                servletConnectorService.TeamCallInfo += new EventHandler<TeamEventArgs>(servletConnectorService_TeamCallInfo);
                servletConnectorService.RulesEventArrived += new EventHandler<EventArgs>(servletConnectorService_RulesEventArrived);
                servletConnectorService.ScreenSharing += new EventHandler<ScreenSharingEventArgs>(servletConnectorService_ScreenSharing);
                servletConnectorService.ActiveSpeaker += new EventHandler<ActiveSpeakerEventArgs>(servletConnectorService_ActiveSpeaker);

                servletConnectorService.WebConferenceInfo += new EventHandler<WebConferenceInfoEventArgs>(servletConnectorService_WebConferenceInfo);
                servletConnectorService.ConferenceInfo += new EventHandler<ConferenceInfoEventArgs>(servletConnectorService_ConferenceInfo);

                // Connected and Disconnected keep the base IsConnected flag in step with the
                // connector. Connected also starts softphone and bridge detection.
                servletConnectorService.Connected += new EventHandler(servletConnectorService_Connected);
                servletConnectorService.Disconnected += new EventHandler(servletConnectorService_Disconnected);

                // Call-control messages go through ErrorCodeMapper, so only codes it knows are
                // dispatched.
                servletConnectorService.CallControlMessage += new EventHandler<CallControlMessageEventArgs>(servletConnectorService_CallControlMessage);
            }
        }

        /// <summary>
        /// Forwards active-speaker notifications with this service as sender. Exceptions thrown by
        /// subscribers are not caught here and return to the code that raised the connector event.
        /// The same holds for every forwarding handler in this class.
        /// </summary>
        void servletConnectorService_ActiveSpeaker(object sender, ActiveSpeakerEventArgs e)
        {
            if (ActiveSpeakerEvent != null)
            {
                ActiveSpeakerEvent(this, e);
            }
        }

        /// <summary>
        /// Re-raises the rules event with its original args.
        /// </summary>
        void servletConnectorService_RulesEventArrived(object sender, EventArgs e)
        {
            if (RulesEventArrived != null)
            {
                RulesEventArrived(this, e);
            }
        }

        /// <summary>
        /// Maps each screen-sharing state to its own event: CREATED, RUNNING, TERMINATED,
        /// PRESENTER_MODIFIED and PRESENTATION_STOPPED. A state outside these five is only traced,
        /// and no event is raised.
        /// </summary>
        void servletConnectorService_ScreenSharing(object sender, ScreenSharingEventArgs e)
        {
            // A null e.Event would throw here, and this handler has no catch.
            switch (e.Event.state)
            {
                case ScreenSharingState1To1.CREATED:
                    if (ScreenSharingCreated != null)
                    {
                        ScreenSharingCreated(this, e);
                    }
                    break;
                case ScreenSharingState1To1.RUNNING:
                    if (ScreenSharingRunning != null)
                    {
                        ScreenSharingRunning(this, e);
                    }
                    break;
                case ScreenSharingState1To1.TERMINATED:
                    if (ScreenSharingTerminated != null)
                    {
                        ScreenSharingTerminated(this, e);
                    }
                    break;
                case ScreenSharingState1To1.PRESENTER_MODIFIED:
                    if (ScreenSharingPresenterModified != null)
                    {
                        ScreenSharingPresenterModified(this, e);
                    }
                    break;
                case ScreenSharingState1To1.PRESENTATION_STOPPED:
                    if (ScreenSharingPresenterStopped != null)
                    {
                        ScreenSharingPresenterStopped(this, e);
                    }
                    break;
                default:
                    if (Trace.Active) Trace.TW("ServletConnectorService_ConferenceInfo received an UNKNOWN event");
                    break;
            }
        }

        #endregion Constructor

        /// <summary>
        /// Read through on every access rather than cached, so each operation sees whatever
        /// connector the servlet connector service exposes at that moment, including null. Each
        /// operation tests it and reads it again for the actual call.
        /// </summary>
        private ICallControlConnector CallControlConnector
        {
            get 
            {
                // With no servlet connector there is no call-control connector either, so null is
                // returned.
                if(null != _servletConnectorService)
                {
                    return _servletConnectorService.CallControlConnector;
                }
                return null;
            }
        }

        /// <summary>
        /// Re-raises team call updates unchanged.
        /// </summary>
        private void servletConnectorService_TeamCallInfo(object sender, TeamEventArgs e)
        {
            if (TeamCallInfo != null)
            {
                TeamCallInfo(this, e);
            }
        }

        /// <summary>
        /// Stores the payload before raising, so an operation called from a CallInfo subscriber,
        /// such as DropCall, already uses the new call set.
        /// </summary>
        private void servletConnectorService_CallInfo(object sender, CallInfoEventArgs e)
        {
            _callInfo = e.Event;
            if (CallInfo != null)
            {
                CallInfo(this, e);
            }
        }

        /// <summary>
        /// Dispatches a conference event by its cause. CREATED, DELETED, MODIFIED, TERMINATED and
        /// ACTIVE each raise one event, with MODIFIED raising ConferenceChanged. Any other cause is
        /// only traced.
        /// </summary>
        private void servletConnectorService_ConferenceInfo(object sender, ConferenceInfoEventArgs e)
        {
            // Switching on e.Event.cause needs a non-null e.Event, because this handler catches
            // nothing.
            switch (e.Event.cause)
            {
                case ConferenceCause.CREATED:
                    if (ConferenceCreated != null)
                    {
                        ConferenceCreated(this, e);
                    }
                    break;
                case ConferenceCause.DELETED:
                    if (ConferenceDeleted != null)
                    {
                        ConferenceDeleted(this, e);
                    }
                    break;
                case ConferenceCause.MODIFIED:
                    if (ConferenceChanged != null)
                    {
                        ConferenceChanged(this, e);
                    }
                    break;
                case ConferenceCause.TERMINATED:
                    if (ConferenceTerminated != null)
                    {
                        ConferenceTerminated(this, e);
                    }
                    break;
                case ConferenceCause.ACTIVE:
                    if (ConferenceActive != null)
                    {
                        ConferenceActive(this, e);
                    }
                    break;
                default:
                    if (Trace.Active) Trace.TW("ServletConnectorService_ConferenceInfo received an UNKNOWN event");
                    break;
            }
        }

        /// <summary>
        /// Same dispatch as for conferences but for web-conference events, with MODIFIED raising
        /// WebConferenceChanged.
        /// </summary>
        private void servletConnectorService_WebConferenceInfo(object sender, WebConferenceInfoEventArgs e)
        {
            switch (e.Event.cause)
            {
                case ConferenceCause.CREATED:
                    if (WebConferenceCreated != null)
                    {
                        WebConferenceCreated(this, e);
                    }
                    break;
                case ConferenceCause.DELETED:
                    if (WebConferenceDeleted != null)
                    {
                        WebConferenceDeleted(this, e);
                    }
                    break;
                case ConferenceCause.MODIFIED:
                    if (WebConferenceChanged != null)
                    {
                        WebConferenceChanged(this, e);
                    }
                    break;
                case ConferenceCause.TERMINATED:
                    if (WebConferenceTerminated != null)
                    {
                        WebConferenceTerminated(this, e);
                    }
                    break;
                case ConferenceCause.ACTIVE:
                    if (WebConferenceActive != null)
                    {
                        WebConferenceActive(this, e);
                    }
                    break;
                default:
                    if (Trace.Active) Trace.TW("ServletConnectorService_WebConferenceInfo received an UNKNOWN event");
                    break;
            }
        }

        /// <summary>
        /// Only clears IsConnected. The bridge list, softphone number and _callInfo are kept across
        /// the disconnect.
        /// </summary>
        private void servletConnectorService_Disconnected(object sender, EventArgs e)
        {
            IsConnected = false;
        }

        /// <summary>
        /// Sets IsConnected before detection runs. Detection repeats on every Connected event, so
        /// bridge data is refreshed after each reconnect.
        /// </summary>
        private void servletConnectorService_Connected(object sender, EventArgs e)
        {
            IsConnected = true;
            InitBridgeCallInDetection();
        }

        /// <summary>
        /// Finds the first service provider whose Id is one of the two SIP provider ids, and the
        /// loop breaks after it, so only that provider is used. It records the softphone number
        /// from that provider's first line, or subscribes to LineAdded if there is no line yet. It
        /// then refills _bridgeNumberList from the connector. Any exception goes to
        /// Failure.DoException and can leave the bridge list partly refilled.
        /// </summary>
        private void InitBridgeCallInDetection()
        {
            try
            {
                for (Int32 i = 0; i < Siemens.Communication.ServiceProviderManager.ServiceProvider.Length; i++)
                {
                    Siemens.Communication.IServiceProvider iServiceProvider = Siemens.Communication.ServiceProviderManager.ServiceProvider[i];
                    // The Id comparison is exact and case-sensitive. If no provider matches,
                    // neither the softphone number nor the bridge list is touched.
                    if ((iServiceProvider.Id.Equals("Siemens.Communication.SipServiceProvider.ServiceProvider")) || (iServiceProvider.Id.Equals("Siemens.Communication.VirtualSipServiceProvider.VirtualServiceProvider")))
                    {
                        // OS_Client is configured to use SipServiceProvider
                        if (iServiceProvider.LineManager.Lines.Length == 0)
                        {
                            // With no lines yet, the number is filled in later by
                            // LineManager_LineAdded, which unsubscribes itself after the first
                            // usable line.
                            iServiceProvider.LineManager.LineAdded += LineManager_LineAdded;
                        }
                        else
                        {
                            // Lines[0] is used even when several lines exist. Its UserId is stored
                            // in reduced form so CheckIfBridgeNumber can compare it with the
                            // reduced preferred-device address.
                            _sSoftPhoneNumber = Siemens.Communication.E164AdressTranslator.Reduce(iServiceProvider.LineManager.Lines[0].UserId);
                        }

                        if (CallControlConnector != null)
                        {
                            // Bridges are fetched even while the softphone number is still
                            // pending, because both must be present before CheckIfBridgeNumber
                            // acts.
                            List<String> conferenceBridges = CallControlConnector.GetConferenceBridges();
                            if (conferenceBridges != null && conferenceBridges.Count > 0)
                            {
                                // The list is cleared only when a non-empty result arrives, so a
                                // null or empty reply keeps the bridges from the previous connect.
                                _bridgeNumberList.Clear(); 
                                foreach (String sBridgeNumber in conferenceBridges)
                                {
                                    // Null or empty entries from the connector are skipped.
                                    if (!string.IsNullOrEmpty(sBridgeNumber))
                                    {
                                        // SIP URIs are stored verbatim because CheckIfBridgeNumber
                                        // compares sip: destinations by exact string equality,
                                        // without reduction.
                                        if(sBridgeNumber.StartsWith("sip:"))
                                        {
                                            _bridgeNumberList.Add(sBridgeNumber);
                                        }
                                        else
                                        {
                                            string reducedBridge = Siemens.Communication.E164AdressTranslator.Reduce(sBridgeNumber);
                                            // Reduced numbers of three characters or fewer are
                                            // dropped because CheckIfBridgeNumber matches on
                                            // number tails. For example, a stored 123 would match
                                            // every destination ending in 123, such as 4567123.
                                            if (reducedBridge.Length > 3)
                                            {
                                                _bridgeNumberList.Add(reducedBridge);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
        }

        /// <summary>
        /// Captures the softphone number from the added line and then detaches itself, so later
        /// lines do not overwrite it. A null event or null line leaves the handler attached. If the
        /// sender is not a LineManager, the number is set but the handler stays attached and runs
        /// again on the next added line.
        /// </summary>
        private void LineManager_LineAdded(Object sender, Siemens.Communication.LineEventArgs e)
        {
            if (e != null && e.Line != null)
            {
                _sSoftPhoneNumber = Siemens.Communication.E164AdressTranslator.Reduce(e.Line.UserId);
                Siemens.Communication.LineManager lineManager = sender as Siemens.Communication.LineManager;
                if (lineManager != null)
                {
                    lineManager.LineAdded -= LineManager_LineAdded;
                }
            }
        }

        /// <summary>
        /// Translates the message code through ErrorCodeMapper. Codes without a mapping are dropped
        /// without any trace, and of the mapped codes only WEB_CONFERENCE_FAILED raises an event. A
        /// null e.Event would throw here uncaught.
        /// </summary>
        private void servletConnectorService_CallControlMessage(object sender, CallControlMessageEventArgs e)
        {
            ErrorCode? errorCode = ErrorCodeMapper.GetErrorCode(e.Event.code);

            if (errorCode.HasValue)
            {
                switch (errorCode.Value)
                {
                    case ErrorCode.WEB_CONFERENCE_FAILED:
                        if (WebConferenceFailed != null)
                        {
                            WebConferenceFailed(this, e);
                        }
                        break;

                    default:
                        if (Trace.Active) Trace.TW("ServletConnectorService_CallControlMessage received an UNKNOWN event");
                        break;
                }
            }
        }

        #region ICallControl interface implementation

        /// <summary>
        /// Routes a destination list by its count. Two or more destinations go to the connector as
        /// one multi-party call after auto-answer is armed. Exactly one goes to the
        /// single-destination overload, which does bridge detection, preferred-way routing and the
        /// show-client message, and the title is not used. Null or empty input only traces. For
        /// example, {"100","200"} arms auto-answer and then sends both numbers with the title,
        /// while {"100"} becomes MakeCall("100", addLineOut).
        /// </summary>
        public void MakeCall(string[] calledNumbers, string title, bool addLineOut = false)
        {
            // Only the number of destinations is traced, not the numbers themselves.
            if (Trace.Active) Trace.TWE("MakeCall", "Called Numbers: {0}, Title: {1}, AddLineOut: {2}", (calledNumbers != null ? calledNumbers.Length : 0), title, addLineOut);
            try
            {
                if (CallControlConnector != null)
                {
                    if (calledNumbers != null)
                    {
                        if(calledNumbers.Length > 0)
                        {
                            if (calledNumbers.Length > 1)
                            {
                                // Auto-answer is armed before the connector request is sent, so
                                // the auto-accept or simultaneous-ring event has already happened
                                // when the call is started. The multi-party path does not run
                                // bridge detection or send the show-client message.
                                HandleAutoAnswerConferenceCall();
                                CallControlConnector.MakeCall(calledNumbers, title, addLineOut);
                            }
                            else
                            {
                                MakeCall(calledNumbers[0], addLineOut);
                            }
                        }
                        else
                        {
                            if (Trace.Active) Trace.TW("MakeCall: calledNumbers is empty.");
                        }
                    }
                    else
                    {
                        if (Trace.Active) Trace.TW("MakeCall: calledNumbers is NULL.");
                    }
                }
                else
                {
                    if (Trace.Active) Trace.TW("MakeCall: CallControlConnector is NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch(Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("MakeCall");
            }
        }

        /// <summary>
        /// Places a single call. It first checks whether the destination is a conference bridge,
        /// which can mark the next call video-inactive. It then picks a route from the user's
        /// PreferredWayOutgoingCall profile value and finally asks the client UI to show itself. An
        /// exception at any step ends the method, so the later steps are skipped.
        /// </summary>
        public void MakeCall(string destination, bool addLineOut = false)
        {
            if (Trace.Active) Trace.TWE("MakeCall", "Destination: {0}, AddLineOut: {1}", destination, addLineOut);
            try
            {
                if (CallControlConnector != null)
                {
                    // Runs before any routing, so the next-call flag it may set is already in
                    // place when the call is started.
                    CheckIfBridgeNumber(destination);
                    // The profile value is an int compared against the enum's values. RTA_DEVICE
                    // and any unrecognized value both use the connector's plain MakeCall.
                    switch (userProfiles.PreferredWayOutgoingCall)
	                {
		                case (int)PreferredWayFromProfileEnum.RTA_DEVICE:
                            CallControlConnector.MakeCall(destination, addLineOut);
                            break;
                        case (int)PreferredWayFromProfileEnum.SOFTPHONE:
                            // Softphone calls are not placed through the connector. A generic
                            // message asks the user side to dial instead. If the servlet or user
                            // connector is missing, nothing is sent here, and the show-client step
                            // below is skipped for the same reason.
                            if (_servletConnectorService != null && _servletConnectorService.UserConnector != null)
                            {
                                if (Trace.Active) Trace.TW("MakeCall - Request to WC make call using softphone");
                                GenericMessage genericMessage = new GenericMessage();
                                genericMessage.Type = "makeCallViaSoftphone";
                                // JsonConvert.ToString quotes and escapes the destination, and a
                                // null destination becomes an empty string. For example,
                                // destination 1234 with addLineOut true gives
                                // {"destination":"1234","addLineOut":true}.
                                genericMessage.Message = "{\"destination\":" + JsonConvert.ToString(destination ?? string.Empty) + ",\"addLineOut\":" + (addLineOut ? "true" : "false") + "}";
                                _servletConnectorService.UserConnector.sendUserGenericMessage(genericMessage);
                            }  
                            break;
                        case (int)PreferredWayFromProfileEnum.DESKTOP_PHONE:
                            // The preferred device must be a DeviceInfo. If the service returns
                            // null or another type, no call is placed, but the show-client message
                            // below is still sent.
                            DeviceInfo deviceInfo = _userDeviceService.GetPreferredDeviceForOutgoingCall() as DeviceInfo;
                            if (deviceInfo != null)
                            {
                                // Uses the three-argument connector overload, passing the device
                                // address as the originating device and the destination unchanged.
                                CallControlConnector.MakeCall(deviceInfo.Address, destination, addLineOut);
                            }
                            break;
                        default:
                            CallControlConnector.MakeCall(destination, addLineOut);
                            break;
	                }
                    // Sent after every route, including the desktop-phone case where no device was
                    // found and no call was placed.
                    if (_servletConnectorService != null && _servletConnectorService.UserConnector != null)
                    {
                        if (Trace.Active) Trace.TW("MakeCall - Request to show Client");
                        GenericMessage genericMessage = new GenericMessage();
                        genericMessage.Type = "openTab";
                        genericMessage.Message = "show";
                        _servletConnectorService.UserConnector.sendUserGenericMessage(genericMessage);
                    }
                }
                else
                {
                    if (Trace.Active) Trace.TW("MakeCall: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("MakeCall");
            }
        }

        /// <summary>
        /// Arms auto-answer only when the profile enables it for conference calls. If the softphone
        /// is the preferred inbound device, the next incoming call is set to auto-accept through
        /// CommandsUtils. Otherwise, with simultaneous ring enabled,
        /// AutoAnswerConferenceCallFromSimultaneousRingEvent is raised, and with neither nothing
        /// happens.
        /// </summary>
        private void HandleAutoAnswerConferenceCall()
        {
            if (userProfiles.IsAutoAnswerConferenceCallEnabled)
            {
                if (_userDeviceService.IsSoftphoneInboundPrefDevice())
                {
                    CommandsUtils.getInstance().AutoAcceptNextCall();
                }
                else if (userProfiles.IsSimultaneousRingEnabled)
                {
                    // Subscriber exceptions are caught here, so a failing handler does not stop
                    // the caller from placing the call or joining the conference. Exceptions from
                    // the profile or device checks above are not caught here and end the caller's
                    // request.
                    try
                    {
                        if (AutoAnswerConferenceCallFromSimultaneousRingEvent != null)
                        {
                            AutoAnswerConferenceCallFromSimultaneousRingEvent(this, EventArgs.Empty);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (Trace.Active) Trace.DoException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the destination is a known conference bridge and, if so, marks the next
        /// call's video inactive. It applies only when the preferred outgoing device is the
        /// softphone itself, found by comparing the reduced device address with the reduced
        /// softphone number. Any exception goes to Failure.DoException, and the call then proceeds
        /// without the flag.
        /// </summary>
        private void CheckIfBridgeNumber(String destination)
        {
            try
            {
                // Unless every precondition holds, the method silently does nothing: the device
                // service exists, the softphone number is known, the destination is non-empty and
                // at least one bridge is stored.
                if (_userDeviceService != null && !string.IsNullOrEmpty(_sSoftPhoneNumber) && !string.IsNullOrEmpty(destination) && _bridgeNumberList.Count > 0)
                {
                    DeviceInfo preferredDevice = _userDeviceService.GetPreferredDeviceForOutgoingCall() as DeviceInfo;
                    // A preferred device without an address cannot be compared, so detection stops
                    // here.
                    if (preferredDevice != null && !String.IsNullOrEmpty(preferredDevice.Address))
                    {
                        // Get the preferred device number of the Profile Edit dialog as reduced number
                        String sDevicePhoneNumber = Siemens.Communication.E164AdressTranslator.Reduce(preferredDevice.Address);

                        // Ordinal equality of the two reduced strings. Any difference between them
                        // skips the bridge check entirely.
                        if (_sSoftPhoneNumber == sDevicePhoneNumber) // If the preferred device and softphone are equal
                        {
                            Boolean isBridge = false;
                            // Get the destination number as reduced number
                            if (destination.StartsWith("sip:"))
                            {
                                // A SIP destination is matched only by exact equality with a
                                // stored entry. It is neither reduced nor tail-matched.
                                foreach (String bridgeNumber in _bridgeNumberList)
                                {
                                    if (bridgeNumber == destination)
                                    {
                                        isBridge = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                String sDestination = destination;
	                            // Everything after the first comma is dropped before reduction. A
	                            // comma at index 0 is not treated as a separator, and the whole
	                            // string is reduced. For example, 12345678,9 becomes 12345678.
	                            int iIndex = sDestination.IndexOf(',');
	                            if (iIndex > 0)
	                            {
		                            sDestination = sDestination.Substring(0, iIndex);
	                            }

                                sDestination = Siemens.Communication.E164AdressTranslator.Reduce(sDestination);

                                // Destinations of three characters or fewer after reduction are
                                // never matched, mirroring the length filter applied when bridges
                                // are stored.
                                if (!String.IsNullOrEmpty(sDestination) && sDestination.Length > 3)                                    
                                {
                                    // A match is exact equality or one number being the tail of
                                    // the other. For example, bridge 4989700123 and destination
                                    // 9700123: the bridge is longer, and its last seven characters
                                    // are 9700123, so the destination counts as a bridge.
                                    foreach (String bridgeNumber in _bridgeNumberList)
                                    {
                                        if (bridgeNumber == sDestination)
                                        {
                                            isBridge = true;
                                            break;
                                        }
                                        if (bridgeNumber.Length > sDestination.Length)
                                        {
                                            if (bridgeNumber.Substring(bridgeNumber.Length - sDestination.Length) == sDestination)
                                            {
                                                isBridge = true;
                                                break;
                                            }
                                        }
                                        else if (bridgeNumber.Length < sDestination.Length)
                                        {
                                            // The reverse case, where a stored bridge is the tail
                                            // of a longer destination. For example, bridge 700123
                                            // matches destination 4989700123 because the
                                            // destination's last six characters are 700123.
                                            if (sDestination.Substring(sDestination.Length - bridgeNumber.Length) == bridgeNumber)
                                            {
                                                isBridge = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            if (isBridge == true)
                            {
                                if (Trace.Active) Trace.TW("CheckIfBridgeNumber: Bridge number detected.");
                                // The flag is set on the shared CommandsUtils instance. This class
                                // only ever sets it to true and never clears it.
                                CommandsUtils.getInstance().SetInactiveVideoForTheNextCall(true);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
        }

        /// <summary>
        /// Forwards the call id unchanged. Like the other pass-through operations below, it only
        /// traces when the connector is null and swallows any exception.
        /// </summary>
        public void AcceptCall(string callId)
        {
            if (Trace.Active) Trace.TWE("AcceptCall", "CallId: {0}", callId);
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.AcceptCall(callId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("AcceptCall: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("AcceptCall");
            }
        }

        /// <summary>
        /// Same pass-through pattern, except that the exit trace here also repeats the call id.
        /// </summary>
        public void PickupTeamCall(string callId)
        {
            if (Trace.Active) Trace.TWE("PickupTeamCall", "CallId: {0}", callId);
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.PickupTeamCall(callId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("PickupTeamCall: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("PickupTeamCall", "CallId: {0}", callId);
            }
        }

        /// <summary>
        /// Passes the cached _callInfo along with the id. It is null if no CallInfo event has
        /// arrived yet.
        /// </summary>
        public void DropCall(string callId)
        {
            if (Trace.Active) Trace.TWE("DropCall", "CallId: {0}", callId);
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.DropCall(callId, _callInfo);
                }
                else
                {
                    if (Trace.Active) Trace.TW("DropCall: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("DropCall");
            }
        }

        /// <summary>
        /// Takes a connection id rather than a call id and forwards it unchanged.
        /// </summary>
        public void DropConferenceParticipant(string connectionId)
        {
            if (Trace.Active) Trace.TWE("DropConferenceParticipant", "ConnectionId: {0}", connectionId);
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.DropConferenceParticipant(connectionId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("DropConferenceParticipant: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("DropConferenceParticipant");
            }
        }

        /// <summary>
        /// Forwards the target as given. Unlike MakeCall, no bridge check or preferred-device
        /// routing is applied.
        /// </summary>
        public void HandOverCall(string callId, string handoverTarget)
        {
            if (Trace.Active) Trace.TWE("HandOverCall", "CallId: {0}, Target: {1}", callId, handoverTarget);
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.HandOverCall(callId, handoverTarget);
                }
                else
                {
                    if (Trace.Active) Trace.TW("HandOverCall: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("HandOverCall");
            }
        }
        /// <summary>
        /// Works in two modes. When a target is given, or the cached set holds at most one call,
        /// the connector transfers callId to transferTarget. When the target is null or empty and
        /// more than one call is cached, the other call is transferred to callId instead, with
        /// callId becoming the target.
        /// </summary>
        public void TransferCall(string callId, string transferTarget)
        {
            if (Trace.Active) Trace.TWE("TransferCall", "CallId: {0}, Target: {1}", callId, transferTarget);
            try
            {
                if (CallControlConnector != null)
                {
                    // _callInfo.calls is dereferenced whenever _callInfo is non-null, so a null
                    // array would throw and be caught below.
                    if (_callInfo != null && _callInfo.calls.Length > 1 && String.IsNullOrEmpty(transferTarget))
                    {
                        if (Trace.Active) Trace.TW("TransferCall - target number is null or empty");
                        String callIdToTransfer = callId;
                        String callIdCallConnected = "";
                        // With more than two calls, the last call whose connectionId differs from
                        // callId wins. For example, calls A and B with callId A give
                        // callIdCallConnected B and the request TransferCall(B, A). If every call
                        // has id A, callIdCallConnected stays an empty string.
                        foreach(Call call in _callInfo.calls)
                        {
                            if (call.connectionId != callId)
                            {
                                callIdCallConnected = call.connectionId;
                            }
                        }
                        if (Trace.Active) Trace.TW("TransferCall", "callIdCallConnected: {0}, callIdToTransfer: {1}", callIdCallConnected, callIdToTransfer);
                        CallControlConnector.TransferCall(callIdCallConnected, callIdToTransfer, _callInfo);
                    }
                    else
                    {
                        CallControlConnector.TransferCall(callId, transferTarget, _callInfo);
                    }
                }
                else
                {
                    if (Trace.Active) Trace.TW("TransferCall: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("TransferCall");
            }
        }

        #endregion ICallControl interface implementation

        #region ITeam interface implementation
        /// <summary>
        /// Forwards only the id. Unlike RetrieveCall, it does not pass the cached call set.
        /// </summary>
        public void HoldCall(string callId)
        {
            if (Trace.Active) Trace.TWE("HoldCall", "CallId: {0}", callId);
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.HoldCall(callId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("HoldCall: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("HoldCall");
            }
        }

        /// <summary>
        /// Passes the cached call set, like DropCall, so it is null before the first CallInfo
        /// event.
        /// </summary>
        public void RetrieveCall(string callId)
        {
            if (Trace.Active) Trace.TWE("RetrieveCall", "CallId: {0}", callId);
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.RetrieveCall(callId, _callInfo);
                }
                else
                {
                    if (Trace.Active) Trace.TW("RetrieveCall: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("RetrieveCall");
            }
        }

        /// <summary>
        /// Takes no id, so the request depends entirely on the cached _callInfo from the last
        /// CallInfo event. With none received, null is passed.
        /// </summary>
        public void MergeCalls()
        {
            if (Trace.Active) Trace.TWE("MergeCalls");
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.MergeCalls(_callInfo);
                }
                else
                {
                    if (Trace.Active) Trace.TW("MergeCalls: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("MergeCalls");
            }
        }

        /// <summary>
        /// Forwards the call id unchanged. The method returns nothing, so a failure shows only in
        /// the trace.
        /// </summary>
        public void RequestCallback(string callId)
        {
            if (Trace.Active) Trace.TWE("RequestCallback", "CallId: {0}", callId);
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.RequestCallback(callId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("RequestCallback: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("RequestCallback");
            }
        }
        #endregion ITeam interface implementation


        #region WebConferences interface implementation
        /// <summary>
        /// Participants are forwarded as given. The method returns nothing, and failures are only
        /// traced.
        /// </summary>
        public void CreateWebConference(Participant[] participants)
        {
            if (Trace.Active) Trace.TWE("CreateWebConference");
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.CreateWebConference(participants);
                }
                else
                {
                    if (Trace.Active) Trace.TW("CreateWebConference: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("CreateWebConference");
            }
        }

        /// <summary>
        /// Returns true only when the connector call returned without throwing. It returns false
        /// for a null connector or any exception. UpdateConferenceOccurance, DeleteConference,
        /// DeleteConferenceOccurance and JoinConference follow the same convention.
        /// </summary>
        public bool AddWebConference(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("AddWebConference");

            bool retVal = false;

            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.AddWebConference(conferenceId);

                    retVal = true;

                    if (Trace.Active) Trace.TW("AddWebConference successfully performed");
                }
                else
                {
                    if (Trace.Active) Trace.TW("AddWebConference: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("AddWebConference");
            }

            return retVal;
        }

        /// <summary>
        /// Returns the connector's result from inside the try, and the finally trace still runs. A
        /// null result means no connector, a caught exception or a null from the connector, and
        /// callers cannot tell these apart.
        /// </summary>
        public ConferenceData CreateConference(ConferenceData conferenceData, bool preventEMailNotification = false)
        {
            if (Trace.Active) Trace.TWE("CreateConference");
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.CreateConference(conferenceData, preventEMailNotification);
                }

                if (Trace.Active) Trace.TW("CreateConference: CallControlConnector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("CreateConference");
            }

            return null;
        }

        /// <summary>
        /// Same return contract as CreateConference. The preventEMailNotification flag is passed
        /// through unchanged.
        /// </summary>
        public ConferenceData UpdateConference(ConferenceData conferenceData, bool preventEMailNotification = false)
        {
            if (Trace.Active) Trace.TWE("UpdateConference");
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.UpdateConference(conferenceData, preventEMailNotification);
                }

                if (Trace.Active) Trace.TW("UpdateConference: CallControlConnector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("UpdateConference");
            }

            return null;
        }

        /// <summary>
        /// The conference id, recurrence id and calendar bytes are forwarded unchanged. A true
        /// result only means the call did not throw.
        /// </summary>
        public bool UpdateConferenceOccurance(string conferenceId, string recurrenceId, byte[] calendarData)
        {
            if (Trace.Active) Trace.TWE("UpdateConferenceOccurance");

            bool retVal = false;

            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.UpdateConferenceOccurance(conferenceId, recurrenceId, calendarData);

                    retVal = true;

                    if (Trace.Active) Trace.TW("UpdateConferenceOccurance successfully performed");
                }
                else
                {
                    if (Trace.Active) Trace.TW("UpdateConferenceOccurance: CallControl connector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("UpdateConferenceOccurance");
            }

            return retVal;
        }

        /// <summary>
        /// Same true/false contract as AddWebConference, with true meaning only that the connector
        /// call did not throw.
        /// </summary>
        public bool DeleteConference(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("DeleteConference");

            bool retVal = false;

            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.DeleteConference(conferenceId);

                    retVal = true;

                    if (Trace.Active) Trace.TW("DeleteConference successfully performed");
                }
                else
                {
                    if (Trace.Active) Trace.TW("DeleteConference: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("DeleteConference");
            }

            return retVal;
        }

        /// <summary>
        /// The trace texts in this method use the spelling DeleteConferenceOccurrance, which
        /// differs from the method name, so search the logs by that spelling.
        /// </summary>
        public bool DeleteConferenceOccurance(string conferenceId, string recurrenceId)
        {
            if (Trace.Active) Trace.TWE("DeleteConferenceOccurrance");

            bool retVal = false;

            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.DeleteConferenceOccurance(conferenceId, recurrenceId);

                    retVal = true;

                    if (Trace.Active) Trace.TW("DeleteConferenceOccurrance successfully performed");
                }
                else
                {
                    if (Trace.Active) Trace.TW("DeleteConferenceOccurrance: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("DeleteConferenceOccurrance");
            }

            return retVal;
        }

        /// <summary>
        /// Forwards the conference id. There is no return value, so failures are visible only in
        /// the trace.
        /// </summary>
        public void DropConference(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("DropConference");
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.DropConference(conferenceId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("DropConference: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("DropConference");
            }
        }

        /// <summary>
        /// Locks by conference id. UnlockConference below is the matching reverse operation with
        /// the same pass-through pattern.
        /// </summary>
        public void LockConference(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("LockConference");
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.LockConference(conferenceId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("LockConference: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("LockConference");
            }
        }

        /// <summary>
        /// Mutes one participant by participant id. MuteConference below acts on the whole
        /// conference by conference id.
        /// </summary>
        public void MuteConferenceParticipant(string participantId)
        {
            if (Trace.Active) Trace.TWE("MuteConferenceParticipant");
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.MuteConferenceParticipant(participantId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("MuteConferenceParticipant: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("MuteConferenceParticipant");
            }
        }

        /// <summary>
        /// Reverses MuteConferenceParticipant for a single participant, with the same
        /// null-connector and exception handling.
        /// </summary>
        public void UnmuteConferenceParticipant(string participantId)
        {
            if (Trace.Active) Trace.TWE("UnmuteConferenceParticipant");
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.UnmuteConferenceParticipant(participantId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("UnmuteConferenceParticipant: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("UnmuteConferenceParticipant");
            }
        }

        /// <summary>
        /// Conference-wide mute by conference id, paired with UnmuteConference below.
        /// </summary>
        public void MuteConference(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("MuteConference");
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.MuteConference(conferenceId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("MuteConference: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("MuteConference");
            }
        }

        public void UnmuteConference(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("UnmuteConference");
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.UnmuteConference(conferenceId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("UnmuteConference: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("UnmuteConference");
            }
        }

        public void UnlockConference(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("UnlockConference");
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.UnlockConference(conferenceId);
                }
                else
                {
                    if (Trace.Active) Trace.TW("UnlockConference: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("UnlockConference");
            }
        }

        /// <summary>
        /// contactLookup defaults to true and is passed through. The method returns null on any
        /// failure or when the connector is missing.
        /// </summary>
        public ConferenceData GetConferenceById(string conferenceId, bool contactLookup = true)
        {
            if (Trace.Active) Trace.TWE("GetConferenceById");
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.GetConferenceById(conferenceId, contactLookup);
                }

                if (Trace.Active) Trace.TW("GetConferenceById: CallControlConnector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetConferenceById");
            }

            return null;
        }
        
        /// <summary>
        /// Same contract as GetConferenceById, including the contactLookup default and the null
        /// result on failure.
        /// </summary>
        public ConferenceData SnapshotConference(string conferenceId, bool contactLookup = true)
        {
            if (Trace.Active) Trace.TWE("SnapshotConference");
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.SnapshotConference(conferenceId, contactLookup);
                }

                if (Trace.Active) Trace.TW("SnapshotConference: CallControlConnector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("SnapshotConference");
            }

            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list on failure, so callers must check for null before
        /// iterating.
        /// </summary>
        public List<ConferenceData> GetAllConferences()
        {
            if (Trace.Active) Trace.TWE("GetAllConferences");
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.GetAllConferences();
                }
                if (Trace.Active) Trace.TW("GetAllConferences: CallControlConnector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetAllConferences");
            }
            return null;
        }

        /// <summary>
        /// Same null-on-failure contract as GetAllConferences.
        /// </summary>
        public List<ConferenceData> GetScheduledConferences()
        {
            if (Trace.Active) Trace.TWE("GetScheduledConferences");
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.GetScheduledConferences();
                }
                if (Trace.Active) Trace.TW("GetScheduledConferences: CallControlConnector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetScheduledConferences");
            }
            return null;
        }

        /// <summary>
        /// Always requests the Windows operating-system variant from the connector. The method is
        /// internal and returns null on failure.
        /// </summary>
        internal ByteArrayFile GetFastviewerExecutable(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("GetFastviewerExecutable");
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.GetFastviewerExecutable(conferenceId, global::ServletConnector.net.pridalor.clientapi.ServletConnector.OperatingSystem.Windows);
                }
                if (Trace.Active) Trace.TW("GetFastviewerExecutable: CallControlConnector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetFastviewerExecutable");
            }
            return null;
        }

        /// <summary>
        /// Returns string.Empty rather than null on failure, though the connector itself may still
        /// return null.
        /// </summary>
        public String GetFastviewerExecutableLink(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("GetFastviewerExecutableLink");
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.GetFastviewerExecutableLink(conferenceId);
                }
                if (Trace.Active) Trace.TW("GetFastviewerExecutableLink: CallControlConnector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetFastviewerExecutableLink");
            }
            return string.Empty;
        }

        /// <summary>
        /// Same string.Empty-on-failure contract as GetFastviewerExecutableLink.
        /// </summary>
        public String GetFastviewerExecutableName(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("GetFastviewerExecutableName");
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.GetFastviewerExecutableName(conferenceId);
                }
                if (Trace.Active) Trace.TW("GetFastviewerExecutableName: CallControlConnector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetFastviewerExecutableName");
            }
            return string.Empty;
        }

        /// <summary>
        /// NoContentException is handled first and treated as an expected empty answer. It is
        /// traced with the conference id, and the method returns null just as for other failures.
        /// </summary>
        internal FastViewer GetFastviewerVersion(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("GetFastviewerVersion");
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.GetFastviewerVersion(conferenceId);
                }
                if (Trace.Active) Trace.TW("GetFastviewerVersion: CallControlConnector IS NULL.");
            }
            catch (NoContentException)
            {
                if (Trace.Active) Trace.TW("GetFastviewerVersion for ConferenceId:'{0}' returned NO CONTENT", new Object[] { conferenceId });
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetFastviewerVersion");
            }
            return null;
        }

        /// <summary>
        /// Same NoContentException handling as GetFastviewerVersion, but the failure result is
        /// string.Empty.
        /// </summary>
        internal String GetFastviewerSessionId(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("GetFastviewerSessionId");
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.GetFastviewerSessionId(conferenceId);
                }
                if (Trace.Active) Trace.TW("GetFastviewerSessionId: CallControlConnector IS NULL.");
            }
            catch (NoContentException)
            {
                if (Trace.Active) Trace.TW("GetFastviewerSessionId for ConferenceId:'{0}' returned NO CONTENT", new Object[] { conferenceId });
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetFastviewerSessionId");
            }
            return string.Empty;
        }

        /// <summary>
        /// Arms auto-answer before asking the connector to join, as the multi-party MakeCall path
        /// does. If HandleAutoAnswerConferenceCall throws, the join is not attempted and false is
        /// returned. Otherwise true means the join request did not throw.
        /// </summary>
        public bool JoinConference(string conferenceId)
        {
            if (Trace.Active) Trace.TWE("JoinConference");

            bool retVal = false;

            try
            {
                if (CallControlConnector != null)
                {
                    HandleAutoAnswerConferenceCall();
                    CallControlConnector.JoinConference(conferenceId);

                    retVal = true;

                    if (Trace.Active) Trace.TW("JoinConference successfully performed");
                }
                else
                {
                    if (Trace.Active) Trace.TW("JoinConference: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("JoinConference");
            }

            return retVal;
        }

        /// <summary>
        /// Always passes false as the connector's second argument and forwards the locales as
        /// given. Returns null on failure.
        /// </summary>
        public MailContent GetMailContent(string conferenceId, string[] locales)
        {
            if (Trace.Active) Trace.TWE("GetMailContent");

            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.GetMailContent(conferenceId, false, locales);
                }

                if (Trace.Active) Trace.TW("GetMailContent: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetMailContent");
            }

            return null;
        }

        /// <summary>
        /// Returns the connector's string without parsing it, or string.Empty when it is
        /// unavailable.
        /// </summary>
        public string GetEntranceGracePeriod()
        {
            if (Trace.Active) Trace.TWE("GetEntranceGracePeriod");

            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.GetEntranceGracePeriod();
                }

                if (Trace.Active) Trace.TW("GetEntranceGracePeriod: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetEntranceGracePeriod");
            }

            return string.Empty;
        }

        /// <summary>
        /// Like GetEntranceGracePeriod, returns the connector's string unconverted, or string.Empty
        /// on failure.
        /// </summary>
        public String GetModeratedConferenceRequiresDialoutModerator()
        {
            if (Trace.Active) Trace.TWE("GetModeratedConferenceRequiresDialoutModerator");

            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.GetModeratedConferenceRequiresDialoutModerator();
                }

                if (Trace.Active) Trace.TW("GetModeratedConferenceRequiresDialoutModerator: CallControl connector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetModeratedConferenceRequiresDialoutModerator");
            }

            return string.Empty;
        }

        /// <summary>
        /// connectionId appears only in the entry trace. The connector receives null in its place,
        /// together with the conference id, number, display name and email.
        /// </summary>
        public void AddToConference(string connectionId, string conferenceId, string number, string display, string email)
        {
            if (Trace.Active) Trace.TWE("AddToConference", "connectionId: {0}, conferenceId: {1}, number: {2}, display: {3}, email: {4}", connectionId, conferenceId, number, display, email);
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.AddToConference(null, conferenceId, number, display, email);
                }
                else
                {
                    if (Trace.Active) Trace.TW("AddToConference: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("AddToConference");
            }
        }

        /// <summary>
        /// The recording command is forwarded with the conference id. No recording state is checked
        /// or kept here.
        /// </summary>
        public void ControlRecording(string conferenceId, RecordingStatus command)
        {
            if (Trace.Active) Trace.TWE("ControlRecording", "conferenceId: {0}, command: {1}", conferenceId, command);
            try
            {
                if (CallControlConnector != null)
                {
                    CallControlConnector.ControlRecording(conferenceId, command);
                }
                else
                {
                    if (Trace.Active) Trace.TW("ControlRecording: CallControlConnector IS NULL.");
                }
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("ControlRecording");
            }
        }

        #endregion WebConferences interface implementation
    }
}
