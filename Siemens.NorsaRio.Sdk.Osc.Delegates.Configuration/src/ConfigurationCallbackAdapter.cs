/*
 * Implements every callback of ConfigurationCallbackListener with an empty virtual body, so a
 * subclass overrides only the results it needs and the rest are silently ignored.
 */
using System;
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration
{
    public class ConfigurationCallbackAdapter : ConfigurationCallbackListener
    {
        /// <summary>
        /// The result and configuration dictionary go unused unless a subclass overrides this.
        /// </summary>
        public virtual void onGetExternalConfiguration(ExecutionResult result, Dictionary<String, byte[]> configuration, object context)
        {
        }

        public virtual void onShowAudioSchemeConfigurationWindow(ExecutionResult result, object context)
        {
        }

        public virtual void onShowVideoSchemeConfigurationWindow(ExecutionResult result, object context)
        {
        }

        public virtual void onShowRingTonesConfigurationWindow(ExecutionResult result, object context)
        {
        }

        /// <summary>
        /// The default body discards the exception, so faults go unseen unless overridden.
        /// </summary>
        public virtual void onFault(System.Exception exception, object context)
        {
        }
    }
}
