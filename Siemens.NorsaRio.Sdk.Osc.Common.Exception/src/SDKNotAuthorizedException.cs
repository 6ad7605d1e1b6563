namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
    /// <summary>
    /// Indicates that a client is not authorized
    /// to perform a requested operation.
    /// </summary>
    public sealed class SDKNotAuthorizedException : SDKRuntimeException
    {
        public SDKNotAuthorizedException()
        {
        }

        /// <summary>
        /// Keep this one-string constructor so a server error of this type maps to this class and
        /// not to the generic fallback.
        /// </summary>
        public SDKNotAuthorizedException(string message)
            : base(message)
        {
        }

        public SDKNotAuthorizedException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
