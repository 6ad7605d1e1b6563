/*
 * Sealed SDKRuntimeException subtype that adds nothing beyond its constructors, which pass message
 * and inner exception straight through.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
	public sealed class SDKServiceNotFoundException : SDKRuntimeException
	{
		public SDKServiceNotFoundException()
		{
		}

		public SDKServiceNotFoundException(string message) : base(message)
		{
		}

		public SDKServiceNotFoundException(string message, System.Exception inner) : base(message, inner)
		{
		}
	}
}
