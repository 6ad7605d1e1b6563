/*
 * Servlet JSON shapes for conference notices, mail content, call snapshots, web conference and
 * screen-sharing notices, and the list of conference bridges. CallInfo bundles the calls and
 * conferences of one device with the services it permits, reusing Call and Conference. Lowercase
 * property names are the JSON keys, except where a JsonProperty attribute maps a different name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace net.pridalor.clientapi.ServletConnector.proto
{
    public class ConferenceInfo
    {
        /// <summary>
        /// cause travels as its enum name here; WebConferenceInfo.cause below has no such
        /// attribute.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ConferenceCause cause { get; set; }
        public string conferenceId { get; set; }
        public string title { get; set; }
        public UserInfo creator { get; set; }
        /// <summary>
        /// startTime is a string while realStartTime and duration are ints; no conversion between
        /// them happens here.
        /// </summary>
        public string startTime { get; set; }
        public bool readOnly { get; set; }
        public string pin { get; set; }
        public int duration { get; set; }
        public int realStartTime { get; set; }
    }

    public class MailContent
    {
        public string subject { get; set; }
        /// <summary>
        /// body is an array of strings rather than one block of text.
        /// </summary>
        public string[] body { get; set; }
    }

    public class CallInfo
    {
        public string device { get; set; }
        /// <summary>
        /// Holds arrays of Call and Conference, the same types the servlet sends on their own.
        /// </summary>
        public Call[] calls { get; set; }
        public Conference[] conferences { get; set; }
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public PermittedService[] servicePermitted { get; set; }
    }

    public class WebConferenceInfo
    {
        public string conferenceId { get; set; }
        public ConferenceCause cause { get; set; }
        public string creatorId { get; set; }
        public string contactIdCreator { get; set; }
    }

    public class ScreenSharing
    {
        public string conferenceId { get; set; }
        public string bridgeNumber { get; set; }
        public string pin { get; set; }
        /// <summary>
        /// state has no converter attribute, unlike the enum fields in Call.
        /// </summary>
        public ScreenSharingState1To1 state { get; set; }
        public string creatorId { get; set; }
        public string contactIdCreator { get; set; }
        public string encryptedConferenceId { get; set; }
        public string presenterId { get; set; }

    }

    public class ConferenceBridges
    {
        /// <summary>
        /// The JsonProperty attribute maps the key "confBridges" onto the PascalCase property;
        /// changing the attribute string breaks reading it.
        /// </summary>
        [JsonProperty(PropertyName = "confBridges")]
        public string[] ConfBridges { get; set; }
    }
}
