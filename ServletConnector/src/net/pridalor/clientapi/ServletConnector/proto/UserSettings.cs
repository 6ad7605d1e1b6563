/*
 * Defines the sections of UserSettings as JSON models: general language and location choices,
 * presence-to-device mappings, presence privacy with its allow, block and prompt lists, and
 * notification options. Newtonsoft.Json maps members by their JsonProperty keys, and the enum
 * members marked with StringEnumConverter travel as their EnumMember strings.
 */
using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class GeneralSettings
    {
        /// <summary>
        /// Language is a separate string; nothing here checks that it appears in
        /// AvailableLanguages.
        /// </summary>
        [JsonProperty("availableLanguages")]
        public string[] AvailableLanguages { get; set; }
        [JsonProperty("language")]
        public string Language { get; set; }
        [JsonProperty("location")]
        public string Location { get; set; }
        [JsonProperty("voicemailConfigurationUrl")]
        public string VoicemailConfigurationUrl { get; set; }
    }

    public class DeviceSettings
    {
        [JsonProperty("presenceDeviceMapping")]
        public PresenceToDeviceMapping[] PresenceDeviceMapping { get; set; }

        /// <summary>
        /// Device is a plain string here, not a Device record, and Type only tags it as PREFDEVICE
        /// or DEVICELIST; nothing here parses it.
        /// </summary>
        public class PresenceToDeviceMapping
        {
            /// <summary>
            /// UserPresenceState has no converter attribute and is not nullable, so its wire form
            /// depends on that type.
            /// </summary>
            [JsonProperty("presenceState")]
            public UserPresenceState PresenceState { get; set; }
            [JsonProperty("device")]
            public string Device { get; set; }
            [JsonProperty("type"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public DeviceType? Type { get; set; }

            public enum DeviceType
            {
                [System.Runtime.Serialization.EnumMember(Value = "PREFDEVICE")]
                Prefdevice,
                [System.Runtime.Serialization.EnumMember(Value = "DEVICELIST")]
                Devicelist
            }            
        }
    }

    public class PresenceSettings
    {
        /// <summary>
        /// Privacy is a single setting of ALLOW, BLOCK or PROMPT. The three lists below are held
        /// separately, and nothing here stops one contact from appearing in several of them.
        /// </summary>
        [JsonProperty("privacy"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public PrivacySetting? Privacy { get; set; }
        [JsonProperty("whiteList")]
        public PresenceDto[] WhiteList { get; set; }
        [JsonProperty("blackList")]
        public PresenceDto[] BlackList { get; set; }
        [JsonProperty("promptList")]
        public PresenceDto[] PromptList { get; set; }
        [JsonProperty("stateAtLogin")]
        public UserPresenceState StateAtLogin { get; set; }
        [JsonProperty("stateAtLogout")]
        public UserPresenceState StateAtLogout { get; set; }

        public class PresenceDto
        {
            /// <summary>
            /// On serialization the keys presenceuid and imaddress are written in lower case.
            /// </summary>
            [JsonProperty("presenceuid")]
            public string Presenceuid { get; set; }
            [JsonProperty("imaddress")]
            public string Imaddress { get; set; }
            [JsonProperty("contactId")]
            public string ContactId { get; set; }
        }

        public enum PrivacySetting
        {
            [System.Runtime.Serialization.EnumMember(Value = "ALLOW")]
            Allow,
            [System.Runtime.Serialization.EnumMember(Value = "BLOCK")]
            Block,
            [System.Runtime.Serialization.EnumMember(Value = "PROMPT")]
            Prompt
        }
    }

    public class NotificationSettings
    {
        [JsonProperty("journalNotificationsEnabled")]
        public bool? JournalNotificationsEnabled { get; set; }
        [JsonProperty("mailRecipientAddress")]
        public string MailRecipientAddress { get; set; }
    }
}
