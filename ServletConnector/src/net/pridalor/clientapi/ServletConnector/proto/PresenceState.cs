/*
 * Presence details of a contact. They are split into user, device, combined and instant-messaging
 * parts, plus free-text status, time zone, offset and location strings.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class PresenceState
    {
        
        /// <summary>
        /// The user and combined parts share the UserPresenceState type, so each carries a state
        /// and two nullable flags.
        /// </summary>
        [JsonProperty(PropertyName = "userPresence")]
        public UserPresenceState UserPresence { get; set; }
        
        /// <summary>
        /// Nullable with a StringEnumConverter, so an absent member stays null and a present one is
        /// read and written as text.
        /// </summary>
        [JsonProperty(PropertyName = "devicePresence")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DevicePresenceState? DevicePresence { get; set; }
        
        [JsonProperty(PropertyName = "combinedPresence")]
        public UserPresenceState CombinedPresence { get; set; }
        
        /// <summary>
        /// Handled the same way as DevicePresence: nullable and read as text.
        /// </summary>
        [JsonProperty(PropertyName = "imPresence")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ImPresenceState? ImPresence { get; set; }
        
        [JsonProperty(PropertyName = "stateMessage")]
        public String StateMessage { get; set; }
        
        [JsonProperty(PropertyName = "timezone")]
        public String Timezone { get; set; }
        
        /// <summary>
        /// Kept as a string, so no numeric parsing happens during deserialization.
        /// </summary>
        [JsonProperty(PropertyName = "offset")]
        public String Offset { get; set; }
        
        [JsonProperty(PropertyName = "location")]
        public String Location { get; set; }

    }
}
