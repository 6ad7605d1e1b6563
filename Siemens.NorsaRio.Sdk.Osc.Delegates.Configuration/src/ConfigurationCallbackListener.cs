/*
 * Declares the result callbacks for the configuration requests on top of those inherited from
 * CommonCallbackListener; each passes back an ExecutionResult and the caller's context object.
 */
using System;
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration
{
    public interface ConfigurationCallbackListener : CommonCallbackListener
    {
        /// <summary>
        /// Only this callback also carries data: configuration items as byte arrays keyed by
        /// string.
        /// </summary>
        void onGetExternalConfiguration(ExecutionResult result, Dictionary<String, byte[]> configuration, object context);

        void onShowAudioSchemeConfigurationWindow(ExecutionResult result, object context);

        void onShowVideoSchemeConfigurationWindow(ExecutionResult result, object context);

        void onShowRingTonesConfigurationWindow(ExecutionResult result, object context);
    }
}
