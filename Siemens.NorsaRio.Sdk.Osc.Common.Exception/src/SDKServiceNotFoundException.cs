using System;

namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
    /// <summary>
    /// Indicates that a service of the UCS server
    /// is not available.
    /// </summary>
    public sealed class SDKServiceNotFoundException : SDKRuntimeException
    {
        public SDKServiceNotFoundException()
        {
        }

        /// <summary>
        /// Keep this one-string constructor so a reflected server error of this type becomes this
        /// class and not a generic SDKException.
        /// </summary>
        public SDKServiceNotFoundException(string message)
            : base(message)
        {
        }

        public SDKServiceNotFoundException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
