/*
 * Pairs a time zone id with its offset, both kept as unparsed JSON strings.
 */
using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public class TimeZoneData
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("offset")]
        public string Offset { get; set; }
    }
}
