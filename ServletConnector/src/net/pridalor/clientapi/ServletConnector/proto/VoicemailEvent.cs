/*
 * Describes a voicemail event with its own EventType enum, separate from UserEvent.EventType and
 * read as NEW or MAILBOXCHANGED. The newMailsWaiting payload holds an unread count that is zero
 * when absent, plus its own eventType.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
	public class VoicemailEvent
	{

		public enum EventType
		{
			[EnumMember(Value = "NEW")]
			New,

			[EnumMember(Value = "MAILBOXCHANGED")]
			Mailboxchanged
		}

		public class NewMailsWaiting
		{
			[JsonProperty(PropertyName = "newMails")]
			public int NrUnreadMails;

			[JsonProperty(PropertyName = "eventType")]
			[JsonConverter(typeof(StringEnumConverter))]
			public EventType? Type { get; set; }
		}

		public VoicemailEvent()
		{
		}

		[JsonProperty(PropertyName = "newMailsWaiting")]
		public NewMailsWaiting UnreadMails;

		[JsonProperty(PropertyName = "type")]
		[JsonConverter(typeof(StringEnumConverter))]
		public EventType? Type { get; set; }
	}
}
