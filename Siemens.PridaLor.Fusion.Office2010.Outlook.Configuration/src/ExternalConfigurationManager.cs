/*
 * Keeps two plug-in settings in step with an external configuration store, reached through an SDK
 * configuration delegate under the plug-in name "OutlookFusionPlugin". A single instance registers
 * itself as event listener in start(). On the first run it pushes the local automatic-startup and
 * voicemail-preview values. On later runs it pulls the external values instead. Values that are
 * pulled or pushed in by change events all go through parseExternalConfiguration. That method maps
 * each external key to a public setter on the configuration object by reflection, converts the
 * UTF-8 bytes to the setter's parameter type, sets OdcSaved and writes the configuration file
 * back. locker guards both the Started check and that read-modify-write.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    public class ExternalConfigurationManager : ConfigurationCallbackAdapter, ConfigurationEventListener
    {
        /// <summary>
        /// The delegate comes from the SDK factory when the singleton is built and is used for
        /// pulling, pushing and listener registration.
        /// </summary>
        private ConfigurationDelegate sdkConfigDelegate = ConfigurationDelegateFactory.getInstance();
        private readonly LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Serialises the Started check-and-set in start() and the whole read, update and write of
        /// the configuration in parseExternalConfiguration.
        /// </summary>
        private object locker = new object();

        /// <summary>
        /// Private, so the only instance is the one exposed by Instance.
        /// </summary>
        private ExternalConfigurationManager()
        {
        }

        /// <summary>
        /// Set to true by the first start() call; nothing in this class sets it back to false.
        /// </summary>
        public bool Started { get; private set; }
        /// <summary>
        /// Pulls synchronously and hands the result straight to parseExternalConfiguration, which
        /// logs and ignores a null dictionary.
        /// </summary>
        public void GetExternalConfiguration()
        {
            Dictionary<string, byte[]> extConfiguration = sdkConfigDelegate.getExternalConfiguration("OutlookFusionPlugin");
            parseExternalConfiguration(extConfiguration);
        }
        /// <summary>
        /// The flag is checked and set under the lock, so concurrent callers register the listener
        /// and push or pull only once. The registration and the push or pull then run outside the
        /// lock.
        /// </summary>
        public void start()
        {
            lock (locker)
            {
                if (Started)
                {
                    return;
                }
                Started = true;
            }

            //Register Listener
            sdkConfigDelegate.addConfigurationEventListener(this);

            // first time: save current settings to DLS
            // afterwards: only "get" (=pull) external settings
            IConfiguration cfg = ConfigurationManager.readConfiguration();
            // DlsSaved becomes true only in onPutExternalConfigurationSucceeded. Until a push is
            // confirmed, every start pushes the local values again instead of pulling.
            if (!cfg.getDlsSaved())
            {
                Dictionary<string, byte[]> extConfig = new Dictionary<string, byte[]>();
                // Booleans go out as UTF-8 "1"/"0". When they come back, bool.TryParse rejects
                // "1", and the integer fallback in parseExternalConfiguration turns it into true.
                extConfig["StartFusionClientAutomatically"] = Encoding.UTF8.GetBytes(cfg.isAutomaticStartup() ? "1" : "0");
                extConfig["EnablePlaybackOfVoiceMails"] = Encoding.UTF8.GetBytes(cfg.isVoiceMailPreview() ? "1" : "0");
                sdkConfigDelegate.putExternalConfiguration("OutlookFusionPlugin", extConfig);
            }
            else
            {
                GetExternalConfiguration();
            }
        }

        /// <summary>
        /// Runs only when the object is finalized; the singleton stays reachable through the static
        /// Instance property.
        /// </summary>
        ~ExternalConfigurationManager()
        {
            sdkConfigDelegate.removeConfigurationEventListener();
        }

        /// <summary>
        /// Created once during type initialization.
        /// </summary>
        public static ExternalConfigurationManager Instance
        { 
            get; 
        } = new ExternalConfigurationManager();

        /// <summary>
        /// The asynchronous pull result is ignored; changes arrive through the
        /// ConfigurationEventListener callbacks.
        /// </summary>
        public override void onGetExternalConfiguration(ExecutionResult result, Dictionary<string, byte[]> configuration, object context)
        {
            //we only use events currently
        }

        /// <summary>
        /// Events for other plug-in names are logged and dropped. A null dictionary is logged as a
        /// warning and dropped.
        /// </summary>
        void ConfigurationEventListener.onExternalConfigurationChanged(string pluginName, Dictionary<string, byte[]> externalConfig)
        {
            log.info("received external configuration event for plug-in {0}", pluginName);
            if (externalConfig == null)
            {
                log.warning("{0} external configuration: null object", pluginName);
                return;
            }
            if (pluginName == "OutlookFusionPlugin")
            {
                parseExternalConfiguration(externalConfig);
            }
        }

        /// <summary>
        /// Reads the configuration afresh, marks DlsSaved and persists it, so the next start()
        /// pulls instead of pushing.
        /// </summary>
        void ConfigurationEventListener.onPutExternalConfigurationSucceeded(string pluginName)
        {
            log.info("successfully put configuration to DLS");
            IConfiguration cfg = ConfigurationManager.readConfiguration();
            cfg.setDlsSaved(true);
            ConfigurationManager.writeConfiguration(cfg);
        }

        void ConfigurationEventListener.onPutExternalConfigurationFailed(string pluginName)
        {
            log.error("failed to put configuration to DLS");
        }

        /// <summary>
        /// Example trace: the key "EnablePlaybackOfVoiceMails" with bytes "1" maps to
        /// setVoiceMailPreview. Its single parameter is bool, bool.TryParse("1") fails,
        /// int.TryParse gives 1, and so the setter receives true.
        /// </summary>
        private void parseExternalConfiguration(Dictionary<string, byte[]> externalConfig)
        {
            if (externalConfig == null)
            {
                log.warning("cannot parse null configuration");
                return;
            }
            lock (locker)
            {
                IConfiguration cfg = ConfigurationManager.readConfiguration();

                // Uses the runtime type of the loaded configuration, so GetMethod searches the
                // concrete class's public methods.
                Type cfgType = cfg.GetType();
                Type stringType = typeof(string);
                Type boolType = typeof(bool);
                Type intType = typeof(int);
                Type intListType = typeof(List<int>);
                Type stringArrayType = typeof(string[]);

                foreach (string key in externalConfig.Keys)
                {
                    log.info("external configuration key={0}", key);
                    try
                    {
                        //Translate external key to internal key if required
                        string internalKey = key;
                        // Only these two keys are translated. Any other external key is used as
                        // the method name verbatim, so it must match a public method name exactly,
                        // case included.
                        switch (key)
                        {
                            case "StartFusionClientAutomatically":
                                internalKey = "setAutomaticStartup";
                                break;
                            case "EnablePlaybackOfVoiceMails":
                                internalKey = "setVoiceMailPreview";
                                break;

                        }

                        //Use internal key to determine method for setting the preference
                        MethodInfo method = cfgType.GetMethod(internalKey);
                        // Type.GetMethod(string) throws AmbiguousMatchException when the name is
                        // overloaded; the catch below logs that and moves to the next key.
                        if (method == null)
                        {
                            log.warning("plugin does not know this property: {0}", key);
                            continue;
                        }

                        //Check if setter method only takes one parameter
                        ParameterInfo[] parameters = method.GetParameters();
                        // Only methods that take exactly one parameter are treated as setters.
                        if (parameters == null || parameters.Length == 0)
                        {
                            log.error("chosen method={0} for key={1} does not take any parameter", internalKey, key);
                            return;
                        }
                        if (parameters.Length > 1)
                        {
                            log.error("chosen method={0} for key={1} takes more than one parameter", internalKey, key); ;
                            return;
                        }

                        //Retrieve the preference value and update the plugin preference accordingly
                        //If external configuration parameter value is null then Skip and use default preference value
                        byte[] val = externalConfig[key];
                        // A null value leaves the current preference untouched.
                        if (val == null)
                        {
                            log.warning("skipping external property {0}. Value is null.", key);
                            continue;
                        }
                        Type paramType = parameters[0].ParameterType;
                        // Strings are passed through as decoded UTF-8 with no trimming.
                        if (paramType == stringType)
                        {
                            string strVal = Encoding.UTF8.GetString(val);
                            object[] param = { strVal };
                            method.Invoke(cfg, param);
                        }
                        else if (paramType == boolType)
                        {
                            bool boolVal;
                            string strVal = Encoding.UTF8.GetString(val);
                            // bool.TryParse accepts "true"/"false" in any case. Otherwise any
                            // integer counts, with nonzero meaning true: "0" gives false, "2"
                            // gives true, and "yes" is logged and skipped.
                            if (bool.TryParse(strVal, out boolVal))
                            {
                                object[] param = { boolVal };
                                method.Invoke(cfg, param);
                            }
                            else
                            {
                                int intVal;
                                if (int.TryParse(strVal, out intVal))
                                {
                                    boolVal = (intVal != 0);
                                    object[] param = { boolVal };
                                    method.Invoke(cfg, param);
                                }
                                else
                                {
                                    log.error("cannot convert {0} to bool or int", strVal);
                                    continue;
                                }
                            }
                        }
                        else if (paramType == intType)
                        {
                            int intVal;
                            string strVal = Encoding.UTF8.GetString(val);
                            // Integer setters get int.TryParse of the decoded text; unparsable
                            // text is logged and skipped.
                            if (int.TryParse(strVal, out intVal))
                            {
                                object[] param = { intVal };
                                method.Invoke(cfg, param);
                            }
                            else
                            {
                                log.error("cannot convert {0} to int", strVal);
                                continue;
                            }
                        }
                        else if (paramType == intListType)
                        {
                            // Comma-separated items; bad items are logged and dropped. "1,x,3"
                            // yields [1,3]. An empty value splits to [""], fails parsing, and so
                            // passes an empty list.
                            List<int> intList = new List<int>();
                            string[] strList = Encoding.UTF8.GetString(val).Split(',');
                            foreach (string strVal in strList)
                            {
                                int intVal;
                                if (int.TryParse(strVal, out intVal))
                                {
                                    intList.Add(intVal);
                                }
                                else
                                {
                                    log.error("int list => cannot convert {0} to int", strVal);
                                    continue;
                                }
                            }
                            object[] paramist = { intList };
                            method.Invoke(cfg, paramist);
                        }
                        else if (paramType == stringArrayType)
                        {
                            // Comma split without trimming: "a, b" yields ["a"," b"], and an empty
                            // value yields [""].
                            List<string> stringList = new List<string>();
                            string[] strList = Encoding.UTF8.GetString(val).Split(',');
                            foreach (string strVal in strList)
                            {
                                stringList.Add(strVal);
                            }
                            object[] paramist = { stringList.ToArray() };
                            method.Invoke(cfg, paramist);
                        }

                    }
                    catch (Exception e)
                    {
                        log.warning("error parsing external configuration key={0}. Exception: {1}", key, e);
                        continue;
                    }                
                }

                // Set after the loop however many keys were applied, then written to file while
                // still under the lock.
                cfg.setOdcSaved(true);

                //Write configuration back to file
                ConfigurationManager.writeConfiguration(cfg);
            }
        }

    }
}
