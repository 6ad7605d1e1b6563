/*
 * Adds the web connector user properties reply to the common status fields.
 */
using PridaLor.Connector.Dto;

namespace PridaLor.Connector.Dto
{
    public class GetWebConnectorUserPropertiesResultArgs : ServiceResultArgs
    {
        public GetWebConnectorUserPropertiesReply WebConnectorUserProperties { get; set; }
    }
}
