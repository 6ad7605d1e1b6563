/*
 * One presence part, made up of a nullable state enum read as text and two nullable flags.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class UserPresenceState
    {
        
        [JsonProperty(PropertyName = "state")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PresenceState? State { get; set; }
        
        [JsonProperty(PropertyName = "isUserSelectable")]
        public Boolean? IsUserSelectable { get; set; }

        [JsonProperty(PropertyName = "isMediaState")]
        public Boolean? IsMediaState { get; set; }

        /// <summary>
        /// With the StringEnumConverter on State, each member maps to its EnumMember text, for
        /// example BeRightBack to "BE_RIGHT_BACK". Text outside this list makes deserialization
        /// fail.
        /// </summary>
        public enum PresenceState
        {
            [EnumMember(Value = "AVAILABLE")]
            Available, 
            [EnumMember(Value = "UNAVAILABLE")]
            Unavailable, 
            [EnumMember(Value = "BUSY")]
            Busy, 
            [EnumMember(Value = "DND")]
            Dnd, 
            [EnumMember(Value = "BE_RIGHT_BACK")]
            BeRightBack, 
            [EnumMember(Value = "IN_MEETING")]
            InMeeting , 
            [EnumMember(Value = "OFFLINE")]
            Offline , 
            [EnumMember(Value = "AWAY")]
            Away, 
            [EnumMember(Value = "IN_A_CALL")]
            InACall
        };
    }
}
