/*
 * Empty context object passed alongside each reply to reply listeners.
 */
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Replyhandling
{
	public class ReplyContext
	{
		public ReplyContext() {}
	}
}
