/*
 * Sealed SDKRuntimeException subtype with no members of its own; its inherited ToString prints
 * SDKRequestClientException(message).
 */
namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
	public sealed class SDKRequestClientException : SDKRuntimeException
	{
		public SDKRequestClientException()
		{
		}

		public SDKRequestClientException(string message) : base(message)
		{
		}

		public SDKRequestClientException(string message, System.Exception inner) : base(message, inner)
		{
		}
	}
}
