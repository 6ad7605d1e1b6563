using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    /// <summary>
    /// A profile defines a specific set of rules. Which profile is actually in use is determined by the activation mechanisms of the presence status server. 
    /// The system will always use the profile present under the Presence Status Item.
    /// </summary>
    public class RuleProfile
    {
        /// <summary>
        /// The profile's id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id;

        /// <summary>
        /// The display name used for webclient
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name;

        /// <summary>
        /// Set of rule trees, that are used by this profile
        /// </summary>
        [JsonProperty(PropertyName = "ruleCards")]
        public RuleCard[] RuleCards;

        /// <summary>
        /// Presence state for webclient Mapping:
        /// <code>
        /// none -> unknown (fallback)
        /// = available
        /// available -> available
        /// avail-onlycall -> avail-onlyInternalCall
        /// avail-noIm -> avail-noIM
        /// avail-busy -> available
        /// dnd -> busy
        /// away -> away
        /// autoAway -> away
        /// socialAway -> away
        /// notLoggedIn -> not-logged-in
        /// rtt-basic -> available-RTT-basic
        /// rtt-full -> available-RTT-full
        /// ring-yes -> available
        /// ring-safe -> busy
        /// portal -> portal
        /// </code>
        /// </summary>
        [JsonProperty(PropertyName = "presenceStatus")]
        public string PresenceStatus;
        
        /// <summary>
        /// Indicates whether it is active
        /// </summary>
        [JsonProperty(PropertyName = "active")]
        public bool? Active { get; set; }
        
        /// <summary>
        /// Supported only for wilds profiles
        /// </summary>
        [JsonProperty(PropertyName = "isEACockpitProfile")]
        public bool? IsEaCockpitProfile { get; set; }
    }
}
