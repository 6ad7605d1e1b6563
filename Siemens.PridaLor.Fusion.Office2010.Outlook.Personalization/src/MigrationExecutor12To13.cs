/*
 * Moves a 1.2 configuration folder aside as a backup, builds a fresh folder and converts the
 * backed-up settings into it. migrate runs the steps in a fixed order: move the live folder to the
 * backup path, recreate the empty live folder, convert the main settings file, split the profile
 * sections into their own file, copy the deployment and logging templates from the install folder,
 * then delete the backup. The paths are set in the constructor and shared by every step. Both
 * converters load the old file from the backup path, so the move must come first. Any failure
 * after the move puts the backup back in place of the partly built folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using System.Text;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization {

    internal class MigrationExecutor12To13 : IMigrationExecutor {
        protected static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Version stamped into the converted configuration, both in the rebuilt path and in the
        /// copied fallback path.
        /// </summary>
        private static readonly string TARGET_VERSION = "1.3.0.0";

        /// <summary>
        /// Template file names that copyMandatoryFiles copies from the install folder's template
        /// directory; filled once by the constructor.
        /// </summary>
        private List<string> fileList = null;

        /// <summary>
        /// Live configuration folder under the roaming application data folder. It ends in a
        /// backslash, so file names can be appended directly.
        /// </summary>
        private string configPath;
        private string configFile;

        /// <summary>
        /// Settings file inside the backup folder; both converters read from it.
        /// </summary>
        private string oldConfigFile;
        private string oldConfigPath;

        private string templatesPath;
        private string installPath;

        /// <summary>
        /// Relative backup folder path. The leading and trailing backslashes let it be appended
        /// straight onto the application data path and let file names follow it.
        /// </summary>
        private string copyFolder = @"\Siemens\Fusion\OutlookV1R2\";

        internal MigrationExecutor12To13() {
            // setup paths
            this.configPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Siemens\Fusion\Outlook\";
            this.configFile = configPath + Definitions.CONFIG_FILE_OFO;

            this.oldConfigPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + copyFolder;
            this.oldConfigFile = oldConfigPath + Definitions.CONFIG_FILE_OFO;

            // A trailing backslash makes no difference to Path.Combine, so an install path of
            // 'C:\AddIn' or 'C:\AddIn\' both give templatesPath 'C:\AddIn\templates'.
            this.installPath = getAddInInstallationPath();
            this.templatesPath = Path.Combine(installPath, Definitions.TEMPLATES_DIR);

            initFileList();
        }

        /// <summary>
        /// Every exception is caught here, so callers never see a failure; only the log shows
        /// whether the migration or the restore went wrong.
        /// </summary>
        public void migrate() {
            log.info("Start Migration");

            // Any failure past the move is handled by the catch below, which moves the backup
            // folder back in place of the partly built one.
            bool moved = false;
            try {
                renameConfigFolder();
                // Set only after renameConfigFolder returns. A failed move therefore never
                // triggers the restore, which would otherwise delete the still-intact live folder.
                moved = true;
                createConfigFolder();

                convertOutlookConfig();
                convertProfiles();

                copyMandatoryFiles();
                // removeOldConfigFolder logs and swallows its own errors. A backup that cannot be
                // deleted therefore leaves the new configuration in place instead of triggering
                // the restore.
                removeOldConfigFolder();
            } catch (Exception e) {
                log.error("Caught an unexpected exception during migration of the configuration data. {0}", e);
                if (moved) {
                    try {
                        log.info("Move '" + oldConfigPath + "' to '" + configPath + "'");
                        // Directory.Move needs the target not to exist, so the partly built folder
                        // is deleted before the backup is moved back.
                        if (Directory.Exists(configPath)) {
                            Directory.Delete(configPath, true);
                        }
                        Directory.Move(oldConfigPath, configPath);
                    } catch (Exception restoreError) {
                        log.error("Caught an unexpected exception while restoring the configuration folder. {0}", restoreError);
                    }
                }
            }

            log.info("Migration finished");
        }

        #region private Methods

        /// <summary>
        /// The null check makes repeated calls add nothing. The list holds the deployments and
        /// logging file names.
        /// </summary>
        private void initFileList() {
            if (this.fileList == null) {
                this.fileList = new List<string>();
                this.fileList.Add(Definitions.CONFIG_FILE_DEPLOYMENTS);
                this.fileList.Add(Definitions.CONFIG_FILE_LOGGING);
            }
        }

        #region convert methods

        /// <summary>
        /// Reads seven flags and the location list from the unqualified 1.2 elements of the
        /// backed-up settings file. If at least one flag element exists, a new configuration is
        /// built from the values read; otherwise the old file is copied over as is and only its
        /// version is updated.
        /// </summary>
        private void convertOutlookConfig() {
            // A flag whose element is missing stays false in the rebuilt configuration.
            bool OdcAutomaticStartup = false;
            bool VoicemailSupport = false;
            bool DisplayButtonText = false;
            bool ConfigDialIn = false;
            bool OpenConfig = false;
            bool PreventEmail = false;
            bool RecordName = false;

            List<string> locList = new List<string>();

            try {
                log.info("Load old OFO configuration file: '" + oldConfigFile + "'");

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(oldConfigFile);

                XmlNode node;

                // Becomes true when any single flag element is found. The Locations element does
                // not count, so a file that holds only locations takes the copy path.
                bool valuesRead = false;

                node = xmlDoc.SelectSingleNode("/ConfigurationData/OdcAutomaticStartup");
                if (node != null) {
                    valuesRead = true;
                    log.debug("Read OdcAutomaticStartup: " + node.InnerText);
                    // Convert.ToBoolean accepts 'true' or 'false' in any letter case and throws
                    // FormatException for other text such as '1' or 'yes'. That exception reaches
                    // the rethrow below, and migrate then restores the backup.
                    OdcAutomaticStartup = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read OdcAutomaticStartup!");
                }

                node = xmlDoc.SelectSingleNode("/ConfigurationData/VoicemailSupport");
                if (node != null) {
                    valuesRead = true;
                    log.debug("Read VoicemailSupport: " + node.InnerText);
                    VoicemailSupport = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read VoicemailSupport!");
                }

                node = xmlDoc.SelectSingleNode("/ConfigurationData/DisplayButtonText");
                if (node != null) {
                    valuesRead = true;
                    log.debug("Read DisplayButtonText: " + node.InnerText);
                    DisplayButtonText = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read DisplayButtonText!");
                }

                node = xmlDoc.SelectSingleNode("/ConfigurationData/ConferenceDialIn");
                if (node != null) {
                    valuesRead = true;
                    log.debug("Read ConferenceDialIn: " + node.InnerText);
                    ConfigDialIn = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read ConferenceDialIn!");
                }

                node = xmlDoc.SelectSingleNode("/ConfigurationData/ConferenceOpenConference");
                if (node != null) {
                    valuesRead = true;
                    log.debug("Read ConferenceOpenConference: " + node.InnerText);
                    OpenConfig = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read ConferenceOpenConference!");
                }

                node = xmlDoc.SelectSingleNode("/ConfigurationData/ConferencePreventEmail");
                if (node != null) {
                    valuesRead = true;
                    log.debug("Read ConferencePreventEmail: " + node.InnerText);
                    PreventEmail = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read ConferencePreventEmail!");
                }

                node = xmlDoc.SelectSingleNode("/ConfigurationData/ConferenceNameRecording");
                if (node != null) {
                    valuesRead = true;
                    log.debug("Read ConferenceNameRecording: " + node.InnerText);
                    RecordName = Convert.ToBoolean(node.InnerText);
                } else {
                    log.warning("Couldn't read ConferenceNameRecording!");
                }

                node = xmlDoc.SelectSingleNode("/ConfigurationData/Locations");
                // Each child's text becomes one location, in document order. A missing or empty
                // Locations element gives an empty array.
                if (node != null && node.HasChildNodes) {
                    foreach (XmlNode child in node.ChildNodes) {
                        locList.Add(child.InnerText);
                    }
                }

                if (valuesRead) {
                    DefaultConfigurationImpl configImpl = new DefaultConfigurationImpl();
                    configImpl.setAutomaticStartup(OdcAutomaticStartup);
                    configImpl.setConferenceDialIn(ConfigDialIn);
                    configImpl.setDisplayButtonText(DisplayButtonText);
                    // The 1.2 file is not read for these two settings, so the converted
                    // configuration always has indicator rotation off and the softphone toolbar
                    // on.
                    configImpl.setIndicatorRotate(false);
                    configImpl.setLocations(locList.ToArray());
                    configImpl.setOpenConference(OpenConfig);
                    configImpl.setPreventEmail(PreventEmail);
                    configImpl.setRecordName(RecordName);
                    configImpl.setSoftphoneToolbarState(true);
                    configImpl.setVersion(TARGET_VERSION);
                    configImpl.setVoiceMailSupported(VoicemailSupport);

                    ConfigurationManager.writeConfiguration(configImpl);
                } else {
                    // Fallback: the old file is copied to the live path and re-read through
                    // ConfigurationManager, so only the version changes. Errors here are logged
                    // and swallowed, so migrate carries on with the profiles.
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
                    }
                }
            } catch (Exception e) {
                log.error("Caught an unexpected exception during migration of the configuration data. {0}", e);
                // Rethrown so that migrate rolls the folder back. Failures to load or parse the
                // old file end here; for example, a missing backup file throws
                // FileNotFoundException.
                throw;
            }
        }

        /// <summary>
        /// Copies the Profiles, RestoreState and IpAddressList sections of the old file verbatim
        /// into a new profiles document. The document is built as text: a declaration, a root
        /// element that declares the profile namespace as default, the OuterXml of each section
        /// that exists, then the closing tag. A missing section is left out, so an old file with
        /// none of them yields an empty root.
        /// </summary>
        private void convertProfiles() {
            PresenceAutomation presenceProfile = new PresenceAutomation();
            List<Profile> profileList = new List<Profile>();
            List<string> IpList = new List<string>();

            try {
                log.info("Load old OFO configuration file: '" + oldConfigFile + "'");

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(oldConfigFile);

                XmlNode node;

                StringBuilder sb = new StringBuilder();
                string decXml = "<?xml version=\"1.0\"?>";
                sb.AppendLine(decXml);
                // The old sections carry no namespace of their own, so once pasted under this root
                // they fall into its default namespace.
                string rootTag = "<PresenceAutomation xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles\">";
                sb.AppendLine(rootTag);

                node = xmlDoc.SelectSingleNode("/ConfigurationData/Profiles");
                if (node != null) {
                    sb.AppendLine(node.OuterXml);
                }

                node = xmlDoc.SelectSingleNode("/ConfigurationData/RestoreState");
                if (node != null) {
                    sb.AppendLine(node.OuterXml);
                }

                node = xmlDoc.SelectSingleNode("/ConfigurationData/IpAddressList");
                if (node != null) {
                    sb.AppendLine(node.OuterXml);
                }

                sb.AppendLine("</PresenceAutomation>");

                string profileXml = sb.ToString();

                log.debug(profileXml);

                // The file goes into the live folder and replaces any file of that name.
                // StreamWriter uses UTF-8 by default, and the declaration names no encoding, which
                // XML readers also take as UTF-8.
                StreamWriter writer = new StreamWriter(Path.Combine(configPath, Definitions.CONFIG_FILE_PROFILES));
                writer.Write(profileXml);
                writer.Flush();
                writer.Close();

            } catch (Exception e) {
                log.error("Caught an unexpected exception during migration of the configuration data. {0}", e);
                // Rethrown like the settings conversion, so a load failure here also restores the
                // backup.
                throw;
            }
        }
        #endregion

        #region file/folder methods
        /// <summary>
        /// Overwrites each listed file in the live folder with its template from the install
        /// folder. A missing template throws out of migrate's try block, which restores the backup.
        /// </summary>
        private void copyMandatoryFiles() {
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
        /// Directory.Move fails when its target exists, so a backup left by an earlier run is
        /// deleted first. If that delete fails it is only logged, and the move then throws before
        /// moved is set.
        /// </summary>
        private void renameConfigFolder() {
            if (!Directory.Exists(oldConfigPath)) {
                log.info("Move '" + configPath + "' to '" + oldConfigPath + "'");
                Directory.Move(configPath, oldConfigPath);
            } else {
                removeOldConfigFolder();

                log.info("Move '" + configPath + "' to '" + oldConfigPath + "'");
                Directory.Move(configPath, oldConfigPath);
            }
        }

        private void createConfigFolder() {
            log.info("Create folder: '" + configPath + "'");
            // CreateDirectory leaves an existing folder untouched; here the folder is absent
            // because it was just moved away.
            Directory.CreateDirectory(configPath);
        }

        /// <summary>
        /// Errors are logged and never thrown, so callers go on whether or not the backup was
        /// removed.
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

        /// <summary>
        /// Appends a trailing backslash when it is missing. A null or empty result is returned
        /// unchanged.
        /// </summary>
        private string getAddInInstallationPath() {
            string installPath = Registry.getAddInInstallPath();

            if (!string.IsNullOrEmpty(installPath)) {
                if (!installPath.EndsWith("\\")) {
                    installPath += "\\";
                }
            }

            return installPath;
        }

        #endregion

        #endregion

    }
}
