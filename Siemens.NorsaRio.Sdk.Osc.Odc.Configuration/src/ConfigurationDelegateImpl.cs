/*
 * Reads and writes per-plugin external configuration over request/reply, opens the audio, video
 * and ring tone configuration windows, and forwards pushed configuration events to one registered
 * listener. Configuration travels as one string of "key:base64" items joined by ';'. handleEvent
 * and getExternalConfiguration both turn that string into a dictionary, and
 * putExternalConfiguration builds it. The listener field and the subscription are set and cleared
 * together by addConfigurationEventListener and removeConfigurationEventListener. handleEvent only
 * gets called while that subscription exists.
 */
using PridaLor.Logger;
using System;
using System.Collections.Generic;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration;
using Subscription = Siemens.NorsaRio.Sdk.Osc.Common.Subscription;


namespace Siemens.NorsaRio.Sdk.Osc.Odc.Configuration
{
    using global::Siemens.NorsaRio.Sdk.Osc.Odc.Configuration.CallbackHandler;

    public class ConfigurationDelegateImpl : AbstractDelegate, ConfigurationDelegate, global::Siemens.NorsaRio.Sdk.Osc.Common.EventHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;


        /// <summary>
        /// Holds a reference to the listener that will be informed about
        /// configuration events.
        /// </summary>
        private ConfigurationEventListener configurationEventListener = null;


        /// <summary>
        /// A Reference to the subscription for this SDK, so we can unsubscribe ourselves later on.
        /// </summary>
        private Subscription subscription = null;


        /// <inheritdoc></inheritdoc>
        protected override Type getEventGroupType()
        {
            return typeof(ConfigurationEvent);
        }

        /// <inheritdoc></inheritdoc>
        public void handleEvent(global::Siemens.OptiClient.RemoteControlObjects.Event evt)
        {
            // The `as` cast gives null for any other event type, so those events are ignored
            // instead of throwing.
            ConfigurationEvent evnt = evt as ConfigurationEvent;

            if (evnt == null)
            {
                log.debug("not a ConfigurationEvent");
                return;
            }

            if (configurationEventListener == null)
            {
                log.warning("received configuration event but no listener is registered");
                return;
            }

            // An event that answers a put carries only success or failure. It is reported as that
            // and never parsed as a configuration.
            if (evnt.replyingToPUT == true)
            {
                if (evnt.putSucceeded == true)
                {
                    configurationEventListener.onPutExternalConfigurationSucceeded(evnt.pluginName);
                }
                else
                {
                    configurationEventListener.onPutExternalConfigurationFailed(evnt.pluginName);
                }
                return;
            }

            // A change event with no payload still reaches the listener, as an empty dictionary.
            // getExternalConfiguration returns null in the matching case instead.
            if (evnt.pluginConfiguration == null)
            {
                log.warning("received configuration event but the actual configuration is null");
                configurationEventListener.onExternalConfigurationChanged(evnt.pluginName, new Dictionary<string, byte[]>());
                return;
            }

            // For example, "a:<b64>;b:;c" gives a mapped to the decoded bytes, b mapped to an
            // empty array, and c mapped to null. A trailing ';' adds an item with key "" and a
            // null value.
            string[] items = evnt.pluginConfiguration.Split(';');
            Dictionary<string, byte[]> configurations = new Dictionary<string, byte[]>();

            Base64 base64 = new Base64();

            foreach (string item in items)
            {
                try
                {
                    // "key:value"
                    // "key:"
                    // "key"

                    int separatorPos = item.IndexOf(':');
                    string key;
                    byte[] value;

                    // Only the first ':' splits the item. Everything after it is treated as the
                    // encoded value.
                    if (separatorPos >= 0 && separatorPos < item.Length)
                    {
                        // The postfix ++ takes the key length from the old position, then moves
                        // past the colon. For "k:v", position 1 gives key "k", and the value
                        // starts at index 2.
                        key = item.Substring(0, separatorPos++);
                        string encodedValue = item.Substring(separatorPos);

                        if (encodedValue.Length == 0)
                        {
                            value = new byte[] { };
                        }
                        else
                        {
                            value = base64.decode(encodedValue);
                        }
                    }
                    else
                    {
                        key = item;
                        value = null;
                    }

                    // The indexer overwrites existing keys, so when a key repeats, the last item
                    // wins.
                    configurations[key] = value;
                }
                catch (Exception e)
                {
                    log.warning("item cannot be parsed: " + item);
                    log.warning("exception: " + e.Message);
                }
            }

            configurationEventListener.onExternalConfigurationChanged(evnt.pluginName, configurations);
        }

        /// <inheritdoc></inheritdoc>
        public Dictionary<string, byte[]> getExternalConfiguration(string pluginName)
        {
            // Passes null request parameters. The show-window overloads pass a new RequestParams
            // instead.
            return getExternalConfiguration(pluginName, null);
        }

