/*
 * Sets up a first configuration by copying each file in the install folder's template directory
 * into the live configuration folder. migrate creates the live folder when needed and never
 * overwrites. FileInfo.CopyTo without the overwrite flag throws when the target exists; the
 * per-file catch logs that at verbose level and moves on to the next file. Only files directly in
 * the template directory are copied, and subfolders are ignored. A failure to list the directory,
 * for example when it does not exist, is logged at debug level and ends the migration with nothing
 * copied.
 */
using System;
using System.Collections.Generic;
using System.IO;

using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization {

    internal class MigrationExecutorNewV13 : IMigrationExecutor {

        protected static LogDispatcher log = LogDispatcher.Instance;

        private List<string> fileList = null;

        private string configPath;

        private string installPath;
        private string templatesPath;

        internal MigrationExecutorNewV13() {
            // setup paths
            this.configPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Siemens\Fusion\Outlook\";

            this.installPath = getAddInInstallationPath();
            this.templatesPath = Path.Combine(installPath, Definitions.TEMPLATES_DIR);

            initFileList();
        }

        public void migrate() {
            try {
                string[] fileList = Directory.GetFiles(templatesPath);
                foreach (string fileNameAndPath in fileList) {
                    string source = null;
                    string destin = null;
                    try {
                        FileInfo sourceFile = new FileInfo(fileNameAndPath);
                        FileInfo destinationFile = new FileInfo(Path.Combine(configPath, sourceFile.Name));
                        source = sourceFile.FullName;
                        destin = destinationFile.FullName;

                        log.info("Copy '" + sourceFile.FullName + "' to '" + destinationFile.FullName + "'");
                        // Checked for every file: the first copy creates the folder, and later
                        // ones find it already there.
                        if (!destinationFile.Directory.Exists) {
                            destinationFile.Directory.Create();
                        }
                        sourceFile.CopyTo(destinationFile.FullName);
                    } catch (Exception ex) {
                        log.verbose("failed to copy file from {0} to {1}", source, destin);
                        log.verbose("reason {0}", ex);
                    }
                }
            } catch (Exception ex) {
                log.debug("exception in migration feature {0}", ex);
            }
        }
        private void initFileList() {
            if (this.fileList == null) {
                this.fileList = new List<string>();
                this.fileList.Add(Definitions.CONFIG_FILE_OFO);
                this.fileList.Add(Definitions.CONFIG_FILE_PROFILES);
                this.fileList.Add(Definitions.CONFIG_FILE_DEPLOYMENTS);
                this.fileList.Add(Definitions.CONFIG_FILE_LOGGING);
            }
        }
        /// <summary>
        /// Appends a backslash when it is missing; a null or empty path is returned unchanged.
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
    }
}
