/*
 * Sealed SDKRuntimeException subtype that only forwards its constructors, so callers can catch it
 * separately from sibling types.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
	public sealed class SDKRequestFailedException : SDKRuntimeException
	{
		public SDKRequestFailedException()
		{
		}

		public SDKRequestFailedException(string message) : base(message)
		{
		}

		public SDKRequestFailedException(string message, System.Exception inner) : base(message, inner)
		{
		}
	}
}
