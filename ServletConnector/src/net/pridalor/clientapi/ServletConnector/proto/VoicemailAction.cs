/*
 * Scopes three JSON shapes: Action, whose optional members hold an EstablishPlaybackSession with a
 * device string and an Update with a nullable read flag. VoicemailAction itself carries no data.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.proto
{
	public class VoicemailAction
	{
		public VoicemailAction()
		{
		}

		public class EstablishPlaybackSession
		{
			[JsonProperty(PropertyName = "device")]
			public string Device { get; set; }
		}
		
		public class Update
		{
			[JsonProperty(PropertyName = "read")]
			public bool? Read { get; set; }
		}

		public class Action
		{
			[JsonProperty(PropertyName = "establishPlaybackSession")]
			public EstablishPlaybackSession EstablishPlaybackSession { get; set; }

			[JsonProperty(PropertyName = "update")]
			public Update Update { get; set; }
		}
	}
}
