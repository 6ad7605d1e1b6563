/*
 * Loads, once per process, the facts about the installed Outlook and this add-in that the settings
 * code needs: the Outlook version number, its bitness, the install paths and versions read from
 * the setup key, and the per-user data folder. The static constructor reads the Outlook version
 * first, because the bitness key path contains it, and the bitness then decides which registry
 * view the setup values are read from. The version-check properties compare the stored version
 * number as a string.
 */
using Microsoft.Win32;
using System;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    /// <summary>
    /// Constants used by the configuration tool.
    /// </summary>
    public static class Constants
    {
        public static readonly string CONFIG_FILENAME_USER = "user.config";
        public static readonly string CONFIG_FILENAME_SYSTEM = "system.config";

        /// <summary>
        /// Dotted key names, one for each setting; they are kept separate from the registry and
        /// file-name constants below.
        /// </summary>
        public static readonly string CONFIG_TAG_LOCATIONS = "locations";
        public static readonly string CONFIG_TAG_DISPLAYBUTTONTEXT = "display.button.text";
        public static readonly string CONFIG_TAG_INDICATORROTATION = "indicator.rotation";
        public static readonly string CONFIG_TAG_CONFIG_VERSION = "config.version";
        public static readonly string CONFIG_TAG_ODC_AUTOSTART = "odc.autostart";
        public static readonly string CONFIG_TAG_PRESENCE_SUBSCRIBEALL = "presence.subscribeall";
        public static readonly string CONFIG_TAG_CONFERENCE_ISDIALIN = "conference.isdialin";
        public static readonly string CONFIG_TAG_CONFERENCE_ISOPEN = "conference.isopen";
        public static readonly string CONFIG_TAG_CONFERENCE_PREVENTEMAIL = "conference.preventmail";
        public static readonly string CONFIG_TAG_CONFERENCE_NAMERECORDING = "conference.namerecording";
        public static readonly string CONFIG_TAG_CONFERENCE_MAXITEMSINCONTEXTMENU = "conference.adhoc.maxitemsincontextmenu";
        public static readonly string CONFIG_TAG_SOFTPHONETOOLBAR = "softphonetoolbar";
        public static readonly string CONFIG_TAG_SOFTPHONETOOLBAR_DISPLAYBUTTON = "softphonetoolbar.display";
        public static readonly string CONFIG_TAG_WEBCLIENT_LASTPAGE = "webclient.lastpage";
        public static readonly string CONFIG_TAG_DOCK_MODE = "dock.mode";
        public static readonly string CONFIG_TAG_DOCK_POSITION = "dock.position";
        public static readonly string CONFIG_TAG_DOCK_WIDTH = "dock.width";
        public static readonly string CONFIG_TAG_DOCK_SIZE = "dock.size";
        public static readonly string CONFIG_TAG_FAX_USEREGION = "fax.useregion";
        public static readonly string CONFIG_TAG_VOICEMAIL_SUPPORT = "voicemail.support";
        public static readonly string CONFIG_TAG_VOICEMAIL_USEXPR = "voicemail.usexpr";
        public static readonly string CONFIG_TAG_VOICEMAIL_USEPREVIEW = "voicemail.usepreview";
        public static readonly string CONFIG_TAG_VOICEMAIL_XPRURL = "voicemail.xprurl";

        /// <summary>
        /// The trailing backslash lets REGISTRY_CONFIG_KEY be built by plain concatenation, giving
        /// the setup key followed by Config\.
        /// </summary>
        public static readonly string REGISTRY_SETUP_KEY = @"Software\Siemens\NorsaRio\AppIntegration\Outlook\";
        public static readonly string REGISTRY_CONFIG_KEY = REGISTRY_SETUP_KEY + @"Config\";
        public static readonly string REGISTRY_OFFICE_KEY = @"Software\Microsoft\Office\";
        public static readonly string REGISTRY_OUTLOOK_KEY1 = @"Software\Microsoft\Office\Outlook\";
        /// <summary>
        /// Compared as strings against OUTLOOK_CURVER_NUMBER by the properties below.
        /// </summary>
        private static readonly string OUTLOOK_2010_CURVER = "14";
        private static readonly string OUTLOOK_2013_CURVER = "15";

        public static readonly string USER_DATA_PATH;
        public static readonly string INSTALL_PATH;
        public static readonly string PLUGIN_PATH;
        public static readonly string INSTALLED_VERSION;
        public static readonly string INSTALLED_VERSION_DECORATED;
        public static readonly string OUTLOOK_CURVER;
        public static readonly string OUTLOOK_CURVER_NUMBER;
        public static readonly string REGISTRY_OUTLOOK_KEY2;
        public static readonly bool OUTLOOK64;

        public static bool IsOutlook2010
        {
            get { return OUTLOOK_CURVER_NUMBER == OUTLOOK_2010_CURVER; }
        }

        public static bool IsOutlook2013
        {
            get { return OUTLOOK_CURVER_NUMBER == OUTLOOK_2013_CURVER; }
        }

        public static bool IsOutlook2010OrLater
        {
            // String.CompareTo is a culture-aware text comparison, not a numeric one. Example:
            // "15".CompareTo("14") returns 1, so this property is true for version 15.
            get { return OUTLOOK_CURVER_NUMBER.CompareTo(OUTLOOK_2010_CURVER) >= 0; }
        }

        public static bool IsOutlook2013OrLater
        {
            get { return OUTLOOK_CURVER_NUMBER.CompareTo(OUTLOOK_2013_CURVER) >= 0; }
        }


        static Constants()
        {
            // Expects the default value of CurVer to look like "Outlook.Application.15". If the
            // key is absent, GetValue returns null and ToString throws, which fails initialization
            // of the whole type.
            OUTLOOK_CURVER = Registry.GetValue(@"HKEY_CLASSES_ROOT\Outlook.Application\CurVer\", "", "").ToString();
            // Removes the fixed prefix, so "Outlook.Application.15" becomes "15". A value shorter
            // than the prefix makes Substring throw ArgumentOutOfRangeException.
            OUTLOOK_CURVER_NUMBER = OUTLOOK_CURVER.Substring("Outlook.Application.".Length);
            REGISTRY_OUTLOOK_KEY2 = REGISTRY_OFFICE_KEY + OUTLOOK_CURVER_NUMBER + @".0\Outlook\";
            // GetValue returns the "x86" default when the value is missing; the ?? handles a
            // missing key. OUTLOOK64 is true only when the value is exactly "x64".
            OUTLOOK64 = (Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + REGISTRY_OUTLOOK_KEY2, "Bitness", "x86") ?? "x86").ToString() == "x64";

            // When Outlook is 64-bit, the setup values are read from the 32-bit view; otherwise
            // the process's default view is used.
            RegistryView registryView = OUTLOOK64 ? RegistryView.Registry32 : RegistryView.Default;
            // Each setup value falls back to an empty string, both through the default argument
            // and through the null check, so these fields are never null.
            INSTALL_PATH = (RegistryWrapper.GetValue(Microsoft.Win32.RegistryHive.LocalMachine, REGISTRY_SETUP_KEY, "InstallDir", "", registryView) ?? "").ToString();
            PLUGIN_PATH = (RegistryWrapper.GetValue(Microsoft.Win32.RegistryHive.LocalMachine, REGISTRY_SETUP_KEY, "ApplicationPath", "", registryView) ?? "").ToString();
            INSTALLED_VERSION = (RegistryWrapper.GetValue(Microsoft.Win32.RegistryHive.LocalMachine, REGISTRY_SETUP_KEY, "VersionNumber", "", registryView) ?? "").ToString();
            INSTALLED_VERSION_DECORATED = (RegistryWrapper.GetValue(Microsoft.Win32.RegistryHive.LocalMachine, REGISTRY_SETUP_KEY, "ProductVersion", "", registryView) ?? "").ToString();


            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // A trailing separator is ensured so that the subfolder can be appended directly; the
            // result is the same folder that ConfigurationManagerDelegate.getFqFileName builds.
            if (!appDataPath.EndsWith(@"\"))
            {
                appDataPath += @"\";
            }
            USER_DATA_PATH = appDataPath + @"Siemens\Fusion\Outlook\";
        }


    }
}
