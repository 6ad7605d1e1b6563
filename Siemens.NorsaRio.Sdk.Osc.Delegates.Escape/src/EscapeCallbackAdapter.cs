using System;

using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Escape
{

    /// <summary>
    /// Implementation of EscapeCallbackListener interface. Implementing all inherited methods with empty body and supports empty constructor. This class could be used by clients who don't want to implement all methods in an interface.
    /// </summary>
    public class EscapeCallbackAdapter : EscapeCallbackListener
    {
        /// <summary>
        /// This method takes EscapeData type object and contains feature number, reason behind call and array of additional properties.
        /// </summary>
        public virtual void onEscape(ExecutionResult result, EscapeData data, Object context)
        {
            // Nothing to implement in the body
        }

        /// <summary>
        /// Common fault event for the callback interface.
        /// </summary>
        public virtual void onFault(Exception exception, Object context)
        {
            // Nothing to implement in the body
        }
    }
}
