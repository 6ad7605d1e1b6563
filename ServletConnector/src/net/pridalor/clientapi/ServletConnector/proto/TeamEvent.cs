/*
 * Describes a team notification in JSON. TeamEvent carries a Type discriminator beside one field
 * per event kind, and Newtonsoft.Json fills whichever of those keys the payload contains while the
 * rest stay null. The member and admin-notification events nest their own enums, which are
 * converted to and from the strings named in the EnumMember attributes. The event bodies are
 * public fields while the Type members are properties, and Newtonsoft.Json serializes both.
 */
using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class TeamEvent
    {
        [JsonProperty("declinedPromptEvent")]
        public DeclinedPrompt DeclinedPromptEvent;
        [JsonProperty("memberEvent")]
        public MemberEvent MemberChangeEvent;
        /// <summary>
        /// The global:: prefix is needed because, inside this namespace, a bare net would resolve
        /// to ServletConnector.net rather than to the top-level net namespace that holds
        /// TeamCallInfo.
        /// </summary>
        [JsonProperty("teamCallInfo")]
        public global::net.pridalor.clientapi.ServletConnector.proto.TeamCallInfo TeamCallInfoEvent;
        [JsonProperty("teamUpdateEvent")]
        public TeamUpdate TeamUpdateEvent;
        [JsonProperty("notifyAdminAboutMemberEvent")]
        public NotifyAdminAboutMember NotifyAdminAboutMemberEvent;
        [JsonProperty("type"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public EventType? Type { get; set; }

        /// <summary>
        /// Content is an array here, whereas NotifyAdminAboutMember carries a single Content.
        /// </summary>
        public class MemberEvent
        {
            [JsonProperty("content")]
            public Content[] Content;
            [JsonProperty("type"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public MemberEventType? Type { get; set; }

            public enum MemberEventType
            {
                [System.Runtime.Serialization.EnumMember(Value = "ADDED")]
                Added,
                [System.Runtime.Serialization.EnumMember(Value = "REMOVED")]
                Removed,

                // the names the servlet services handle
                [System.Runtime.Serialization.EnumMember(Value = "MEMBERINVITED")]
                MEMBERINVITED
            }
        }

        public class TeamUpdate
        {
            [JsonProperty("team")]
            public Team Team;
        }

        public class NotifyAdminAboutMember
        {
            [JsonProperty("member")]
            public Member Member;
            [JsonProperty("content")]
            public Content Content;
            [JsonProperty("type"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public MemberEventType? Type { get; set; }

            /// <summary>
            /// This enum is separate from MemberEvent.MemberEventType and has no MEMBERINVITED, so
            /// that string fails to deserialize here.
            /// </summary>
            public enum MemberEventType
            {
                [System.Runtime.Serialization.EnumMember(Value = "ADDED")]
                Added,
                [System.Runtime.Serialization.EnumMember(Value = "REMOVED")]
                Removed
            }
        }

        /// <summary>
        /// The values match the event fields by name, for example TEAM_UPDATE beside
        /// teamUpdateEvent, but nothing in these classes links the two.
        /// </summary>
        public enum EventType
        {
            [System.Runtime.Serialization.EnumMember(Value = "DECLINED_PROMPT")]
            DeclinedPrompt,
            [System.Runtime.Serialization.EnumMember(Value = "MEMBER")]
            Member,
            [System.Runtime.Serialization.EnumMember(Value = "TEAM_UPDATE")]
            TeamUpdate,
            [System.Runtime.Serialization.EnumMember(Value = "TEAM_CALL_INFO")]
            TeamCallInfo,
            [System.Runtime.Serialization.EnumMember(Value = "NOTIFY_ADMIN_ABOUT_MEMBER")]
            NotifyAdminAboutMember
        }
    }
}
