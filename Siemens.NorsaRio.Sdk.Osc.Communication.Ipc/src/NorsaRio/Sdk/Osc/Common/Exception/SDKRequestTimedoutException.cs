/*
 * Sealed SDKRuntimeException subtype; the parameterless constructor leaves System.Exception's
 * default message, which ToString then shows in parentheses.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
	public sealed class SDKRequestTimedoutException : SDKRuntimeException
	{
		public SDKRequestTimedoutException()
		{
		}

		public SDKRequestTimedoutException(string message) : base(message)
		{
		}

		public SDKRequestTimedoutException(string message, System.Exception inner) : base(message, inner)
		{
		}
	}
}
