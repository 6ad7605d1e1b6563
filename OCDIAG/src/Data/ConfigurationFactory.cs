/*
 * Loads, creates and saves the configuration as XML of ConfigurationImpl, caching it in a static
 * field shared by every caller. getConfiguration reads on first use, preferring config.xml under
 * %APPDATA%\Siemens and otherwise config.xml in the working directory. If the user copy's
 * ConfigVersion is older than the working-directory copy's, its version and provider list are
 * replaced and the result is written back to %APPDATA%. createDefaultConfig builds the settings in
 * code and saves them. Errors are logged, not thrown, so a failed read leaves the configuration
 * null.
 */
namespace OCDIAG.Data
{

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Xml.Serialization;

    using OCDIAG.Provider;
    using Siemens.Diagnostics.Logging;
    public class ConfigurationFactory
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();
        private static Assembly asm = Assembly.GetExecutingAssembly();
        private static IConfiguration config = null;
        /// <summary>
        /// Set by UpdateUserConfiguration when it merges newer defaults. getConfiguration uses it
        /// to save exactly once, then clears it.
        /// </summary>
        private static bool bUpdated = false;

        public static IConfiguration getConfiguration()
        {
            // Only a call that finds config null reads from disk. A failed read leaves it null, so
            // the next call tries again.
            if (config == null)
            {
                try
                {
                    config = readConfiguration();
                    if (bUpdated)
                    {
                        writeConfiguration();
                        bUpdated = false;
                    }
                }
                catch (Exception ex)
                {
                    log.Error("unexpected Exception during readConfiguration", ex);
                    config = null;
                }
            }
            return config;
        }
        public static void createDefaultConfig()
        {
            log.DebugEnterMethod();

            // Replaces any cached configuration, so later getConfiguration calls return this one
            // instead of reading the file.
            config = new ConfigurationImpl();

            config.Common = new CommonConfigImpl();
            // These roots use Root.Folder.TEMP with the "\Elmerio" subpath, while the
            // CommonConfigImpl constructor uses IGNORE with the TEMP value already joined into the
            // path.
            config.Common.DefaultTraceRoot = new WinFile(Root.Folder.TEMP, "\\Elmerio");
            config.Common.CurrentTraceRoot = new WinFile(Root.Folder.TEMP, "\\Elmerio");

            // default providers
            ProviderDefaultConfig pdc = new ProviderDefaultConfig(config.Common);
            List<Provider> providerList = pdc.createDefaultProviderList4Config();
            config.Providers = providerList;

            config.UI = new UIConfigImpl();
            // The assembly description with a leading space. It is just " " when the attribute is
            // absent, and " ---" if reading it throws.
            config.Common.Title = " " + getTitelName();
            config.Common.ConfigVersion = getVersionNumber();

            writeConfiguration();
            log.DebugLeaveMethod();
        }

