/*
 * Chooses which IConnector implementation the application uses, and checks whether the machine has
 * a usable network connection. Instance reads IsFusionClientInstalled on its first call and stores
 * either the RCA singleton or the servlet singleton in resolvedConnector, which later calls return
 * unchanged. IsConnectionAvailable does not depend on that choice and asks the operating system
 * afresh on every read.
 */
using System;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using PridaLor.Connector.RCA;

namespace PridaLor.Connector
{
    /// <summary>
    /// resolves from registry whether the application can access the connector or not
    /// </summary>
    public static class ResolveConnector
    {
        /// <summary>
        /// Stays null until Instance is first read; once set it is never reset, so the registry is
        /// not read again.
        /// </summary>
        private static IConnector resolvedConnector;

        /// <summary>
        /// resolves automatically on first call whether the application is connector or not and caches the result 
        /// </summary>
        public static IConnector Instance
        {
            get
            {
                if (resolvedConnector != null)
                    return resolvedConnector;

                // A true result selects the RCA connector; a missing key or any other product name
                // falls back to the servlet connector.
                if (IsFusionClientInstalled)
                    resolvedConnector = RCAConnector.Instance;
                else
                    resolvedConnector = ServletConnector.Instance;
                return resolvedConnector;


            }
        }

        /// <summary>
        /// indicates whether a valid connection is available or not
        /// </summary>
        public static bool IsConnectionAvailable
        {
            get
            {
                bool result = NetworkInterface.GetIsNetworkAvailable();

                if (!result)
                    return false;

                // No interface type is filtered out, so the first interface of any kind that
                // reports Up makes the result true; when none does, false is returned even though
                // the first check passed.
                foreach (NetworkInterface netInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    result = (netInterface.OperationalStatus == OperationalStatus.Up);
                    if (result)
                        return true;
                }

                return false;
            }
        }

        private static bool IsFusionClientInstalled
        {
            get
            {
                // The 32-bit registry view is opened explicitly, so the same keys are read whether
                // the process runs as 32-bit or 64-bit.
                using (RegistryKey rootKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                {
                    if (rootKey != null)
                    {
                        using (RegistryKey myRegKey = rootKey.OpenSubKey(@"Software\Elmerio\PridaLor", /*writable key*/ false))
                        {
                            if (myRegKey != null)
                            {
                                // A missing ProductName value becomes an empty string, and
                                // upper-casing lets the Contains check match the marker whatever
                                // casing the stored value uses.
                                string name = (myRegKey.GetValue("ProductName", null) ?? string.Empty).ToString().ToUpper();
                                if (name.Contains("UC CONNECTOR")) 
                                    return true;
                            }
                        }

                        // Reached only when the first key is absent or its name lacks the marker;
                        // if this key exists, its ProductName alone decides the result.
                        using (RegistryKey myRegKey = rootKey.OpenSubKey(@"Software\Siemens\PridaLor", /*writable key*/ false))
                        {
                            if (myRegKey != null)
                            {
                                string name = (myRegKey.GetValue("ProductName", null) ?? string.Empty).ToString().ToUpper();
                                return name.Contains("FUSION");
                            }
                        }
                    }

                    // Reached when neither key exists, or when the first key lacks the marker and
                    // the second key is absent.
                    return false;
                }
            }
        }
    }
}
