/*
 * Exception type for the BCom delegate, deriving from SDKException; each constructor passes its
 * arguments straight to the base.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.BCom
{
	public class BComDelegateException : SDKException
	{
		public BComDelegateException() : base()
		{
		}

		public BComDelegateException(string message) : base(message)
		{
		}

		public BComDelegateException(string message, System.Exception inner) : base(message, inner)
		{
		}
	}
}