        public static void writeConfiguration()
        {
            log.DebugEnterMethod();

            if (config != null)
            {
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ConfigurationImpl));
                    // FileMode.Create truncates an existing file. Only readConfiguration creates
                    // the Siemens folder, so if it is missing here the FileStream constructor
                    // throws and the catch just logs it.
                    FileStream xmlFileStreamWrite = new FileStream(Environment.ExpandEnvironmentVariables("%APPDATA%") + "\\Siemens\\config.xml", FileMode.Create);
                    xmlSerializer.Serialize(xmlFileStreamWrite, config);
                    xmlFileStreamWrite.Close();
                }
                catch (Exception ex)
                {
                    log.Error("unexpected exception during writeConfiguration ", ex);
                }
            }
            else
            {
                log.Warn("no configuration to write");
            }
            log.DebugLeaveMethod();
        }
        public static IConfiguration readConfiguration()
        {
            log.DebugEnterMethod();
            bool bExists = false;
            IConfiguration c = null;
            try
            {
                // The trailing separator matters: below, the file path is built by plain
                // concatenation with "config.xml".
                string sConfigDir = Path.Combine(Environment.ExpandEnvironmentVariables("%APPDATA%"), @"Siemens\");
                if (!Directory.Exists(sConfigDir)) Directory.CreateDirectory(sConfigDir);
                FileStream xmlFileStreamRead;
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ConfigurationImpl));
                // bExists records that the user copy was found. Only that copy is checked against
                // the working-directory defaults, because the fallback file is those defaults.
                if (File.Exists(sConfigDir + "config.xml"))
                {
                    xmlFileStreamRead = new FileStream(sConfigDir + "config.xml", FileMode.Open, FileAccess.Read);
                    bExists = true;
                }
                else
                {
                    // A relative path, resolved against the process working directory. If it is
                    // also missing, FileNotFoundException is logged as info and null is returned.
                    xmlFileStreamRead = new FileStream("config.xml", FileMode.Open, FileAccess.Read);
                }
                c = (ConfigurationImpl)xmlSerializer.Deserialize(xmlFileStreamRead);
                xmlFileStreamRead.Close();

                // check if the config version has changed => updated default configuration should be used      
                if (bExists)
                {
                    UpdateUserConfiguration(c);
                }
            }
            catch (FileNotFoundException)
            {
                log.Info("config file does not exists ");
            }
            catch (Exception ex)
            {
                log.Error("unexpected exception during readConfiguration ", ex);
            }
            log.DebugLeaveMethod();
            return c;
        }
        private static void UpdateUserConfiguration(IConfiguration cfg)
        {
            IConfiguration defcfg = GetDefaultConfiguration();
            // For example, user "1.2.9" against default "1.3.0" compares 2 with 3 at the second
            // part, gets -1 and takes the update. Only the version and providers change; UI and
            // the other common settings keep the user's values.
            if (CompareVersionString(cfg.Common.ConfigVersion, defcfg.Common.ConfigVersion) < 0)
            {
                cfg.Common.ConfigVersion = defcfg.Common.ConfigVersion;
                cfg.Providers = defcfg.Providers;
                bUpdated = true;
            }
        }
        /// <summary>
        /// Compares dot-separated parts as numbers, left to right, so "1.10" beats "1.9". Only as
        /// many parts as the shorter string has are compared, so "1.2" equals "1.2.5".
        /// Convert.ToInt16 throws on a non-numeric part or one outside -32768..32767, and
        /// readConfiguration's catch logs that.
        /// </summary>
        private static int CompareVersionString(string strA, string strB)
        {
            // casting of Versions bugs e.g. 90 > 777 e.g. months bigger than days
            string[] strLA = strA.Split(new char[] { '.' });
            string[] strLB = strB.Split(new char[] { '.' });
            int iColl = (strLA.Length > strLB.Length ? strLB.Length : strLA.Length);
            for (int i = 0; i < (iColl); i++)
            {
                if (Convert.ToInt16(strLA[i]) > Convert.ToInt16(strLB[i]))
                {
                    return 1; // A > B
                }
                else if (Convert.ToInt16(strLA[i]) < Convert.ToInt16(strLB[i]))
                {
                    return -1;// A < B
                }
            }
            return 0;  // A == B
        }
        private static IConfiguration GetDefaultConfiguration()
        {
            log.DebugEnterMethod();
            IConfiguration c = null;
            try
            {
                FileStream xmlFileStreamRead;
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ConfigurationImpl));
                // Always the working-directory copy, whatever exists under %APPDATA%. This is what
                // the user file's version is compared against.
                xmlFileStreamRead = new FileStream("config.xml", FileMode.Open, FileAccess.Read);
                c = (ConfigurationImpl)xmlSerializer.Deserialize(xmlFileStreamRead);
                xmlFileStreamRead.Close();
            }
            catch (FileNotFoundException)
            {
                log.Info("config file does not exists ");
            }
            catch (Exception ex)
            {
                log.Error("unexpected exception during readConfiguration ", ex);
            }
            log.DebugLeaveMethod();
            return c;
        }
        private static string getVersionNumber()
        {
            string strVersion = "";
            try
            {
                Version version = asm.GetName().Version;
                strVersion = string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
            }
            catch
            {
                strVersion = "-.-.-";
            }
            return strVersion;
        }
        private static string getTitelName()
        {
            string sTitelName = "";
            try
            {
                bool boolIsDefined = Attribute.IsDefined(asm, typeof(AssemblyDescriptionAttribute));
                if (boolIsDefined)
                {
                    AssemblyDescriptionAttribute val = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyDescriptionAttribute));
                    if (val != null)
                    {
                        sTitelName = val.Description;
                    }
                    else
                    {
                        sTitelName = "???";
                    }
                }
            }
            catch
            {
                sTitelName = "---";
            }
            return sTitelName;
        }
    }
}
