namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
    /// <summary>
    /// Indicates that a operation request to the server has timed out
    /// without further client actions.
    /// </summary>
    public sealed class SDKRequestTimedoutException : SDKRuntimeException
    {
        public SDKRequestTimedoutException()
        {
        }

        /// <summary>
        /// The reflective mapping in the mapper calls this one-string constructor. Without it,
        /// timeouts arrive as plain SDKException.
        /// </summary>
        public SDKRequestTimedoutException(string message)
            : base(message)
        {
        }

        public SDKRequestTimedoutException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
