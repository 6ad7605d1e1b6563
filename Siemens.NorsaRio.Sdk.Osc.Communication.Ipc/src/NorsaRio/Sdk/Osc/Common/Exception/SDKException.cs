/*
 * Root of the SDK exception hierarchy; it keeps System.Exception's three constructor forms and
 * changes only the ToString output.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
	public class SDKException : System.Exception
	{
		public SDKException()
		{
		}

		public SDKException(string message)
			: base(message)
		{
		}

		public SDKException(string message, System.Exception inner)
			: base(message, inner)
		{
		}

		public override string ToString()
		{
			// Uses the runtime type, so new SDKRequestFailedException("x").ToString() gives
			// SDKRequestFailedException(x), with no inner exception or stack trace.
			return GetType().Name + "(" + base.Message + ")";
		}
	}
}
