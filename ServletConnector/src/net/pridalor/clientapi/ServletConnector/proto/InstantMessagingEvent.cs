/*
 * Describes one instant messaging event as JSON through Newtonsoft.Json attributes. An outer
 * object carries an EventType value under the key "type" and up to twelve payload properties, one
 * for each EventType member, and each payload is a nested class with its own JSON keys. Every enum
 * is read and written by StringEnumConverter, so the JSON text is the EnumMember value rather than
 * the C# member name. Absent keys leave reference and nullable members null, and plain value
 * members at their default, such as 0 or false. Nothing here checks that the populated payload
 * matches Type; the reader of the object makes that pairing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
	/// <summary>
	/// Class for Instant Messaging Event message.
	/// </summary>
	public class InstantMessagingEvent
	{
		/// <summary>
		/// Nullable, so a message without a "type" key deserializes to null rather than to
		/// IncomingChat, the member with value 0. On writing, StringEnumConverter turns NewMessage
		/// into "NEW_MESSAGE".
		/// </summary>
		[JsonProperty(PropertyName = "type")]
		[JsonConverter(typeof(StringEnumConverter))]
		public EventType? Type { get; set; }

		[JsonProperty(PropertyName = "incomingChat")]
		public IncomingChatEvent IncomingChat { get; set; }

		[JsonProperty(PropertyName = "chatStatus")]
		public ChatStatusEvent ChatStatus { get; set; }

		[JsonProperty(PropertyName = "chatChanged")]
		public ChatChangedEvent ChatChanged { get; set; }

		[JsonProperty(PropertyName = "typing")]
		public TypingEvent Typing { get; set; }

		[JsonProperty(PropertyName = "newMessage")]
		public NewMessageEvent NewMessage { get; set; }

		[JsonProperty(PropertyName = "messageDeleted")]
		public MessageDeletedEvent MessageDeleted { get; set; }

		[JsonProperty(PropertyName = "error")]
		public Error Error { get; set; }

		[JsonProperty(PropertyName = "connectionStatus")]
		public ConnectionStatusEvent ConnectionStatus { get; set; }

		[JsonProperty(PropertyName = "synchronizeClients")]
		public SynchronizeClientsEvent SynchronizeClients { get; set; }

		[JsonProperty(PropertyName = "presenceServiceAvailable")]
		public PresenceServiceAvailableEvent PresenceServiceAvailable { get; set; }

		[JsonProperty(PropertyName = "download")]
		public DownloadEvent Download { get; set; }

		[JsonProperty(PropertyName = "upload")]
		public UploadEvent Upload { get; set; }

		/// <summary>
		/// Mixes public fields and auto-properties. Newtonsoft.Json binds both through
		/// JsonProperty, so switching a member between the two forms leaves the JSON keys
		/// unchanged.
		/// </summary>
		public class IncomingChatEvent
		{
			[JsonProperty(PropertyName = "chatId")]
			public string ChatId;

			[JsonProperty(PropertyName = "initiator")]
			public string Initiator;

			[JsonProperty(PropertyName = "message")]
			public string Message;

			/// <summary>
			/// The payload repeats the event kind under its own key "eventType", separately from
			/// the outer "type" value.
			/// </summary>
			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }

			[JsonProperty(PropertyName = "conferenceId")]
			public string ConferenceId;

			/// <summary>
			/// A bool? keeps three states: a missing key gives null, which is distinct from an
			/// explicit false.
			/// </summary>
			[JsonProperty(PropertyName = "isChatConference")]
			public bool? IsChatConference { get; set; }

			[JsonProperty(PropertyName = "isRestoredChat")]
			public bool? IsRestoredChat { get; set; }

			[JsonProperty(PropertyName = "messageId")]
			public string MessageId { get; set; }

			[JsonProperty(PropertyName = "chatName")]
			public string ChatName { get; set; }

			[JsonProperty(PropertyName = "attachmentUrl")]
			public string AttachmentUrl { get; set; }

			/// <summary>
			/// The key is spelled "attachmentfileName" with a lower-case f, unlike
			/// "attachmentFileType". Serialization writes exactly this spelling, so editing it
			/// changes the JSON sent. The same key appears in NewMessageEvent and
			/// SynchronizeClientsEvent.
			/// </summary>
			[JsonProperty(PropertyName = "attachmentfileName")]
			public string AttachmentFileName { get; set; }

			[JsonProperty(PropertyName = "attachmentFileType")]
			public string AttachmentFileType { get; set; }

			/// <summary>
			/// Non-nullable, so a message without "attachmentSize" reads as 0, the same as an
			/// explicit 0.
			/// </summary>
			[JsonProperty(PropertyName = "attachmentSize")]
			public long AttachmentSize { get; set; }
		}

		public class ChatStatusEvent
		{
			[JsonProperty(PropertyName = "chatId")]
			public string ChatId;

			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }

			[JsonProperty(PropertyName = "status")]
			[JsonConverter(typeof(StringEnumConverter))]
			public ChatStatusType? Status { get; set; }

			/// <summary>
			/// Each EnumMember value is the exact string in the JSON. A "status" string that
			/// matches none of them makes StringEnumConverter throw, and the whole event fails to
			/// deserialize.
			/// </summary>
			public enum ChatStatusType
			{
				[EnumMember(Value = "SESSION_YES")]
				SessionYes,

				[EnumMember(Value = "SESSION_NO")]
				SessionNo,

				[EnumMember(Value = "SESSION_ALREADY_EXISTS")]
				SessionAlreadyExists,

				[EnumMember(Value = "SESSION_NOT_EXISTS")]
				SessionNotExists,

				[EnumMember(Value = "ALREADY_PARTNER")]
				AlreadyPartner
			}
		}

		public class ChatChangedEvent
		{
			[JsonProperty(PropertyName = "chatId")]
			public string ChatId;

			[JsonProperty(PropertyName = "chatPartner")]
			public string ChatPartner;

			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }

			/// <summary>
			/// Uses the nested Role enum, whose only values are NODATA, OFFLINE and UNKNOWN. Any
			/// other role string fails deserialization of the event.
			/// </summary>
			[JsonProperty(PropertyName = "chatPartnerRole")]
			[JsonConverter(typeof(StringEnumConverter))]
			public Role? ChatPartnerRole { get; set; }

			[JsonProperty(PropertyName = "change")]
			[JsonConverter(typeof(StringEnumConverter))]
			public ChatChangedType? Change { get; set; }

			public enum ChatChangedType
			{
				[EnumMember(Value = "ENTERED")]
				Entered,

				[EnumMember(Value = "LEFT")]
				Left,

				[EnumMember(Value = "LEFT_PERMANENTLY")]
				LeftPermanently
			}

			public enum Role
			{
				[EnumMember(Value = "NODATA")]
				NoData,

				[EnumMember(Value = "OFFLINE")]
				Offline,

				[EnumMember(Value = "UNKNOWN")]
				Unknown
			}
		}

		public class TypingEvent
		{
			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }

			[JsonProperty(PropertyName = "chatId")]
			public string ChatId { get; set; }

			[JsonProperty(PropertyName = "chatPartner")]
			public string ChatPartner { get; set; }

			[JsonProperty(PropertyName = "indicateTyping")]
			public IndicateTyping IndicateTyping { get; set; }
		}

		public class NewMessageEvent
		{
			[JsonProperty(PropertyName = "conferenceId")]
			public string ConferenceId;

			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }

			[JsonProperty(PropertyName = "chatId")]
			public string ChatId { get; set; }

			[JsonProperty(PropertyName = "sender")]
			public string Sender { get; set; }

			[JsonProperty(PropertyName = "messageId")]
			public string MessageId { get; set; }

			[JsonProperty(PropertyName = "message")]
			public string Message { get; set; }

			/// <summary>
			/// A plain int, so an absent key yields 0 participants rather than null.
			/// </summary>
			[JsonProperty(PropertyName = "currentCountOfParticipants")]
			public int CurrentCountOfParticipants { get; set; }

			[JsonProperty(PropertyName = "attachmentUrl")]
			public string AttachmentUrl { get; set; }

			[JsonProperty(PropertyName = "attachmentfileName")]
			public string AttachmentFileName { get; set; }

			[JsonProperty(PropertyName = "attachmentFileType")]
			public string AttachmentFileType { get; set; }

			[JsonProperty(PropertyName = "attachmentSize")]
			public long AttachmentSize { get; set; }
		}

		/// <summary>
		/// Unlike the other nested classes in this file, it has no "eventType" key, so the event
		/// kind comes only from the outer Type.
		/// </summary>
		public class MessageDeletedEvent
		{
			[JsonProperty(PropertyName = "messageId")]
			public string MessageId { get; set; }

			[JsonProperty(PropertyName = "from")]
			public string From { get; set; }

			[JsonProperty(PropertyName = "chatId")]
			public string ChatId { get; set; }

			[JsonProperty(PropertyName = "participantId")]
			public string ParticipantId { get; set; }

			/// <summary>
			/// Non-nullable long, so a missing "dateDeleted" reads as 0.
			/// </summary>
			[JsonProperty(PropertyName = "dateDeleted")]
			public long DateDeleted { get; set; }
		}

		public class ConnectionStatusEvent
		{
			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }

			[JsonProperty(PropertyName = "chatId")]
			public string ChatId { get; set; }

			[JsonProperty(PropertyName = "status")]
			[JsonConverter(typeof(StringEnumConverter))]
			public ConnectionStatusType? Status { get; set; }

			/// <summary>
			/// Only the EnumMember strings reach the JSON. The C# names, mixed case here and upper
			/// case below, can therefore differ from the JSON values without effect.
			/// </summary>
			public enum ConnectionStatusType
			{
				[EnumMember(Value = "CON")]
				Con,

				[EnumMember(Value = "NOCON")]
				Nocon,

				[EnumMember(Value = "NOLOGIN")]
				Nologin,

				// the names the servlet services handle
				[EnumMember(Value = "DEAUTHENTICATED")]
				DEAUTHENTICATED,
				[EnumMember(Value = "FORCED_DEAUTHENTICATED")]
				FORCED_DEAUTHENTICATED
			}
		}

		public class SynchronizeClientsEvent
		{
			[JsonProperty(PropertyName = "conferenceId")]
			public string ConferenceId;

			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }

			/// <summary>
			/// Here the key "type" holds the synchronize action, and the event kind sits under
			/// "eventType". This is the reverse of the outer class, where "type" holds an
			/// EventType.
			/// </summary>
			[JsonProperty(PropertyName = "type")]
			[JsonConverter(typeof(StringEnumConverter))]
			public SynchronizeType? ActionType { get; set; }

			[JsonProperty(PropertyName = "chatId")]
			public string ChatId { get; set; }

			/// <summary>
			/// Stays null when the key is absent, and is an empty array only when the JSON sends
			/// [].
			/// </summary>
			[JsonProperty(PropertyName = "participants")]
			public string[] Participants { get; set; }

			[JsonProperty(PropertyName = "chatName")]
			public string ChatName { get; set; }

			[JsonProperty(PropertyName = "messageId")]
			public string MessageId { get; set; }

			[JsonProperty(PropertyName = "message")]
			public string Message { get; set; }

			[JsonProperty(PropertyName = "groupChatId")]
			public string GroupChatId { get; set; }

			[JsonProperty(PropertyName = "participantId")]
			public string ParticipantId { get; set; }

			[JsonProperty(PropertyName = "attachmentUrl")]
			public string AttachmentUrl { get; set; }

			[JsonProperty(PropertyName = "attachmentfileName")]
			public string AttachmentFileName { get; set; }

			[JsonProperty(PropertyName = "attachmentFileType")]
			public string AttachmentFileType { get; set; }

			[JsonProperty(PropertyName = "attachmentSize")]
			public long AttachmentSize { get; set; }

			/// <summary>
			/// The trailing comma after the last member is valid C#, so new members can be appended
			/// directly.
			/// </summary>
			public enum SynchronizeType
			{
				[EnumMember(Value = "CREATE_CHAT")]
				CreateChat,

				[EnumMember(Value = "LEAVE_ALL_OPEN_CHATS")]
				LeaveAllOpenChats,

				[EnumMember(Value = "LEAVE_CHAT")]
				LeaveChat,

				[EnumMember(Value = "SEND_MSG")]
				SendMsg,

				[EnumMember(Value = "RESET_UNREAD_MSG_COUNTER")]
				ResetUnreadMsgCounter,
			}
		}

		public class PresenceServiceAvailableEvent
		{
			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }

			/// <summary>
			/// A plain bool, so a missing key reads as false, the same as an explicit false.
			/// </summary>
			[JsonProperty(PropertyName = "isPresenceServiceAvailable")]
			public bool IsPresenceServiceAvailable { get; set; }
		}

		public class DownloadEvent
		{
			/// <summary>
			/// The "eventType" key here carries the download outcome (SUCCESS, CANCELED or FAILED)
			/// into Status, not an EventType value. "DOWNLOAD" under this key would fail to
			/// deserialize.
			/// </summary>
			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public DownloadType? Status { get; set; }

			/// <summary>
			/// Newtonsoft.Json writes a byte array as a Base64 string and reads it back the same
			/// way. A missing key leaves File null.
			/// </summary>
			[JsonProperty(PropertyName = "file")]
			public byte[] File { get; set; }

			[JsonProperty(PropertyName = "url")]
			public string Url { get; set; }

			public enum DownloadType
			{
				[EnumMember(Value = "SUCCESS")]
				Success,

				[EnumMember(Value = "CANCELED")]
				Canceled,

				[EnumMember(Value = "FAILED")]
				Failed
			}
		}

		public class UploadEvent
		{
			/// <summary>
			/// Follows the same pattern as DownloadEvent: "eventType" holds the upload outcome, and
			/// only Url accompanies it, with no file content.
			/// </summary>
			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public UploadType? Status { get; set; }

			[JsonProperty(PropertyName = "url")]
			public string Url { get; set; }

			public enum UploadType
			{
				[EnumMember(Value = "SUCCESS")]
				Success,

				[EnumMember(Value = "CANCELED")]
				Canceled,

				[EnumMember(Value = "FAILED")]
				Failed
			}
		}

		/// <summary>
		/// Enumeration for message type.
		/// </summary>
		public enum EventType
		{
			/// <summary>
			/// The declared order fixes each member's integer value, with IncomingChat as 0.
			/// StringEnumConverter also accepts integers on read by default, so reordering members
			/// changes what such numbers mean.
			/// </summary>
			[EnumMember(Value = "INCOMING_CHAT")]
			IncomingChat,

			[EnumMember(Value = "CHAT_STATUS")]
			ChatStatus,

			[EnumMember(Value = "CHAT_CHANGED")]
			ChatChanged,

			[EnumMember(Value = "NEW_MESSAGE")]
			NewMessage,

			[EnumMember(Value = "MESSAGE_DELETED")]
			MessageDeleted,

			[EnumMember(Value = "TYPING")]
			Typing,

			[EnumMember(Value = "ERROR")]
			Error,

			[EnumMember(Value = "CONNECTION_STATUS")]
			ConnectionStatus,

			[EnumMember(Value = "SYNCHRONIZE_CLIENTS")]
			SynchronizeClients,

			[EnumMember(Value = "PRESENCE_SERVICE_AVAILABLE")]
			PresenceServiceAvailable,

			[EnumMember(Value = "DOWNLOAD")]
			Download,

			[EnumMember(Value = "UPLOAD")]
			Upload
		}
	}
}
