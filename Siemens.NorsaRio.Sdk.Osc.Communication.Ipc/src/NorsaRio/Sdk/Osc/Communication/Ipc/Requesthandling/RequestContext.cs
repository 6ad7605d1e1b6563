/*
 * Empty context object handed to the request handler with each sent request.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Requesthandling
{
	public class RequestContext
	{
		public RequestContext() {}
	}
}
