namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
    /// <summary>
    /// Indicates that a error occurred while performing a
    /// runtime operation with the UCS server.
    /// </summary>
    public class SDKRuntimeException : SDKException
    {
        public SDKRuntimeException()
        {
        }

        /// <summary>
        /// Subclasses pass their message through here to SDKException. The mapper also needs this
        /// one-string form to create this type directly.
        /// </summary>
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
