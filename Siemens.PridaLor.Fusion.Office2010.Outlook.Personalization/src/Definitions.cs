/*
 * Holds the shared file and folder names that the migration executors join onto the template
 * folder, the live configuration folder and its backup copy.
 */
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization {

    internal class Definitions {
        internal static readonly string TEMPLATES_DIR = "templates";

        internal static readonly string CONFIG_FILE_OFO = "PridaLor4Outlook.Configuration.xml";
        internal static readonly string CONFIG_FILE_PROFILES = "PridaLor4Outlook.Profiles.xml";
        internal static readonly string CONFIG_FILE_DEPLOYMENTS = "PridaLor4Outlook.Deployments.xml";
        internal static readonly string CONFIG_FILE_LOGGING = "log4net_outlook.xml";
    }
}
