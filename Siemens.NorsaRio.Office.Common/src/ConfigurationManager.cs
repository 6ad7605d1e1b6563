/*
 * A process-wide singleton that finds the per-user configuration XML, reads and writes
 * ConfigurationData through one XmlSerializer, and holds the most recently loaded instance. On
 * first use, the constructor copies a seed file from beside the install folder if the user has no
 * file yet, then subscribes to the connector's external-configuration events. ReloadConfiguration
 * replaces the held instance from disk. Server pushes are merged into that same instance and
 * written back. Until ReloadConfiguration runs, the held instance is EmptyConfig. Disk access is
 * serialised by iolocker and retried up to 21 times. Three server capability flags are fetched
 * once after login and then cached.
 */
using Microsoft.Win32;
using PridaLor.Connector;
using PridaLor.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Threading;
using System.Xml.Serialization;

namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// Pure class to manage configuration files, reading and writing, as well as getting paths.
    /// UI independent class
    /// </summary>
    public class ConfigurationManager
    {
        private const string FILE_NAME = "office-configuration.xml";
        /// <summary>
        /// This static initializer runs the private constructor when the type is first touched, so
        /// the seed copy and event subscription happen once per process.
        /// </summary>
        private static ConfigurationManager instance = new ConfigurationManager();
        /// <summary>
        /// Access to the singleton instance of configuration manager
        /// </summary>
        public static ConfigurationManager Instance
        {
            get { return instance; }
        }

        private LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Guards the lastLoadedConfiguration reference and the external merge. Where both locks
        /// are held, getlocker is taken first and iolocker second.
        /// </summary>
        private object getlocker = new object();
        /// <summary>
        /// Serialises file reads and writes within this process.
        /// </summary>
        private object iolocker = new object();
        /// <summary>
        /// Assigned and used only inside writeConfiguration, under iolocker.
        /// </summary>
        private TextWriter writer;
        private XmlSerializer ser = new XmlSerializer(typeof(ConfigurationData));
        /// <summary>
        /// Makes the usehttps text probe in readConfiguration run only on the first read of the
        /// process. It is set even when the file could not be read.
        /// </summary>
        private bool detectConfigUpgrade = false;
        private bool existingConfigDoesNotDefineUseHttps = false;

        /// <summary>
        /// The UI needs to know if it's an upgrade in order to ask about the transport and port
        /// </summary>
        public bool UpgradingFromSOAP
        {
            // Set only by readConfiguration, so it stays false until the first reload.
            get { return existingConfigDoesNotDefineUseHttps; }
        }

        public bool IsEmptyConfig(ConfigurationData data)
        {
            // ConfigurationData does not override Equals, so this compares references. It is true
            // only for the EmptyConfig object itself, which is what LastLoadedConfiguration holds
            // before any reload.
            return this.EmptyConfig.Equals(data);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this is non-null when it is
        /// assigned there.
        /// </summary>
        private readonly ConfigurationData EmptyConfig = new ConfigurationData();

        private ConfigurationManager()
        {
            try
            {
                lastLoadedConfiguration = EmptyConfig;
                // PluginInstallationFolder ends with a separator. DirectoryInfo still yields its
                // parent, so the seed file is looked up one level above the install folder, or in
                // the folder itself when it is a drive root.
                string dir = this.PluginInstallationFolder;
                var di = new DirectoryInfo(dir);
                if (di.Parent != null)
                    dir = di.Parent.FullName;

                string configFile = Path.Combine(dir, FILE_NAME);
                bool configFileExists = File.Exists(configFile);

                log.debug("Configuration file " + (configFileExists ? "" : "NOT ") + "found on install dir: " + configFile);

                // Reading this property fixes the chosen path in currentConfigFile for the rest of
                // the process.
                string myConfigFile = ConfigurationFile;

                var myConfigFileExists = File.Exists(myConfigFile);

                // The copy happens only when the user has no file and a seed exists, so an
                // existing user file is never overwritten.
                if (!myConfigFileExists & configFileExists)
                {
                    if (!Directory.Exists(Path.GetDirectoryName(myConfigFile)))
                    {
                        log.verbose("Creating Directory: " + Path.GetDirectoryName(myConfigFile));
                        // File.Copy does not create missing folders, so the target directory is
                        // made first.
                        Directory.CreateDirectory(Path.GetDirectoryName(myConfigFile));
                    }
                    log.verbose("Copying file " + configFile + " TO " + myConfigFile);
                    File.Copy(configFile, myConfigFile);
                }
                else
                {
                    log.debug("Configuration file already exist in %appdata%");
                }


                log.debug("registering for external configuration updates");

                // These subscriptions are never removed, so both handlers stay live for the
                // lifetime of the singleton.
                ResolveConnector.Instance.ExternalConfigurationUpdated += ExternalConfigurationUpdated;
                ResolveConnector.Instance.OnPutExternalConfiguration += OnPutExternalConfiguration;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so the singleton still gets built. A failure
                // before this point leaves the events unsubscribed.
                log.error("Exception ConfigurationManager {0}", ex);
            }
        }

        void OnPutExternalConfiguration(object sender, EventArgs e)
        {
            // Only HandledEventArgs with Handled set to true count as a successful server-side
            // save. Any other argument type is ignored.
            var ep = e as HandledEventArgs;
            if (ep == null)
            {
                return;
            }
            if (ep.Handled)
            {
                // The flag is persisted so the saved state survives a restart. This write takes
                // iolocker but not getlocker.
                lastLoadedConfiguration.DlsSaved = true;
                writeConfiguration(lastLoadedConfiguration);
            }

        }

        void ExternalConfigurationUpdated(object sender, EventArgs e)
        {
            // The dictionary is fetched before taking the lock. The merge then mutates the same
            // object that LastLoadedConfiguration hands out.
            Dictionary<string, byte[]> external = ResolveConnector.Instance.ExternalConfiguration;
            lock (getlocker)
            {
                ConfigurationData.SetFromExternalConfiguration(lastLoadedConfiguration, external);
                writeConfiguration(lastLoadedConfiguration);

                log.info("try to restart all configured plugins after modify the configuration");
                // Plugins are restarted on a background MTA thread, so this handler returns
                // without waiting, and the thread does not keep the process alive.
                Thread restartThread = new Thread(new ThreadStart(AddinModule.RefreshAll));
                restartThread.SetApartmentState(ApartmentState.MTA);
                restartThread.IsBackground = true;
                restartThread.Start();
            }
        }

        /// <summary>
        /// Starts as EmptyConfig and is replaced only by ReloadConfiguration. It becomes null if a
        /// read gives up.
        /// </summary>
        private ConfigurationData lastLoadedConfiguration;
        /// <summary>
        /// The last loaded configuration
        /// </summary>
        public ConfigurationData LastLoadedConfiguration
        {
            get
            {
                // The lock covers only reading the reference. Callers receive the shared instance
                // and can modify it outside any lock.
                lock (getlocker)
                {
                    return lastLoadedConfiguration;
                }
            }
        }

        /// <summary>
        /// Load the configuration from disk, saving for future use
        /// </summary>
        public void ReloadConfiguration()
        {
            lock (getlocker)
            {
                // The whole read, including retries, runs while getlocker is held, so concurrent
                // LastLoadedConfiguration getters wait for it.
                this.lastLoadedConfiguration = this.readConfiguration();
                log.debug("loaded configuration from file: " + lastLoadedConfiguration.ToString());
            }
        }

        /// <summary>
        /// Caches the first computed path. Later registry changes or newly created files do not
        /// move it during this process.
        /// </summary>
        private string currentConfigFile = null;

        /// <summary>
        /// Precedence: the local AppData path when UseLocalAppData is "1"; otherwise a roaming file
        /// under the Siemens folder if it already exists; otherwise the roaming Elmerio path.
        /// </summary>
        public string ConfigurationFile
        {
            get
            {
                if (currentConfigFile != null)
                    return currentConfigFile;

                // The registry value is compared as text. Only "1" selects local AppData; a
                // missing value yields "" and falls through.
                if (RegistryWrapper.GetValueForUser("Software\\PridaLor\\OutlookExtensions", "UseLocalAppData", "").ToString() == "1")
                {
                    var okLocalAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                    return currentConfigFile = okLocalAppData + "\\" + "Elmerio" + "\\" + "NorsaRio" + "\\" + FILE_NAME;
                }

                var appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                var externalConfigurationFile = appData + "\\" + "Siemens" + "\\" + "NorsaRio" + "\\" + FILE_NAME;

                if (File.Exists(externalConfigurationFile))
                {
                    return currentConfigFile = externalConfigurationFile;
                }

                return currentConfigFile = appData + "\\" + "Elmerio" + "\\" + "NorsaRio" + "\\" + FILE_NAME;
            }
        }

        public string PluginInstallationFolder
        {
            // The registry is read first in its default view, then again through the 32-bit view.
            // The result is cached in pluginInstallDir.
            get{
                if (pluginInstallDir != null)
                    return pluginInstallDir;
                string dir = RegistryWrapper.GetValueForSystem("Software\\PridaLor\\NorsaRio\\OutlookExtensions", "AddinPath", "").ToString();
                if (dir.Length == 0) // 32 bit ?
                {
                    dir = RegistryWrapper.GetValueForSystem("Software\\PridaLor\\NorsaRio\\OutlookExtensions", "AddinPath", "", RegistryView.Registry32).ToString();
                }
                if (dir.Length == 0 || !Directory.Exists(dir))
                {
                    log.debug("Registry not found: HKEY_LOCAL_MACHINE\\Software\\PridaLor\\NorsaRio\\OutlookExtensions\\AddinPath");
                    // The fallback takes the first Program Files location that exists, otherwise
                    // the x86 one without checking it. The combined path keeps its trailing
                    // backslash.
                    dir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    dir = Path.Combine(dir, "Siemens\\NorsaRio\\");
                    if (!Directory.Exists(dir))
                    {
                        dir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                        dir = Path.Combine(dir, "Siemens\\NorsaRio\\");
                    }
                    return pluginInstallDir = dir;
                }

                // A trailing separator is appended so both branches return a folder path ending in
                // a backslash.
                if (!dir.EndsWith("\\")) dir += "\\";
                
                return pluginInstallDir = dir;
            }
        }

        /// <summary>
        /// Deserialises the configuration file under iolocker and normalises language ids and
        /// placeholder credentials. It returns null when every attempt fails.
        /// </summary>
        private ConfigurationData readConfiguration()
        {
            lock (iolocker)
            {
                ConfigurationData data = null;
                bool retry = false;
                int count = 0;

                do
                {
                    retry = false;
                    // count is checked before incrementing. Attempts 1 through 21 see 0 through 20
                    // and proceed; the 22nd sees 21 and gives up.
                    if (count++ > 20)
                    {
                        // give up
                        log.warning("reading configuration file failed 20 times. giving up");
                        return null;
                    }

                    try
                    {
                        log.verbose("reading configuration file, attempt {0}", count);
                        if (!detectConfigUpgrade)
                        {
                            string content = null;
                            try
                            {
                                content = File.ReadAllText(ConfigurationFile);
                            }
                            catch { }
                            if (content == null)
                            {
                                // If user has no config file it's the first time and we should not
                                // ask him about network info, he will be guided to use the menu
                                existingConfigDoesNotDefineUseHttps = true;
                            }
                            else
                            {
                                // IgnoreCase is needed because XmlSerializer writes the element
                                // under the property name UseHttps. The pattern must open and
                                // close on one line.
                                existingConfigDoesNotDefineUseHttps = !Regex.IsMatch(content, "<usehttps>.*?</usehttps>", RegexOptions.IgnoreCase);
                            }
                            detectConfigUpgrade = true;
                        }
                        // A missing file throws here, so every attempt fails, each is logged, and
                        // the method returns null.
                        using (FileStream reader = new FileStream(ConfigurationFile, FileMode.Open, FileAccess.Read))
                        {
                            data = (ConfigurationData)ser.Deserialize(reader);
                        }
                    }
                    catch (Exception e)
                    {
                        log.error("Exception when readConfiguration from file {0}: {1}", ConfigurationFile, e);
                        retry = true;
                    }
                    
                } while (retry);

                if (data != null)
                {
                    // An int left at its default of 0 is treated as unset and becomes 1033,
                    // English (United States).
                    if (data.DefaultLcid == 0)
                        data.DefaultLcid = 1033;
                    // old neutral German language id should be changed
                    for (int j = 0; data.InvitationLcids != null && j < data.InvitationLcids.Count; j++)
                    {
                        // Only the first 7 is replaced because of the break. For example, [7,
                        // 1036, 7] becomes [1031, 1036, 7], and a list already holding 1031 ends
                        // up with it twice.
                        if (data.InvitationLcids[j] == 7)
                        {
                            data.InvitationLcids[j] = 1031;
                            break;
                        }
                    }
                    if (data.DefaultLcid == 7)
                        data.DefaultLcid = 1031;

                    // when using direct connection to server, ignore username and password in configuration
                    if (!ResolveConnector.Instance.DirectServerConnection)
                    {
                        // The SymUserId getter already falls back to OscUser. For example, an
                        // empty SymUserId with OscUser "u1" reads as "u1" and keeps it, so the
                        // placeholder is used only when both are empty.
                        if (string.IsNullOrEmpty(data.SymUserId))
                        {
                            data.SymUserId = "bogus";
                        }
                        if (string.IsNullOrEmpty(data.OscUser))
                        {
                            data.OscUser = data.SymUserId;
                        }

                        if (string.IsNullOrEmpty(data.Password))
                        {
                            // The placeholder is stored encrypted because Password holds
                            // ciphertext that DecryptedPassword decrypts.
                            data.Password = Cryptography.Encrypt("bogus");
                        }
                    }

                    return data;
                }
                return null;
            }
        }

        /// <summary>
        /// Write the configuration to disk
        /// </summary>
        /// <param name="beanToWrite">The configuration instance to save</param>
        public void writeConfiguration(ConfigurationData beanToWrite)
        {
            bool retry = false;
            int count = 0;

            lock (iolocker)
            {
                // fill in available languages if not set
                try
                {
                    if (beanToWrite.AvailableLanguages == null || beanToWrite.AvailableLanguages.Count == 0)
                    {
                        beanToWrite.AvailableLanguages = AddinUtil.CompiledCulturesLCID(true);
                    }
                }
                catch
                {
                    // Failing to list cultures does not stop the write. The file is saved with
                    // whatever AvailableLanguages held.
                    log.error("failed to get compiled cultures");
                }

                do
                {
                    retry = false;
                    // Uses the same 21-attempt limit as reading. On giving up it returns silently,
                    // leaving whatever the last attempt left on disk.
                    if (count++ > 20)
                    {
                        // give up
                        log.warning("writing configuration file failed 20 times. giving up");
                        return;
                    }

                    try
                    {
                        log.verbose("saving new configuration to file, attempt: {0}", count);
                        // Create makes the file on the first save (no installed copy) and otherwise erases its contents.
                        Directory.CreateDirectory(Path.GetDirectoryName(ConfigurationFile));
                        // FileShare.None makes any other open of the file fail while it is being
                        // written. A failed open here is caught and retried.
                        using (FileStream writeStream = new FileStream(ConfigurationFile, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            using (writer = new StreamWriter(writeStream))
                            {
                                ser.Serialize(writer, beanToWrite);
                                writer.Close();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        log.error("Exception during writeConfiguration: {0}", e);
                        retry = true;
                    }
                } while (retry);
            }
        }

        private bool? webRtcEnableScreenSharing = null;
        /// <summary>
        /// Get if the browser has screen sharing enabled
        /// </summary>
        public bool WebRtcEnableScreenSharing
        {
            get
            {
                // Before login this returns false without caching. After the first logged-in
                // fetch, the value is never refreshed.
                if (!webRtcEnableScreenSharing.HasValue && ResolveConnector.Instance.IsLogged)
                {
                    // Setting the field first means a re-entrant read during the server call
                    // returns true instead of calling the server again.
                    webRtcEnableScreenSharing = true; // avoid reentrance
                    webRtcEnableScreenSharing = ResolveConnector.Instance.GetWebRtcEnableScreenSharing();
                }
                return webRtcEnableScreenSharing.GetValueOrDefault();
            }
        }

        private bool? isUCV11OrHigher = null;
        /// <summary>
        /// Get if the server is UC V11 or higher
        /// </summary>
        internal bool IsUCV11OrHigher
        {
            get
            {
                // Same pattern as above: fetched once after login, false before login, and reads
                // true while the fetch is in progress.
                if (!isUCV11OrHigher.HasValue && ResolveConnector.Instance.IsLogged)
                {
                    isUCV11OrHigher = true; // avoid reentrance
                    isUCV11OrHigher = ResolveConnector.Instance.GetIsUCV11OrHigher();
                }
                return isUCV11OrHigher.GetValueOrDefault();
            }
        }

        private bool? conferenceInviteHTMLMode = null;
        /// <summary>
        /// Get if the server supports conference invite in HTML mode
        /// </summary>
        public bool ConferenceInviteHTMLMode
        {
            get
            {
                // Same lazy pattern: the server answer is cached on the first logged-in read and
                // never re-queried.
                if (!conferenceInviteHTMLMode.HasValue && ResolveConnector.Instance.IsLogged)
                {
                    conferenceInviteHTMLMode = true; // avoid reentrance
                    conferenceInviteHTMLMode = ResolveConnector.Instance.GetConferenceInviteHTMLMode();
                }
                return conferenceInviteHTMLMode.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Cache for PluginInstallationFolder. Its field initializer runs before the constructor,
        /// which reads the property.
        /// </summary>
        private string pluginInstallDir = null;

    }
}
