using Siemens.NorsaRio.Sdk.Osc.Windows;
using System;
using System.IO;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Common
{
    /// <summary>
    /// Provides access functions for all common paths
    /// </summary>
    public class ConfigPath
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Constant for Siemens Folder
        /// </summary>
        public static readonly string UCSOLUTION_FOLDER_SIEMENS = "Siemens";
        /// <summary>
        /// Constant for Fusion Folder
        /// </summary>
        public static readonly string UCSOLUTION_FOLDER_FUSION = "Fusion";
        /// <summary>
        /// Alternative path separator to shorten code
        /// </summary>
        public static readonly char DS = Path.DirectorySeparatorChar;

        // Registry keys
        private static readonly string REGKEY_INSTPATH = "SOFTWARE\\Siemens\\NorsaRio\\AppIntegration\\";
        private static readonly string REGVAL_INSTPATH = "ApplicationPath";

        /// <summary>
        /// Checks if the given filename is located in any valid configuration folder and
        /// returns it. If no valid location was found (f.e. because of a bad but valid
        /// filename), it falls back to the local folder.
        /// <para>- In users application data as f.e: %appdata%\Siemens\Fusion\ &lt; productFolder &gt; \[filename]</para>
        /// <para>- In users default application data as f.e: %appdata%\Siemens\Fusion\Outlook\[filename]</para>
        /// <para>- In the generic application data folder f.e: %appdata%\Siemens\Fusion\[filename]</para>
        /// <para>- Next to the program that uses the library f.e: [C:\MyProgramm\][filename]</para>
        /// <para>- At the Registry Confidure key ApplicationPath f.e. [C:\MyInstallDir\] + [filename]</para>
        /// <para>- Near the caller's current working directory f.e. [C:\Program Files (x86)\Fusion Client\] + [filename]</para>
        /// </summary>
        /// <param name="productFolder">The name of the product folder. Defaults to current program folder.</param>
        /// <param name="configFileName">The name of the file to find.</param>
        /// <returns>Fully qualified path and filename to the config file.</returns>
        public static string getFullConfigFilePath(string productFolder, string configFileName)
        {
            // look into users appdata first
            string fileName = getSpecificUserAppDataDir(productFolder) + DS + configFileName;
            // Search order: product folder under the user's appdata, then the "Outlook" folder,
            // then the generic Fusion folder, then the SDK install directory, then the registry
            // path, then the bare name. The first existing file wins.
            log.info("Try to open config file in the Fusion App's specific User Application Data Directory: " + fileName);

            if (!File.Exists(fileName))
            {
                // if not found use default as fallback
                fileName = getSpecificUserAppDataDir("Outlook") + DS + configFileName;
                log.info("Try to open config file in the Fusion App's default Application Data directory: " + fileName);

                if (!File.Exists(fileName))
                {
                    // second fallback is the generic folder in the appdata
                    fileName = getDefaultUserAppDataDir() + DS + configFileName;
                    log.info("Try to open config file in the Fusion App's default Application Data directory: " + fileName);

                    if (!File.Exists(fileName))
                    {
                        // next fallback is the application exe directory
                        fileName = Utils.getSDKInstallDir() + DS + configFileName;
                        log.info("Try to open configuration file in the App's Installation directory: " + fileName);

                        if (!File.Exists(fileName))
                        {
                            // next fallback is the install directory provided by registry (e.g. fusion client)
                            fileName = getProductInstallDirFromRegistry(productFolder) + DS + configFileName;
                            log.info("Try to open configuration file at given Registry directory: " + fileName);

                            if (!File.Exists(fileName))
                            {
                                // last fallback is assuming the running directory of the application
                                fileName = configFileName;
                                log.info("Try to open config file in current folder: " + fileName);
                            }
                        }
                    }
                }
            }

            return fileName;
        }

        /// <summary>
        /// Gets the application products default path in the users application data $(%appdata%) directory.
        /// SDK is using by default ... \Siemens\Fusion\Outlook\... , f.e. for its logger config.
        /// </summary>
        /// <param name="productFolder">Product folder</param>
        /// <returns></returns>
        public static string getSpecificUserAppDataDir(string productFolder)
        {
            string result;

            // receive application data directory (user specific appdata)
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (string.IsNullOrEmpty(productFolder))
            {
                // Without a product folder, the last folder name of the install directory is used.
                // For example, "C:\Apps\Fusion Client" gives "Fusion Client".
                result = getFusionAppInstallSubDir();
            }
            else
            {
                result = productFolder;
            }

            // This method only works if the integration app's installation path
            // contains "Siemens\Fusion" directories.
            string path = folder + DS + UCSOLUTION_FOLDER_SIEMENS + DS + UCSOLUTION_FOLDER_FUSION + DS + result;

            log.debug("Execute getSpecificUserAppDataDir() returns: " + path);

            return path;
        }

        /// <summary>
        /// Returns the Fusion App's installation sub-directory.
        /// This method is used to find Fusion App's Directory in Users's AppData. It is not possible to use common.
        /// FusionAppProductId in Registry (and therefore getProductInstallDirFromRegistry()) because
        /// Registry information should not to be available before App's installation package was finished
        /// successfully!
        /// </summary>
        /// <returns>The last sub-folder, e.g. "Fusion Client" or "Fusion Connectors for Outlook" of the
        /// installation path </returns>
        public static string getFusionAppInstallSubDir()
        {
            string subDir = "";
            string instDir = Utils.getSDKInstallDir();
            if (!String.IsNullOrEmpty(instDir))
            {
                // If the install directory ends with a separator, the last element is the empty
                // string and the generic Fusion folder is used.
                string[] directories = instDir.Split(DS);
                if (directories.Length >= 1)
                {
                    subDir = directories[directories.Length - 1];
                }
                else
                {
                    subDir = "";
                }
            }
            log.debug("Execute getFusionAppInstallSubDir() returns: " + subDir);

            return subDir;
        }

        /// <summary>
        /// Gets the default integration app's default path in the users application data $(%appdata%) directory.
        /// This default path is independet of the PridaLorSdkApp using PridaLor.Logger.dll.
        /// </summary>
        /// <returns></returns>
        public static string getDefaultUserAppDataDir()
        {
            // receive application data directory (user specific appdata)
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // This method only works if the integration app's installation path
            // contains "Siemens\Fusion" directories.
            string path = folder + DS + UCSOLUTION_FOLDER_SIEMENS + DS + UCSOLUTION_FOLDER_FUSION;

            log.debug("Execute getDefaultUserAppDataDir() returns: " + path);

            return path;
        }
        
        /// <summary>
        /// Get the installation path from registry as fallback
        /// If path ends with separator, that one wil be removed
        /// This method is independet of the PridaLorSdkApp using PridaLor.Logger.dll
        /// </summary>
        /// <param name="productId">Product id to retrieve the installation path</param>
        /// <returns>The path from registry, or null if no product id is given</returns>
        private static string getProductInstallDirFromRegistry(string productId)
        {
            string path = null;
            if (!string.IsNullOrEmpty(productId))
            {
                // The value is read from HKEY_LOCAL_MACHINE under the key for this product id.
                path = Utils.readRegistry(RegistryRoots.HKEY_LOCAL_MACHINE, REGKEY_INSTPATH + productId, REGVAL_INSTPATH);
                log.debug("Read Installation Path for ProductID=" + productId + " from registry:" + path);

                if (!string.IsNullOrEmpty(path))
                {
                    // check if there is a directory separator appended
                    if (path.EndsWith(DS.ToString()))
                    {
                        path = path.Substring(0, path.Length - 1);
                    }
                }
            }
            return path;
        }
    }
}
