/*
 * Configuration entry that adds description, localized key name and type text to key and value.
 */
namespace PridaLor.Connector.Dto
{
    public class ConfigurationPropertyDTO : KeyValuePair
    {

        public string description { get; set; }

        public string localizedKeyName { get; set; }

        public string type { get; set; }
    }

}
