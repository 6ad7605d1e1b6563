/*
 * JSON shapes for conferences and their members: user identity, participants, dial-in bridge
 * numbers, conference data with recurrence details, the per-device Conference wrapper, plus
 * call-control status, message and active-speaker notices. Conference wraps a ConferenceData;
 * ConferenceData holds Participants, each with a UserInfo, and its recurrence information holds
 * ConferenceRecurrenceExceptions. Most value fields in ConferenceData are nullable, so a missing
 * key stays null rather than defaulting to zero or false, whereas Conference uses plain bools and
 * longs. Enum fields tagged with StringEnumConverter travel as their names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace net.pridalor.clientapi.ServletConnector.proto
{
    public class UserInfo
    {
        public string userId { get; set; }
        public string display { get; set; }
        public string contactId { get; set; }
        public bool? domainUser { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
    }

    /// <summary>
    /// state and screenSharingRole travel as enum names; screenSharingRole is nullable, so a
    /// participant without a role keeps null.
    /// </summary>
    public class Participant
    {
        public UserInfo user { get; set; }
        public string intAddress { get; set; }
        public string address { get; set; }
        public string email { get; set; }
        public bool isModerator { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public CallState state { get; set; }
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public PermittedService[] servicePermitted { get; set; }
        public string id { get; set; }
        public bool isDeviceA { get; set; }
        public string displayNumber { get; set; }
        public bool dialIn { get; set; }
        public string webUserLink { get; set; }
        public string webUserWebLink { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ScreenSharingRole? screenSharingRole { get; set; }

    }

    /// <summary>
    /// Groups a conference's dial-in numbers by kind: toll, toll-free and other.
    /// </summary>
    public class BridgeNumbers
    {
        public string toll { get; set; }
        public string tollfree { get; set; }
        public string other { get; set; }
    }

    public class ConferenceData
    {
        public string conferenceId { get; set; }
        public string title { get; set; }
        public Participant[] participants { get; set; }
        /// <summary>
        /// startTime is a long while realStartTime and duration are ints; all three are nullable.
        /// </summary>
        public long? startTime { get; set; }
        public int? realStartTime { get; set; }
        public int? duration { get; set; }
        public bool? isDeletable { get; set; }
        public UserInfo creator { get; set; }
        public BridgeNumbers bridgeNumbers { get; set; }
        public string pin { get; set; }
        public int? participantCount { get; set; }
        public bool? isModerated { get; set; }
        public string moderatorPin { get; set; }
        public string[] additionalInfo { get; set; }
        public string fastviewerParticipantLink { get; set; }
        public string fastviewerSessionId { get; set; }
        public string fastviewerWebLink { get; set; }
        /// <summary>
        /// webState and webConferenceState use different enums, WebConferenceState and
        /// ConferenceState, and state below shares ConferenceState.
        /// </summary>
        [JsonConverter(typeof (StringEnumConverter))]
        public WebConferenceState? webState { get; set; }
        public string webConferenceUrl { get; set; }
        public string webConferenceLink { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ConferenceState? webConferenceState { get; set; }
        public string webConferencePassword { get; set; }
        public string webConferenceId { get; set; }
        public bool? videoEnabled { get; set; }
        public bool? nameRecordingRequested { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ConferenceState? state { get; set; }
        public bool? readOnly { get; set; }
        public string sourceId { get; set; }
        /// <summary>
        /// The JSON key is "recurrenceData"; the C# name can change freely, but the attribute
        /// string must match the servlet.
        /// </summary>
        [JsonProperty("recurrenceData")]
        public ConferenceRecurrenceInformation recurrenceInformation { get; set; }
        public string viewerEncryptedURL { get; set; }
        public string presenterId { get; set; }

    }

    public class ConferenceRecurrenceInformation
    {
        /// <summary>
        /// calendarData is a byte array, which Newtonsoft.Json reads from and writes as a Base64
        /// string.
        /// </summary>
        public int[] changeMask { get; set; }
        public byte[] calendarData { get; set; }
        public bool isSeries { get; set; }
        public string scheduleTime { get; set; }
        public int duration { get; set; }
        /// <summary>
        /// The JSON key "exceptionList" is mapped onto the exceptions property.
        /// </summary>
        [JsonProperty("exceptionList")]
        public List<ConferenceRecurrenceException> exceptions { get; set; }
    }

    public class ConferenceRecurrenceException
    {
        public string recurrenceId { get; set; }
        /// <summary>
        /// type stays a raw int; no enum is mapped onto it here.
        /// </summary>
        public int type { get; set; }
        public string scheduleTime { get; set; }
        public int duration { get; set; }
    }

    /// <summary>
    /// Pairs a recurrence id with that occurrence's calendar bytes.
    /// </summary>
    public class ConferenceOccurrance
    {
        public string recurrenceId { get; set; }
        public byte[] calendarData { get; set; }
    }

    public class Conference
    {
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public PermittedService[] servicePermitted { get; set; }
        public string device { get; set; }
        public ConferenceData data { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public CallState state { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public ConferenceType type { get; set; }
        public bool muted { get; set; }
        public bool locked { get; set; }
        public bool moderated { get; set; }
        public bool collapsed { get; set; }
        public string presenterId { get; set; }
        [JsonConverter(typeof (StringEnumConverter))]
        public ScreenSharingState? screenSharingState { get; set; }
        public bool videoStreamingActive { get; set; }
        public int videoStreamsCount { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public RecordingStatus? recordingStatus { get; set; }
        /// <summary>
        /// The recording times are plain longs, so a missing key reads as 0.
        /// </summary>
        public long recordingStartTime { get; set; }
        public long recordingStopTime { get; set; }
        public long recordingPauseTime { get; set; }
    }

    public class CallControlMgmtInfo
    {
        public enum Status
        {
            [EnumMember]
            UP,
            [EnumMember]
            DOWN,

            // the names the servlet services handle
            [EnumMember]
            NOT_REGISTERED
        }

        /// <summary>
        /// status has no StringEnumConverter attribute, unlike the enum fields in Conference.
        /// </summary>
        public Status status { get; set; }
    }

    public class CallControlMessage
    {
        public string code { get; set; }
        /// <summary>
        /// data is a plain string, so nothing nested inside it is deserialized here.
        /// </summary>
        public string data { get; set; }
    }

    public class ActiveSpeaker
    {
        /// <summary>
        /// Uses the short names confId and conId instead of the conferenceId and connectionId used
        /// elsewhere.
        /// </summary>
        public string confId { get; set; }
        public string conId { get; set; }
        public string actSpeakerDevice { get; set; }
        public string contactId { get; set; }
    }
}
