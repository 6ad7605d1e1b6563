/*
 * Process-wide singleton that starts and stops the presence and target providers together. start
 * appends both providers to the list and starts them in order, and stop stops each listed
 * provider. Errors are logged and not rethrown, and an exception ends the loop, so the providers
 * after it are left untouched.
 */
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using System;
using System.Collections.Generic;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Managers
{
    public class ProviderManager
    {
        private static readonly ProviderManager INSTANCE = new ProviderManager();
        private LogDispatcher log = LogDispatcher.Instance;

        private IList<IProvider> providerList = new List<IProvider>();

        private ProviderManager()
        {
        }

        public static ProviderManager getInstance()
        {
            return INSTANCE;
        }
        /// <summary>
        /// Each call appends both providers again, so a second call starts them again and stop then
        /// visits each of them twice.
        /// </summary>
        public void start()
        {
            log.info("Start Provider Manager");
            try
            {
                providerList.Add(PresenceProvider.getInstance());
                providerList.Add(TargetProvider.getInstance());

                foreach (IProvider currentProvider in providerList)
                {
                    currentProvider.start();
                }
            }
            catch (Exception e)
            {
                log.error("Cannot start provider {0}", e);
            }
        }

        public void stop()
        {
            log.info("Stop Presence Provider Manager");
            try
            {
                foreach (IProvider currentProvider in providerList)
                {
                    currentProvider.stop();
                }
            }
            catch (Exception e)
            {
                log.error("Cannot stop provider {0}", e);
            }
        }
    }
}
