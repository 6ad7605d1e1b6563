/*
 * Upgrades a 1.3 settings file in place to 1.4 and keeps a copy of it as a backup. migrate copies
 * the current settings file into a backup folder, makes sure the live folder exists, rebuilds the
 * settings from the namespace-qualified 1.3 elements of the copy, then copies the template files.
 * The backup is deleted only when the rebuild returns true; every other outcome keeps it. When the
 * copy cannot be loaded or parsed, the settings file name is added to the template list, so
 * copyMandatoryFiles replaces the live file with the template one. Unlike the 1.2 migration,
 * nothing is restored; exceptions end up in the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization {
    internal class MigrationExecutor13To14 : IMigrationExecutor {
        protected static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Version written into both the rebuilt configuration and the copied one.
        /// </summary>
        private static readonly string TARGET_VERSION = "1.4.0.0";

        /// <summary>
        /// Templates copied by copyMandatoryFiles. The list starts with the deployments file and
        /// gains the settings file only through AddFileToList.
        /// </summary>
        private List<string> fileList = null;

        private string configPath;
        private string configFile;

        private string oldConfigFile;
        private string oldConfigPath;

        private string templatesPath;
        private string installPath;

        /// <summary>
        /// Backup folder kept apart from the 1.2 migration's, so that migration's leftover folder
        /// is not deleted here.
        /// </summary>
        private string copyFolder = @"\Siemens\Fusion\OutlookV1R4\";

        internal MigrationExecutor13To14() {
            log.info("MigrationExecutor13To14 constructor");
            // setup paths
            this.configPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Siemens\Fusion\Outlook\";
            this.configFile = configPath + Definitions.CONFIG_FILE_OFO;

            this.oldConfigPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + copyFolder;
            this.oldConfigFile = oldConfigPath + Definitions.CONFIG_FILE_OFO;

            this.installPath = getAddInInstallationPath();
            this.templatesPath = Path.Combine(installPath, Definitions.TEMPLATES_DIR);

            initFileList();
        }

        /// <summary>
        /// The steps run in order inside one try: backup, folder check, conversion, template copy.
        /// The conversion result is stored before copyMandatoryFiles runs, because the conversion
        /// can change the list that gets copied.
        /// </summary>
        public void migrate() {
            log.info("Start Migration from 6.0 to 7.0 (1.3 to 1.4)");

            try {
                renameConfigFolder();
                createConfigFolder();

                bool conversionSucceded = convertOutlookConfig();
                copyMandatoryFiles();
                // A false result, including a successful copy fallback, keeps the backup folder on
                // disk.
                if (conversionSucceded) {
                    log.info("Migration successfully done, removing backup files");
                    removeOldConfigFolder();
                }
            } catch (Exception e) {
                log.error("Caught an unexpected exception during migration of the configuration data. {0}", e);
            }

            log.info("Migration finished to OLK 7.0 done");
        }

        #region private Methods

        /// <summary>
        /// Clears a backup left by an earlier run before copying the current file. Normally both
        /// branches end with only the current settings file in the backup folder.
        /// </summary>
        private void renameConfigFolder() {
            if (!Directory.Exists(oldConfigPath)) {
                BackupCurrentConfigFile();
            } else {
                removeOldConfigFolder();

                BackupCurrentConfigFile();
            }
        }
        /// <summary>
        /// Copies only the settings file into the backup folder and overwrites any copy already
        /// there; the live folder stays in place. A missing live settings file throws here, before
        /// any conversion, and migrate only logs it.
        /// </summary>
        private void BackupCurrentConfigFile() {
            log.info("BackupCurrentConfigFile");
            log.info("Move '" + configPath + "' to '" + oldConfigPath + "'");
            Directory.CreateDirectory(oldConfigPath);
            string source = null;
            string destin = null;
            destin = Path.Combine(configPath, Definitions.CONFIG_FILE_OFO);
            source = Path.Combine(oldConfigPath, Definitions.CONFIG_FILE_OFO);
            log.info("Copy '" + destin + "' to '" + source + "'");
            File.Copy(destin, source, true);
        }
        /// <summary>
        /// The live folder is not moved in this migration, so it normally exists and is left alone.
        /// </summary>
        private void createConfigFolder() {
            if (!Directory.Exists(configPath)) {
                log.info("Create folder: '" + configPath + "'");
                Directory.CreateDirectory(configPath);
            }
        }

        /// <summary>
        /// Errors are logged and never thrown, so a backup that cannot be deleted does not fail the
        /// migration.
        /// </summary>
        private void removeOldConfigFolder() {
            // delete the temporary folder
            try {
                log.info("Delete '" + oldConfigPath + "'");
                Directory.Delete(oldConfigPath, true);
            } catch (Exception e) {
                log.error("Caught an unexpected exception while trying to delete the temporary folder used to convert the configuration data: '" + oldConfigPath + "'", e);
            }
        }

        private string getAddInInstallationPath() {
            string installPath = Registry.getAddInInstallPath();

            if (!string.IsNullOrEmpty(installPath)) {
                if (!installPath.EndsWith("\\")) {
                    installPath += "\\";
                }
            }

            return installPath;
        }

        /// <summary>
        /// Overwrites each listed file in the live folder with its template. The first missing
        /// template throws and skips the remaining files, and migrate then skips the backup
        /// removal.
        /// </summary>
        private void copyMandatoryFiles() {
            log.info("copyMandatoryFiles");
            string source = null;
            string destin = null;
            foreach (string file in this.fileList) {
                source = Path.Combine(templatesPath, file);
                destin = Path.Combine(configPath, file);
                log.info("Copy '" + source + "' to '" + destin + "'");

                File.Copy(source, destin, true);
            }
        }

        /// <summary>
        /// Holds only the deployments file by default; the logging file is not refreshed in this
        /// migration.
        /// </summary>
        private void initFileList() {
            if (this.fileList == null) {
                this.fileList = new List<string>();
                this.fileList.Add(Definitions.CONFIG_FILE_DEPLOYMENTS);
            }
        }

        /*
         * 
         * this method is called, when no other config file
         * could be found and load
         * 
         */
        private void AddFileToList() {
            // Called only from the conversion's outer catch. The constructor always fills the
            // list, so the check passes in normal use.
            if (fileList != null) {
                fileList.Add(Definitions.CONFIG_FILE_OFO);
            }
        }
        #region convert methods

        /// <summary>
        /// Returns true only when at least one known element was found and the rebuilt
        /// configuration was written. A value that is not present keeps the default declared below.
        /// Dock mode, dock position and the last web client page are never read, so they always
        /// take those defaults.
        /// </summary>
        private bool convertOutlookConfig() {
            log.info("convertOutlookConfig");
            bool dataAvailable = false;
            XmlDocument xmlDoc = null;
            string configVersionToRead = TARGET_VERSION;
            bool OdcAutomaticStartup = false;
            bool OfoSubscribeToAllUsersForUserPresence = false;
            bool VoicemailSupport = false;
            bool DisplayButtonText = false;
            bool ConfigDialIn = false;
            bool OpenConfig = false;
            bool PreventEmail = false;
            bool RecordName = false;
            // Default context-menu size, used when maxItemsForAdHocConfContextMenu is missing.
            int AdHocConfLocationCount = 10;
            bool toolbarState = false;

            List<string> locList = new List<string>();
            // Unlike in the 1.2 conversion, rotation defaults to on and is read from the file.
            bool IndicatorRotation = true;
            bool DockMode = false;
            bool DisplaySoftphoneToolbarButton = false;

            string lastWebClientPageDisplayed = "Contacts";
            string dockPosition = "right";
            try {

                log.info("Load old OFO configuration file: '" + oldConfigFile + "'");


                xmlDoc = new XmlDocument();
                xmlDoc.Load(oldConfigFile);

                // The 1.3 elements live in a default namespace, and XPath has no default
                // namespace. The ofo prefix is therefore bound to that namespace and used on every
                // step of each path; without it no node would match and every file would take the
                // copy fallback.
                XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xmlDoc.NameTable);
                xmlnsManager.AddNamespace("ofo", "http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration");

                configVersionToRead = TARGET_VERSION;
                XmlNode node;
                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:Locations", xmlnsManager);
                if (node != null && node.HasChildNodes) {
                    foreach (XmlNode child in node.ChildNodes) {
                        locList.Add(child.InnerText);
                    }
                }

                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:OdcAutomaticStartup", xmlnsManager);
                if (node != null) {
                    // Any one of the twelve scalar elements sets dataAvailable; Locations alone
                    // does not.
                    dataAvailable = true;
                    log.debug("Read OdcAutomaticStartup: " + node.InnerText);
                    OdcAutomaticStartup = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read OdcAutomaticStartup!");
                }
                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:OfoSubscribeToAllUsersForUserPresence", xmlnsManager);
                if (node != null) {
                    dataAvailable = true;
                    log.debug("Read OfoSubscribeToAllUsersForUserPresence: " + node.InnerText);
                    OfoSubscribeToAllUsersForUserPresence = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read OfoSubscribeToAllUsersForUserPresence!");
                }

                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:VoicemailSupport", xmlnsManager);
                if (node != null) {
                    dataAvailable = true;
                    log.debug("Read VoicemailSupport: " + node.InnerText);
                    VoicemailSupport = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read VoicemailSupport!");
                }

                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:DisplayButtonText", xmlnsManager);
                if (node != null) {
                    dataAvailable = true;
                    log.debug("Read DisplayButtonText: " + node.InnerText);
                    DisplayButtonText = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read DisplayButtonText!");
                }

                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:ConferenceDialIn", xmlnsManager);
                if (node != null) {
                    dataAvailable = true;
                    log.debug("Read ConferenceDialIn: " + node.InnerText);
                    ConfigDialIn = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read ConferenceDialIn!");
                }

                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:ConferenceOpenConference", xmlnsManager);
                if (node != null) {
                    dataAvailable = true;
                    log.debug("Read ConferenceOpenConference: " + node.InnerText);
                    OpenConfig = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read ConferenceOpenConference!");
                }

                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:ConferencePreventEmail", xmlnsManager);
                if (node != null) {
                    dataAvailable = true;
                    log.debug("Read ConferencePreventEmail: " + node.InnerText);
                    PreventEmail = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read ConferencePreventEmail!");
                }

                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:ConferenceNameRecording", xmlnsManager);
                if (node != null) {
                    dataAvailable = true;
                    log.debug("Read ConferenceNameRecording: " + node.InnerText);
                    RecordName = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read ConferenceNameRecording!");
                }

                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:IndicatorRotation", xmlnsManager);
                if (node != null) {
                    dataAvailable = true;
                    log.debug("Read IndicatorRotation: " + node.InnerText);
                    IndicatorRotation = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read IndicatorRotation!");
                }

                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:SoftphoneToolbar", xmlnsManager);
                if (node != null) {
                    dataAvailable = true;
                    log.debug("Read SoftphoneToolbar: " + node.InnerText);
                    toolbarState = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read SoftphoneToolbar!");
                }
                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:maxItemsForAdHocConfContextMenu", xmlnsManager);
                if (node != null) {
                    dataAvailable = true;
                    log.debug("Read AdHoc: " + node.InnerText);
                    // Convert.ToInt32 throws FormatException for non-numeric text such as 'ten'
                    // and OverflowException for values beyond Int32, such as '3000000000'. Either
                    // one lands in the outer catch, which adds the settings file to the template
                    // list.
                    AdHocConfLocationCount = Convert.ToInt32(node.InnerText);
                } else {
                    log.warning("Couldn't read maxItemsForAdHocConfContextMenu!");
                }
                node = xmlDoc.SelectSingleNode("/ofo:ConfigurationData/ofo:DisplaySoftphoneToolbarButton", xmlnsManager);
                if (node != null) {
                    dataAvailable = true;
                    log.debug("Read Display SoftphoneToolbarButton: " + node.InnerText);
                    DisplaySoftphoneToolbarButton = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read Display SoftphoneToolbar!");
                }
                if (dataAvailable) {
                    DefaultConfigurationImpl configImpl = new DefaultConfigurationImpl();
                    // configVersionToRead still holds TARGET_VERSION here, so the file is stamped
                    // 1.4.0.0.
                    configImpl.setVersion(configVersionToRead);
                    configImpl.setLocations(locList.ToArray());
                    configImpl.setAutomaticStartup(OdcAutomaticStartup);
                    configImpl.setOfoSubscribeToAllUsersForUserPresence(OfoSubscribeToAllUsersForUserPresence);
                    configImpl.setVoiceMailSupported(VoicemailSupport);
                    configImpl.setDisplayButtonText(DisplayButtonText);
                    configImpl.setConferenceDialIn(ConfigDialIn);
                    configImpl.setOpenConference(OpenConfig);
                    configImpl.setPreventEmail(PreventEmail);
                    configImpl.setRecordName(RecordName);
                    configImpl.setIndicatorRotate(IndicatorRotation);
                    configImpl.setSoftphoneToolbarState(toolbarState);
                    configImpl.setMaxItemsForAdHocConfContextMenu(AdHocConfLocationCount);
                    configImpl.setDisplaySoftphoneToolbarButton(DisplaySoftphoneToolbarButton);
                    configImpl.setDockMode(DockMode);
                    configImpl.SetLastWebClientPageDisplayed(lastWebClientPageDisplayed);
                    configImpl.setDockPosition(dockPosition);
                    log.info("Conversion successfully done - writing the new file");
                    ConfigurationManager.writeConfiguration(configImpl);
                    return true;

                } else {
                    log.info("Read of old configuration data failed.");
                    // no relevant data found, use file as it is
                    try {
                        log.debug("Copy '" + oldConfigFile + "' to '" + configFile + "'");
                        File.Copy(oldConfigFile, configFile, true);

                        IConfiguration newConfig = ConfigurationManager.readConfiguration();
                        if (newConfig != null) {
                            newConfig.setVersion(TARGET_VERSION);
                        }

                        ConfigurationManager.writeConfiguration(newConfig);
                    } catch (Exception e) {
                        log.error("Exception during copying the configuration file {0}", e);
                        return false;
                    }
                }
            } catch (Exception e) {
                log.error("Caught an unexpected exception during migration of the configuration data. {0}", e);
                /*
                 * do not deactivate the copy of the config, if exception was thrown
                 */
                AddFileToList();
                return false;
            }

            // Reached only after the copy fallback completes.
            return false;
        }

        #endregion

        #endregion
    }
}
