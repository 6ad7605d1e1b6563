/*
 * Carries a JSON message as two plain strings, "type" and "message", mapped through
 * Newtonsoft.Json attributes.
 */
using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class GenericMessage
    {
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
