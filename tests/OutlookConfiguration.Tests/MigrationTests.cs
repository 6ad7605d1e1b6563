using System;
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

        /// <summary>
        /// A user's 1.2 settings (the file without namespace) are migrated to 1.4 as well, through
        /// 1.3: the values are kept and the version is raised.
        /// </summary>
        [Fact]
        public void SettingsOfVersion12AreMigratedTo14()
        {
            // the logging template the install ships beside the others, which the 1.2 migration copies
            string logging = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "log4net_outlook.xml");
            if (!File.Exists(logging))
            {
                File.WriteAllText(logging, "<log4net />");
            }
            string before = File.ReadAllText(OutlookEnvironment.ConfigFile);
            File.WriteAllText(OutlookEnvironment.ConfigFile, "<ConfigurationData><Version>1.2.0.0</Version>"
                + "<Locations><Location>Office</Location><Location>Home</Location></Locations>"
                + "<OdcAutomaticStartup>true</OdcAutomaticStartup><ConferenceDialIn>true</ConferenceDialIn></ConfigurationData>");
            try
            {
                SoftwareInstallManager.getInstance().start();

                string migrated = File.ReadAllText(OutlookEnvironment.ConfigFile);
                Assert.Contains("<Version>1.4.0.0</Version>", migrated);
                Assert.Contains("<Location>Home</Location>", migrated);
                Assert.Contains("<ConferenceDialIn>true</ConferenceDialIn>", migrated);
            }
            finally
            {
                // the user's file as the other cases expect it
                File.WriteAllText(OutlookEnvironment.ConfigFile, before);
            }
        }
    }
}
