/*
 * Unsealed layer between SDKException and the six sealed subtypes, so catching SDKRuntimeException
 * catches every one of them.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
	public class SDKRuntimeException : SDKException
	{
		public SDKRuntimeException()
		{
		}

		public SDKRuntimeException(string message)
			: base(message)
		{
		}

		public SDKRuntimeException(string message, System.Exception inner)
			: base(message, inner)
		{
		}
	}
}
