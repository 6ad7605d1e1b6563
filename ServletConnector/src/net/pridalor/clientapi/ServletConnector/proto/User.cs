/*
 * Holds a user's profile as read from JSON: identity and contact strings, presence state, device
 * preferences, feature flags, capabilities and free-form configuration entries. Newtonsoft.Json
 * maps each member by its JsonProperty key, and the nullable flags and counts stay null when their
 * key is absent. UserSettings bundles the general, device, presence and notification sections
 * declared in the same namespace.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class User
    {
        [JsonProperty("userId")]
        public string UserId { get; set; }
        [JsonProperty("lastname")]
        public string Lastname { get; set; }
        [JsonProperty("firstname")]
        public string Firstname { get; set; }
        [JsonProperty("contactId")]
        public string ContactId { get; set; }
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
        [JsonProperty("mailAddress")]
        public string MailAddress { get; set; }
        [JsonProperty("homeEmail")]
        public string HomeEmail { get; set; }
        [JsonProperty("imAddress")]
        public string ImAddress { get; set; }
        /// <summary>
        /// Serialization writes the keys exactly as given, for example businessphone and homephone
        /// in lower case.
        /// </summary>
        [JsonProperty("businessphone")]
        public string Businessphone { get; set; }
        [JsonProperty("homephone")]
        public string Homephone { get; set; }
        [JsonProperty("mobilephone")]
        public string Mobilephone { get; set; }
        [JsonProperty("fax")]
        public string Fax { get; set; }
        [JsonProperty("comment")]
        public string Comment { get; set; }
        [JsonProperty("company")]
        public string Company { get; set; }
        [JsonProperty("department")]
        public string Department { get; set; }
        [JsonProperty("location")]
        public string Location { get; set; }
        [JsonProperty("url")]
        public string Url { get; set; }
        [JsonProperty("building")]
        public string Building { get; set; }
        /// <summary>
        /// Unlike the enum members elsewhere in this class, State has no converter attribute and is
        /// not nullable.
        /// </summary>
        [JsonProperty("state")]
        public PresenceState State { get; set; }
        /// <summary>
        /// Reuses the PreferredDeviceSettings model, including its nullable Device flags.
        /// </summary>
        [JsonProperty("prefDeviceSettings")]
        public PreferredDeviceSettings PrefDeviceSettings { get; set; }
        [JsonProperty("hasVoiceMail")]
        public bool? HasVoiceMail { get; set; }
        [JsonProperty("profiles")]
        public string[] Profiles { get; set; }
        [JsonProperty("forwardingActivated")]
        public bool? ForwardingActivated { get; set; }
        [JsonProperty("webConfAvailable")]
        public bool? WebConfAvailable { get; set; }
        [JsonProperty("extendedConfig")]
        public ExtendedConfiguration ExtendedConfig { get; set; }
        /// <summary>
        /// ItemConverterType applies StringEnumConverter to each array element, so [Logout] travels
        /// as ["LOGOUT"], and a single unknown capability string fails deserialization of the whole
        /// User.
        /// </summary>
        [JsonProperty("capabilities", ItemConverterType = typeof(StringEnumConverter))]
        public Capability[] Capabilities { get; set; }
        [JsonProperty("voiceMailNumber")]
        public string VoiceMailNumber { get; set; }
        [JsonProperty("calloutAllowed")]
        public bool? CalloutAllowed { get; set; }        
        /// <summary>
        /// A nullable count of days; no range is checked here.
        /// </summary>
        [JsonProperty("chatHistoryMaxRetrievableDays")]
        public int? ChatHistoryMaxRetrievableDays { get; set; }

        public enum Capability
        {
            [System.Runtime.Serialization.EnumMember(Value = "LOGOUT")]
            Logout,
            [System.Runtime.Serialization.EnumMember(Value = "CHANGE_PASSWORD")]
            ChangePassword
        }
    }

    public class ExtendedConfiguration
    {
        /// <summary>
        /// This is an array of key and value pairs, not a dictionary, so duplicate keys survive as
        /// separate entries and the order is kept as received.
        /// </summary>
        [JsonProperty("configEntries")]
        public ConfigEntry[] ConfigEntries { get; set; }

        public class ConfigEntry
        {
            [JsonProperty("key")]
            public string Key { get; set; }
            [JsonProperty("value")]
            public string Value { get; set; }
        }
    }

    /// <summary>
    /// Each section is independent and stays null when its key is missing.
    /// </summary>
    public class UserSettings
    {
        [JsonProperty("generalSettings")]
        public GeneralSettings GeneralSettings { get; set; }
        [JsonProperty("deviceSettings")]
        public DeviceSettings DeviceSettings { get; set; }
        [JsonProperty("presenceSettings")]
        public PresenceSettings PresenceSettings { get; set; }
        [JsonProperty("notificationSettings")]
        public NotificationSettings NotificationSettings { get; set; }
    }
}
