/*
 * Maps one voicemail entry to JSON through Newtonsoft, each property under the camel-case name in
 * its attribute. Read is nullable so a missing flag stays null, while Size, Duration and Timestamp
 * default to zero when absent.
 */
using Newtonsoft.Json;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
	public class Voicemail
	{
		public Voicemail()
		{
		}

		// *** JSON
		[JsonProperty(PropertyName = "mailId")]
		public string MailId { get; set; }

		[JsonProperty(PropertyName = "read")]
		public bool? Read { get; set; }

		[JsonProperty(PropertyName = "contactId")]
		public string ContactId { get; set; }

		[JsonProperty(PropertyName = "sourceName")]
		public string SourceName { get; set; }

		[JsonProperty(PropertyName = "sourceAddress")]
		public string SourceAddress { get; set; }

		[JsonProperty(PropertyName = "size")]
		public int Size { get; set; }
		
		[JsonProperty(PropertyName = "duration")]
		public int Duration { get; set; }

		[JsonProperty(PropertyName = "timestamp")]
		public long Timestamp { get; set; }
	}
}
