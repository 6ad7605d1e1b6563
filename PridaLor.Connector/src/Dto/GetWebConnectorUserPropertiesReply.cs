/*
 * Web connector validity flag plus its configuration properties, each with description and type.
 */
using PridaLor.Connector.Dto;

namespace PridaLor.Connector.Dto
{
    public class GetWebConnectorUserPropertiesReply
    {
        public bool connectorValid { get; set; }
        public ConfigurationPropertyDTO[] properties { get; set; }
    }
}
