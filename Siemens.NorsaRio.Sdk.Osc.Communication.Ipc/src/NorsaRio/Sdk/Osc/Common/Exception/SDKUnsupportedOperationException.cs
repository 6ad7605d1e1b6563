/*
 * Sealed SDKRuntimeException subtype with pass-through constructors; its ToString, inherited from
 * SDKException, shows its own type name.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
	public sealed class SDKUnsupportedOperationException : SDKRuntimeException
	{
		public SDKUnsupportedOperationException()
		{
		}

		public SDKUnsupportedOperationException(string message) : base(message)
		{
		}

		public SDKUnsupportedOperationException(string message, System.Exception inner) : base(message, inner)
		{
		}
	}
}
