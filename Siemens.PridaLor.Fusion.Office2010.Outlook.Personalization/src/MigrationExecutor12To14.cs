namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization {
    /// <summary>
    /// The 1.2 to 1.4 migration: the 1.2 to 1.3 step, then the 1.3 to 1.4 step on its result.
    /// </summary>
    internal class MigrationExecutor12To14 : IMigrationExecutor {
        private IMigrationExecutor migrationExecutor12To13 = new MigrationExecutor12To13();
        private IMigrationExecutor migrationExecutor13To14 = new MigrationExecutor13To14();

        public void migrate() {
            migrationExecutor12To13.migrate();
            // A failed first step puts the 1.2 folder back, which the second step cannot read; the
            // next start then tries again from 1.2.
            if (new VersionDetector().detect() == "1.3") {
                migrationExecutor13To14.migrate();
            }
        }
    }
}
