/*
 * Maps service kinds to uppercase wire strings through EnumMember. Callcontrol is written as
 * "CALLCONTROL" with no separator, so renaming the member alone leaves the wire text as it is.
 * Contact is 0, the default.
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
    public enum ServiceType
    {
        [EnumMember(Value = "CONTACT")]
        Contact,
        [EnumMember(Value = "JOURNAL")]
        Journal,
        [EnumMember(Value = "PRESENCE")]
        Presence,
        [EnumMember(Value = "CALLCONTROL")]
        Callcontrol,
        [EnumMember(Value = "DOMAIN")]
        Domain,
        [EnumMember(Value = "VOICEMAIL")]
        Voicemail
    }

}
