using System;

using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Escape
{

    /// <summary>
    /// Listener interface for Escape.
    /// </summary>
    public interface EscapeCallbackListener : CommonCallbackListener
    {
        /// <summary>
        /// This method takes EscapeData type object and contains feature number, reason behind call and array of additional properties.
        /// </summary>
        void onEscape(ExecutionResult result, EscapeData data, Object context);
    }
}
