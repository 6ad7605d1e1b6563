/*
 * Models a user's device setup as exchanged in JSON. PreferredDeviceSettings holds the inbound and
 * outbound picks plus a full list, each a Device record, and NamedDeviceList groups Device records
 * under an id and a name. Newtonsoft.Json maps every member through the key given in its
 * JsonProperty attribute. Every non-string Device member is nullable, so a key missing from the
 * JSON leaves the member null rather than false or zero, and a reader can tell an unset value from
 * an explicit one.
 */
using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class PreferredDeviceSettings
    {
        /// <summary>
        /// The preferred devices are separate Device objects, not indexes into DeviceList, so the
        /// JSON carries their full data again.
        /// </summary>
        [JsonProperty("inBoundPreferredDevice")]
        public Device InBoundPreferredDevice { get; set; }
        [JsonProperty("outBoundPreferredDevice")]
        public Device OutBoundPreferredDevice { get; set; }
        [JsonProperty("deviceList")]
        public Device[] DeviceList { get; set; }
    }

    public class Device
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("address")]
        public string Address { get; set; }
        /// <summary>
        /// StringEnumConverter reads and writes the EnumMember text, so DeviceType.BusinessPhone
        /// travels as "BUSINESS_PHONE", and a string that matches no member makes deserialization
        /// throw.
        /// </summary>
        [JsonProperty("type"), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DeviceType? Type { get; set; }
        [JsonProperty("deletable")]
        public bool? Deletable { get; set; }
        [JsonProperty("readOnly")]
        public bool? ReadOnly { get; set; }
        [JsonProperty("inboundOnly")]
        public bool? InboundOnly { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// Kept as a long? and passed through unchanged; no unit is applied or checked here.
        /// </summary>
        [JsonProperty("rnaTimeout")]
        public long? RnaTimeout { get; set; }
        [JsonProperty("allocated")]
        public bool? Allocated { get; set; }
        [JsonProperty("assigned")]
        public bool? Assigned { get; set; }
        [JsonProperty("associated")]
        public bool? Associated { get; set; }
        [JsonProperty("ons")]
        public bool? Ons { get; set; }
        [JsonProperty("onsable")]
        public bool? Onsable { get; set; }
        [JsonProperty("preferable")]
        public bool? Preferable { get; set; }
        [JsonProperty("preferred")]
        public bool? Preferred { get; set; }
        [JsonProperty("registered")]
        public bool? Registered { get; set; }
        [JsonProperty("subTypeNr")]
        public int? SubTypeNr { get; set; }
        [JsonProperty("technicalResourceId")]
        public string TechnicalResourceId { get; set; }
        [JsonProperty("typeNr")]
        public int? TypeNr { get; set; }
        /// <summary>
        /// Unlike NamedDeviceList.DeviceList, this holds plain strings, not Device records.
        /// </summary>
        [JsonProperty("devices")]
        public string[] Devices { get; set; }

        public enum DeviceType
        {
            [System.Runtime.Serialization.EnumMember(Value = "OSMO_AUTO_PILOT")]
            OsmoAutoPilot,
            [System.Runtime.Serialization.EnumMember(Value = "OSMO_MOBILE")]
            OsmoMobile,
            [System.Runtime.Serialization.EnumMember(Value = "OSMO_MOBILE_CELLULAR")]
            OsmoMobileCellular,
            [System.Runtime.Serialization.EnumMember(Value = "PHONE")]
            Phone,
            [System.Runtime.Serialization.EnumMember(Value = "BUSINESS_PHONE")]
            BusinessPhone,
            [System.Runtime.Serialization.EnumMember(Value = "NAMED_DEVICE_LIST")]
            NamedDeviceList,
            [System.Runtime.Serialization.EnumMember(Value = "VOICEMAIL")]
            Voicemail
        }
    }

    public class NamedDeviceList
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("deviceList")]
        public Device[] DeviceList { get; set; }
    }
}
