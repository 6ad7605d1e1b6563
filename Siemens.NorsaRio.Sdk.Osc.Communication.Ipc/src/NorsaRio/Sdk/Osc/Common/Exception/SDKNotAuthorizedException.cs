/*
 * Sealed SDKRuntimeException subtype that adds no members, so it only carries a message and
 * optional inner exception.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
	public sealed class SDKNotAuthorizedException : SDKRuntimeException
	{
		public SDKNotAuthorizedException()
		{
		}

		public SDKNotAuthorizedException(string message) : base(message)
		{
		}

		public SDKNotAuthorizedException(string message, System.Exception inner) : base(message, inner)
		{
		}
	}
}
