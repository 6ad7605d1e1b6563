/*
 * Groups the request shapes for journal queries. SearchFilter selects entries by FilterType with
 * offset, result-count and sort fields, and GetJournalEntriesByContactIds selects entries by a
 * list of contact ids. Both use SortOrder, which StringEnumConverter writes as "ASCENDING" or
 * "DESCENDING". JournalAction itself has no members and only contains these types.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    /// <summary>
    /// Class for Journal actions.
    /// </summary>
    public class JournalAction
    {
        public class SearchFilter
        {
            /// <summary>
            /// All SearchFilter members are nullable, so unset ones stay null. Whether those nulls
            /// are written or left out depends on the serializer settings the caller uses.
            /// </summary>
            [JsonProperty(PropertyName = "type")]
            [JsonConverter(typeof(StringEnumConverter))]
            public FilterType? Type { get; set; }


            [JsonProperty(PropertyName = "offset")]
            public int? Offset { get; set; }


            [JsonProperty(PropertyName = "maxResults")]
            public int? MaxResults { get; set; }


            [JsonProperty(PropertyName = "sortByCreatedTime")]
            [JsonConverter(typeof(StringEnumConverter))]
            public SortOrder? SortByCreatedTime { get; set; }

            [JsonProperty(PropertyName = "modRec")]
            public int? ModRec { get; set; }
        }

        public class GetJournalEntriesByContactIds
        {
            /// <summary>
            /// A null ContactIds is written as null or omitted under those same settings, while an
            /// empty array is sent as [].
            /// </summary>
            [JsonProperty(PropertyName = "contactIds")]
            public string[] ContactIds { get; set; }


            [JsonProperty(PropertyName = "maxResults")]
            public int? MaxResults { get; set; }

            [JsonProperty(PropertyName = "modRec")]
            public int? ModRec { get; set; }


            [JsonProperty(PropertyName = "sortByCreatedTime")]
            [JsonConverter(typeof(StringEnumConverter))]
            public SortOrder? SortByCreatedTime { get; set; }

        }

        public enum FilterType
        {
            [EnumMember(Value = "MISSED")]
            Missed,

            [EnumMember(Value = "OUTGOING")]
            Outgoing,

            [EnumMember(Value = "INCOMING")]
            Incoming,

            [EnumMember(Value = "ALL")]
            All,

            [EnumMember(Value = "CONF_PARTICIPANT")]
            ConfParticipant
        }

        public enum SortOrder
        {
            [EnumMember(Value = "ASCENDING")]
            Ascending,

            [EnumMember(Value = "DESCENDING")]
            Descending
        }
    }
}
