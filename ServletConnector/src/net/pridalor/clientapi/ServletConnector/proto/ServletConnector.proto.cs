/*
 * Declares the JSON data contracts exchanged with the servlet services: contact connectors and
 * contact field keys, contact and connection events, error lists, configuration, system status,
 * passphrase policy, HTTP progress reports, and instant-messaging chat requests and responses.
 * None of the types hold logic. Newtonsoft.Json maps each member to the wire name in its
 * JsonProperty attribute, and StringEnumConverter writes marked enums as the string in their
 * EnumMember value. Request and response classes share identifiers such as participantId and
 * groupChatId, and the chat history pairs carry nextPageIndex in both directions. ContactEvent,
 * HttpProgressEvent and InstantMessagingAction.Action act as envelopes with one optional member
 * per payload kind.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
    /// <summary>
    /// Describes one connector by ids, display name, access mode and type. Both enum properties are
    /// nullable, so a missing or null key stays null instead of falling back to the first members,
    /// Read and Personal.
    /// </summary>
    public class ContactConnector
    {
        /// <summary>
        /// With StringEnumConverter the wire strings are the EnumMember values, so only "READ" and
        /// "WRITE" are accepted. Deserializing any other string throws, so a new server value needs
        /// a new member here.
        /// </summary>
        public enum Mode
        {
            [EnumMember(Value = "READ")]
            Read,
            [EnumMember(Value = "WRITE")]
            Write
        }

        /// <summary>
        /// Inside ContactConnector the bare name Type refers to this enum, not System.Type, so code
        /// in this class that needs the reflection type must qualify it.
        /// </summary>
        public enum Type
        {
            [EnumMember(Value = "PERSONAL")]
            Personal,
            [EnumMember(Value = "PUBLIC")]
            Public,
            [EnumMember(Value = "GROUP")]
            Group,

            // the names the servlet services handle
            [EnumMember(Value = "CALL_EVENTLIST")]
            CALL_EVENTLIST
        }

        [JsonProperty(PropertyName = "databaseId")]
        public string DatabaseId { get; set; }

        [JsonProperty(PropertyName = "connectorId")]
        public string ConnectorId { get; set; }

        [JsonProperty(PropertyName = "displayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// The converter attribute on the property covers the nullable enum: null is written as
        /// JSON null, and a value is written as its EnumMember string, for example Mode.Write
        /// becomes "WRITE".
        /// </summary>
        [JsonProperty(PropertyName = "accessMode")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Mode? AccessMode { get; set; }

        [JsonProperty(PropertyName = "connectorType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Type? ConnectorType { get; set; }
    }

    /// <summary>
    /// Holds the exact key strings for contact fields. Several differ from their member names:
    /// LastName is "surname", the phone members are "number" through "number3", Note is "notice",
    /// Location is "locality" and Email is "mail". Look keys up through these constants, never by
    /// member name. Changing a value changes the key itself.
    /// </summary>
    public class ContactProperties
    {
        public const String FirstName = "firstname";
        public const String LastName = "surname";
        public const String ContactId = "contactid";
        public const String BusinessPhone = "number";
        public const String BusinessPhone2 = "number1";
        public const String HomePhone = "number2";
        public const String MobilePhone = "number3";
        /// <summary>
        /// Unlike the other keys this one contains a hyphen, so it cannot be reached as a plain
        /// JSON property name in generated code.
        /// </summary>
        public const String VideoPhone = "video-phone";
        public const String Fax = "fax";
        public const String Company = "company";
        public const String Department = "department";
        public const String Location = "locality";
        public const String PostalCode = "postalcode";
        public const String Building = "building";
        public const String RoomNumber = "room";
        public const String Email = "mail";
        public const String HomeEmail = "mail2";
        public const String ImAddress = "imaddress";
        public const String Comment = "comment";
        public const String Note = "notice";
        public const String WebLink = "url";
        public const String Groups = "groups";
        /// <summary>
        /// Casing differs between keys, for example "presenceState" against "presenceuid", so copy
        /// them character for character.
        /// </summary>
        public const String PresenceState = "presenceState";
        public const String PresenceUid = "presenceuid";
        public const String SourceUrl = "sourceURL";
        public const String ContactType = "contactType";
        public const String HasPicture = "hasPicture";
    }

    /// <summary>
    /// An envelope with a top-level type and one optional payload per event kind. Each nested
    /// payload also carries its own eventType key, so the kind appears at both levels.
    /// </summary>
    public class ContactEvent
    {
        /// <summary>
        /// These members are sent as their EnumMember strings. An incoming string that matches none
        /// of them makes deserialization of the whole ContactEvent throw.
        /// </summary>
        public enum EventType
        {
            [EnumMember(Value = "CONTACT_PRESENCE_CHANGE")]
            ContactPresenceChange,
            [EnumMember(Value = "CONTACT_LIST_CHANGED")]
            ContactListChanged,
            [EnumMember(Value = "CONTACT_GROUP_CHANGED")]
            ContactGroupChanged,
            [EnumMember(Value = "CONNECTION_STATUS")]
            ConnectionStatus,

            // the names the servlet services handle
            [EnumMember(Value = "STATE_CHANGED")]
            STATE_CHANGED
        }

        /// <summary>
        /// Uses public fields rather than properties. Newtonsoft serializes both the same way. The
        /// keys "presenceuid" and "imaddress" equal ContactProperties.PresenceUid and
        /// ContactProperties.ImAddress.
        /// </summary>
        public class PresenceChangedEvent
        {
            [JsonProperty(PropertyName = "presenceuid")]
            public string Presenceuid;
            [JsonProperty(PropertyName = "imaddress")] 
            public string Imaddress;
            [JsonProperty(PropertyName = "newState")] 
            public PresenceState NewState;
            [JsonProperty(PropertyName = "eventType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public EventType? Type { get; set; }
        }

        /// <summary>
        /// Names the user and the contact affected by a contact list change. Both are plain
        /// strings, with null when absent.
        /// </summary>
        public class ContactListChangedEvent
        {
            [JsonProperty(PropertyName = "userId")]
            public string UserId;
            [JsonProperty(PropertyName = "contactId")]
            public string ContactId;
            [JsonProperty(PropertyName = "eventType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public EventType? Type { get; set; }
        }

        /// <summary>
        /// Names the user and the group affected by a group change, with the same null handling as
        /// the list event.
        /// </summary>
        public class ContactGroupChangedEvent
        {
            [JsonProperty(PropertyName = "userId")]
            public string UserId; 
            [JsonProperty(PropertyName = "groupId")]
            public string GroupId; 
            [JsonProperty(PropertyName = "eventType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public EventType? Type { get; set; }
        }

        /// <summary>
        /// Area and Status are non-nullable fields, so when the keys are missing they keep the
        /// default value 0, which is Presence and ConBroken.
        /// </summary>
        public class ConnectionStatusEvent
        {
            public enum ConnectionStatusArea
            {
                [EnumMember(Value = "PRESENCE")]
                Presence
            }

            public enum ConnectionStatusType
            {
                [EnumMember(Value = "CONBROKEN")]
                ConBroken,
                [EnumMember(Value = "RECONNECTED")]
                Reconnected
            }

            [JsonProperty(PropertyName = "area")]
            public ConnectionStatusArea Area;

            [JsonProperty(PropertyName = "status")]
            public ConnectionStatusType Status;

            [JsonProperty(PropertyName = "eventType")]
            [JsonConverter(typeof(StringEnumConverter))]
            public EventType? Type { get; set; }
        }

        /// <summary>
        /// The C# field name differs from the wire key "presenceChangedEvent". Serialization goes
        /// by the attribute, so renaming the field is safe but editing the attribute is not.
        /// </summary>
        [JsonProperty(PropertyName = "presenceChangedEvent")]
        public PresenceChangedEvent PresenceChangeEvent;

        [JsonProperty(PropertyName = "contactListChangedEvent")]
        public ContactListChangedEvent ContactListChangeEvent;

        [JsonProperty(PropertyName = "contactGroupChangedEvent")]
        public ContactGroupChangedEvent ContactGroupChangeEvent;

        [JsonProperty(PropertyName = "type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public EventType? Type { get; set; }

        /// <summary>
        /// Unlike the other three payloads this one is a property, not a field. It is still read
        /// and written under the "connectionStatus" key.
        /// </summary>
        [JsonProperty(PropertyName = "connectionStatus")]
        public ConnectionStatusEvent ConnectionStatus { get; set; }

    }

    /// <summary>
    /// Wraps the error list. When "errorCodes" is absent the array stays null rather than empty, so
    /// callers must check for both null and an empty array.
    /// </summary>
    public class ErrorCode
    {
        [JsonProperty(PropertyName = "errorCodes")]
        public Error[] ErrorCodes { get; set; }
    }

    public class Error
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// KeyValuePair here is the non-generic class from this namespace. It does not clash with
        /// System.Collections.Generic.KeyValuePair&lt;TKey,TValue&gt;, because that type has two
        /// type parameters.
        /// </summary>
        [JsonProperty(PropertyName = "additionalInformation")]
        public KeyValuePair[] AdditionalInformation { get; set; }
    }

    public class KeyValuePair
    {
        [JsonProperty(PropertyName = "key")]
        public string Key { get; set; }

        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// EventType is not nullable, so a missing "eventType" key leaves its default value. Content is
    /// kept as a JRaw, its raw JSON text, and is written back verbatim on serialization.
    /// </summary>
    public class Event
    {
        [JsonProperty(PropertyName = "eventType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public EventType EventType { get; set; }

        [JsonProperty(PropertyName = "content")]
        public JRaw Content { get; set; }
    }

    /// <summary>
    /// Version and build time are kept as the strings the server sent. Nothing here parses or
    /// compares them.
    /// </summary>
    public class GeneralInformation
    {

        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }

        [JsonProperty(PropertyName = "buildTime")]
        public string BuildTime { get; set; }
    }

    /// <summary>
    /// Entries are kept as an array, not a dictionary, so duplicate keys survive in their original
    /// order. Lookups must decide which duplicate wins.
    /// </summary>
    public class ConfigurationData
    {
        public class ConfigEntry
        {
            [JsonProperty(PropertyName = "key")]
            public string Key { get; set; }

            [JsonProperty(PropertyName = "value")]
            public string Value { get; set; }

        }

        [JsonProperty(PropertyName = "configuration")]
        public ConfigEntry[] ConfigEntries { get; set; }
    }

    /// <summary>
    /// Level is nullable, so a report without a "level" key deserializes with Level null rather
    /// than a default severity.
    /// </summary>
    public class Report
    {
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
        [JsonProperty(PropertyName = "level")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Level? Level { get; set; }
    }

    /// <summary>
    /// Every member is nullable, so an absent value is different from false or 0. Status null means
    /// the value was not reported, while false was reported.
    /// </summary>
    public class ServiceStatus
    {
        [JsonProperty(PropertyName = "service")]
        public ServiceType? Service { get; set; }
        [JsonProperty(PropertyName = "status")]
        public bool? Status { get; set; }

        [JsonProperty(PropertyName = "connectedTimestamp")]
        public long? ConnectedTimestamp { get; set; }
    }

    /// <summary>
    /// Holds one ServiceStatus per array element, in the order the server sent them.
    /// </summary>
    public class SystemStatus
    {

        [JsonProperty(PropertyName = "status")]
        public ServiceStatus[] Status { get; set; }
    }

    /// <summary>
    /// Each limit is nullable, so null means the policy omits that rule, while 0 is an explicit
    /// value. The three time-related limits are long and the counts are int.
    /// </summary>
    public class PassphrasePolicy
    {
        [JsonProperty(PropertyName = "errorCode")]
        public string ErrorCode { get; set; }
        [JsonProperty(PropertyName = "lockoutTime")]
        public long? LockoutTime { get; set; }
        [JsonProperty(PropertyName = "maximumAge")]
        public long? MaximumAge { get; set; }
        [JsonProperty(PropertyName = "maximumFailedAttempts")]
        public int? MaximumFailedAttempts { get; set; }
        [JsonProperty(PropertyName = "maximumLength")]
        public int? MaximumLength { get; set; }
        [JsonProperty(PropertyName = "maximumRepeatedCharacters")]
        public int? MaximumRepeatedCharacters { get; set; }
        [JsonProperty(PropertyName = "minimumAge")]
        public long? MinimumAge { get; set; }
        [JsonProperty(PropertyName = "minimumChangedCharacters")]
        public int? MinimumChangedCharacters { get; set; }
        [JsonProperty(PropertyName = "minimumDigits")]
        public int? MinimumDigits { get; set; }
        [JsonProperty(PropertyName = "minimumLength")]
        public int? MinimumLength { get; set; }
        [JsonProperty(PropertyName = "minimumSpecialCharacters")]
        public int? MinimumSpecialCharacters { get; set; }
        [JsonProperty(PropertyName = "minimumUpperCaseCharacters")]
        public int? MinimumUpperCaseCharacters { get; set; }
        [JsonProperty(PropertyName = "passwordHistoryDepth")]
        public int? PasswordHistoryDepth { get; set; }
        [JsonProperty(PropertyName = "periodOfInactivity")]
        public int? PeriodOfInactivity { get; set; }
    }

    /// <summary>
    /// The Type property has no JsonProperty attribute, so under default settings its key is
    /// "Type". Its EnumMember attributes have no Value, so the converter writes the member names
    /// "ReceiveProgress" and "SendProgress".
    /// </summary>
    public class HttpProgressEvent
    {

        public enum EventType
        {
            [EnumMember]
            ReceiveProgress,
            [EnumMember]
            SendProgress
        }

        /// <summary>
        /// BytesTransferred is not nullable and reads as 0 when absent. TotalBytes and
        /// ProgressPercentage are nullable and stay null when the total size is not reported.
        /// </summary>
        public class ReceiveProgressEvent
        {
            [JsonProperty(PropertyName = "url")]
            public string Url { get; set; }
            [JsonProperty(PropertyName = "progressPercentage")]
            public int? ProgressPercentage { get; set; }
            [JsonProperty(PropertyName = "bytesTransferred")]
            public long BytesTransferred { get; set; }
            [JsonProperty(PropertyName = "totalBytes")]
            public long? TotalBytes { get; set; }
        }

        /// <summary>
        /// Has the same shape and null handling as ReceiveProgressEvent, but for uploads.
        /// </summary>
        public class SendProgressEvent
        {
            [JsonProperty(PropertyName = "url")]
            public string Url { get; set; }
            [JsonProperty(PropertyName = "progressPercentage")]
            public int? ProgressPercentage { get; set; }
            [JsonProperty(PropertyName = "bytesTransferred")]
            public long BytesTransferred { get; set; }
            [JsonProperty(PropertyName = "totalBytes")]
            public long? TotalBytes { get; set; }
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public EventType? Type { get; set; }

        [JsonProperty(PropertyName = "receiveProgress")]
        public ReceiveProgressEvent ReceiveProgress { get; set; }

        [JsonProperty(PropertyName = "sendProgress")]
        public SendProgressEvent SendProgress { get; set; }
    }

    /// <summary>
    /// Identifies a presence participant by presence uid, IM address and contact id. CreateChat
    /// uses it to describe the chat creator.
    /// </summary>
    public class PresenceDto
    {
        [JsonProperty(PropertyName = "presenceuid")]
        public string Presenceuid { get; set; }

        [JsonProperty(PropertyName = "imaddress")]
        public string Imaddress { get; set; }

        [JsonProperty(PropertyName = "contactId")]
        public string ContactId { get; set; }
    }

    /// <summary>
    /// Groups the payload classes for chat actions. Action holds them, and IndicateTyping is
    /// declared outside this class.
    /// </summary>
    public class InstantMessagingAction
    {
        public class CreateChat
        {
            [JsonProperty(PropertyName = "chatName")]
            public string ChatName { get; set; }

            [JsonProperty(PropertyName = "creator")]
            public PresenceDto Creator { get; set; }

            [JsonProperty(PropertyName = "participants")]
            public string[] Participants { get; set; }
        }

        public class SendMessage
        {
            [JsonProperty(PropertyName = "id")]
            public string Id { get; set; }

            [JsonProperty(PropertyName = "message")]
            public string Message { get; set; }
        }

        public class AddParticipants
        {
            [JsonProperty(PropertyName = "participants")]
            public string[] Participants { get; set; }

            [JsonProperty(PropertyName = "chatName")]
            public string ChatName { get; set; }
        }

        public class ResetUnreadMsgCounter
        {
            [JsonProperty(PropertyName = "groupChatId")]
            public string GroupChatId { get; set; }

            [JsonProperty(PropertyName = "participantId")]
            public string ParticipantId { get; set; }
        }

        /// <summary>
        /// Each property is a separate optional action payload. Properties left unset serialize as
        /// JSON null unless the serializer settings drop nulls.
        /// </summary>
        public class Action
        {
            [JsonProperty(PropertyName = "createChat")]
            public CreateChat CreateChat { get; set; }

            [JsonProperty(PropertyName = "indicateTyping")]
            public IndicateTyping IndicateTyping { get; set; }

            [JsonProperty(PropertyName = "sendMessage")]
            public SendMessage SendMessage { get; set; }

            [JsonProperty(PropertyName = "addParticipants")]
            public AddParticipants AddParticipants { get; set; }

            [JsonProperty(PropertyName = "resetUnreadMsgCounter")]
            public ResetUnreadMsgCounter ResetUnreadMsgCounter { get; set; }
        }
    }

    /// <summary>
    /// The enum takes the name Status, so the property is named CurrentStatus. C# does not allow a
    /// member and a nested type with the same name in one class.
    /// </summary>
    public class IndicateTyping
    {
        public enum Status
        {
            [EnumMember(Value = "TYPING")] Typing,
            [EnumMember(Value = "PAUSED")] Paused
        };

        [JsonProperty(PropertyName = "status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Status? CurrentStatus { get; set; }
    }

    /// <summary>
    /// StartDate and UnreadMsgCounter are not nullable, so an entry without them reads as 0. Teaser
    /// holds the ChatContent shown as a preview.
    /// </summary>
    public class ChatListEntry
    {
        [JsonProperty(PropertyName = "startDate")]
        public long StartDate { get; set; }

        [JsonProperty(PropertyName = "participants")]
        public string[] Participants { get; set; }

        [JsonProperty(PropertyName = "groupChatId")]
        public string GroupChatId { get; set; }

        [JsonProperty(PropertyName = "groupChatName")]
        public string GroupChatName { get; set; }

        [JsonProperty(PropertyName = "teaser")]
        public ChatContent Teaser { get; set; }

        [JsonProperty(PropertyName = "unreadMsgCounter")]
        public int UnreadMsgCounter { get; set; }
    }

    /// <summary>
    /// When the keys are missing, Deleted reads as false and DateDeleted as 0, so a 0 date cannot
    /// be told apart from an absent one.
    /// </summary>
    public class ChatContent
    {
        [JsonProperty(PropertyName = "messageId")]
        public string MessageId { get; set; }

        [JsonProperty(PropertyName = "date")]
        public long Date { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "attachment")]
        public ChatAttachmentContent Attachment { get; set; }

        [JsonProperty(PropertyName = "deleted")]
        public bool Deleted { get; set; }

        [JsonProperty(PropertyName = "dateDeleted")]
        public long DateDeleted { get; set; }
    }

    /// <summary>
    /// All numeric and boolean members are non-nullable, so they are always sent. An unset request
    /// sends nextPageIndex 0, pageSize 0 and reverseSort false.
    /// </summary>
    public class ChatHistoryListRequest
    {
        [JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }

        [JsonProperty(PropertyName = "groupChatId")]
        public string GroupChatId { get; set; }

        [JsonProperty(PropertyName = "nextPageIndex")]
        public long NextPageIndex { get; set; }

        [JsonProperty(PropertyName = "pageSize")]
        public int PageSize { get; set; }

        [JsonProperty(PropertyName = "reverseSort")]
        public bool ReverseSort { get; set; }
    }

    /// <summary>
    /// NextPageIndex has the same key and type as in the request, so its value can be copied into
    /// the next ChatHistoryListRequest.
    /// </summary>
    public class ChatHistoryListResponse
    {
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }

        [JsonProperty(PropertyName = "groupChatId")]
        public string GroupChatId { get; set; }

        [JsonProperty(PropertyName = "chatHistory")]
        public ChatListEntry[] ChatHistory { get; set; }

        [JsonProperty(PropertyName = "nextPageIndex")]
        public long NextPageIndex { get; set; }

        [JsonProperty(PropertyName = "totalUnreadMsgCounter")]
        public int TotalUnreadMsgCounter { get; set; }
    }

    /// <summary>
    /// Has the same fields and defaults as ChatHistoryListRequest, but asks for message contents
    /// instead of chat list entries.
    /// </summary>
    public class ChatHistoryContentsRequest
    {
        [JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }

        [JsonProperty(PropertyName = "groupChatId")]
        public string GroupChatId { get; set; }

        [JsonProperty(PropertyName = "nextPageIndex")]
        public long NextPageIndex { get; set; }

        [JsonProperty(PropertyName = "pageSize")]
        public int PageSize { get; set; }

        [JsonProperty(PropertyName = "reverseSort")]
        public bool ReverseSort { get; set; }
    }

    /// <summary>
    /// Content holds the messages as ChatContent items. NextPageIndex pages the same way as in the
    /// list response.
    /// </summary>
    public class ChatHistoryContentsResponse
    {
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }

        [JsonProperty(PropertyName = "groupChatId")]
        public string GroupChatId { get; set; }

        [JsonProperty(PropertyName = "content")]
        public ChatContent[] Content { get; set; }

        [JsonProperty(PropertyName = "nextPageIndex")]
        public long NextPageIndex { get; set; }

        [JsonProperty(PropertyName = "maxRetrievableDays")]
        public int MaxRetrievableDays { get; set; }
    }

    /// <summary>
    /// FileSize is an int, so sizes above 2,147,483,647 bytes do not fit. For example, a 3 GB file
    /// (3,221,225,472 bytes) cannot be stored in this field.
    /// </summary>
    public class ChatAttachmentRequest
    {
        [JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }

        [JsonProperty(PropertyName = "groupChatId")]
        public string GroupChatId { get; set; }

        [JsonProperty(PropertyName = "fileName")]
        public string FileName { get; set; }

        [JsonProperty(PropertyName = "fileSize")]
        public int FileSize { get; set; }

        [JsonProperty(PropertyName = "contentType")]
        public string ContentType { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// The response names the chat and carries the URL for uploading the file described in the
    /// request.
    /// </summary>
    public class ChatAttachmentResponse
    {
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }

        [JsonProperty(PropertyName = "groupChatId")]
        public string GroupChatId { get; set; }

        [JsonProperty(PropertyName = "uploadUrl")]
        public string UploadUrl { get; set; }
    }

    /// <summary>
    /// Names only the participant or group chat whose attachments are listed.
    /// </summary>
    public class ChatAttachmentListRequest
    {
        [JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }

        [JsonProperty(PropertyName = "groupChatId")]
        public string GroupChatId { get; set; }
    }

    /// <summary>
    /// Size is an int, with the same 2,147,483,647 byte ceiling as ChatAttachmentRequest.FileSize.
    /// </summary>
    public class ChatAttachmentContent
    {
        [JsonProperty(PropertyName = "fileName")]
        public string FileName { get; set; }

        [JsonProperty(PropertyName = "contentType")]
        public string ContentType { get; set; }

        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }

        [JsonProperty(PropertyName = "size")]
        public int Size { get; set; }

        [JsonProperty(PropertyName = "date")]
        public long Date { get; set; }
    }

    /// <summary>
    /// Attachments is null when the key is absent, so check it before iterating.
    /// </summary>
    public class ChatAttachmentListResponse
    {
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }

        [JsonProperty(PropertyName = "groupChatId")]
        public string GroupChatId { get; set; }

        [JsonProperty(PropertyName = "attachments")]
        public ChatAttachmentContent[] Attachments { get; set; }
    }
}
