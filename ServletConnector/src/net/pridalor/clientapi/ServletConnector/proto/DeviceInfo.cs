/*
 * Servlet JSON shapes for device state, the FastViewer version and team calls. TeamCallInfo lists
 * TeamCalls, each naming a caller and a called TeamCallUser with number, internal number, display
 * and contact details. Device state travels as its enum name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace net.pridalor.clientapi.ServletConnector.proto
{
    public class DeviceInfo
    {
        public string device { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public DeviceState state { get; set; }
    }

    public class FastViewer
    {
        public string version { get; set; }
    }

    public class TeamCallUser
    {
        public string number { get; set; }
        public string intNumber { get; set; }
        public string display { get; set; }
        public string contactId { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
    }

    public class TeamCall
    {
        public string id { get; set; }
        public TeamCallUser caller { get; set; }
        public TeamCallUser called { get; set; }
    }

    public class TeamCallInfo
    {
        public TeamCall[] calls { get; set; }
    }
}
