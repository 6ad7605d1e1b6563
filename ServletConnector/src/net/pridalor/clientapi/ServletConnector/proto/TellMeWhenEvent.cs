/*
 * Models the JSON of watch-and-notify observations. An Observation records the observer, the
 * observed party, the trigger, the notification kind and when it expires. TellMeWhenEvent wraps
 * one of four event bodies, for an observation being set, removed, notified or failing, with Type
 * naming the kind; Newtonsoft.Json fills the body whose key appears and leaves the others null.
 * Each body repeats the enclosing EventType under the key "eventType", which is distinct from the
 * outer "type". Enum members pass through StringEnumConverter, so they travel as strings, and an
 * unrecognised string makes deserialization throw.
 */
using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class Observation
    {
        [JsonProperty("observationId")]
        public string ObservationId { get; set; }
        [JsonProperty("observer")]
        public string Observer { get; set; }
        [JsonProperty("observed")]
        public string Observed { get; set; }
        [JsonProperty("observedImAddress")]
        public string ObservedImAddress { get; set; }
        [JsonProperty("observedContactId")]
        public string ObservedContactId { get; set; }
        /// <summary>
        /// The property shares its name with its enum type, which C# allows; the converter writes
        /// the value as a string.
        /// </summary>
        [JsonProperty("notification"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Notification? Notification { get; set; }
        [JsonProperty("trigger"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Trigger? Trigger { get; set; }
        /// <summary>
        /// ExpireMinutes and ExpireTimeMillis are independent nullable values; nothing here derives
        /// one from the other.
        /// </summary>
        [JsonProperty("expireMinutes")]
        public int? ExpireMinutes { get; set; }
        [JsonProperty("expireTimeMillis")]
        public long? ExpireTimeMillis { get; set; }
    }

    public class TellMeWhenEvent
    {
        [JsonProperty("observationSet")]
        public ObservationSetEvent ObservationSet;
        [JsonProperty("observationRemoved")]
        public ObservationRemovedEvent ObservationRemoved;
        [JsonProperty("observationNotification")]
        public ObservationNotificationEvent ObservationNotification;
        [JsonProperty("observationError")]
        public ObservationErrorEvent ObservationError;
        [JsonProperty("type"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public EventType? Type { get; set; }

        /// <summary>
        /// This is the only body that nests a whole Observation; the other three carry the
        /// identifying fields flat.
        /// </summary>
        public class ObservationSetEvent
        {
            [JsonProperty("observation")]
            public Observation Observation;
            /// <summary>
            /// EventType here resolves to the enclosing TellMeWhenEvent.EventType, because nested
            /// classes see the members of their outer class.
            /// </summary>
            [JsonProperty("eventType"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public EventType? Type { get; set; }
        }

        /// <summary>
        /// The id data here is held in public fields rather than properties, and Newtonsoft.Json
        /// reads and writes public fields as well.
        /// </summary>
        public class ObservationRemovedEvent
        {
            [JsonProperty("observationId")]
            public string ObservationId;
            [JsonProperty("observer")]
            public string Observer;
            [JsonProperty("observed")]
            public string Observed;
            [JsonProperty("observedImAddress")]
            public string ObservedImAddress;
            [JsonProperty("observedContactId")]
            public string ObservedContactId;
            [JsonProperty("eventType"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public EventType? Type { get; set; }
        }

        public class ObservationNotificationEvent
        {
            [JsonProperty("observationId")]
            public string ObservationId;
            [JsonProperty("observer")]
            public string Observer;
            [JsonProperty("observed")]
            public string Observed;
            [JsonProperty("observedImAddress")]
            public string ObservedImAddress;
            [JsonProperty("observedContactId")]
            public string ObservedContactId;
            [JsonProperty("eventType"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public EventType? Type { get; set; }
            /// <summary>
            /// Uses the same Trigger and Notification enum types as Observation, but under the keys
            /// eventCause and eventAction.
            /// </summary>
            [JsonProperty("eventCause"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Trigger? EventCause { get; set; }
            [JsonProperty("eventAction"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public Notification? EventAction { get; set; }
        }

        /// <summary>
        /// Has the same members as ObservationRemovedEvent; only its place in TellMeWhenEvent and
        /// its eventType value tell the two apart.
        /// </summary>
        public class ObservationErrorEvent
        {
            [JsonProperty("observationId")]
            public string ObservationId;
            [JsonProperty("observer")]
            public string Observer;
            [JsonProperty("observed")]
            public string Observed;
            [JsonProperty("observedImAddress")]
            public string ObservedImAddress;
            [JsonProperty("observedContactId")]
            public string ObservedContactId;
            [JsonProperty("eventType"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public EventType? Type { get; set; }
        }

        public enum EventType
        {
            [System.Runtime.Serialization.EnumMember(Value = "OBSERVATION_SET")]
            ObservationSet,
            [System.Runtime.Serialization.EnumMember(Value = "OBSERVATION_REMOVED")]
            ObservationRemoved,
            [System.Runtime.Serialization.EnumMember(Value = "OBSERVATION_NOTIFICATION")]
            ObservationNotification,
            [System.Runtime.Serialization.EnumMember(Value = "OBSERVATION_ERROR")]
            ObservationError
        }
    }
}
