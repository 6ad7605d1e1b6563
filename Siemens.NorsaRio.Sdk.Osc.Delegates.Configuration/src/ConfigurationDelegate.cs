using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration
{
    /// <summary>
    /// Obtain through ConfigurationDelegateFactory.getInstance(). Each show...Window operation has
    /// three overloads: no arguments, RequestParams only, or a ConfigurationCallbackListener with
    /// RequestParams. Only the last names a listener for the ExecutionResult. External
    /// configuration maps file name to file content as bytes.
    /// </summary>
    public interface ConfigurationDelegate
    {
        /**
	 * @param listener (@link ConfigurationEventListener} to listen for events reported by this
	 *        {@link ConfigurationDelegate}
	 * @throws ConfigurationDelegateException
	 */
        void addConfigurationEventListener(ConfigurationEventListener listener);

        /**
	 * @throws ConfigurationDelegateException
	 */
        void removeConfigurationEventListener();

        /**
	 * @return Hashmap<String, byte[]> conatining various external configuration items as byte
	 *         arrays by file name
	 * @throws ConfigurationDelegateException
	 */
        Dictionary<System.String, byte[]> getExternalConfiguration(System.String pluginName);

        /**
	 * @return Hashmap<String, byte[]> conatining various external configuration items as byte
	 *         arrays by file name
	 * @throws ConfigurationDelegateException
	 */
        Dictionary<System.String, byte[]> getExternalConfiguration(System.String pluginName, RequestParams reqParams);
		
        /// <summary>
        /// Stores pluginName's per-file byte arrays and reports the outcome as a bool.
        /// ConfigurationEventListener also defines put-succeeded, put-failed and
        /// configuration-changed events.
        /// </summary>
        bool putExternalConfiguration(System.String pluginName, Dictionary<System.String, byte[]> extConfig);

        bool putExternalConfiguration(System.String pluginName, Dictionary<System.String, byte[]> extConfig, RequestParams reqParams);

        /**
	 * @throws ConfigurationDelegateException
	 */
        void showAudioSchemeConfigurationWindow();

        /**
	 * @throws ConfigurationDelegateException
	 */
        void showAudioSchemeConfigurationWindow(RequestParams reqParams);

        /**
	 * @throws ConfigurationDelegateException
	 */
        void showAudioSchemeConfigurationWindow(ConfigurationCallbackListener listener, RequestParams reqParams);

        /**
	 * @throws ConfigurationDelegateException
	 */
        void showVideoSchemeConfigurationWindow();

        /**
	 * @throws ConfigurationDelegateException
	 */
        void showVideoSchemeConfigurationWindow(RequestParams reqParams);

        /**
	 * @throws ConfigurationDelegateException
	 */
        void showVideoSchemeConfigurationWindow(ConfigurationCallbackListener listener, RequestParams reqParams);
		
        /**
	 * @throws ConfigurationDelegateException
	 */
        void showRingTonesConfigurationWindow();

        /**
	 * @throws ConfigurationDelegateException
	 */
        void showRingTonesConfigurationWindow(RequestParams reqParams);

        /**
	 * @throws ConfigurationDelegateException
	 */
        void showRingTonesConfigurationWindow(ConfigurationCallbackListener listener, RequestParams reqParams);
    }
}
