/*
 * Maps notification kinds to uppercase wire strings, such as Call to "CALL". Unknown is last, so
 * an unset Notification is Message (0).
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
    public enum Notification
    {
        [EnumMember(Value = "MESSAGE")]
        Message,
        [EnumMember(Value = "CALL")]
        Call,
        [EnumMember(Value = "UNKNOWN")]
        Unknown
    }
}
