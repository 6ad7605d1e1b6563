/*
 * Describes user events as JSON through Newtonsoft. The outer UserEvent holds a nullable type plus
 * one property for each kind of event payload, and each payload class it holds directly repeats
 * its own type under the JSON name eventType. Nullable enums marked with StringEnumConverter are
 * read and written as their EnumMember strings, so those strings, not the C# names, form the wire
 * format. SynchronizeClientsEvent reuses PresencePromptResponse for its prompt answer.
 */
using System.Runtime.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
	public class UserEvent
	{
		/// <summary>
		/// Null when the JSON has no type. The converter maps a string such as
		/// "DEVICE_LIST_CHANGED" to the member whose EnumMember value matches it.
		/// </summary>
		[JsonProperty(PropertyName = "type")]
		[JsonConverter(typeof(StringEnumConverter))]
		public EventType? Type { get; set; }

		/// <summary>
		/// The C# names differ from the JSON names, as with PresenceChangeEvent against
		/// presenceChangedEvent. Renaming a property leaves the JSON unchanged, while editing a
		/// PropertyName string changes it.
		/// </summary>
		[JsonProperty(PropertyName = "presenceChangedEvent")]
		public PresenceChangedEvent PresenceChangeEvent { get; set; }

		[JsonProperty(PropertyName = "deviceListChangedEvent")]
		public DeviceListChangedEvent DeviceListChangeEvent { get; set; }

		[JsonProperty(PropertyName = "namedDeviceListEvent")]
		public NamedDeviceListEvent NamedDeviceListsEvent { get; set; }

		[JsonProperty(PropertyName = "preferredDeviceChangedEvent")]
		public PreferredDeviceChangedEvent PreferredDeviceChangeEvent { get; set; }

		[JsonProperty(PropertyName = "presencePromptRequests")]
		public PresencePromptRequests PresencePromptingRequests { get; set; }

		[JsonProperty(PropertyName = "connectionStatus")]
		public ConnectionStatusEvent ConnectionStatus { get; set; }

		[JsonProperty(PropertyName = "synchronizeClients")]
		public SynchronizeClientsEvent SynchronizeClients { get; set; }

		public class PresenceChangedEvent
		{
			[JsonProperty(PropertyName = "presenceuid")]
			public string Presenceuid;

			[JsonProperty(PropertyName = "imaddress")]
			public string Imaddress;

			/// <summary>
			/// PresenceState has no converter attribute here, so how it is written depends on that
			/// type and on the serializer settings.
			/// </summary>
			[JsonProperty(PropertyName = "newState")]
			public PresenceState NewState;

			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }
		}

		public class DeviceListChangedEvent
		{
			/// <summary>
			/// Nullable, so a missing deviceModType stays null instead of defaulting to Added, the
			/// zero-valued first member.
			/// </summary>
			[JsonProperty(PropertyName = "deviceModType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public DeviceModType? DeviceModificationType;

			[JsonProperty(PropertyName = "device")]
			public Device Device;

			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }
		}

		public class NamedDeviceListEvent
		{
			[JsonProperty(PropertyName = "namedDeviceList")]
			public string NamedDeviceList;

			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }
		}

		public class PreferredDeviceChangedEvent
		{
			[JsonProperty(PropertyName = "preferredDeviceSettings")]
			public PreferredDeviceSettings PreferredDeviceSettings;

			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }
		}

		public class PresencePromptRequests
		{
			/// <summary>
			/// Uses the nested PresenceDto, a class separate from
			/// PresencePromptResponse.PresenceDto despite having the same two fields, so values
			/// cannot be assigned from one to the other without copying.
			/// </summary>
			[JsonProperty(PropertyName = "promptRequests")]
			public PresenceDto[] PromptRequests;

			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }

			public class PresenceDto
			{
				[JsonProperty(PropertyName = "presenceuid")]
				public string Presenceuid { get; set; }

				[JsonProperty(PropertyName = "imaddress")]
				public string Imaddress { get; set; }
			}
		}

		public class ConnectionStatusEvent
		{
			/// <summary>
			/// Area and Status are non-nullable and have no converter attribute. An absent value
			/// deserializes as the first member, Presence or ConBroken, and the written form
			/// depends on the serializer settings.
			/// </summary>
			[JsonProperty(PropertyName = "area")]
			public ConnectionStatusArea Area;

			[JsonProperty(PropertyName = "status")]
			public ConnectionStatusType Status;

			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }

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
		}

		/// <summary>
		/// Four lists of presence entries, each null when absent from the JSON. UserEvent does not
		/// hold it directly; it is carried inside SynchronizeClientsEvent.
		/// </summary>
		public class PresencePromptResponse
		{
			[JsonProperty(PropertyName = "acceptList")]
			public PresenceDto[] AcceptList { get; set; }

			[JsonProperty(PropertyName = "blockList")]
			public PresenceDto[] BlockList { get; set; }

			[JsonProperty(PropertyName = "promptList")]
			public PresenceDto[] PromptList { get; set; }

			[JsonProperty(PropertyName = "rejectList")]
			public PresenceDto[] RejectList { get; set; }

			public class PresenceDto
			{
				[JsonProperty(PropertyName = "presenceuid")]
				public string Presenceuid { get; set; }

				[JsonProperty(PropertyName = "imaddress")]
				public string Imaddress { get; set; }
			}
		}

		public class SynchronizeClientsEvent
		{
			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }

			/// <summary>
			/// Here the JSON name "type" holds the synchronize action, while "eventType" holds the
			/// EventType. This is the reverse of how UserEvent itself uses "type".
			/// </summary>
			[JsonProperty(PropertyName = "type")]
			[JsonConverter(typeof(StringEnumConverter))]
			public SynchronizeType? ActionType { get; set; }

			[JsonProperty(PropertyName = "presencePromptResponse")]
			public PresencePromptResponse PresencePromptAction { get; set; }

			[JsonProperty(PropertyName = "extendedConfig")]
			public ExtendedConfiguration ExtendedConfigAction { get; set; }

			[JsonProperty(PropertyName = "message")]
			public GenericMessage UserGenericMessage { get; set; }

			public enum SynchronizeType
			{
				[EnumMember(Value = "PRESENCE_PROMPT_RESPONSE")]
				PresencePromptResponse,

				[EnumMember(Value = "EXTENDED_CONFIGURATION_CHANGED")]
				ExtendedConfigurationChanged,

				[EnumMember(Value = "USER_MESSAGE")]
				UserGenericMessage
			}
		}

		public enum DeviceModType
		{
			[EnumMember(Value = "ADDED")]
			Added,

			[EnumMember(Value = "DELETED")]
			Deleted,

			[EnumMember(Value = "MODIFIED")]
			Modified
		}

		/// <summary>
		/// Used by UserEvent.Type and by the Type of each payload class. A new member needs its own
		/// EnumMember string before the converter will read or write that string.
		/// </summary>
		public enum EventType
		{
			[EnumMember(Value = "USER_PRESENCE_CHANGE")]
			UserPresenceChange,

			[EnumMember(Value = "DEVICE_LIST_CHANGED")]
			DeviceListChanged,

			[EnumMember(Value = "NAMED_DEVICE_LIST_EVENT")]
			NamedDeviceListEvent,

			[EnumMember(Value = "PREFERRED_DEVICE_CHANGED")]
			PreferredDeviceChanged,

			[EnumMember(Value = "PRESENCE_PROMPT_REQUESTS")]
			PresencePromptRequests,

			[EnumMember(Value = "CONNECTION_STATUS")]
			ConnectionStatus,

			[EnumMember(Value = "SYNCHRONIZE_CLIENTS")]
			SynchronizeClients,

			// the names the servlet services handle
			[EnumMember(Value = "STATE_CHANGED")]
			STATE_CHANGED
		}
	}
}
