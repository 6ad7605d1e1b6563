namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization {
    /// <summary>
    /// One migration step of the user's settings from one version to another.
    /// </summary>
    internal interface IMigrationExecutor {
        void migrate();
    }
}
