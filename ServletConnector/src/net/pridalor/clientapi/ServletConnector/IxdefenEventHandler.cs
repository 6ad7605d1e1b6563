/*
 * Turns a raw event payload plus its EventType into a typed object and raises one matching .NET
 * event for it. ConvertAndPublish hands the string to EventConverter, wraps the result in the
 * EventArgs class the type implies, and calls a protected virtual raiser, which invokes
 * subscribers synchronously on the caller's thread. PublishInstantMessagingAttachmentEvent enters
 * the same instant messaging raiser with an object the caller already built. Apart from the
 * subscriber lists and a static logger, no state is kept, so calls need no particular order.
 */
using System;
using net.pridalor.clientapi.ServletConnector;
using net.pridalor.clientapi.ServletConnector.proto;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    #region Event arguments
    
    /// <summary>
    /// Each wrapper below carries one payload to subscribers. Every subscriber of an event receives
    /// the same args instance, and Event has a public setter, so a handler that replaces Event
    /// changes what the handlers called after it see.
    /// </summary>
    public class CallInfoEventArgs : System.EventArgs
    {
        /// <summary>
        /// The payload is stored as given, with no null check. ConvertAndPublish can pass null here
        /// if the converter returns null, because casting null to a reference type succeeds.
        /// </summary>
        public CallInfoEventArgs(CallInfo pEvent)
        {
            Event = pEvent;
        }
        public CallInfo Event { get; set; }
    }

    public class ConferenceInfoEventArgs : System.EventArgs
    {
        public ConferenceInfoEventArgs(ConferenceInfo pEvent)
        {
            Event = pEvent;
        }
        public ConferenceInfo Event { get; set; }
    }

    public class ContactEventArgs : System.EventArgs
    {
        public ContactEventArgs(ContactEvent pEvent)
        {
            Event = pEvent;
        }
        public ContactEvent Event { get; set; }
    }

    public class DeviceInfoEventArgs : System.EventArgs
    {
        public DeviceInfoEventArgs(DeviceInfo pEvent)
        {
            Event = pEvent;
        }

        public DeviceInfo Event { get; set; }
    }

    public class HttpProgressEventArgs : System.EventArgs
    {
        public HttpProgressEventArgs(HttpProgressEvent pEvent)
        {
            Event = pEvent;
        }
        public HttpProgressEvent Event { get; set; }
    }

    public class InstantMessagingEventArgs : System.EventArgs
    {
        public InstantMessagingEventArgs(InstantMessagingEvent pEvent)
        {
            Event = pEvent;
        }
        public InstantMessagingEvent Event { get; set; }
    }

    public class JournalEventArgs : System.EventArgs
    {
        public JournalEventArgs(JournalEvent pEvent)
        {
            Event = pEvent;
        }
        public JournalEvent Event { get; set; }
    }

    public class RulesEventArgs : System.EventArgs
    {
        public RulesEventArgs(RulesEvent pEvent)
        {
            Event = pEvent;
        }
        public RulesEvent Event { get; set; }
    }

    public class ScreenSharingEventArgs : System.EventArgs
    {
        public ScreenSharingEventArgs(ScreenSharing pEvent)
        {
            Event = pEvent;
        }
        public ScreenSharing Event { get; set; }
    }

    public class TeamEventArgs : System.EventArgs
    {
        public TeamEventArgs(TeamEvent pEvent)
        {
            Event = pEvent;
        }
        public TeamEvent Event { get; set; }
    }

    public class TellMeWhenEventArgs : System.EventArgs
    {
        public TellMeWhenEventArgs(TellMeWhenEvent pEvent)
        {
            Event = pEvent;
        }
        public TellMeWhenEvent Event { get; set; }
    }

    public class UserEventArgs : System.EventArgs
    {
        public UserEventArgs(UserEvent pEvent)
        {
            Event = pEvent;
        }
        public UserEvent Event { get; set; }
    }

    public class VoicemailEventArgs : System.EventArgs
    {
        public VoicemailEventArgs(VoicemailEvent pEvent)
        {
            Event = pEvent;
        }
        public VoicemailEvent Event { get; set; }
    }

    public class WebConferenceInfoEventArgs : System.EventArgs
    {
        public WebConferenceInfoEventArgs(WebConferenceInfo pEvent)
        {
            Event = pEvent;
        }
        public WebConferenceInfo Event { get; set; }
    }

    public class WebSocketEventArgs : System.EventArgs
    {
        public WebSocketEventArgs(WebSocketEvent pEvent)
        {
            Event = pEvent;
        }
        public WebSocketEvent Event { get; set; }
    }
    #endregion

    /// <summary>
    /// Events fire on whichever thread calls ConvertAndPublish or
    /// PublishInstantMessagingAttachmentEvent. Subscribers must return before the next payload
    /// handed in on that thread can be dispatched.
    /// </summary>
    public class IxdefenEventHandler
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        // packet event handlers
        public event EventHandler<ActiveSpeakerEventArgs> ActiveSpeakerEventHandler;
        public event EventHandler<CallControlMessageEventArgs> CallControlMessageEventHandler;
        public event EventHandler<CallControlMgmtInfoEventArgs> CallControlMgmtInfoEventHandler;
        /// <summary>
        /// Raised for EventType.CallControl. The event name follows the payload type, not the
        /// EventType member, as it also does for ConferenceInfo (Conferences), DeviceInfo
        /// (DeviceControl) and Team (TeamControl).
        /// </summary>
        public event EventHandler<CallInfoEventArgs> CallInfoEventHandler;
        public event EventHandler<ConferenceInfoEventArgs> ConferenceInfoEventHandler;
        public event EventHandler<ContactEventArgs> ContactEventHandler;
        public event EventHandler<DeviceInfoEventArgs> DeviceInfoEventHandler;
        public event EventHandler<HttpProgressEventArgs> HttpProgressEventHandler;
        public event EventHandler<InstantMessagingEventArgs> InstantMessagingEventHandler;
        public event EventHandler<JournalEventArgs> JournalEventHandler;
        public event EventHandler<RulesEventArgs> RulesEventHandler;
        public event EventHandler<ScreenSharingEventArgs> ScreenSharingEventHandler;
        public event EventHandler<TeamEventArgs> TeamEventHandler;
        public event EventHandler<TellMeWhenEventArgs> TellMeWhenEventHandler;
        public event EventHandler<UserEventArgs> UserEventHandler;
        public event EventHandler<VoicemailEventArgs> VoicemailEventHandler;
        public event EventHandler<WebConferenceInfoEventArgs> WebConferenceInfoEventHandler;
        public event EventHandler<WebSocketEventArgs> WebSocketEventHandler;

        /// <summary>
        /// Converts first, then selects exactly one event by type. With type Journal, for example,
        /// the converted object is cast to JournalEvent, wrapped in JournalEventArgs and passed to
        /// OnJournalEvent, and only JournalEventHandler subscribers run. Nothing is returned, so
        /// the caller learns of failure only through exceptions.
        /// </summary>
        public void ConvertAndPublish(string content, EventType type)
        {
            // Declared outside the try so the finally block can log it. It stays null when
            // ConvertEvent throws, and the exit line then logs that null.
            object e = null;

            // The entry line records the raw content before conversion, so a payload that fails to
            // convert is still visible at Trace level.
            Logger.Trace(">>> ConvertAndPublish <{0}> <{1}>", type, content);

            try
            {
                // Conversion runs before the switch for every type, including those that end in
                // default. An unsupported type therefore still goes through the converter and any
                // exception it raises.
                e = EventConverter.ConvertEvent(content, type);
                // Each case casts to the payload type its EventType implies. A non-null object of
                // another type throws InvalidCastException. That exception, and any exception from
                // conversion or from a subscriber, is not caught here: it reaches the caller after
                // the finally block has logged.
                switch (type)
                {
                    case EventType.ActiveSpeaker:
                        var activeSpeakerEventArgs = new ActiveSpeakerEventArgs((ActiveSpeaker) e);
                        OnActiveSpeakerEvent(activeSpeakerEventArgs);
                        break;

                    // CallControl yields CallInfo and goes to CallInfoEventHandler. It does not go
                    // to the call control message or management events, which have their own
                    // EventType members.
                    case EventType.CallControl:
                        var callInfoEventArgs = new CallInfoEventArgs((CallInfo) e);
                        OnCallInfoEvent(callInfoEventArgs);
                        break;

                    case EventType.CallControlMgmt:
                        var callControlMgmtInfoEventArgs = new CallControlMgmtInfoEventArgs((CallControlMgmtInfo) e);
                        OnCallControlMgmtInfoEvent(callControlMgmtInfoEventArgs);
                        break;

                    case EventType.CallControlMsg:
                        var callControlMessageEventArgs = new CallControlMessageEventArgs((CallControlMessage) e);
                        OnCallControlMessageEvent(callControlMessageEventArgs);
                        break;

                    case EventType.Conferences:
                        var conferenceInfoEventArgs = new ConferenceInfoEventArgs((ConferenceInfo) e);
                        OnConferenceInfoEvent(conferenceInfoEventArgs);
                        break;

                    case EventType.Contacts:
                        var contactEventArgs = new ContactEventArgs((ContactEvent) e);
                        OnContactEvent(contactEventArgs);
                        break;

                    case EventType.DeviceControl:
                        var deviceInfoEventArgs = new DeviceInfoEventArgs((DeviceInfo) e);
                        OnDeviceInfoEvent(deviceInfoEventArgs);
                        break;

                    case EventType.HttpProgress:
                        var httpProgressEventArgs = new HttpProgressEventArgs((HttpProgressEvent) e);
                        OnHttpProgressEvent(httpProgressEventArgs);
                        break;

                    case EventType.InstantMessaging:
                        var instantMessagingEventArgs = new InstantMessagingEventArgs((InstantMessagingEvent) e);
                        OnInstantMessagingEvent(instantMessagingEventArgs);
                        break;

                    case EventType.Journal:
                        var journalEventArgs = new JournalEventArgs((JournalEvent) e);
                        OnJournalEvent(journalEventArgs);
                        break;

                    case EventType.Rules:
                        var rulesEventArgs = new RulesEventArgs((RulesEvent) e);
                        OnRulesEvent(rulesEventArgs);
                        break;

                    case EventType.ScreenSharing:
                        var screenSharingEventArgs = new ScreenSharingEventArgs((ScreenSharing) e);
                        OnScreenSharingEvent(screenSharingEventArgs);
                        break;

                    case EventType.TeamControl:
                        var teamEventArgs = new TeamEventArgs((TeamEvent) e);
                        OnTeamEvent(teamEventArgs);
                        break;

                    case EventType.TellMeWhen:
                        var tellMeWhenEventArgs = new TellMeWhenEventArgs((TellMeWhenEvent) e);
                        OnTellMeWhenEvent(tellMeWhenEventArgs);
                        break;

                    case EventType.User:
                        var userEventArgs = new UserEventArgs((UserEvent) e);
                        OnUserEvent(userEventArgs);
                        break;

                    case EventType.Voicemail:
                        var voicemailEventArgs = new VoicemailEventArgs((VoicemailEvent) e);
                        OnVoicemailEvent(voicemailEventArgs);
                        break;

                    case EventType.WebConference:
                        var webConferenceInfoEventArgs = new WebConferenceInfoEventArgs((WebConferenceInfo) e);
                        OnWebConferenceInfoEvent(webConferenceInfoEventArgs);
                        break;

                    case EventType.WebSocket:

                        var webSocketEventArgs = new WebSocketEventArgs((WebSocketEvent) e);
                        OnWebSocketEvent(webSocketEventArgs);
                        break;

                    // An unrecognised type is only logged as a warning. No event fires and nothing
                    // is thrown, and the finally block still logs the converted object.
                    default:
                        Logger.Warn("EventType <{0}> currently not supported", type);
                        break;
                }
            }
            finally
            {
                // Exit logging is at Info, one level above the entry trace, so the raw content and
                // result are written even when Trace is off. It runs whether the method returned
                // normally or threw.
                Logger.Info("<<< ConvertAndPublish <{0}> <{1}> -> <{2}>", type, content, e);
            }
        }

        /// <summary>
        /// Raises the instant messaging event for an object the caller already built, bypassing
        /// EventConverter. Subscribers cannot tell it apart from an InstantMessaging event that
        /// came through ConvertAndPublish, since both arrive through the same raiser and event.
        /// </summary>
        public void PublishInstantMessagingAttachmentEvent(InstantMessagingEvent e)
        {
            Logger.Trace(">>> PublishInstantMessagingAttachmentEvent");
            try
            {
                // The argument goes into the args unchanged, so a null here reaches subscribers as
                // a null Event.
                OnInstantMessagingEvent(new InstantMessagingEventArgs(e));
            }
            finally
            {
                Logger.Info("<<< PublishInstantMessagingAttachmentEvent");
            }
        }

        /// <summary>
        /// Every raiser copies the delegate into a local, checks it, then invokes it. Reading the
        /// field once means a subscriber removed on another thread between the check and the call
        /// cannot turn the invoke into a null dereference. Subscribers run in subscription order,
        /// with this handler as sender.
        /// </summary>
        protected virtual void OnActiveSpeakerEvent(ActiveSpeakerEventArgs e)
        {
            EventHandler<ActiveSpeakerEventArgs> handler = ActiveSpeakerEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnCallControlMessageEvent(CallControlMessageEventArgs e)
        {
            EventHandler<CallControlMessageEventArgs> handler = CallControlMessageEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnCallControlMgmtInfoEvent(CallControlMgmtInfoEventArgs e)
        {
            EventHandler<CallControlMgmtInfoEventArgs> handler = CallControlMgmtInfoEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnCallInfoEvent(CallInfoEventArgs e)
        {
            EventHandler<CallInfoEventArgs> handler = CallInfoEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnConferenceInfoEvent(ConferenceInfoEventArgs e)
        {
            EventHandler<ConferenceInfoEventArgs> handler = ConferenceInfoEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnContactEvent(ContactEventArgs e)
        {
            EventHandler<ContactEventArgs> handler = ContactEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnDeviceInfoEvent(DeviceInfoEventArgs e)
        {
            EventHandler<DeviceInfoEventArgs> handler = DeviceInfoEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnHttpProgressEvent(HttpProgressEventArgs e)
        {
            EventHandler<HttpProgressEventArgs> handler = HttpProgressEventHandler;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Both public entry points use this raiser, so overriding it in a derived class intercepts
        /// converted and attachment instant messaging events alike.
        /// </summary>
        protected virtual void OnInstantMessagingEvent(InstantMessagingEventArgs e)
        {
            EventHandler<InstantMessagingEventArgs> handler = InstantMessagingEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnJournalEvent(JournalEventArgs e)
        {
            EventHandler<JournalEventArgs> handler = JournalEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnRulesEvent(RulesEventArgs e)
        {
            EventHandler<RulesEventArgs> handler = RulesEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnScreenSharingEvent(ScreenSharingEventArgs e)
        {
            EventHandler<ScreenSharingEventArgs> handler = ScreenSharingEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnTeamEvent(TeamEventArgs e)
        {
            EventHandler<TeamEventArgs> handler = TeamEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnTellMeWhenEvent(TellMeWhenEventArgs e)
        {
            EventHandler<TellMeWhenEventArgs> handler = TellMeWhenEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnUserEvent(UserEventArgs e)
        {
            EventHandler<UserEventArgs> handler = UserEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnVoicemailEvent(VoicemailEventArgs e)
        {
            EventHandler<VoicemailEventArgs> handler = VoicemailEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnWebConferenceInfoEvent(WebConferenceInfoEventArgs e)
        {
            EventHandler<WebConferenceInfoEventArgs> handler = WebConferenceInfoEventHandler;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Derived classes can override any raiser to filter or change the args before subscribers
        /// see them. An override that does not call the base method silences that event entirely.
        /// </summary>
        protected virtual void OnWebSocketEvent(WebSocketEventArgs e)
        {
            EventHandler<WebSocketEventArgs> handler = WebSocketEventHandler;
            if (handler != null)
                handler(this, e);
        }

    }
}
