using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    /// <summary>
    /// The rulebook contains all configured rules for the user. The rules are organised in a rule tree.
    /// </summary>
    public class RuleBook
    {
        /// <summary>
        /// List of profiles.
        /// </summary>
        [JsonProperty(PropertyName = "profiles")]
        public RuleProfile[] Profiles;

        /// <summary>
        /// List of Rooted Rules trees.
        /// </summary>
        [JsonProperty(PropertyName = "ruleCards")]
        public RuleCard[] RuleCards;

        /// <summary>
        /// List of active root rules.
        /// </summary>
        [JsonProperty(PropertyName = "activeRules")]
        public RuleCardReference[] ActiveRules;
    }
}
