/*
 * Maps trigger kinds to uppercase wire strings, such as Media to "MEDIA". Presence is 0, so an
 * unset Trigger reads as Presence, not Unknown.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using NLog;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public enum Trigger
    {
        [EnumMember(Value = "PRESENCE")]
        Presence,
        [EnumMember(Value = "MEDIA")]
        Media,
        [EnumMember(Value = "UNKNOWN")]
        Unknown
    }
}
