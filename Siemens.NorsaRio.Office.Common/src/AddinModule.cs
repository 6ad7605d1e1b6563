using System;
using System.Collections.Generic;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// This class is used for every module that should be restarted if the configuration will be modified.
    /// Every module that is derived from this class will be added to the modules container list to ensure
    /// that all modules can be restarted by call the static method RefreshAll.
    /// </summary>
    public abstract class AddinModule
    {
        /// <summary>
        /// Logger object
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Every access to this list takes a lock on it. A refresh or stop that calls AddModule on
        /// the same thread changes the list mid-enumeration, and the loop's enumerator throws
        /// outside the per-module try.
        /// </summary>
        private static List<AddinModule> modules = new List<AddinModule>();

        /// <summary>
        /// Every module should implement their own refresh() ...
        /// </summary>
        public abstract void refresh();

        /// <summary>
        /// ... and stop()
        /// </summary>
        public abstract void stop();

        /// <summary>
        /// Add a module to the list
        /// </summary>
        /// <param name="module">the module to add</param>
        public static void AddModule(AddinModule module)
        {
            // A null module is logged and dropped, so the loops never see null.
            if (module == null)
            {
                log.warning("ignoring attempt to add null module");
                return;
            }
            lock (modules)
            {
                // Duplicates are not checked, so a module added twice is stopped and refreshed
                // twice.
                modules.Add(module);
            }
        }

        /// <summary>
        /// Stop all added modules
        /// </summary>
        public static void StopAll()
        {
            lock (modules)
            {
                foreach (AddinModule module in modules)
                {
                    // A failing module is logged and the remaining modules are still stopped.
                    try
                    {
                        module.stop();
                    }
                    catch (Exception ex)
                    {
                        log.error("{0}", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Call all the refresh methods and re-start all the added modules
        /// </summary>
        public static void RefreshAll()
        {
            // The lock is held for every refresh, so a slow refresh blocks AddModule and StopAll
            // on other threads.
            lock (modules)
            {
                foreach (AddinModule module in modules)
                {
                    try
                    {
                        module.refresh();
                    }
                    catch (Exception ex)
                    {
                        log.error("{0}", ex);
                    }
                }
            }
        }
    }
}
