/*
 * Chooses at most one migration executor for the detected installed version and the requested
 * target, and runs it on request. The constructor asks VersionDetector for the old version only
 * when isOlderThanOL2010 reports false. It then builds a table keyed first by source version and
 * then by target version. checkForMigration looks up that pair and stores the executor it finds.
 * migrate runs that executor and does nothing unless the lookup succeeded, so the two calls must
 * come in that order.
 */
using System;
using System.Collections.Generic;

using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization {
    internal class MigrationManager {
        protected static LogDispatcher log = LogDispatcher.Instance;

        private string fromVersion;
        private string toVersion;

        private IMigrationExecutor migrationExecutor;
        private Dictionary<string, Dictionary<string, IMigrationExecutor>> supportedVersionsOld;

        /// <summary>
        /// Source key used when no old version was detected, so a fresh setup is looked up in the
        /// same table.
        /// </summary>
        private readonly string PERSONALIZE_FROM_SCRATCH = "EMPTY";

        internal MigrationManager(string targetVersion) {
            if (!detectOlderThan2010())
                fromVersion = detectOldVersion();

            toVersion = targetVersion;

            // create the migration table
            supportedVersionsOld = new Dictionary<string, Dictionary<string, IMigrationExecutor>>();
            createMigrationTable();
        }

        internal bool checkForMigration() {
            bool migrationIsPossible = false;

            // A null or empty version, including the case where the constructor skipped detection,
            // selects the from-scratch row.
            if (string.IsNullOrEmpty(fromVersion))
                fromVersion = PERSONALIZE_FROM_SCRATCH;

            Dictionary<string, IMigrationExecutor> toVersionList;

            if (supportedVersionsOld.TryGetValue(fromVersion, out toVersionList)) {
                migrationIsPossible = toVersionList.TryGetValue(toVersion, out migrationExecutor);
            }

            return migrationIsPossible;
        }

        internal void migrate() {
            if (migrationExecutor != null) {
                migrationExecutor.migrate();
            }
        }

        #region private methods
        private string detectOldVersion() {
            VersionDetector versionDetector = new VersionDetector();
            return versionDetector.detect();
        }
        private Boolean detectOlderThan2010() {
            VersionDetector versionDetector = new VersionDetector();
            return versionDetector.isOlderThanOL2010();
        }
        #region migration table

        /// <summary>
        /// Every executor is constructed here, before any lookup, so each constructor's path setup
        /// runs even for pairs that are never chosen.
        /// </summary>
        private void createMigrationTable() {
            Dictionary<string, IMigrationExecutor> to12Version = new Dictionary<string, IMigrationExecutor>();
            to12Version.Add("1.3", new MigrationExecutor12To13());
            to12Version.Add("1.4", new MigrationExecutor12To14());
            supportedVersionsOld.Add("1.2", to12Version);

            Dictionary<string, IMigrationExecutor> to13Version = new Dictionary<string, IMigrationExecutor>();
            to13Version.Add("1.4", new MigrationExecutor13To14());
            supportedVersionsOld.Add("1.3", to13Version);

            Dictionary<string, IMigrationExecutor> toEmptyVersion = new Dictionary<string, IMigrationExecutor>();
            toEmptyVersion.Add("1.3", new MigrationExecutorNewV13());
            toEmptyVersion.Add("1.4", new MigrationExecutorNewV13());
            supportedVersionsOld.Add(PERSONALIZE_FROM_SCRATCH, toEmptyVersion);
        }

        #endregion
        #endregion
    }
}
