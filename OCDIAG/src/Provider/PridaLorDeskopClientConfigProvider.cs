/*
 * Turns a config key name into a folder for the inherited DirectoryProvider behaviour to collect.
 * The WinFile's File holds a key such as "ConfigPath". The key is looked up in the appSettings of
 * Siemens.PridaLor.exe.config, which sits in the folder registered as the application path of
 * Siemens.OptiClient.exe. When the lookup gives a non-empty value, winFile is replaced by a new
 * WinFile holding that path. In every other case winFile ends up null. All of this runs in the
 * constructor, so the lookup happens once per instance.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.IO;

namespace OCDIAG.Provider
{
    class PridaLorDeskopClientConfigProvider : DirectoryProvider
    {
        public PridaLorDeskopClientConfigProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para) : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
            try
            {
                string ressourcePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                string key = wFile.File;
                // Clearing winFile first means a missing key, missing registry entry, missing
                // config file or exception all leave it null.
                winFile = null;
                bool isOSC = false;
                if (!string.IsNullOrEmpty(key))
                {
                    RegistryUtils regUtils = new RegistryUtils("LocalMachine");
                    string appPath = regUtils.readCurrentVersionAppPath("Siemens.OptiClient.exe");

                    if (!string.IsNullOrEmpty(appPath))
                    {
                        // The config file is read only if it actually exists in the registered
                        // application folder.
                        FileInfo fi = new FileInfo(appPath + "//Siemens.PridaLor.exe.config");
                        if(fi.Exists)
                        {
                            isOSC = true;
                        }                    
                    }
                    if(isOSC)
                    {
                        ApplicationConfigFileReader configFileReader = new ApplicationConfigFileReader();
                        configFileReader.setConfigFile(appPath + "//Siemens.PridaLor.exe.config");
                        // The key is placed directly in the XPath; for example, "DataPath" gives
                        // //appSettings//add[@key='DataPath'].
                        string xpath = "//appSettings//add[@key='" + key + "']";
                        string valuePath = configFileReader.getValue(xpath);
                        if (valuePath != null)
                        {
                            if (!string.IsNullOrEmpty(valuePath))
                            {
                                WinFile file = new WinFile();
                                file.File = valuePath;
                                winFile = file;
                            }
                            else
                            {
                                winFile = null;
                            }
                        }
                    }
                }                
            }
            catch (Exception e)
            {
                // Errors go to the console rather than the logger, and the provider is left with
                // no winFile.
                Console.WriteLine("Exception :::" + e);
                winFile = null;
            }
        }
    }
}
