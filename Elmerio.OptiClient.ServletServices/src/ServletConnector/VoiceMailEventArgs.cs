/*
 * Carries a voicemail event from the connector to .NET event handlers; the wrapped event is set
 * once in the constructor and only read afterwards.
 */
using System;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace Elmerio.OptiClient.ServletServices.ServletConnector
{
	class VoiceMailEventArgs : EventArgs
	{
		private VoicemailEvent _voiceMailEvent = null;

		internal VoiceMailEventArgs(VoicemailEvent voiceMailEvent)
		{
			_voiceMailEvent = voiceMailEvent;
		}

		internal VoicemailEvent VoicemailEvent
		{
			get { return _voiceMailEvent; }
		}
	}
}
