/*
 * Turns call-control and conference operations into HTTP requests sent through one injected
 * WebRequestHandler. Most call and conference actions wrap a payload in a CallControlAction.Action
 * envelope and POST it to "callcontrol/control" through TriggerAction. Conference records,
 * occurrences, bridges and the web-conference runtime use their own paths with GET, POST, PUT or
 * DELETE. JSON replies are read with Newtonsoft.Json, and a JsonException is logged and rethrown
 * as IxdefenServletConnectorException carrying the raw body. Methods bracket their work with ">>>"
 * and "<<<" trace lines in try/finally, using static helpers that render proto objects as
 * bracketed, comma-separated text.
 */
using System;
using net.pridalor.clientapi.ServletConnector.proto;
using NLog;
using Newtonsoft.Json;
using ServletConnector.Exceptions;
using System.Collections.Generic;
using System.Text;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// The class keeps no results between calls, since its only field is the request handler. Each
    /// public method leads to one request, except GetConferenceById, which issues two and merges
    /// their results.
    /// </summary>
    public class CallControlConnector : ICallControlConnector
    {
        /// <summary>
        /// One NLog logger is shared by all instances. Entry lines start with "&gt;&gt;&gt;" and
        /// exit lines with "&lt;&lt;&lt;", so a trace shows nesting such as GetAllConferences
        /// wrapped around GetConferenceList.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Every request goes through this handler with a relative path such as
        /// "callcontrol/control". Replies that several methods here catch, NoContentException and
        /// CreatedException, also come out of the handler's calls.
        /// </summary>
        private readonly WebRequestHandler _reqHandler;

        /// <summary>
        /// The handler is stored as given. A null value is not rejected here and only fails on the
        /// first request.
        /// </summary>
        public CallControlConnector(WebRequestHandler reqHandler)
        {
            _reqHandler = reqHandler;
        }

        #region helper

        /// <summary>
        /// Renders a string array as "[a,b,c]" for trace output. A null array gives "null" and an
        /// empty one "[]". A null element appends nothing, so {"x", null} becomes "[x,]".
        /// </summary>
        private static String GetStringArrayLogString(String[] strings)
        {
            if (strings == null)
            {
                return "null";
            }

            var sb = new StringBuilder("[");
            var first = true;
            foreach (var s in strings)
            {
                // The first flag puts a comma before every element except the first, so {"a","b"}
                // yields "[a,b]" with nothing after the last element.
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(',');
                }
                sb.Append(s);
            }
            sb.Append(']');
            return sb.ToString();
        }

        /// <summary>
        /// Uses the same layout as GetStringArrayLogString, but each element goes through
        /// StringBuilder.Append(object), so its ToString text appears. A null entry adds nothing
        /// between the commas.
        /// </summary>
        private static String GetPermittedServiceArrayLogString(PermittedService[] permittedServices)
        {
            if (permittedServices == null)
            {
                return "null";
            }

            var sb = new StringBuilder("[");
            var first = true;
            foreach (var permittedService in permittedServices)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(',');
                }
                sb.Append(permittedService);
            }
            sb.Append(']');
            return sb.ToString();
        }

        /// <summary>
        /// Renders one call as eight positional values in the fixed order connectionId, devB,
        /// intDevB, contactDevB, typeDevB, state, direction, permitted services. A null field
        /// leaves an empty slot between its commas, so the following fields keep their positions.
        /// </summary>
        private static String GetCallLogString(Call call)
        {
            if (call == null)
            {
                return "null";
            }

            var sb = new StringBuilder("[");
            sb.Append(call.connectionId + ",");
            sb.Append(call.devB + ",");
            sb.Append(call.intDevB + ",");
            sb.Append(call.contactDevB + ",");
            sb.Append(call.typeDevB + ",");
            sb.Append(call.state + ",");
            sb.Append(call.direction + ",");
            sb.Append(GetPermittedServiceArrayLogString(call.servicePermitted));
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Joins the calls with commas, each rendered by GetCallLogString. A null entry shows as
        /// "null", and two calls appear as "[[...],[...]]".
        /// </summary>
        private static String GetCallArrayLogString(Call[] calls)
        {
            if (calls == null)
            {
                return "null";
            }

            var sb = new StringBuilder("[");
            var first = true;
            foreach (var call in calls)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(',');
                }
                sb.Append(GetCallLogString(call));
            }
            sb.Append(']');
            return sb.ToString();
        }

        /// <summary>
        /// Only the id and title are logged, as "[id,title]". A new ConferenceData with neither set
        /// gives "[,]", which is what the exit traces of CreateConference and UpdateConference show
        /// after a failure.
        /// </summary>
        private static String GetConferenceDataLogString(ConferenceData conferenceData)
        {
            if (conferenceData == null)
            {
                return "null";
            }

            var sb = new StringBuilder("[");
            sb.Append(conferenceData.conferenceId + ",");
            sb.Append(conferenceData.title);
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Writes each byte as a decimal number followed by a comma, so {1, 2} becomes "[1,2,]" and
        /// an empty array "[]". The text grows with the data, so large calendar payloads make long
        /// trace lines.
        /// </summary>
        private static String GetByteArrayLogString(byte[] byteArray)
        {
            if (byteArray == null)
            {
                return "null";
            }

            var sb = new StringBuilder("[");

            foreach (var b in byteArray)
            {
               sb.Append(b + ",");
            }

            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Logs an occurrence as its recurrenceId followed by the full calendar bytes, rendered
        /// through GetByteArrayLogString.
        /// </summary>
        private static String GetConferenceOccurranceLogString(ConferenceOccurrance conferenceOccurrance)
        {
            if (conferenceOccurrance == null)
            {
                return "null";
            }

            StringBuilder sb = new StringBuilder("[");
            sb.Append(conferenceOccurrance.recurrenceId + ",");
            sb.Append(GetByteArrayLogString(conferenceOccurrance.calendarData));
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Fields appear in the order permitted services, device, data, state, type. The nested
        /// helpers turn null permitted services and null data into "null".
        /// </summary>
        private static String GetConferenceLogString(Conference conference)
        {
            if (conference == null)
            {
                return "null";
            }

            var sb = new StringBuilder("[");
            sb.Append(GetPermittedServiceArrayLogString(conference.servicePermitted) + ",");
            sb.Append(conference.device + ",");
            sb.Append(GetConferenceDataLogString(conference.data) + ",");
            sb.Append(conference.state + ",");
            sb.Append(conference.type);
            sb.Append("]");
            return sb.ToString();
        }

        private static String GetConferenceArrayLogString(Conference[] conferences)
        {
            if (conferences == null)
            {
                return "null";
            }

            var sb = new StringBuilder("[");
            var first = true;
            foreach (var conference in conferences)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(',');
                }
                sb.Append(GetConferenceLogString(conference));
            }
            sb.Append(']');
            return sb.ToString();
        }

        /// <summary>
        /// Unlike the call and conference helpers, this one labels each part with its name, as in
        /// "device=...,calls=[...],...". The labels tell the nested call and conference arrays
        /// apart.
        /// </summary>
        private static String GetCallInfoLogString(CallInfo callInfo)
        {
            if (callInfo == null)
            {
                return "null";
            }

            var sb = new StringBuilder("[");
            sb.Append("device=" + callInfo.device + ',');
            sb.Append("calls=" + GetCallArrayLogString(callInfo.calls) + ',');
            sb.Append("conferences=" + GetConferenceArrayLogString(callInfo.conferences) + ',');
            sb.Append("servicePermitted=" + GetPermittedServiceArrayLogString(callInfo.servicePermitted) + ',');
            sb.Append(']');
            return sb.ToString();
        }

        /// <summary>
        /// Fetches conferences filtered by the server-side type parameter; "ALL" is the default,
        /// while GetScheduledConferences and GetTemplateConferences pass "SCHEDULED" and
        /// "TEMPLATE". An empty (no content) reply yields an empty list rather than an exception,
        /// and malformed JSON is rethrown as IxdefenServletConnectorException with the raw body in the
        /// message.
        /// </summary>
        private List<ConferenceData> GetConferenceList(string reqParameter = "ALL")
        {
            Logger.Trace(">>> GetConferenceList <{0}>", reqParameter);
            // It starts as "" so the catch can log it. A JsonException can only arise after the
            // request returned, so the logged body is the real reply.
            var jsonString = "";
            var returnList = new List<ConferenceData>();

            try
            {
                // reqParameter is appended to the query unencoded, so it must already be URL-safe.
                // The callers pass only "ALL", "SCHEDULED" and "TEMPLATE".
                jsonString = _reqHandler.TriggerGetRequestStringResponse("callcontrol/conf?type=" + reqParameter);
                // The deserialized array is copied into a new List, so callers get a list they can
                // grow or shrink.
                returnList = new List<ConferenceData>((ConferenceData[])JsonConvert.DeserializeObject(jsonString, typeof(ConferenceData[])));
                return returnList;
            }
            catch (JsonException e)
            {
                var logString = $"JsonException occured when trying to deserialize <{jsonString}> to ConferenceData array: <{e.Message}>";
                Logger.Warn(logString);
                throw new IxdefenServletConnectorException(logString, e);
            }
            catch (NoContentException)
            {
                return returnList;
            }
            finally
            {
                // This runs on every exit. When the request or deserialization throws, returnList
                // is still the empty list from its declaration, so the logged count is 0.
                Logger.Trace("<<< GetConferenceList <{0}> <{1}>", reqParameter, returnList.Count);
            }
        }

        /// <summary>
        /// Returns the bridge names from the server, or an empty list when the reply is empty,
        /// null, or has no entries. Malformed JSON is rethrown as IxdefenServletConnectorException.
        /// </summary>
        private List<string> GetConferenceBridgesList()
        {
            Logger.Trace(">>> GetConferenceBridgesList");
            var jsonString = "";
            var returnList = new List<string>();
            ConferenceBridges conferenceBridges = null;
            try
            {
                jsonString = _reqHandler.TriggerGetRequestStringResponse("callcontrol/conf/conferenceBridges");
                conferenceBridges = (ConferenceBridges)JsonConvert.DeserializeObject(jsonString, typeof(ConferenceBridges));

                if (conferenceBridges != null)
                {
                    // An empty ConfBridges array skips the copy. Names are added in the order the
                    // server sent them, duplicates included.
                    if (conferenceBridges.ConfBridges.Length != 0)
                    {
                        foreach (var item in conferenceBridges.ConfBridges)
                        {
                            returnList.Add(item);
                        }
                    }
                }

                return returnList;
            }
            catch (JsonException e)
            {
                var logString = $"JsonException occured when trying to deserialize <{jsonString}> to ConferenceBridges: <{e.Message}>";
                Logger.Warn(logString);
                throw new IxdefenServletConnectorException(logString, e);
            }
            catch (NoContentException)
            {
                return returnList;
            }
            finally
            {
                Logger.Trace("<<< GetConferenceBridgesList ");
            }
        }

        /// <summary>
        /// Maps the operating system to a fixed browser user-agent string. Any value other than
        /// Linux, MacOs and Windows takes the default branch, which calls back with Windows. The
        /// recursion therefore ends after one step, and unknown systems get the Windows string.
        /// </summary>
        private string GetUserAgentByOperatingSystem(OperatingSystem operatingSystem)
        {
            switch (operatingSystem)
            {
                case OperatingSystem.Linux:
                    return "Mozilla/5.0 (X11; Ubuntu; Linux x86_64; rv:34.0) Gecko/20100101 Firefox/34.0";
                case OperatingSystem.MacOs:
                    return
                        "Mozilla/5.0 (Macintosh; Intel Mac OS X 10_9_3) AppleWebKit/537.75.14 (KHTML, like Gecko) Version/7.0.3 Safari/7046A194A";
                case OperatingSystem.Windows:
                    return "Mozilla/5.0 (Windows NT 6.1) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/41.0.2228.0 Safari/537.36";
                default:
                    return GetUserAgentByOperatingSystem(OperatingSystem.Windows);
            }
        }

        /// <summary>
        /// Shared path for every envelope-based action: POSTs the Action as JSON to
        /// "callcontrol/control" and returns the raw response body. Each caller in this class sets
        /// exactly one member of the envelope. Handler exceptions pass through untouched, and in
        /// that case the exit trace shows an empty body.
        /// </summary>
        private string TriggerAction(CallControlAction.Action action)
        {
            Logger.Trace(">>> TriggerAction");
            var responseBody = "";
            try
            {
                responseBody = _reqHandler.TriggerPostRequestStringResponse("callcontrol/control", action, "application/json");
                return responseBody;
            }
            finally
            {
                Logger.Trace("<<< TriggerAction <{0}>", responseBody);
            }
        }
        #endregion

        #region action
        /// <summary>
        /// Follows the fire-and-forget pattern shared by most actions below: build the payload,
        /// wrap it, send it and drop the reply. Success therefore only means the handler did not
        /// throw.
        /// </summary>
        public void AcceptCall(string callId)
        {
            Logger.Trace(">>> AcceptCall <{0}>", callId);
            try
            {
                var acceptCall = new CallControlAction.AcceptCall()
                {
                    callId = callId
                };

                var action = new CallControlAction.Action()
                {
                    acceptCall = acceptCall
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< AcceptCall <{0}>", callId);
            }
        }

        /// <summary>
        /// All five values are forwarded unchecked. They also appear in both trace lines, so
        /// numbers and email addresses end up in the trace log.
        /// </summary>
        public void AddToConference(string connectionId, string conferenceId, string number, string display, string email)
        {
            Logger.Trace(">>> AddToConference <{0}>, <{1}>, <{2}>, <{3}>, <{4}>", connectionId, conferenceId, number, display, email);
            try
            {
                var addToConference = new CallControlAction.AddToConference
                {
                    connectionId = connectionId,
                    conferenceId = conferenceId,
                    number = number,
                    display = display,
                    email = email
                };
                var action = new CallControlAction.Action
                {
                    addToConference = addToConference
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< AddToConference <{0}>, <{1}>, <{2}>, <{3}>, <{4}>", connectionId, conferenceId, number, display, email);
            }
        }

        /// <summary>
        /// Addresses the conference by id only. The exit trace does not repeat the id.
        /// </summary>
        public void AddWebConference(string conferenceId)
        {
            Logger.Trace(">>> AddWebConference <{0}>", conferenceId);
            try
            {
                var addWebConference = new CallControlAction.AddWebConference
                {
                    conferenceId = conferenceId
                };
                var action = new CallControlAction.Action
                {
                    addWebConference = addWebConference
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< AddWebConference");
            }
        }

        /// <summary>
        /// The RecordingStatus value is forwarded as the command. No check is made against the
        /// conference's current recording state.
        /// </summary>
        public void ControlRecording(string conferenceId, RecordingStatus command)
        {
            Logger.Trace(">>> ControlRecording <{0}> <{1}>", conferenceId, command);
            try
            {
                var controlRecording = new CallControlAction.ControlRecording
                {
                    conferenceId = conferenceId,
                    command = command
                };

                var action = new CallControlAction.Action
                {
                    controlRecording = controlRecording
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< ControlRecording <{0}> <{1}>", conferenceId, command);
            }
        }

        /// <summary>
        /// The participant is addressed by connectionId alone; no conferenceId is sent with the new
        /// role.
        /// </summary>
        public void ChangeParticipantRole(string connectionId, Role role)
        {
            Logger.Trace(">>> ChangeParticipantRole <{0}> <{1}>", connectionId, role);
            try
            {
                var changeParticipantRole = new CallControlAction.ChangeParticipantRole
                {
                    connectionId = connectionId,
                    role = role
                };
                var action = new CallControlAction.Action
                {
                    changeParticipantRole = changeParticipantRole
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< ChangeParticipantRole <{0}> <{1}>", connectionId, role);
            }
        }

        public ConferenceData CreateConference(ConferenceData conference, bool preventMailNotification = false)
        {
            // The id must be unset because the new id comes back in the server's reply. An object
            // that already has an id belongs to UpdateConference, which requires the opposite. The
            // check precedes the entry trace, so rejected calls leave no trace lines.
            if ((conference == null) || (conference.conferenceId != null))
            {
                throw new ArgumentException("Either the given conference object is null or it already contains an id");
            }

            Logger.Trace(">>> CreateConference <{0}>, preventMailNotification <{1}>", GetConferenceDataLogString(conference), preventMailNotification);
            var jsonString = "";
            var createdConference = new ConferenceData();
            try
            {
                // The bool is interpolated through its ToString, giving
                // "callcontrol/conf?preventMailNotification=False" for the default.
                jsonString = _reqHandler.TriggerPostRequestStringResponse($"callcontrol/conf?preventMailNotification={preventMailNotification}", conference, "application/json");

                // Reaching this line means the handler returned normally, which this method treats
                // as a failed create. A successful create reaches this method as the
                // CreatedException handled below.
                const string logString = "Conference could not be created";
                Logger.Warn(logString);
                throw new IxdefenServletConnectorException(logString);
            }
            catch (CreatedException ex)
            {
                try
                {
                    // The created conference is read from the body carried by the exception. A
                    // JSON literal null makes createdConference null, and that null is returned.
                    jsonString = ex.GetResponseBody();
                    createdConference = (ConferenceData)JsonConvert.DeserializeObject(jsonString, typeof(ConferenceData));

                    return createdConference;
                }
                catch (JsonException e)
                {
                    var logString = $"JsonException occured when trying to deserialize <{jsonString}> to ConferenceData: <{e.Message}>";
                    Logger.Warn(logString);
                    throw new IxdefenServletConnectorException(logString, e);
                }
            }
            finally
            {
                // If the create failed, createdConference is still the empty object from its
                // declaration and logs as "[,]".
                Logger.Trace("<<< CreateConference <{0}> -> <{1}>", GetConferenceDataLogString(conference), GetConferenceDataLogString(createdConference));
            }
        }

        /// <summary>
        /// Sends a DELETE with no body and discards the reply. The id is concatenated into the path
        /// unencoded.
        /// </summary>
        public void DeleteConference(string conferenceId)
        {
            Logger.Trace(">>> DeleteConference <{0}>", conferenceId);
            try
            {
                _reqHandler.TriggerDeleteRequestStringResponse("callcontrol/conf/" + conferenceId, null, "application/json");
            }
            finally
            {
                Logger.Trace("<<< DeleteConference <{0}>", conferenceId);
            }
        }

        /// <summary>
        /// Sends both the callId and the caller's full CallInfo. The snapshot is rendered in full
        /// on entry and exit, so a CallInfo holding many calls makes these trace lines long.
        /// </summary>
        public void DropCall(string callId, CallInfo call)
        {
            Logger.Trace(">>> DropCall <{0}> <{1}>", callId, GetCallInfoLogString(call));
            try
            {
                var dropCall = new CallControlAction.DropCall
                {
                    callId = callId,
                    call = call
                };

                var action = new CallControlAction.Action()
                {
                    dropCall = dropCall
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< DropCall <{0}> <{1}>", callId, GetCallInfoLogString(call));
            }
        }

        /// <summary>
        /// Drops the whole conference by id. DropConferenceParticipant, by contrast, targets one
        /// connection.
        /// </summary>
        public void DropConference(string conferenceId)
        {
            Logger.Trace(">>> DropConference <{0}>", conferenceId);
            try
            {
                var dropConference = new CallControlAction.DropConference
                {
                    conferenceId = conferenceId
                };

                var action = new CallControlAction.Action
                {
                    dropConference = dropConference
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< DropConference <{0}>", conferenceId);
            }
        }

        /// <summary>
        /// Only the participant's connectionId is sent; the conference is not named.
        /// </summary>
        public void DropConferenceParticipant(string connectionId)
        {
            Logger.Trace(">>> DropConferenceParticipant <{0}>", connectionId);
            try
            {
                var dropConferenceParticipant = new CallControlAction.DropConferenceParticipant
                {
                    connectionId = connectionId
                };

                var action = new CallControlAction.Action
                {
                    dropConferenceParticipant = dropConferenceParticipant
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< DropConferenceParticipant <{0}>", connectionId);
            }
        }

        /// <summary>
        /// Uses the "ALL" default of GetConferenceList, so an empty reply gives an empty list
        /// rather than an exception.
        /// </summary>
        public List<ConferenceData> GetAllConferences()
        {
            Logger.Trace(">>> GetAllConferences");
            try
            {
                return GetConferenceList();
            }
            finally
            {
                Logger.Trace("<<< GetAllConferences");
            }
        }
        
        /// <summary>
        /// This wrapper only adds trace lines; the result and any errors come straight from
        /// GetConferenceBridgesList.
        /// </summary>
        public List<string> GetConferenceBridges()
        {
            Logger.Trace(">>> GetConferenceBridges");
            try
            {
                return GetConferenceBridgesList();
            }
            finally
            {
                Logger.Trace("<<< GetConferenceBridges");
            }
        }

        /// <summary>
        /// Combines two requests: the stored conference from GetCachedConferenceById and the live
        /// copy from SnapshotConference. Only the state of the live copy overrides the stored one.
        /// </summary>
        public ConferenceData GetConferenceById(string conferenceId, bool contactLookup = true)
        {
            Logger.Trace(">>> GetConferenceById <{0}> <{1}>", conferenceId, contactLookup);

            ConferenceData conference = null;
            try
            {
                try
                {
                    // Any failure here, including IxdefenServletConnectorException for bad JSON,
                    // is logged as a warning and swallowed, leaving conference null.
                    conference = GetCachedConferenceById(conferenceId, contactLookup);
                }
                catch (Exception ex)
                {
                    Logger.Warn("GetConferenceById <{0}> <{1}>: GetCachedConferenceById failed <{2}>", conferenceId, contactLookup, ex.Message);
                }

                // A null result can mean either that no conference came back or that the lookup
                // failed, and callers cannot tell which. No snapshot request is made in either
                // case.
                if (conference == null)
                {
                    return null;
                }

                ConferenceData snapShotConference = null;
                try
                {
                    // The snapshot is best effort. NoContentException marks a conference that is
                    // not running and is only traced, while other errors are warned. In both cases
                    // the stored conference is still returned with its own state.
                    snapShotConference = SnapshotConference(conferenceId, contactLookup);
                }
                catch (NoContentException)
                {
                    Logger.Trace("GetConferenceById <{0}> <{1}>: Conference is not running or active", conferenceId, contactLookup);
                    // ignore
                }
                catch (Exception ex)
                {
                    Logger.Warn("GetConferenceById <{0}> <{1}>: SnapshotConference failed <{2}>", conferenceId, contactLookup, ex.Message);
                }

                // If the stored state is A and the snapshot state is B, the result has B. A
                // snapshot without a state value keeps A.
                if (snapShotConference != null)
                {
                    if (snapShotConference.state.HasValue)
                    {
                        if (snapShotConference.state.HasValue)
                        {
                            conference.state = snapShotConference.state;
                        }
                    }
                }

                return conference;
            }
            finally
            {
                Logger.Trace("<<< GetConferenceById <{0}> <{1}> -> <{2}>", conferenceId, contactLookup, GetConferenceDataLogString(conference));
            }
        }

        /// <summary>
        /// Fetches the stored conference record, with contactLookup rendered as "True" or "False"
        /// in the query. NoContentException and handler errors are not caught here and reach
        /// GetConferenceById, which swallows them.
        /// </summary>
        private ConferenceData GetCachedConferenceById(string conferenceId, bool contactLookup = true)
        {
            Logger.Trace(">>> GetCachedConferenceById <{0}> <{1}>", conferenceId, contactLookup);
            var jsonString = "";
            try
            {
                jsonString = _reqHandler.TriggerGetRequestStringResponse($"callcontrol/conf/{conferenceId}?contactLookup={contactLookup}");
                return (ConferenceData)JsonConvert.DeserializeObject(jsonString, typeof(ConferenceData));
            }
            catch (JsonException e)
            {
                var logString = $"JsonException occured when trying to deserialize <{jsonString}> to ConferenceData: <{e.Message}>";
                Logger.Warn(logString);
                throw new IxdefenServletConnectorException(logString, e);
            }
            finally
            {
                Logger.Trace("<<< GetCachedConferenceById <{0}> <{1}>", conferenceId, jsonString);
            }
        }

        /// <summary>
        /// Returns the raw reply body without parsing, so callers interpret the text themselves. If
        /// the request throws, response stays null in the exit trace.
        /// </summary>
        public string GetEntranceGracePeriod()
        {
            Logger.Trace(">>> GetEntranceGracePeriod");
            string response = null;

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("callcontrol/conf/entranceGracePeriod");
                return response;
            }
            finally
            {
                Logger.Trace("<<< GetEntranceGracePeriod -> " + response);
            }
        }

        /// <summary>
        /// Returns the raw body of the runtime link request for the conference, with no JSON
        /// parsing.
        /// </summary>
        public string GetFastviewerExecutableLink(string conferenceId)
        {
            Logger.Trace(">>> GetFastviewerExecutableLink conferenceId=" + conferenceId);
            string response = null;

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("callcontrol/webconf/runtime/link/" + conferenceId);
                return response;
            }
            finally
            {
                Logger.Trace("<<< GetFastviewerExecutableLink conferenceId=" + conferenceId + " -> link=" + response);
            }
        }

        /// <summary>
        /// Works like GetFastviewerExecutableLink, but on the runtime name path.
        /// </summary>
        public string GetFastviewerExecutableName(string conferenceId)
        {
            Logger.Trace(">>> GetFastviewerExecutableName conferenceId=" + conferenceId);
            string response = null;

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("callcontrol/webconf/runtime/name/" + conferenceId);
                return response;
            }
            finally
            {
                Logger.Trace("<<< GetFastviewerExecutableName conferenceId=" + conferenceId + " -> name=" + response);
            }
        }

        /// <summary>
        /// Downloads binary content through the handler's byte-array variant. Only the file name
        /// and byte count are kept for the exit trace, so the content itself never reaches the log.
        /// A null response logs as an empty file name and size "null".
        /// </summary>
        public ByteArrayFile GetFastviewerExecutable(string conferenceId, OperatingSystem operatingSystem)
        {
            Logger.Trace(">>> GetFastviewerExecutable conferenceId=" + conferenceId + " operatingSystem=" + operatingSystem.ToString());
            byte[] size = null;
            string fileName = null;

            try
            {
                ByteArrayFile response = _reqHandler.TriggerGetRequestByteArrayResponse("callcontrol/webconf/runtime/" + conferenceId);
                if (response != null)
                {
                    size = response.Data;
                    fileName = response.FileName;
                }
                return response;
            }
            finally
            {
                Logger.Trace("<<< GetFastviewerExecutable conferenceId=" + conferenceId + " operatingSystem=" + operatingSystem.ToString() + " -> fileName=" + fileName + " size=" + (size == null ? "null" : size.Length.ToString()));
            }
        }

        /// <summary>
        /// Returns the raw session string for the conference, unparsed.
        /// </summary>
        public string GetFastviewerSessionId(string conferenceId)
        {
            Logger.Trace(">>> GetFastviewerSessionId conferenceId=" + conferenceId);
            string response = null;

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("callcontrol/webconf/runtime/session/" + conferenceId);
                return response;
            }
            finally
            {
                Logger.Trace("<<< GetFastviewerSessionId conferenceId=" + conferenceId + " -> sessionId=" + response);
            }
        }

        /// <summary>
        /// Unlike the other web-conference getters, this one parses the reply as a FastViewer
        /// object.
        /// </summary>
        public FastViewer GetFastviewerVersion(string conferenceId)
        {
            Logger.Trace(">>> GetFastviewerVersion conferenceId=" + conferenceId);
            var jsonString = "";
            try
            {
                jsonString = _reqHandler.TriggerGetRequestStringResponse("callcontrol/webconf/" + conferenceId);
                return (FastViewer)JsonConvert.DeserializeObject(jsonString, typeof(FastViewer));
            }
            catch (JsonException e)
            {
                var logString = $"JsonException occured when trying to deserialize <{jsonString}> to FastViewer: <{e.Message}>";
                Logger.Warn(logString);
                throw new IxdefenServletConnectorException(logString, e);
            }
            finally
            {
                Logger.Trace("<<< GetFastviewerVersion conferenceId=" + conferenceId);
            }
        }

        /// <summary>
        /// Uses the action envelope like the call actions, but parses the reply into MailContent
        /// instead of discarding it. renewPin and the locales array are passed through, and a null
        /// locales array is logged as "null".
        /// </summary>
        public MailContent GetMailContent(string conferenceId, bool renewPin, string[] locales)
        {
            Logger.Trace(">>> GetMailContent <{0}> <{1}> <{2}>", conferenceId, renewPin, GetStringArrayLogString(locales));
            var jsonString = "";
            try
            {
                var getMailContent = new CallControlAction.GetMailContent()
                {
                    conferenceId = conferenceId,
                    renewPin = renewPin,
                    locales = locales
                };
                var action = new CallControlAction.Action()
                {
                    getMailContent = getMailContent
                };
                jsonString = TriggerAction(action);
                return (MailContent)JsonConvert.DeserializeObject(jsonString, typeof(MailContent));
            }
            catch (JsonException e)
            {
                var logString = $"JsonException occured when trying to deserialize <{jsonString}> to MailContent: <{e.Message}>";
                Logger.Warn(logString);
                throw new IxdefenServletConnectorException(logString, e);
            }
            finally
            {
                Logger.Trace("<<< GetMailContent <{0}> <{1}> <{2}>", conferenceId, renewPin, jsonString);
            }
        }

        /// <summary>
        /// Returns the server's raw text for this setting without converting it to a bool.
        /// </summary>
        public string GetModeratedConferenceRequiresDialoutModerator()
        {
            Logger.Trace(">>> GetModeratedConferenceRequiresDialoutModerator");
            string response = null;

            try
            {
                response = _reqHandler.TriggerGetRequestStringResponse("callcontrol/conf/moderatedConferenceRequiresDialoutModerator");
                return response;
            }
            finally
            {
                Logger.Trace("<<< GetModeratedConferenceRequiresDialoutModerator -> " + response);
            }
        }

        /// <summary>
        /// Restricts the list to scheduled conferences through the "SCHEDULED" filter, with the
        /// same empty-reply and bad-JSON handling as GetAllConferences.
        /// </summary>
        public List<ConferenceData> GetScheduledConferences()
        {
            Logger.Trace(">>> GetSchedulesConferences");
            try
            {
                return GetConferenceList("SCHEDULED");
            }
            finally
            {
                Logger.Trace("<<< GetSchedulesConferences");
            }
        }

        /// <summary>
        /// Restricts the list to template conferences through the "TEMPLATE" filter.
        /// </summary>
        public List<ConferenceData> GetTemplateConferences()
        {
            Logger.Trace(">>> GetTemplateConferences");
            try
            {
                return GetConferenceList("TEMPLATE");
            }
            finally
            {
                Logger.Trace("<<< GetTemplateConferences");
            }
        }

        /// <summary>
        /// handoverTarget is sent as handOverTo. Only callId appears in the trace lines.
        /// </summary>
        public void HandOverCall(string callId, string handoverTarget)
        {
            Logger.Trace(">>> HandOverCall <{0}>", callId);
            try
            {
                var handOverCall = new CallControlAction.HandoverCall
                {
                    callId = callId,
                    handOverTo = handoverTarget
                };

                var action = new CallControlAction.Action
                {
                    handoverCall = handOverCall
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< HandOverCall <{0}>", callId);
            }
        }

        /// <summary>
        /// Holds the call identified by callId. Unlike RetrieveCall, no CallInfo is sent.
        /// </summary>
        public void HoldCall(string callId)
        {
            Logger.Trace(">>> HoldCall <{0}>", callId);
            try
            {
                var holdCall = new CallControlAction.HoldCall
                {
                    callId = callId
                };
                var action = new CallControlAction.Action
                {
                    holdCall = holdCall
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< HoldCall <{0}>", callId);
            }
        }

        /// <summary>
        /// Sends only the conference id; the reply is discarded.
        /// </summary>
        public void JoinConference(string conferenceId)
        {
            Logger.Trace(">>> JoinConference <{0}>", conferenceId);
            try
            {
                var joinConference = new CallControlAction.JoinConference
                {
                    conferenceId = conferenceId
                };
                var action = new CallControlAction.Action
                {
                    joinConference = joinConference
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< JoinConference <{0}>", conferenceId);
            }
        }

        /// <summary>
        /// Locking and unlocking use separate payload types, LockConference and UnlockConference,
        /// rather than one flag.
        /// </summary>
        public void LockConference(string conferenceId)
        {
            Logger.Trace(">>> LockConference <{0}>", conferenceId);
            try
            {
                var lockConference = new CallControlAction.LockConference
                {
                    conferenceId = conferenceId
                };
                var action = new CallControlAction.Action
                {
                    lockConference = lockConference
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< LockConference <{0}>", conferenceId);
            }
        }

        /// <summary>
        /// This overload wraps one number: MakeCall("100") sends calledNumbers ["100"] with a null
        /// title and no prefDevice.
        /// </summary>
        public void MakeCall(string calledNumber, bool addLineOut = false)
        {
            Logger.Trace(">>> MakeCall <{0}>, <{1}>", calledNumber, addLineOut);
            try
            {
                MakeCall(new string[] { calledNumber }, null, addLineOut);
            }
            finally
            {
                Logger.Trace("<<< MakeCall <{0}>, <{1}>", calledNumber, addLineOut);
            }
        }

        /// <summary>
        /// A call with two strings binds here, not to the single-number overload. MakeCall("200",
        /// "100") therefore means device "200" calling "100".
        /// </summary>
        public void MakeCall(string prefDevice, string calledNumber, bool addLineOut = false) {
            Logger.Trace(">>> MakeCall <{0}>, <{1}>, <{2}>", prefDevice, calledNumber, addLineOut);
            try
            {
                MakeCall(prefDevice, new string[] { calledNumber }, null, addLineOut);
            }
            finally
            {
                Logger.Trace("<<< MakeCall <{0}>, <{1}>, <{2}>", prefDevice, calledNumber, addLineOut);
            }
        }

        /// <summary>
        /// Sends several numbers plus a title in one request, leaving prefDevice unset in the
        /// payload.
        /// </summary>
        public void MakeCall(string[] calledNumbers, string title, bool addLineOut = false)
        {
            Logger.Trace(">>> MakeCall <{0}>, <{1}>, <{2}>", calledNumbers, title, addLineOut);
            try
            {
                var makeCall = new CallControlAction.MakeCall
                {
                    calledNumbers = calledNumbers,
                    title = title,
                    addLineOut = addLineOut
                };

                var action = new CallControlAction.Action
                {
                    makeCall = makeCall
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< MakeCall <{0}>, <{1}>, <{2}>", calledNumbers, title, addLineOut);
            }
        }

        /// <summary>
        /// Builds the same payload as the previous overload, with prefDevice added.
        /// </summary>
        public void MakeCall(string prefDevice, string[] calledNumbers, string title, bool addLineOut = false) {
            Logger.Trace(">>> MakeCall <{0}>, <{1}>, <{2}>, <{3}>", prefDevice, calledNumbers, title, addLineOut);
            try
            {
                var makeCall = new CallControlAction.MakeCall
                {
                    prefDevice = prefDevice,
                    calledNumbers = calledNumbers,
                    title = title,
                    addLineOut = addLineOut
                };

                var action = new CallControlAction.Action
                {
                    makeCall = makeCall
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< MakeCall <{0}>, <{1}>, <{2}>, <{3}>", prefDevice, calledNumbers, title, addLineOut);
            }
        }

        /// <summary>
        /// Sends only the CallInfo snapshot; no callId is passed.
        /// </summary>
        public void MergeCalls(CallInfo call)
        {
            Logger.Trace(">>> MergeCalls <{0}>", GetCallInfoLogString(call));
            try
            {
                var mergeCalls = new CallControlAction.MergeCalls
                {
                    call = call
                };
                var action = new CallControlAction.Action
                {
                    mergeCalls = mergeCalls
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< MergeCalls <{0}>", GetCallInfoLogString(call));
            }
        }

        /// <summary>
        /// Mutes the whole conference. MuteConferenceParticipant targets a single connection
        /// instead.
        /// </summary>
        public void MuteConference(string conferenceId)
        {
            Logger.Trace(">>> MuteConference <{0}>", conferenceId);
            try
            {
                var muteConference = new CallControlAction.MuteConference
                {
                    conferenceId = conferenceId
                };
                var action = new CallControlAction.Action
                {
                    muteConference = muteConference
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< MuteConference <{0}>", conferenceId);
            }
        }

        /// <summary>
        /// Addresses one participant by connectionId; the conference itself is not named.
        /// </summary>
        public void MuteConferenceParticipant(string connectionId)
        {
            Logger.Trace(">>> MuteConferenceParticipant <{0}>", connectionId);
            try
            {
                var muteConferenceParticipant = new CallControlAction.MuteConferenceParticipant()
                {
                    connectionId = connectionId
                };

                var action = new CallControlAction.Action
                {
                    muteConferenceParticipant = muteConferenceParticipant
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< MuteConferenceParticipant <{0}>", connectionId);
            }
        }

        /// <summary>
        /// Returns the action's reply body as the normalized number, without JSON parsing. The exit
        /// trace logs only the input.
        /// </summary>
        public string NormalizeNumber(string number)
        {
            Logger.Trace(">>> NormalizeNumber <{0}>", number);
            try
            {
                var normalizeNumber = new CallControlAction.NormalizeNumber
                {
                    number = number
                };
                var action = new CallControlAction.Action
                {
                    normalizeNumber = normalizeNumber
                };
                return TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< NormalizeNumber <{0}>", number);
            }
        }

        /// <summary>
        /// The payload type is TeamPickup, while the envelope member it fills is pickupTeamCall.
        /// </summary>
        public void PickupTeamCall(string callId)
        {
            Logger.Trace(">>> PickupTeamCall <{0}>", callId);
            try
            {
                var pickupTeamCall = new CallControlAction.TeamPickup
                {
                    callId = callId
                };
                var action = new CallControlAction.Action
                {
                    pickupTeamCall = pickupTeamCall
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< PickupTeamCall <{0}>", callId);
            }
        }

        /// <summary>
        /// Sends a Callback payload for the call and discards the reply.
        /// </summary>
        public void RequestCallback(string callId)
        {
            Logger.Trace(">>> RequestCallback <{0}>", callId);
            try
            {
                var callback = new CallControlAction.Callback
                {
                    callId = callId
                };
                var action = new CallControlAction.Action
                {
                    callback = callback
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< RequestCallback <{0}>", callId);
            }
        }

        /// <summary>
        /// Like DropCall, this sends both callId and the full CallInfo and logs the snapshot on
        /// entry and exit.
        /// </summary>
        public void RetrieveCall(string callId, CallInfo call)
        {
            Logger.Trace(">>> RetrieveCall <{0}> <{1}>", callId, GetCallInfoLogString(call));
            try
            {
                var retrieveCall = new CallControlAction.RetrieveCall
                {
                    callId = callId,
                    call = call
                };
                var action = new CallControlAction.Action
                {
                    retrieveCall = retrieveCall
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< RetrieveCall <{0}> <{1}>", callId, GetCallInfoLogString(call));
            }
        }

        /// <summary>
        /// The SnapShotCallInfo payload carries no values. The reply is parsed into CallInfo, and
        /// the whole JSON appears in the exit trace.
        /// </summary>
        public CallInfo SnapshotCallInfo()
        {
            Logger.Trace(">>> SnapshotCallInfo");
            var jsonString = "";
            try
            {
                var snapShotCallInfo = new CallControlAction.SnapShotCallInfo();
                var action = new CallControlAction.Action
                {
                    snapshotCallInfo = snapShotCallInfo
                };
                jsonString = TriggerAction(action);
                return (CallInfo)JsonConvert.DeserializeObject(jsonString, typeof(CallInfo));
            }
            catch (JsonException e)
            {
                var logString = $"JsonException occured when trying to deserialize <{jsonString}> to CallInfo: <{e.Message}>";
                Logger.Warn(logString);
                throw new IxdefenServletConnectorException(logString, e);
            }
            finally
            {
                Logger.Trace("<<< SnapshotCallInfo <{0}>", jsonString);
            }
        }

        /// <summary>
        /// GetConferenceById also calls this for the live state. A NoContentException from the
        /// handler is not caught here, so callers see it when the server has no running conference
        /// to report.
        /// </summary>
        public ConferenceData SnapshotConference(string conferenceId, bool contactLookup = true)
        {
            Logger.Trace(">>> SnapshotConference <{0}> <{1}>", conferenceId, contactLookup);
            var jsonString = "";
            try
            {
                var snapShotConference = new CallControlAction.SnapshotConference()
                {
                    conferenceId = conferenceId,
                    contactLookup = contactLookup
                };
                var action = new CallControlAction.Action()
                {
                    snapshotConference = snapShotConference
                };
                jsonString = TriggerAction(action);
                return (ConferenceData)JsonConvert.DeserializeObject(jsonString, typeof(ConferenceData));
            }
            catch (JsonException e)
            {
                var logString = $"JsonException occured when trying to deserialize <{jsonString}> to Conference: <{e.Message}>";
                Logger.Warn(logString);
                throw new IxdefenServletConnectorException(logString, e);
            }
            finally
            {
                Logger.Trace("<<< SnapshotConference <{0}> -> <{1}>", conferenceId, jsonString);
            }
        }

        /// <summary>
        /// Parses the reply into DeviceInfo. Unlike the other snapshots, its exit trace omits the
        /// JSON body.
        /// </summary>
        public DeviceInfo SnapshotDeviceInfo()
        {
            Logger.Trace(">>> SnapshotDeviceInfo");
            var jsonString = "";
            try
            {
                var snapshotDeviceInfo = new CallControlAction.SnapshotDeviceInfo();
                var action = new CallControlAction.Action
                {
                    snapshotDeviceInfo = snapshotDeviceInfo
                };
                jsonString = TriggerAction(action);
                return (DeviceInfo)JsonConvert.DeserializeObject(jsonString, typeof(DeviceInfo));
            }
            catch (JsonException e)
            {
                var logString = $"JsonException occured when trying to deserialize <{jsonString}> to DeviceInfo: <{e.Message}>";
                Logger.Warn(logString);
                throw new IxdefenServletConnectorException(logString, e);
            }
            finally
            {
                Logger.Trace("<<< SnapshotDeviceInfo");
            }
        }

        /// <summary>
        /// transferTarget goes into transferTo, alongside the callId and the full CallInfo.
        /// </summary>
        public void TransferCall(string callId, string transferTarget, CallInfo call)
        {
            Logger.Trace(">>> TransferCall <{0}> <{1}> <{2}>", callId, transferTarget,
                GetCallInfoLogString(call));
            try
            {
                var transferCall = new CallControlAction.TransferCall
                {
                    callId = callId,
                    call = call,
                    transferTo = transferTarget
                };

                var action = new CallControlAction.Action
                {
                    transferCall  = transferCall
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< TransferCall <{0}> <{1}> <{2}>", callId, transferTarget, GetCallInfoLogString(call));
            }
        }

        /// <summary>
        /// Sends the UnlockConference payload with the conference id; the reply is discarded.
        /// </summary>
        public void UnlockConference(string conferenceId)
        {
            Logger.Trace(">>> UnlockConference <{0}>", conferenceId);
            try
            {
                var unlockConference = new CallControlAction.UnlockConference()
                {
                    conferenceId = conferenceId
                };

                var action = new CallControlAction.Action
                {
                    unlockConference = unlockConference
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< UnlockConference <{0}>", conferenceId);
            }
        }

        /// <summary>
        /// Unmutes the whole conference by id, the counterpart payload to MuteConference.
        /// </summary>
        public void UnmuteConference(string conferenceId)
        {
            Logger.Trace(">>> UnmuteConference <{0}>", conferenceId);
            try
            {
                var unmuteConference = new CallControlAction.UnmuteConference
                {
                    conferenceId = conferenceId
                };
                var action = new CallControlAction.Action
                {
                    unmuteConference = unmuteConference
                };
                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< UnmuteConference <{0}>", conferenceId);
            }
        }

        /// <summary>
        /// Addresses one participant by connectionId, like MuteConferenceParticipant.
        /// </summary>
        public void UnmuteConferenceParticipant(string connectionId)
        {
            Logger.Trace(">>> UnmuteConferenceParticipant <{0}>", connectionId);
            try
            {
                var unmuteConferenceParticipant = new CallControlAction.UnmuteConferenceParticipant()
                {
                    connectionId = connectionId
                };

                var action = new CallControlAction.Action
                {
                    unmuteConferenceParticipant = unmuteConferenceParticipant
                };

                TriggerAction(action);
            }
            finally
            {
                Logger.Trace("<<< UnmuteConferenceParticipant <{0}>", connectionId);
            }
        }

        public ConferenceData UpdateConference(ConferenceData conference, bool preventEMailNotification = false)
        {
            // This mirrors CreateConference's check: the id must be set because it forms the PUT
            // path. The reply is parsed directly as the updated conference, with no
            // CreatedException handling involved.
            if ((conference == null) || (conference.conferenceId == null))
            {
                throw new ArgumentException("Either the given conference object is null or it doesn't contain an id");
            }

            Logger.Trace(">>> UpdateConference <{0}>", GetConferenceDataLogString(conference));
            var jsonString = "";
            var updatedConferenceData = new ConferenceData();
            try
            {
                // preventEMailNotification is sent under the query key preventMailNotification, as
                // in "callcontrol/conf/42?preventMailNotification=True".
                jsonString = _reqHandler.TriggerPutRequestStringResponse($"callcontrol/conf/{conference.conferenceId}?preventMailNotification={preventEMailNotification}", conference, "application/json");

                updatedConferenceData = (ConferenceData)JsonConvert.DeserializeObject(jsonString, typeof(ConferenceData));

                return updatedConferenceData;
            }
            catch (JsonException e)
            {
                var logString = $"JsonException occured when trying to deserialize <{jsonString}> to ConferenceData: <{e.Message}>";
                Logger.Warn(logString);
                throw new IxdefenServletConnectorException(logString, e); 
            }
            finally
            {
                // If the update failed, updatedConferenceData is still the empty default and logs
                // as "[,]".
                Logger.Trace("<<< UpdateConference <{0}> -> <{1}>", GetConferenceDataLogString(conference), GetConferenceDataLogString(updatedConferenceData));
            }
        }

        /// <summary>
        /// Wraps recurrenceId in a ConferenceOccurrance without calendar data. Validation happens
        /// in the private overload, so a null or empty recurrenceId throws ArgumentException before
        /// any request.
        /// </summary>
        public void DeleteConferenceOccurance(string conferenceId, string recurrenceId)
        {
            DeleteConferenceOccurance(conferenceId, new ConferenceOccurrance()
            {
                recurrenceId = recurrenceId
            });
        }

        private void DeleteConferenceOccurance(string conferenceId, ConferenceOccurrance conferenceOccurrance)
        {
            if (conferenceOccurrance == null)
            {
                throw new ArgumentException("The given conferenceOccurrance object is null");
            }

            if (String.IsNullOrEmpty(conferenceOccurrance.recurrenceId))
            {
                throw new ArgumentException("recurrenceId is missing");
            }

            Logger.Trace(">>> DeleteConferenceOccurance <{0}> <{1}>", conferenceId, GetConferenceOccurranceLogString(conferenceOccurrance));
          
            try
            {
                // The conferenceId goes into the path, and the occurrence with its recurrenceId
                // goes into the DELETE body. The reply is discarded.
                _reqHandler.TriggerDeleteRequestStringResponse("callcontrol/conf/occ/" + conferenceId, conferenceOccurrance, "application/json");
            }
            finally
            {
                Logger.Trace("<<< DeleteConferenceOccurance <{0}> <{1}>", conferenceId,
                    GetConferenceOccurranceLogString(conferenceOccurrance));
            }
        }

        /// <summary>
        /// Both a non-empty calendarData and a recurrenceId are required. The private overload
        /// checks calendarData first, so when both are missing the error names calendarData.
        /// </summary>
        public void UpdateConferenceOccurance(string conferenceId, string recurrenceId, byte[] calendarData)
        {
            UpdateConferenceOccurance(conferenceId, new ConferenceOccurrance()
            {
                calendarData = calendarData,
                recurrenceId = recurrenceId
            });
        }


        private void UpdateConferenceOccurance(string conferenceId, ConferenceOccurrance conferenceOccurrance)
        {
            if (conferenceOccurrance == null)
            {
                throw new ArgumentException("The given conferenceOccurrance object is null");
            }

            if (conferenceOccurrance.calendarData == null || conferenceOccurrance.calendarData.Length == 0)
            {
                throw new ArgumentException("calendarData is missing");
            }

            if (String.IsNullOrEmpty(conferenceOccurrance.recurrenceId))
            {
                throw new ArgumentException("recurrenceId is missing");
            }

            Logger.Trace(">>> UpdateConferenceOccurance <{0}> <{1}>", conferenceId,
                GetConferenceOccurranceLogString(conferenceOccurrance));

            try
            {
                // Sends a PUT with the occurrence as body and ignores the reply. The full calendar
                // bytes appear in both trace lines.
                _reqHandler.TriggerPutRequestStringResponse("callcontrol/conf/occ/" + conferenceId, conferenceOccurrance, "application/json");
            }
            finally
            {
                Logger.Trace("<<< UpdateConference <{0}> <{1}>", conferenceId, GetConferenceOccurranceLogString(conferenceOccurrance));
            }
        }
        
        /// <summary>
        /// Creates a web conference from participants only, with the fixed title "Web
        /// Collaboration" and no id. The reply is discarded, so the caller gets no id back. A null
        /// or empty array throws ArgumentException before any request.
        /// </summary>
        public void CreateWebConference(Participant[] participants)
        {
            if ((participants == null) || ((participants.Length == 0)))
            {
                throw new ArgumentException("Either the given participants array is null or empty");
            }

            // Only the participant count is traced, not the participant details.
            Logger.Trace(">>> CreateWebConference <{0}>", participants.Length);
            try
            {
                var conference = new ConferenceData()
                {
                    title = "Web Collaboration",
                    participants = participants
                };

                _reqHandler.TriggerPostRequestStringResponse("callcontrol/webconf", conference, "application/json");
            }
            finally
            {
                Logger.Trace("<<< CreateWebConference <{0}>", participants.Length);
            }           
        }
        #endregion
    }
}
