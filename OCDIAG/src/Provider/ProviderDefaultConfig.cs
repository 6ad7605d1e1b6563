/*
 * Builds the built-in list of provider definitions that serves as the default configuration. Each
 * Data.Provider names a provider class by its simple type name, which is the form
 * ProviderListFactory matches when it instantiates providers. The other arguments give the WinFile
 * target, the inner zip folder, a label, a delete-after-zip flag and optional ProviderPara
 * parameters. Folder copies use DirectoryProvider and wildcard log files use FileProvider. Entries
 * that generate their own text file in TEMP are marked for deletion after zipping. The list keeps
 * the order in which the entries are added.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using static OCDIAG.Data.Root;

namespace OCDIAG.Provider
{
    public class ProviderDefaultConfig
    {
        private ICommonConfig _commonConfig;

        /// <summary>
        /// The common config is kept for SetFilePaths, which is built from it each time the list is
        /// created.
        /// </summary>
        public ProviderDefaultConfig(ICommonConfig commonConfig)
        {
            _commonConfig = commonConfig;
        }
        

        public List<Data.Provider> createDefaultProviderList4Config()
        {
            // Every call builds a new list, so callers can change it without affecting later
            // calls.
            List<Data.Provider> providers = new List<Data.Provider>();
            SetFilePaths setFilePaths = new SetFilePaths(_commonConfig);
            // The variable is reused, but each entry gets its own new WinFile instance.
            WinFile file = null;
            // APPDATA
            file = new WinFile(Folder.APPDATA, "\\Siemens\\NorsaRio");
            // An empty inner zip dir string is passed here; "traces" below is an example of a
            // named folder.
            providers.Add(new Data.Provider(typeof(DirectoryProvider).Name, file, "", "APPDATA.siemens.norsario", false, null));

            // APPDATA/Siemens/Fusion
            file = new WinFile(Folder.APPDATA, "\\Siemens\\Fusion");
            providers.Add(new Data.Provider(typeof(DirectoryProvider).Name, file, "", "APPDATA.siemens.fusion", false, null));
            
            // APPDATA/Siemens/PridaLor
            file = new WinFile(Folder.APPDATA, "\\Siemens\\PridaLor");
            providers.Add(new Data.Provider(typeof(DirectoryProvider).Name, file, "", "APPDATA.Siemens.PridaLor", false, null));

            // C:Windows/Temp/Elmerio/trace
            file = new WinFile(Folder.TEMP, "\\Elmerio");
            // The collected files of this folder are grouped under "traces" inside the zip.
            providers.Add(new Data.Provider(typeof(DirectoryProvider).Name, file, "traces", "All trace data", false, null));


            //ALLUSERSPROFILE
            file = new WinFile(Folder.ALLUSERSPROFILE, "\\siemens");
            providers.Add(new Data.Provider(typeof(DirectoryProvider).Name, file, "", "All trace data ALLUSERSPROFILE", false, null));

            //COMMONAPPDATA
            file = new WinFile(Folder.COMMONAPPDATA, "\\Siemens\\PridaLor");
            providers.Add(new Data.Provider(typeof(DirectoryProvider).Name, file, "", "COMMONAPPDATA.Siemens.PridaLor", false, null));
          
            // PridaLor Desktop Client: ConfigPath
            file = new WinFile(Folder.IGNORE, "ConfigPath");
            // With Folder.IGNORE the File value is a config key rather than a path;
            // PridaLorDeskopClientConfigProvider looks it up and replaces the WinFile with the
            // configured folder.
            providers.Add(new Data.Provider(typeof(PridaLorDeskopClientConfigProvider).Name, file, "Siemens.PridaLor.exe.config_ConfigPath", "PridaLorDeskopClient: ConfigPath", false, null));

            // PridaLor Desktop Client: DataPath	
            file = new WinFile(Folder.IGNORE, "DataPath");
            providers.Add(new Data.Provider(typeof(PridaLorDeskopClientConfigProvider).Name, file, "Siemens.PridaLor.exe.config_DataPath", "PridaLorDeskopClient: DataPath", false, null));

            // PridaLor Desktop Client: ScriptPath
            file = new WinFile(Folder.IGNORE, "ScriptPath");
            providers.Add(new Data.Provider(typeof(PridaLorDeskopClientConfigProvider).Name, file, "Siemens.PridaLor.exe.config_ScriptPath", "PridaLorDeskopClient: ScriptPath", false, null));

            // PridaLor Desktop Client: LocalPath	
            file = new WinFile(Folder.IGNORE, "LocalPath");
            providers.Add(new Data.Provider(typeof(PridaLorDeskopClientConfigProvider).Name, file, "Siemens.PridaLor.exe.config_LocalPath", "PridaLorDeskopClient: LocalPath", false, null));

            // Lotus notes Data Path
            providers.Add(new Data.Provider(typeof(LotusNotesFilesProvider).Name, null, "LotusNotesData", "Lotus Notes data", false, null));

            // Sametime logs
            providers.Add(new Data.Provider(typeof(SametimeFilesProvider).Name, null, "SametimeData", "Sametime data", false, null));

            //Teamcenter logs
            providers.Add(new Data.Provider(typeof(TeamcenterFilesProvider).Name, null, "TeamcenterData", "Teamcenter data", false, null));

            // PridaLor_Install.log
            file = new WinFile(Folder.TEMP, "PridaLor*.*");
            // The wildcard is kept in the last path segment so FileProvider can split off the
            // folder and use the segment as a search pattern.
            providers.Add(new Data.Provider(typeof(FileProvider).Name, file, "install", "Outlook install log", false, null));

            // Siemens PridaLor Desktop Client_*.*
            file = new WinFile(Folder.TEMP, "Siemens PridaLor Desktop Client_*.*");
            providers.Add(new Data.Provider(typeof(FileProvider).Name, file, "install", "ODC install log", false, null));

            // LOCALAPPDATA\Elmerio\ODC\Elmerio.PridaLor.exe*.*
            file = new WinFile(Folder.LOCALAPPDATA, "\\Elmerio\\ODC\\Elmerio.PridaLor.exe*.*");
            // This entry uses the constructor overload with one more string argument, "dump",
            // ahead of the parameter array; the other entries leave it out.
            providers.Add(new Data.Provider(typeof(FileProvider).Name, file, "dump", "ODC Memory dump", false, "dump", null));

            // APPDATA\Siemens\NorsaRio\*.xml
            file = new WinFile(Folder.APPDATA, "Siemens\\NorsaRio\\*.xml");
            providers.Add(new Data.Provider(typeof(FileProvider).Name, file, "PridaLorFusion", "Outlook Addin Config Data", false, null));

            // tasks/network/environment data
            file = new WinFile(Folder.TEMP, "Network.txt");
            // Here the provider writes the file itself, so it is flagged for deletion after
            // zipping; the copied folders and logs above are flagged false.
            providers.Add(new Data.Provider(typeof(NetworkDataProvider).Name, file, "system", "System network data", true, null));

            // tasks
            file = new WinFile(Folder.TEMP, "Tasklist.txt");
            providers.Add(new Data.Provider(typeof(TaskDataProvider).Name, file, "system", "System tasklist data", true, null));

            // current java version
            file = new WinFile(Folder.TEMP, "JavaVersion.txt");
            // Like the other generated files, this one is placed in the zip folder "system".
            providers.Add(new Data.Provider(typeof(JavaVersionProvider).Name, file, "system", "default java version", true, null));

            // Enviroment
            file = new WinFile(Folder.TEMP, "Environment.txt");
            providers.Add(new Data.Provider(typeof(EnviromentDataProvider).Name, file, "system", "System enviroment data", true, null));

            // MSInfo
            {
                ProviderPara[] para = new ProviderPara[1];
                // The single parameter is handed to MSInfoProvider under the name "categories".
                para[0] = new ProviderPara("categories", "+resources");
                file = new WinFile(Folder.TEMP, "SystemInfo.nfo");
                providers.Add(new Data.Provider(typeof(MSInfoProvider).Name, file, "system", "msinfo32", true, para));
            }

            // Registry OSC
            {
                ProviderPara[] para = new ProviderPara[2];
                // RegistryDataProvider matches these parameter names exactly and passes the
                // BaseRegistryKey value to RegistryUtils as the hive name.
                para[0] = new ProviderPara("BaseRegistryKey", "CurrentUser");
                para[1] = new ProviderPara("SubKey", "SOFTWARE\\Siemens\\PridaLor");
                file = new WinFile(Folder.TEMP, "ODCRegistry.txt");
                providers.Add(new Data.Provider(typeof(RegistryDataProvider).Name, file, "system", "ODC Registry data", true, para));
            }

            // Registry MOC
            {
                ProviderPara[] para = new ProviderPara[2];
                para[0] = new ProviderPara("BaseRegistryKey", "LocalMachine");
                para[1] = new ProviderPara("SubKey", "SOFTWARE\\\\Siemens\\\\NorsaRio\\\\AppIntegration\\\\Moc");
                file = new WinFile(Folder.TEMP, "MOCRegistry.txt");
                providers.Add(new Data.Provider(typeof(RegistryDataProvider).Name, file, "system", "MOC Registry data", true, para));
            }

            // Registry OUTLOOK_AddIns
            {
                ProviderPara[] para = new ProviderPara[2];
                para[0] = new ProviderPara("BaseRegistryKey", "CurrentUser");
                para[1] = new ProviderPara("SubKey", "Software\\Microsoft\\Office\\Outlook\\Addins");
                file = new WinFile(Folder.TEMP, "OLK_registry_installed_addins.txt");
                providers.Add(new Data.Provider(typeof(RegistryDataProvider).Name, file, "system", "Outlook Installed Addins", true, para));
            }

            //Registry OUTLOOK disabled items
            {
                ProviderPara[] para = new ProviderPara[2];
                para[0] = new ProviderPara("BaseRegistryKey", "CurrentUser");
                // Outlook keeps disabled items under a version-numbered Office key, so version
                // 11.0 and version 12.0 each get their own entry and output file.
                para[1] = new ProviderPara("SubKey", "Software\\Microsoft\\Office\\11.0\\Outlook\\Resiliency\\DisabledItems");
                file = new WinFile(Folder.TEMP, "OLK11_registry_disabled_items.txt");
                providers.Add(new Data.Provider(typeof(RegistryDataProvider).Name, file, "system", "Outlook 11 disabled items", true, para));
            }
            // Registry OUTLOOK disabled items
            {
                ProviderPara[] para = new ProviderPara[2];
                para[0] = new ProviderPara("BaseRegistryKey", "CurrentUser");
                para[1] = new ProviderPara("SubKey", "Software\\Microsoft\\Office\\12.0\\Outlook\\Resiliency\\DisabledItems");
                file = new WinFile(Folder.TEMP, "OLK12_registry_disabled_items.txt");
                providers.Add(new Data.Provider(typeof(RegistryDataProvider).Name, file, "system", "Outlook 12 disabled items", true, para));
            }

            //Registry Lotus Notes
            {
                ProviderPara[] para = new ProviderPara[2];
                para[0] = new ProviderPara("BaseRegistryKey", "CurrentUser");
                para[1] = new ProviderPara("SubKey", "Software\\Lotus\\Notes");
                file = new WinFile(Folder.TEMP, "LotusNotesRegistry.txt");
                providers.Add(new Data.Provider(typeof(RegistryDataProvider).Name, file, "system", "Notes registry items", true, para));
            }

            // EventLog Siemens_PridaLor
            {
                ProviderPara[] para = new ProviderPara[2];
                // EventLogDataProvider receives the log name and the event source as the two
                // parameters.
                para[0] = new ProviderPara("EventCategory", "Application");
                para[1] = new ProviderPara("Source", "Siemens.PridaLor");
                file = new WinFile(Folder.TEMP, "EventLog_Siemens_PridaLor.txt");
                providers.Add(new Data.Provider(typeof(EventLogDataProvider).Name, file, "system", "EventLog Data: Siemens_PridaLor", true, para));
            }

            // EventLog Communicator
            {
                ProviderPara[] para = new ProviderPara[2];
                para[0] = new ProviderPara("EventCategory", "Application");
                para[1] = new ProviderPara("Source", "Communicator");
                file = new WinFile(Folder.TEMP, "EventLog_Communicator.txt");
                providers.Add(new Data.Provider(typeof(EventLogDataProvider).Name, file, "system", "EventLog Data: Communicator", true, para));
            }

            // The entries are returned in the order they were added.
            return providers;

        }


    }
}
