/*
 * Turns a raw JSON event payload into a typed object chosen by its EventType. ConvertEvent
 * switches on the type and hands the string to one private converter per kind, and each converter
 * deserializes with Json.NET into a fixed class. Each converter catches only JsonException,
 * logging a warning and returning a new default instance. Any other exception propagates out
 * through ConvertEvent. The result is returned as object, so callers must cast it according to the
 * EventType they passed.
 */
using Newtonsoft.Json;
using NLog;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using ActiveSpeaker = global::net.pridalor.clientapi.ServletConnector.proto.ActiveSpeaker;
using CallInfo = global::net.pridalor.clientapi.ServletConnector.proto.CallInfo;
using CallControlMgmtInfo = global::net.pridalor.clientapi.ServletConnector.proto.CallControlMgmtInfo;
using CallControlMessage = global::net.pridalor.clientapi.ServletConnector.proto.CallControlMessage;
using ConferenceInfo = global::net.pridalor.clientapi.ServletConnector.proto.ConferenceInfo;
using DeviceInfo = global::net.pridalor.clientapi.ServletConnector.proto.DeviceInfo;
using ScreenSharing = global::net.pridalor.clientapi.ServletConnector.proto.ScreenSharing;
using WebConferenceInfo = global::net.pridalor.clientapi.ServletConnector.proto.WebConferenceInfo;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly; every member is static and no
    /// instance state exists.
    /// </summary>
    class EventConverter
    {
        /// <summary>
        /// Shared by all converters; payloads are logged whole at Trace on entry and exit, and
        /// again at Warn when parsing fails.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Each converter has this shape: DeserializeObject with an explicit Type returns object,
        /// and the as cast narrows it, giving null instead of throwing if the result were another
        /// type. A successful parse can still return null, since the JSON text null deserializes to
        /// null.
        /// </summary>
        private static ActiveSpeaker ConvertToActiveSpeaker(string source)
        {
            Logger.Trace(">>> ConvertToActiveSpeaker <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(ActiveSpeaker)) as ActiveSpeaker;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToActiveSpeaker <{0}> failed: <{1}>", source, ex.Message);
                // The fallback carries only constructor defaults, so a caller cannot tell a broken
                // payload from an empty event by the result alone; only the warning records the
                // failure.
                return new ActiveSpeaker();
            }
            finally
            {
                // Runs after either return and also when a non-JSON exception escapes, so every
                // call gets an exit trace.
                Logger.Trace("<<< ConvertToActiveSpeaker <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.CallControl, so call-control events arrive as CallInfo rather than
        /// as a class named after the event type.
        /// </summary>
        private static CallInfo ConvertToCallInfo(string source)
        {
            Logger.Trace(">>> ConvertToCallInfo <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(CallInfo)) as CallInfo;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToCallInfo <{0}> failed: <{1}>", source, ex.Message);
                return new CallInfo();
            }
            finally
            {
                Logger.Trace("<<< ConvertToCallInfo <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.CallControlMgmt; members whose properties are absent from the
        /// payload keep their defaults, since Json.NET sets only what it finds.
        /// </summary>
        private static CallControlMgmtInfo ConvertToCallControlMgmtInfo(string source)
        {
            Logger.Trace(">>> ConvertToCallControlMgmtInfo <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(CallControlMgmtInfo)) as CallControlMgmtInfo;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToCallControlMgmtInfo <{0}> failed: <{1}>", source, ex.Message);
                return new CallControlMgmtInfo();
            }
            finally
            {
                Logger.Trace("<<< ConvertToCallControlMgmtInfo <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.CallControlMsg; an exception other than JsonException is not caught
        /// here and leaves after the exit trace.
        /// </summary>
        private static CallControlMessage ConvertToCallControlMessage(string source)
        {
            Logger.Trace(">>> ConvertToCallControlMessage <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(CallControlMessage)) as CallControlMessage;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToCallControlMessage <{0}> failed: <{1}>", source, ex.Message);
                return new CallControlMessage();
            }
            finally
            {
                Logger.Trace("<<< ConvertToCallControlMessage <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.Conferences; a payload such as {} with none of the expected
        /// properties still yields an instance, not a failure.
        /// </summary>
        private static ConferenceInfo ConvertToConferenceInfo(string source)
        {
            Logger.Trace(">>> ConvertToConferenceInfo <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(ConferenceInfo)) as ConferenceInfo;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToConferenceInfo <{0}> failed: <{1}>", source, ex.Message);
                return new ConferenceInfo();
            }
            finally
            {
                Logger.Trace("<<< ConvertToConferenceInfo <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.Contacts; ContactEvent is not one of the aliased types, so it
        /// resolves through the enclosing namespace or the imported proto namespace.
        /// </summary>
        private static ContactEvent ConvertToContactEvent(string source)
        {
            Logger.Trace(">>> ConvertToContactEvent <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(ContactEvent)) as ContactEvent;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToContactEvent <{0}> failed: <{1}>", source, ex.Message);
                return new ContactEvent();
            }
            finally
            {
                Logger.Trace("<<< ConvertToContactEvent <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.DeviceControl; the fallback uses the parameterless constructor,
        /// which each type returned by these converters must have.
        /// </summary>
        private static DeviceInfo ConvertToDeviceInfo(string source)
        {
            Logger.Trace(">>> ConvertToDeviceInfo <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(DeviceInfo)) as DeviceInfo;
            }
            catch (JsonException ex)
            {
                Logger.Warn("CovertToDeviceInfo <{0}> failed: <{1}>", source, ex.Message);
                return new DeviceInfo();
            }
            finally
            {
                Logger.Trace("<<< CovertToDeviceInfo <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.HttpProgress; every call writes the payload twice at Trace, so
        /// frequent progress events add log volume when tracing is on.
        /// </summary>
        private static HttpProgressEvent ConvertToHttpProgressEvent(string source)
        {
            Logger.Trace(">>> ConvertToHttpProgressEvent <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(HttpProgressEvent)) as HttpProgressEvent;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToHttpProgressEvent <{0}> failed: <{1}>", source, ex.Message);
                return new HttpProgressEvent();
            }
            finally
            {
                Logger.Trace("<<< ConvertToHttpProgressEvent <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.InstantMessaging; each call returns a new object, so callers may
        /// keep or change it without affecting later conversions.
        /// </summary>
        private static InstantMessagingEvent ConvertToInstantMessagingEvent(string source)
        {
            Logger.Trace(">>> ConvertToInstantMessagingEvent <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(InstantMessagingEvent)) as InstantMessagingEvent;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToInstantMessagingEvent <{0}> failed: <{1}>", source, ex.Message);
                return new InstantMessagingEvent();
            }
            finally
            {
                Logger.Trace("<<< ConvertToInstantMessagingEvent <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.Journal; a payload whose root is a JSON array fails with
        /// JsonSerializationException, a JsonException subtype, and so takes the fallback.
        /// </summary>
        private static JournalEvent ConvertToJournalEvent(string source)
        {
            Logger.Trace(">>> ConvertToJournalEvent <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(JournalEvent)) as JournalEvent;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToJournalEvent <{0}> failed: <{1}>", source, ex.Message);
                return new JournalEvent();
            }
            finally
            {
                Logger.Trace("<<< ConvertToJournalEvent <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.Rules; payload properties with no matching member are ignored under
        /// Json.NET's default settings, so extra fields do not trigger the fallback.
        /// </summary>
        private static RulesEvent ConvertToRulesEvent(string source)
        {
            Logger.Trace(">>> ConvertToRulesEvent <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(RulesEvent)) as RulesEvent;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToRulesEvent <{0}> failed: <{1}>", source, ex.Message);
                return new RulesEvent();
            }
            finally
            {
                Logger.Trace("<<< ConvertToRulesEvent <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.ScreenSharing; the result is the aliased proto ScreenSharing type.
        /// </summary>
        private static ScreenSharing ConvertToScreenSharing(string source)
        {
            Logger.Trace(">>> ConvertToScreenSharingEvent <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(ScreenSharing)) as ScreenSharing;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToScreenSharing <{0}> failed: <{1}>", source, ex.Message);
                return new ScreenSharing();
            }
            finally
            {
                Logger.Trace("<<< ConvertToScreenSharing <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.TeamControl; because enum names and result classes differ, a new
        /// event kind needs both its own converter and a case in ConvertEvent.
        /// </summary>
        private static TeamEvent ConvertToTeamEvent(string source)
        {
            Logger.Trace(">>> ConvertToTeamEvent <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(TeamEvent)) as TeamEvent;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToTeamEvent <{0}> failed: <{1}>", source, ex.Message);
                return new TeamEvent();
            }
            finally
            {
                Logger.Trace("<<< ConvertToTeamEvent <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.TellMeWhen; a value of the wrong JSON kind, such as text where a
        /// number is expected, raises a JsonException and yields the empty instance.
        /// </summary>
        private static TellMeWhenEvent ConvertToTellMeWhenEvent(string source)
        {
            Logger.Trace(">>> ConvertToTellMeWhenEvent <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(TellMeWhenEvent)) as TellMeWhenEvent;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToTellMeWhenEvent <{0}> failed: <{1}>", source, ex.Message);
                return new TellMeWhenEvent();
            }
            finally
            {
                Logger.Trace("<<< ConvertToTellMeWhenEvent <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.User; no JsonSerializerSettings are passed, so
        /// JsonConvert.DefaultSettings, if set elsewhere, changes how every converter here parses.
        /// </summary>
        private static UserEvent ConvertToUserEvent(string source)
        {
            Logger.Trace(">>> ConvertToUserEvent <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(UserEvent)) as UserEvent;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToUserEvent <{0}> failed: <{1}>", source, ex.Message);
                return new UserEvent();
            }
            finally
            {
                Logger.Trace("<<< ConvertToUserEvent <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.Voicemail; a payload cut off mid-object raises a JsonException and
        /// returns the empty VoicemailEvent.
        /// </summary>
        private static VoicemailEvent ConvertToVoicemailEvent(string source)
        {
            Logger.Trace(">>> ConvertToVoicemailEvent <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(VoicemailEvent)) as VoicemailEvent;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToVoicemailEvent <{0}> failed: <{1}>", source, ex.Message);
                return new VoicemailEvent();
            }
            finally
            {
                Logger.Trace("<<< ConvertToVoicemailEvent <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.WebConference; the result is the aliased proto WebConferenceInfo.
        /// </summary>
        private static WebConferenceInfo ConvertToWebConferenceInfo(string source)
        {
            Logger.Trace(">>> ConvertToWebConferenceInfo <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(WebConferenceInfo)) as WebConferenceInfo;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToWebConferenceInfo <{0}> failed: <{1}>", source, ex.Message);
                return new WebConferenceInfo();
            }
            finally
            {
                Logger.Trace("<<< ConvertToWebConferenceInfo <{0}>", source);
            }
        }

        /// <summary>
        /// Chosen for EventType.WebSocket, the last case before the default branch.
        /// </summary>
        private static WebSocketEvent ConvertToWebSocketEvent(string source)
        {
            Logger.Trace(">>> ConvertToWebSocketEvent <{0}>", source);
            try
            {
                return JsonConvert.DeserializeObject(source, typeof(WebSocketEvent)) as WebSocketEvent;
            }
            catch (JsonException ex)
            {
                Logger.Warn("ConvertToWebSocketEvent <{0}> failed: <{1}>", source, ex.Message);
                return new WebSocketEvent();
            }
            finally
            {
                Logger.Trace("<<< ConvertToWebSocketEvent <{0}>", source);
            }
        }

        /// <summary>
        /// Callers must know from type which class to cast to, for example EventType.CallControl
        /// gives a CallInfo and EventType.DeviceControl a DeviceInfo.
        /// </summary>
        public static object ConvertEvent(string source, EventType type)
        {
            Logger.Trace(">>> ConvertEvent <{0}> <{1}>", type, source);
            // Stays null for an EventType with no case, so unsupported types return null instead
            // of throwing.
            object res = null;
            try
            {
                // An EventType member without a case here falls to the default branch.
                switch (type)
                {
                    case EventType.ActiveSpeaker:
                        res = ConvertToActiveSpeaker(source);
                        break;
                    case EventType.CallControl:
                        res = ConvertToCallInfo(source);
                        break;
                    case EventType.CallControlMgmt:
                        res = ConvertToCallControlMgmtInfo(source);
                        break;
                    case EventType.CallControlMsg:
                        res = ConvertToCallControlMessage(source);
                        break;
                    case EventType.Conferences:
                        res = ConvertToConferenceInfo(source);
                        break;
                    case EventType.Contacts:
                        res = ConvertToContactEvent(source);
                        break;
                    case EventType.DeviceControl:
                        res = ConvertToDeviceInfo(source);
                        break;
                    case EventType.HttpProgress:
                        res = ConvertToHttpProgressEvent(source);
                        break;
                    case EventType.InstantMessaging:
                        res = ConvertToInstantMessagingEvent(source);
                        break;
                    case EventType.Journal:
                        res = ConvertToJournalEvent(source);
                        break;
                    case EventType.Rules:
                        res = ConvertToRulesEvent(source);
                        break;
                    case EventType.ScreenSharing:
                        res = ConvertToScreenSharing(source);
                        break;
                    case EventType.TeamControl:
                        res = ConvertToTeamEvent(source);
                        break;
                    case EventType.TellMeWhen:
                        res = ConvertToTellMeWhenEvent(source);
                        break;
                    case EventType.User:
                        res = ConvertToUserEvent(source);
                        break;
                    case EventType.Voicemail:
                        res = ConvertToVoicemailEvent(source);
                        break;
                    case EventType.WebConference:
                        res = ConvertToWebConferenceInfo(source);
                        break;
                    case EventType.WebSocket:
                        res = ConvertToWebSocketEvent(source);
                        break;
                    default:
                        // Logs the payload and leaves res null.
                        Logger.Warn("ConvertEvent unsupported <{0}> <{1}>", type, source);
                        break;
                }
            }
        
            finally
            {
                // With no catch, an exception escaping a converter passes through here with res
                // still null, then propagates to the caller.
                Logger.Trace("<<< ConvertEvent <{0}> <{1}> -> <{2}>", type, source, res);
            }

            return res;
        }
    }
}
