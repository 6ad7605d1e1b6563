/*
 * Declares an SDKRuntimeException subtype that adds no state of its own and only forwards its
 * constructors to the base class.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
    public sealed class SDKRequestClientException : SDKRuntimeException
    {
        public SDKRequestClientException()
        {
        }

        /// <summary>
        /// ExecutionResultMapper creates SDKException subtypes by reflection with a single string
        /// argument, so this constructor is the one it can call.
        /// </summary>
        public SDKRequestClientException(string message)
            : base(message)
        {
        }

        public SDKRequestClientException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