        /// <inheritdoc></inheritdoc>
        public Dictionary<string, byte[]> getExternalConfiguration(string pluginName, global::Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            try
            {
                GetODCConfigurationRequest request = new GetODCConfigurationRequest { pluginName = pluginName };
                // Blocks until the reply arrives. If the reply is not a GetODCConfigurationReply,
                // the cast throws and the outer catch returns null.
                GetODCConfigurationReply reply = (GetODCConfigurationReply)sendRequest(request, reqParams).awaitReply();

                // A reply for another plugin is discarded as null. A null pluginName throws here
                // and also ends in null through the catch.
                if (!pluginName.Equals(reply.pluginName))
                {
                    log.warning("received unrequested configuration name " + reply.pluginName + ". Should've been " + pluginName);
                    return null;
                }

                string configuration = reply.pluginConfiguration;

                // Null, empty or whitespace-only text means no configuration and returns null, not
                // an empty dictionary.
                if (string.IsNullOrWhiteSpace(configuration))
                {
                    log.warning("no configuration returned from ODC.");
                    return null;
                }

                // Same item format and parsing rules as handleEvent, including last-wins on
                // duplicate keys and skipping items that fail to parse.
                string[] items = configuration.Split(';');
                Dictionary<string, byte[]> configurations = new Dictionary<string, byte[]>();

                Base64 base64 = new Base64();

                foreach (string item in items)
                {
                    try
                    {
                        // "key:value"
                        // "key:"
                        // "key"

                        int separatorPos = item.IndexOf(':');
                        string key;
                        byte[] value;

                        if (separatorPos >= 0 && separatorPos < item.Length)
                        {
                            key = item.Substring(0, separatorPos++);
                            string encodedValue = item.Substring(separatorPos);

                            if (encodedValue.Length == 0)
                            {
                                value = new byte[] { };
                            }
                            else
                            {
                                value = base64.decode(encodedValue);
                            }
                        }
                        else
                        {
                            key = item;
                            value = null;
                        }

                        configurations[key] = value;
                    }
                    catch (Exception e)
                    {
                        log.warning("item cannot be parsed: " + item);
                        log.warning("exception: " + e.Message);
                    }
                }

                return configurations;
            }
            catch (Exception e)
            {
                log.error("exception: " + e.ToString());
                return null;
            }
        }

        /// <inheritdoc></inheritdoc>
        public bool putExternalConfiguration(string pluginName, Dictionary<string, byte[]> extConfig)
        {
            return putExternalConfiguration(pluginName, extConfig, null);
        }

