/*
 * Maps log levels to lowercase wire strings through EnumMember, so Finest is written as "finest".
 * By declaration order, Error is 0 and Finest is 3.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using NLog;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    public enum Level
    {
        [EnumMember(Value = "error")]
        Error,
        [EnumMember(Value = "info")]
        Info,
        [EnumMember(Value = "debug")]
        Debug,
        [EnumMember(Value = "finest")]
        Finest
    }
}
