using System.Collections.Generic;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration
{
    /// <summary>
    /// Registered with addConfigurationEventListener and removed with the argumentless
    /// removeConfigurationEventListener. Every event names the plugin whose external configuration
    /// it concerns.
    /// </summary>
    public interface ConfigurationEventListener
    {
        /**
	 * @param pluginName Name of the plugin for which the external configuration was changed.
	 * @param externalConfig The updated external configuration of this plugin.
	 * @throws InternalSDKException
	 */
        void onExternalConfigurationChanged(string pluginName, Dictionary<string, byte[]> externalConfig);

        /**
	 * @param pluginName Name of the plugin for which the external configuration was put.
	 * @throws InternalSDKException
	 */
        void onPutExternalConfigurationSucceeded(string pluginName);

        /**
	 * @param pluginName Name of the plugin for which the external configuration was put.
	 * @throws InternalSDKException
	 */
        void onPutExternalConfigurationFailed(string pluginName);
    }
}
