/*
 * JSON shape of one call as reported by the servlet, read and written with Newtonsoft.Json. The
 * lowercase property names match the JSON keys directly, and the SuppressMessage attribute keeps
 * the naming analyzer from flagging them. Enum-typed members carry StringEnumConverter, so device
 * type, state, direction and each permitted service travel as their enum names instead of numbers.
 * The B and C groups of fields each pair a device number, an internal number and a contact id.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace net.pridalor.clientapi.ServletConnector.proto
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class Call
    {
        public string connectionId { get; set; }
        public string devB { get; set; }
        public string intDevB { get; set; }
        public string contactDevB { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public DeviceType typeDevB { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public CallState state { get; set; }
        /// <summary>
        /// Nullable, so a missing or null direction stays null instead of defaulting to the first
        /// enum member.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public Direction? direction { get; set; }
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public PermittedService[] servicePermitted { get; set; }
        /// <summary>
        /// Both times are nullable longs, so an absent key stays null rather than becoming 0.
        /// </summary>
        public long? startTime { get; set; }
        public long? displayRetainTime { get; set; }
        public string device { get; set; }
        public bool active { get; set; }
        public bool visible { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string devC { get; set; }
        public string intDevC { get; set; }
        public string contactDevC { get; set; }

        /// <summary>
        /// Builds a one-line summary of labelled name: value pairs for logging.
        /// </summary>
        public override string ToString()
        {
            return string.Format("connectionId: {0}, devB: {1}, intDevB: {2}, contactDevB: {3}, typeDevB: {4}, state: {5}, direction: {6}, servicePermitted: {7}, startTime: {8}, displayRetainTime: {9}, device: {10}, visible: {11}, firstName: {12}, lastName: {13}, devC: {14}, intDevC: {15}, contactDevC: {16}",
                connectionId, devB, intDevB, contactDevB, typeDevB, state, direction, servicePermitted, startTime, displayRetainTime, device, visible, firstName, lastName, devC, intDevC, contactDevC);
        }
    }
}
