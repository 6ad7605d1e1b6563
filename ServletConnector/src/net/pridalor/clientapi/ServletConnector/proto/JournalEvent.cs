/*
 * Describes a journal change notification. Type, which is ADDED, DELETED or UPDATED, pairs with
 * one of three payload fields: one added JournalEntry, an array of changed entries, or only the
 * record ids of deleted entries. Nothing in the class ties Type to whichever field is populated.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    /// <summary>
    /// Class for Journal Event.
    /// </summary>
    public class JournalEvent
    {
        [JsonProperty(PropertyName = "addedEvent")]
        public JournalAdded AddedEvent;

        [JsonProperty(PropertyName = "updatedEvent")]
        public JournalUpdated UpdatedEvent;

        [JsonProperty(PropertyName = "deletedEvent")]
        public JournalDeleted DeletedEvent;

        /// <summary>
        /// Nullable, so an event without "type" reads as null rather than as Added, the member with
        /// value 0.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public EventType? Type { get; set; }

        public class JournalAdded
        {
            [JsonProperty(PropertyName = "addedEntry")]
            public JournalEntry AddedEntry;
        }

        public class JournalUpdated
        {
            [JsonProperty(PropertyName = "changedEntry")]
            public JournalEntry[] ChangedEntry;
        }

        public class JournalDeleted
        {
            [JsonProperty(PropertyName = "recordIds")]
            public string[] RecordIds;
        }

        public enum EventType
        {
            [EnumMember(Value = "ADDED")]
            Added,
            [EnumMember(Value = "DELETED")]
            Deleted,
            [EnumMember(Value = "UPDATED")]
            Updated
        }
    }
}
