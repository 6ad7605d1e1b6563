/*
 * Error type for the licensing delegate; deriving from SDKException, it is caught by SDKException
 * handlers. The parameterless constructor uses the base default implicitly.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    public class LicenseDelegateException : SDKException
    {
        public LicenseDelegateException()
        {
        }

        public LicenseDelegateException(string message) : base(message)
        {
        }

        public LicenseDelegateException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
