/*
 * Holds one nullable event type. Its EnumMember attributes have no Value, so the converter writes
 * each member's own name, such as "WebSocketOpened".
 */
using System.Runtime.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
	public class WebSocketEvent
	{
		public WebSocketEvent()
		{
		}

		public enum EventType
		{
			[EnumMember]
			WebSocketClosed,

			[EnumMember]
			WebSocketError,

			[EnumMember]
			WebSocketOpened
		}

		// *** JSON
		[JsonConverter(typeof(StringEnumConverter))]
		public EventType? Type { get; set; }
	}
}
