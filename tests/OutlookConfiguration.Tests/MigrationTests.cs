using System.IO;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization;
using Xunit;

namespace OutlookConfiguration.Tests
{
    [Collection("Outlook")]
    public class MigrationTests
    {
        public MigrationTests(OutlookEnvironment environment)
        {
        }

        /// <summary>
        /// At the add-in's start the user's 1.3 settings are migrated to 1.4: the values are kept,
        /// the version is raised and the deployment file comes from the install folder's templates.
        /// </summary>
        [Fact]
        public void SettingsOfVersion13AreMigratedTo14()
        {
            SoftwareInstallManager.getInstance().start();

            string migrated = File.ReadAllText(OutlookEnvironment.ConfigFile);
            Assert.Contains("<Version>1.4.0.0</Version>", migrated);
            Assert.Contains("<Location>Home</Location>", migrated);
            Assert.Contains("<ConferenceDialIn>true</ConferenceDialIn>", migrated);
            Assert.True(File.Exists(Path.Combine(OutlookEnvironment.UserFolder, "PridaLor4Outlook.Deployments.xml")));
        }
    }
}
