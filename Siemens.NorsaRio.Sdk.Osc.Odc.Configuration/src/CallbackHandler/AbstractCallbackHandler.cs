/*
 * Three single-use result handlers for the show-window requests, one for each of the audio scheme,
 * video scheme and ring tones windows. Each handler checks that the reply has the type its request
 * expects. If it does, it passes the result and the caller's context to the matching method of the
 * stored ConfigurationCallbackListener; otherwise it logs an error. Either way, it then clears the
 * listener reference.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Configuration.CallbackHandler
{
    public sealed class ShowAudioSchemeConfigurationWindow : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="listener"></param>
        public ShowAudioSchemeConfigurationWindow(ConfigurationCallbackListener listener) : base(listener)
        {
        }

        /// <summary>
        /// Casts the base-class listener to the configuration listener type. The constructor only
        /// accepts a ConfigurationCallbackListener, so the cast holds until the field is cleared.
        /// </summary>
        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            ConfigurationCallbackListener configurationListener = (ConfigurationCallbackListener)listener;

            // Any other reply type, null included, is logged and not forwarded. The listener gets
            // no callback in that case.
            if (reply is ShowAudioSchemeWindowReply)
            {
                configurationListener.onShowAudioSchemeConfigurationWindow(result, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply);
            }

            // Dropping the reference ties the handler to one reply. A second call with a matching
            // reply would call through a null reference.
            listener = null;
        }
    }

    public sealed class ShowVideoSchemeConfigurationWindow : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="listener"></param>
        public ShowVideoSchemeConfigurationWindow(ConfigurationCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            ConfigurationCallbackListener configurationListener = (ConfigurationCallbackListener)listener;

            // Same dispatch as the audio handler, keyed on the video reply type.
            if (reply is ShowVideoSchemeWindowReply)
            {
                configurationListener.onShowVideoSchemeConfigurationWindow(result, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply);
            }

            listener = null;
        }
    }

    public sealed class ShowRingTonesConfigurationWindow : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="listener"></param>
        public ShowRingTonesConfigurationWindow(ConfigurationCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            ConfigurationCallbackListener configurationListener = (ConfigurationCallbackListener)listener;

            // Same dispatch as the audio handler, keyed on the ring tones reply type.
            if (reply is ShowRingTonesWindowReply)
            {
                configurationListener.onShowRingTonesConfigurationWindow(result, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply);
            }

            listener = null;
        }
    }
}
