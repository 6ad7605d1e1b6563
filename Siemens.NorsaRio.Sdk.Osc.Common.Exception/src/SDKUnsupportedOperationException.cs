using System;

namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
    /// <summary>
    /// Indicates that a requested operation is currently
    /// unsupported by the UCS server.
    /// </summary>
    public sealed class SDKUnsupportedOperationException : SDKRuntimeException
    {
        public SDKUnsupportedOperationException()
        {
        }

        /// <summary>
        /// The mapper calls this one-string constructor through reflection. Without it, the server
        /// error falls back to a generic SDKException with a warning.
        /// </summary>
        public SDKUnsupportedOperationException(string message)
            : base(message)
        {
        }

        public SDKUnsupportedOperationException(string message, System.Exception inner)
            : base(message, inner)
        {
        }

    }
}
