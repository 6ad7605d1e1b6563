/*
 * Carries the outcome of an SDK operation. The parameterless constructor marks success with no
 * cause, and the other constructor marks failure and keeps the SDKException. ToString renders both
 * values as one XML-like line.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
	public sealed class ExecutionResult
	{
		public ExecutionResult()
		{
			success = true;
			cause = null;
		}

		public ExecutionResult(SDKException ex)
		{
			success = false;
			cause = ex;
		}

		public bool isSuccessful()
		{
			return success;
		}

		public SDKException getCause()
		{
			return cause;
		}

        public override string ToString()
        {
            string causeXml = "";
            // A null cause is written as an empty attribute value.
            if (cause != null)
                causeXml = cause.ToString();
            return "<ExecutionResult success=\"" + success.ToString() + "\" cause=\"" + causeXml + "\" /" +
                    "ExecutionResult>\n";
        }

		private bool success;
		private SDKException cause;
	}
}
