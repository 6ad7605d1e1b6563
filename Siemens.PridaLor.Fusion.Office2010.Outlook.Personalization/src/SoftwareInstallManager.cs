/*
 * Provides the single startup entry point, which checks for a configuration migration to 1.4 and
 * runs it if needed; stop only logs.
 */
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization {
    public class SoftwareInstallManager {
        protected static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Created eagerly when the class is first used. The private constructor leaves getInstance
        /// as the only way to reach it.
        /// </summary>
        private static readonly SoftwareInstallManager INSTANCE = new SoftwareInstallManager();

        private SoftwareInstallManager() { }

        public static SoftwareInstallManager getInstance() {
            return INSTANCE;
        }

        public void start() {
            log.info("Start Software Installation Manager");
            // Must match a target key in the migration table, and the table only has 1.4 entries
            // from 1.2, 1.3 and an empty start.
            MigrationManager migrationManager = new MigrationManager("1.4");

            log.info("Check whether it is necessary to migrate from a former version of PridaLor Fusion for MS Outlook.");
            if (migrationManager.checkForMigration()) {
                log.info("It is necessary to migrate configuration data.");
                migrationManager.migrate();
            } else {
                log.info("It is not necessary to migrate configuration data.");
            }
        }

        public void stop() {
            log.info("Stop Software Installation Manager");
        }
    }
}
