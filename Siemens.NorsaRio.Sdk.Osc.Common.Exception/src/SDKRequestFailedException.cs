namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
    /// <summary>
    /// Indicates that a operation request to the server has failed
    /// without further client actions (AKA temporary errors)
    /// </summary>
    public sealed class SDKRequestFailedException : SDKRuntimeException
    {
        public SDKRequestFailedException()
        {
        }

        /// <summary>
        /// The mapper creates this type by reflection through this one-string constructor. Removing
        /// it sends such errors to the generic fallback.
        /// </summary>
        public SDKRequestFailedException(string message)
            : base(message)
        {
        }

        public SDKRequestFailedException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