        /// <inheritdoc></inheritdoc>
        public bool putExternalConfiguration(string pluginName, Dictionary<string, byte[]> extConfig, global::Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            try
            {
                // Null and empty dictionaries are refused without sending anything.
                if (extConfig == null)
                {
                    log.warning("will not put null configuration");
                    return false;
                }

                if (extConfig.Keys.Count == 0)
                {
                    log.warning("will not put empty configuration");
                    return false;
                }

                string full_value = "";

                Base64 base64 = new Base64();

                foreach (string key in extConfig.Keys)
                {
                    // Entries with an empty key or a null value are left out. If every entry is
                    // left out, an empty configuration string is still sent.
                    if (String.IsNullOrEmpty(key))
                    {
                        log.warning("skip empty key");
                        continue;
                    }

                    byte[] value = extConfig[key];

                    if (value == null)
                    {
                        log.warning("skip null value");
                        continue;
                    }

                    string enc_value = base64.encode(value);

                    // The separator goes only between entries, so the string has no leading or
                    // trailing ';'. Entry order follows the dictionary's enumeration.
                    if (full_value.Length > 0)
                        full_value += ";";

                    // An empty byte array is still written with its "key:" prefix, so the parser
                    // on the other side sees the key with whatever encode returns for it.
                    full_value += key + ":" + enc_value;
                }

                // data ready for transmission
                PutODCConfigurationRequest request = new PutODCConfigurationRequest();

                request.pluginName = pluginName;
                request.pluginConfiguration = full_value;

                // Blocks for the reply. A reply of any other type makes the cast throw, which the
                // catch turns into false.
                PutODCConfigurationReply reply = (PutODCConfigurationReply)sendRequest(request, reqParams).awaitReply();

                // True only means the reply names the same plugin. The success flag of a put
                // arrives separately, through a ConfigurationEvent with replyingToPUT set.
                if (!request.pluginName.Equals(reply.pluginName))
                {
                    log.warning("received reply to unrequested put (" + reply.pluginName + "). Should've been " + request.pluginName);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                log.error("exception: " + e.ToString());
                return false;
            }
        }

        /// <inheritdoc />
        public void showAudioSchemeConfigurationWindow()
        {
            // Uses default request parameters and waits for the reply.
            showAudioSchemeConfigurationWindow(new RequestParams());
        }

        /// <inheritdoc />
        public void showAudioSchemeConfigurationWindow(RequestParams reqParams)
        {
            // Waits for the reply and casts it. A reply of another type throws
            // InvalidCastException to the caller, because this overload has no catch.
            ShowAudioSchemeWindowReply rep = (ShowAudioSchemeWindowReply)showAudioSchemeConfigurationWindowAsync(null, reqParams).awaitReply();
        }

        /// <inheritdoc />
        public void showAudioSchemeConfigurationWindow(ConfigurationCallbackListener listener, RequestParams reqParams)
        {
            // Returns without waiting. The result reaches the listener through a
            // ShowAudioSchemeConfigurationWindow handler.
            showAudioSchemeConfigurationWindowAsync(listener, reqParams);
        }

        /// <summary>
        /// Picks the send overload by whether a listener exists. With a null listener the request
        /// is sent without a callback handler, and the blocking overloads rely on that.
        /// </summary>
        private RequestHandle showAudioSchemeConfigurationWindowAsync(ConfigurationCallbackListener listener, RequestParams reqParams)
        {
            ShowAudioSchemeWindowRequest request = new ShowAudioSchemeWindowRequest();
            RequestHandle rh;

            if (listener != null)
            {
                rh = sendRequest(request, new ShowAudioSchemeConfigurationWindow(listener), reqParams);
            }
            else
            {
                rh = sendRequest(request, reqParams);
            }

            return rh;
        }

        /// <inheritdoc />
        public void showVideoSchemeConfigurationWindow()
        {
            // Mirrors the audio path: default parameters, then a blocking wait.
            showVideoSchemeConfigurationWindow(new RequestParams());
        }

        /// <inheritdoc />
        public void showVideoSchemeConfigurationWindow(RequestParams reqParams)
        {
            // Blocks for the reply. A reply of any other type throws InvalidCastException.
            ShowVideoSchemeWindowReply rep = (ShowVideoSchemeWindowReply)showVideoSchemeConfigurationWindowAsync(null, reqParams).awaitReply();
        }

        /// <inheritdoc />
        public void showVideoSchemeConfigurationWindow(ConfigurationCallbackListener listener, RequestParams reqParams)
        {
            // Non-blocking. The result reaches the listener through a
            // ShowVideoSchemeConfigurationWindow handler.
            showVideoSchemeConfigurationWindowAsync(listener, reqParams);
        }

        private RequestHandle showVideoSchemeConfigurationWindowAsync(ConfigurationCallbackListener listener, RequestParams reqParams)
        {
            ShowVideoSchemeWindowRequest request = new ShowVideoSchemeWindowRequest();
            RequestHandle rh;

            // A null listener sends the request without a handler, so only the returned handle
            // yields the reply.
            if (listener != null)
            {
                rh = sendRequest(request, new ShowVideoSchemeConfigurationWindow(listener), reqParams);
            }
            else
            {
                rh = sendRequest(request, reqParams);
            }

            return rh;
        }

        /// <inheritdoc />
        public void showRingTonesConfigurationWindow()
        {
            // Mirrors the audio path: default parameters, then a blocking wait.
            showRingTonesConfigurationWindow(new RequestParams());
        }

        /// <inheritdoc />
        public void showRingTonesConfigurationWindow(RequestParams reqParams)
        {
            // Blocks for the reply. A reply of any other type throws InvalidCastException.
            ShowRingTonesWindowReply rep = (ShowRingTonesWindowReply)showRingTonesConfigurationWindowAsync(null, reqParams).awaitReply();
        }

        /// <inheritdoc />
        public void showRingTonesConfigurationWindow(ConfigurationCallbackListener listener, RequestParams reqParams)
        {
            // Non-blocking. The result reaches the listener through a
            // ShowRingTonesConfigurationWindow handler.
            showRingTonesConfigurationWindowAsync(listener, reqParams);
        }

        private RequestHandle showRingTonesConfigurationWindowAsync(ConfigurationCallbackListener listener, RequestParams reqParams)
        {
            ShowRingTonesWindowRequest request = new ShowRingTonesWindowRequest();
            RequestHandle rh;

            if (listener != null)
            {
                // A handler is created only when there is a listener to call back.
                rh = sendRequest(request, new ShowRingTonesConfigurationWindow(listener), reqParams);
            }
            else
            {
                rh = sendRequest(request, reqParams);
            }

            return rh;
        }

        public void addConfigurationEventListener(ConfigurationEventListener listener)
        {
            // Clears any earlier subscription first, so repeated calls never leave two
            // subscriptions delivering the same event.
            removeConfigurationEventListener();

            // The listener is stored before subscribing, so an event that arrives right after
            // subscribing finds it. A null listener still subscribes, and handleEvent then logs
            // each event and drops it.
            configurationEventListener = listener;
            subscription = subscribe(typeof(ConfigurationEvent), this);
        }

        public void removeConfigurationEventListener()
        {
            // Unsubscribes only when a subscription exists, so the method can be called again or
            // when nothing is registered.
            if (subscription != null)
            {
                unsubscribe(subscription);
                subscription = null;
            }

            // Cleared even when there was no subscription, so handleEvent drops any event still in
            // flight.
            configurationEventListener = null;
        }
    }
}
