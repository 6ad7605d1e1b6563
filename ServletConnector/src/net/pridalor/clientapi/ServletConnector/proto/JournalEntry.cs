using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    /// <summary>
    /// Class for Journal Entry.
    /// </summary>
    public class JournalEntry
    {
        /// <summary>
        /// Session unique JVB call log record's id.
        /// </summary>
        [JsonProperty(PropertyName = "recordId")]
        public string RecordId { get; set; }

        /// <summary>
        /// JVB user id.
        /// </summary>
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        /// <summary>
        /// B-side party info.
        /// </summary>
        [JsonProperty(PropertyName = "callerInfoB")]
        public PartyInfo[] CallerInfoB { get; set; }

        /// <summary>
        /// C-side party info.
        /// </summary>
        [JsonProperty(PropertyName = "callerInfoC")]
        public PartyInfo[] CallerInfoC { get; set; }

        /// <summary>
        /// Internal server call group id, can be null. 
        /// </summary>
        [JsonProperty(PropertyName = "callGroupId")]
        public string CallGroupId { get; set; }

        /// <summary>
        /// Type of call, may be used as attribute to modify the caller name or the duration.
        /// </summary>
        [JsonProperty(PropertyName = "callType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Type? CallType { get; set; }

        /// <summary>
        /// Creation time of the journal entry. Corresponds the starting time of call.
        /// </summary>
        [JsonProperty(PropertyName = "createdTime")]
        public long? CreatedTime { get; set; }

        /// <summary>
        /// Internal server device's unique id.
        /// </summary>
        [JsonProperty(PropertyName = "deviceA")]
        public string DeviceA { get; set; }

        /// <summary>
        /// Unique ID of device 'B'-side.
        /// </summary>
        [JsonProperty(PropertyName = "deviceB")]
        public string DeviceB { get; set; }

        /// <summary>
        /// Unique ID of device 'B'-side (if partyB is ringing more than one device) (optional), may be a reference to a fax, email or sms object.
        /// </summary>
        [JsonProperty(PropertyName = "intDevB")]
        public string IntDevB { get; set; }

        /// <summary>
        /// Device's unique ID of 'C'-side.
        /// </summary>
        [JsonProperty(PropertyName = "deviceC")]
        public string DeviceC { get; set; }

        /// <summary>
        /// Unique ID of device 'C'-side (if partyC is ringing more than one device) (optional).
        /// </summary>
        [JsonProperty(PropertyName = "intDevC")]
        public string IntDevC { get; set; }

        /// <summary>
        /// CF only: Call direction - outgoing = 'O' or incoming = 'I'.
        /// </summary>
        [JsonProperty(PropertyName = "direction")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Direction? CallDirection { get; set; }

        /// <summary>
        /// CF only: Duration time - normal value hh:mm:ss.
        /// </summary>
        [JsonProperty(PropertyName = "duration")]
        public string Duration { get; set; }

        /// <summary>
        /// CF only: Conference or project path (optional).
        /// </summary>
        [JsonProperty(PropertyName = "conferenceName")]
        public string ConferenceName { get; set; }

        /// <summary>
        /// CF only: Media type.
        /// </summary>
        [JsonProperty(PropertyName = "mediaType")]
        public string MediaType { get; set; }

        /// <summary>
        /// CF only: This field defines the number of conferenceParticipants (multiple B parties within the conference).
        /// </summary>
        [JsonProperty(PropertyName = "numberOfConferenceParticipants")]
        public int? NumberOfConferenceParticipants { get; set; }

        /// <summary>
        /// Parties come as arrays, so one side of a call can list several entries, or none.
        /// </summary>
        public class PartyInfo
        {
            [JsonProperty(PropertyName = "displayName")]
            public string DisplayName { get; set; }

            [JsonProperty(PropertyName = "refId")]
            public string RefId { get; set; }

            [JsonProperty(PropertyName = "normalizedNumber")]
            public string NormalizedNumber { get; set; }

            [JsonProperty(PropertyName = "firstName")]
            public string FirstName { get; set; }

            [JsonProperty(PropertyName = "lastName")]
            public string LastName { get; set; }
        }

        /// <summary>
        /// The summary above mentions 'O' and 'I', but the code maps only the strings "OUTGOING"
        /// and "INCOMING"; any other value fails to parse.
        /// </summary>
        public enum Direction
        {
            [EnumMember(Value = "OUTGOING")]
            Outgoing,

            [EnumMember(Value = "INCOMING")]
            Incoming
        }

        /// <summary>
        /// This nested enum is named Type and hides System.Type inside JournalEntry; refer to
        /// System.Type by its full name here.
        /// </summary>
        public enum Type
        {
            [EnumMember(Value = "UNKNOWN")]
            Unknown,

            [EnumMember(Value = "NORMAL")]
            Normal,

            [EnumMember(Value = "CONFERENCE")]
            Conference,

            [EnumMember(Value = "NOT_RESPONDING")]
            NotResponding,

            [EnumMember(Value = "BUSY")]
            Busy,

            [EnumMember(Value = "PICKED")]
            Picked,

            [EnumMember(Value = "REDIRECTED")]
            Redirected,

            [EnumMember(Value = "PICKED_IN")]
            PickedIn,

            [EnumMember(Value = "INCOMING_BUSY")]
            IncomingBusy,

            [EnumMember(Value = "ONS_CALLBACK")]
            OnsCallback,

            [EnumMember(Value = "CF_PARTICIPANT")]
            CfParticipant,

            [EnumMember(Value = "EMULATED")]
            Emulated
        }
    }
}
