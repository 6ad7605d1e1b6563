/*
 * Loads and saves window settings as XML in the user's roaming application-data folder. A static
 * initializer deserializes the file into ConfigurationData. getConfiguration maps it once into a
 * Configuration and caches it in activeConfiguration, and later calls return that cache.
 * storeConfiguration copies an IConfiguration into new ConfigurationData and overwrites the file
 * with it. On success, if the argument is a Configuration, it becomes the active one. Errors are
 * logged, not thrown, and show up as a null configuration or a false result.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Siemens.PridaLorFusion.Lync.UIControl;
using PridaLor.Logger;

namespace Siemens.PridaLorFusion.Lync.Exe {
    internal class ConfigurationManager {
        private static LogDispatcher log = LogDispatcher.Instance;
        private static Configuration activeConfiguration = null; // the currently active configuration
        private static readonly string configFile = "PridaLor4Lync.Configuration.xml";
        private static readonly string configPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Siemens\Fusion\Lync\";
        private static XmlSerializer configurationSerializer = new XmlSerializer(typeof(ConfigurationData));
        private static String fqFileName = Path.Combine(configPath, configFile);

        /// <summary>
        /// Depends on configPath, configurationSerializer and fqFileName being declared above,
        /// since static fields initialize in textual order; moved higher, the read would see nulls.
        /// </summary>
        private static ConfigurationData configuration = readConfigurationFromFile();

        #region Read configuration

        /// <summary>
        /// Returns the application's configuration. Returns null if the configuration could not be read
        /// </summary>
        public static IConfiguration readConfiguration() {
            // Null when the file is absent or could not be deserialized.
            return getConfiguration();
        }

        /// <summary>
        /// Writes the configuration to the file system
        /// </summary>
        public static void writeConfiguration(IConfiguration configuration) {
            // The bool from storeConfiguration is dropped, so the outcome is visible only in the
            // log.
            storeConfiguration(configuration);
        }

        /// <summary>
        /// Get the configuration for this application
        /// </summary>
        static IConfiguration getConfiguration() {
            log.debug("Enter");
            // Once a mapping succeeds, the file is not read again, so later edits on disk are not
            // seen.
            if (activeConfiguration == null) { // return currently loaded configuration if available
                if (configuration == null) {
                    // While no file exists, each call tries the read again.
                    configuration = readConfigurationFromFile();
                }
                if (configuration != null) {
                    log.debug("Mapping configuration");
                    Configuration mapped = new Configuration();
                    // Expects Window, Location, Size and ConfigurationVersion to be present; a
                    // deserialized file lacking any of them throws NullReferenceException out of
                    // this method.
                    mapped.setWindowLocation(new System.Drawing.Point(configuration.Window.Location.X, configuration.Window.Location.Y));
                    mapped.setWindowSize(new System.Drawing.Size(configuration.Window.Size.Width, configuration.Window.Size.Height));
                    mapped.setVersion(configuration.ConfigurationVersion.Version);
                    activeConfiguration = mapped;
                    log.info("Reading: " + activeConfiguration.ToString());

                } // IF
            } // IF
            log.debug("Exit");
            return activeConfiguration;
        } // getConfiguration

        #endregion

        #region Store configuration

        /// <summary>
        /// Save the configuration to the file system
        /// </summary>
        static bool storeConfiguration(IConfiguration modifiedConfiguration) {
            log.debug("Enter");
            bool bRet = false;
            if (modifiedConfiguration != null) {
                log.info("Writing: " + modifiedConfiguration.ToString());

                // Built from scratch, so only version, location and size reach the file; the
                // cached configuration field is left unchanged.
                ConfigurationData configurationData = new ConfigurationData();
                configurationData.ConfigurationVersion = new ConfigVersion();
                configurationData.ConfigurationVersion.Version = modifiedConfiguration.getVersion();

                System.Drawing.Point location = modifiedConfiguration.getWindowLocation();
                System.Drawing.Size  size     = modifiedConfiguration.getWindowSize();
                configurationData.Window                         = new WindowData();
                configurationData.Window.Location                = new Point();
                configurationData.Window.Location.X              = location.X;
                configurationData.Window.Location.Y              = location.Y;

                configurationData.Window.Size                    = new Size();
                configurationData.Window.Size.Height             = size.Height;
                configurationData.Window.Size.Width              = size.Width;

                if (writeConfigurationToFile(configurationData)) {
                    // Another IConfiguration implementation is still written to disk, but bRet
                    // stays false and the cache keeps its previous object.
                    Configuration tmp = modifiedConfiguration as Configuration;
                    if (tmp != null) {
                        activeConfiguration = tmp;
                        bRet = true;
                    }
                }
                else {
                    log.error("Unable to write PridaLor Fusion for MS logger configuration to file.");
                }
            }
            else {
                log.error("Invalid configuration data passed. Unable to store modified configuration.");
            }
            log.debug("Exit");
            return bRet;
        } // storeConfiguration
        #endregion

        #region File methods
        
        static ConfigurationData readConfigurationFromFile() {
            log.debug("Enter");

            ConfigurationData config = null;
            FileStream fStream       = null;

            log.debug("Reading configuration from file");
            try {
                if (File.Exists(fqFileName)) {
                    fStream = new FileStream(fqFileName, FileMode.Open, FileAccess.Read);
                    // Malformed XML or a root in another namespace makes Deserialize throw
                    // InvalidOperationException, which is logged, and null is returned.
                    config  = (ConfigurationData)configurationSerializer.Deserialize(fStream);
                }
                else if (!Directory.Exists(configPath)) {
                    Directory.CreateDirectory(configPath);
                }
            }
            catch (Exception ex) {
                log.error("Exception while reading plugin configuration from file: " + fqFileName, ex);
            }
            finally {
                if (fStream != null) {
                    fStream.Close();
                }
            }
            log.debug("Exit");
            return config;
        } // readConfigurationFromFile

        static bool writeConfigurationToFile(ConfigurationData data) {
            log.debug("Enter");

            FileStream fStream = null;
            bool bRetVal = false;
            log.debug("Writing configuration to file");

            try {
                FileInfo configurationFile = new FileInfo(fqFileName);
                // Clears the read-only attribute, since opening a read-only file with
                // FileMode.Create throws UnauthorizedAccessException.
                if (configurationFile.Exists && configurationFile.IsReadOnly) {
                    configurationFile.IsReadOnly = false;
                }
                // Create truncates an existing file, so an exception during Serialize leaves it
                // partly written and false is returned.
                fStream = new FileStream(fqFileName, FileMode.Create, FileAccess.Write);
                configurationSerializer.Serialize(fStream, data);
                bRetVal = true;
            }
            catch (Exception ex) {
                log.error("Exception during writing to file: " + fqFileName, ex);
            }
            finally {
                if (fStream != null) {
                    fStream.Close();
                }
            }
            log.debug("Exit");
            return bRetVal;
        } // writeConfigurationToFile
        #endregion
    }
}
