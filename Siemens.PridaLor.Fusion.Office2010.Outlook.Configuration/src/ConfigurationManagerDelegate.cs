/*
 * Reads and writes the plugin's XML settings file in the user's roaming application-data folder,
 * and reads deployment data either from the add-in's install folder or from an XML string. Every
 * read and write goes through the one XmlSerializer given to the constructor, so each method
 * returns objects of the type that serializer was built for. When the settings file fails to
 * parse, it is deleted, a minimal default document is written in its place, and the read is tried
 * again. The read and write methods catch their errors and return null or false instead of
 * throwing.
 */
using PridaLor.Logger;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    ///<summary>PridaLor Fusion for Outlook Configuration delegate class for reading and writing the PridaLor_Fusion for Outlook Configuration data file.</summary>
    internal class ConfigurationManagerDelegate
    {
        /// <summary>
        /// The caller chooses the type this serializer is bound to; ConfigurationManager passes one
        /// built for ConfigurationData, so the deployment readers also deserialize into that type
        /// when used through it.
        /// </summary>
        private System.Xml.Serialization.XmlSerializer theSerializer;
        private static readonly string REGKEY_INSTPATH = "SOFTWARE\\Siemens\\NorsaRio\\AppIntegration\\Outlook";
        /// <summary>
        /// Fallback key, read only when the first key yields null or an empty string; the
        /// Wow6432Node branch is where a 64-bit registry view shows values written by 32-bit
        /// installers.
        /// </summary>
        private static readonly string REGKEY_INSTPATH_WOW = "SOFTWARE\\Wow6432Node\\Siemens\\NorsaRio\\AppIntegration\\Outlook";
        private static readonly string REGVAL_INSTPATH = "ApplicationPath";
        private LogDispatcher log = LogDispatcher.Instance;

        /// <summary>Default construct for class ConfigurationManagerDelegate</summary>
        /// <param name="serializer2Use"></param>
        internal ConfigurationManagerDelegate(System.Xml.Serialization.XmlSerializer serializer2Use)
        {
            theSerializer = serializer2Use;
        }

        /// <summary>internal method to read configuration from a file</summary>
        /// <param name="fileName">logical file name</param>
        /// <returns>deserialized object or null on error</returns>
        internal System.Object readConfigurationFromFile(String fileName)
        {
            FileStream theFile = null;
            System.Object result = null;
            string configPath = null;
            // The loop runs again only through the continue after a repair; every other outcome
            // leaves through break. A missing file or folder throws FileNotFoundException or
            // DirectoryNotFoundException, which reaches the general handler and returns null
            // without any repair.
            while (true)
            {
                try
                {
                    configPath = getFqFileName(fileName);
                    theFile = new FileStream(configPath, FileMode.Open, FileAccess.Read);
                    // XmlSerializer reports malformed XML, or a root element it does not expect,
                    // as InvalidOperationException, which is the only case the repair branch
                    // handles.
                    result = theSerializer.Deserialize(theFile);
                    break;
                }
                catch (System.InvalidOperationException ex)
                {
                    log.error("Configuration file is corrupted: " + configPath);
                    log.error("{0}", ex);

                    log.warning("resetting contents of configuration file");

                    try
                    {
                        // The stream must be closed before File.Delete, because an open handle
                        // without delete sharing makes the delete fail with IOException. Setting
                        // it to null keeps the finally block from closing it a second time.
                        if (theFile != null)
                        {
                            theFile.Close();
                            theFile.Dispose();
                            theFile = null;
                        }

                        File.Delete(configPath);

                        // The replacement document sets only DlsSaved to true; on the next pass
                        // the serializer leaves every other member at whatever value the
                        // ConfigurationData constructor gives it.
                        string configDefault = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
                        "                    <ConfigurationData\r\n" +
                        "                        xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"\r\n" +
                        "                        xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"\r\n" +
                        "                        xmlns=\"http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration\">\r\n" +
                        "                        <DlsSaved>true</DlsSaved>\r\n" +
                        "                    </ConfigurationData>";

                        File.WriteAllText(configPath, configDefault, Encoding.UTF8);
                        // Leaving the try block through continue still runs the finally block,
                        // which does nothing here because theFile is already null, and then the
                        // loop reads the freshly written file.
                        continue;
                    }
                    catch (System.Exception ex2)
                    {
                        log.error("Exception when trying to fix file: " + configPath);
                        log.error("{0}", ex2);
                    }
                    // If the delete or the rewrite throws, the loop ends and the method returns
                    // null.
                    break;
                }
                catch (System.Exception ex)
                {
                    log.error("Exception while reading OFO configuration from file: " + configPath);
                    log.error("{0}", ex);
                    break;
                }
                finally
                {
                    // This runs on every exit from the try block, including break and continue, so
                    // a stream opened on a successful read is always closed.
                    if (theFile != null)
                    {
                        theFile.Close();
                        theFile.Dispose();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the value with a trailing backslash added when one is missing, so callers can
        /// append a name directly. If neither key holds a value, the result is null or empty and no
        /// separator is added.
        /// </summary>
        internal string getAddInInstallationPath()
        {
            string installPath = readRegistry(REGKEY_INSTPATH, REGVAL_INSTPATH);
            if (string.IsNullOrEmpty(installPath))
            {
                installPath = readRegistry(REGKEY_INSTPATH_WOW, REGVAL_INSTPATH);
            }
            if (!string.IsNullOrEmpty(installPath) && !installPath.EndsWith("\\"))
            {
                installPath += "\\";
            }
            return installPath;
        }

        /// <summary>
        /// Reads under HKEY_LOCAL_MACHINE using the process's default registry view. Returns null
        /// when the key or value is missing or when any exception occurs; a non-string value is
        /// converted with Convert.ToString.
        /// </summary>
        public static string readRegistry(string subKey, string keyName)
        {
            string keyValue = null;

            try
            {
                Microsoft.Win32.RegistryKey prodKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey);
                if (prodKey == null)
                {
                    return null;
                }

                object o = prodKey.GetValue(keyName);

                if (o != null)
                {
                    keyValue = Convert.ToString(o);
                }
            }
            catch (Exception)
            {
            }
            return keyValue;
        }

        /// <summary>internal method to read configuration from a file</summary>
        /// <param name="fileName">logical file name</param>
        /// <returns>deserialized object or null on error</returns>
        internal System.Object readDeploymentFromFile(String fileName)
        {
            FileStream theFile = null;
            System.Object result = null;
            string configPath = null;
            try
            {
                // If the install path is null, Path.Combine throws ArgumentNullException, which
                // the catch below turns into a null result. An empty install path gives a
                // "templates" folder relative to the current directory.
                string depPath = Path.Combine(getAddInInstallationPath(), "templates");
                // The file name is appended by plain concatenation rather than Path.Combine, so
                // the separator has to be added here.
                if (!depPath.EndsWith("\\"))
                {
                    depPath += "\\";
                }
                string depFile = depPath + fileName;
                theFile = new FileStream(depFile, FileMode.Open, FileAccess.Read);
                log.debug("Using file PridaLor4Outlook.Deployments.xml from:" + depFile);
                result = theSerializer.Deserialize(theFile);
            }
            catch (System.Exception ex)
            {
                log.error("Exception while reading OFO configuration from file: " + configPath, ex);
            }
            finally
            {
                if (theFile != null)
                {
                    theFile.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// The argument is the XML text itself, not a file or resource name. Clearing XmlResolver
        /// stops the reader from fetching external entities or DTDs while it parses.
        /// </summary>
        internal object readDeploymentFromResource(string resource)
        {
            System.Xml.XmlTextReader textReader = new XmlTextReader(new StringReader(resource));
            textReader.XmlResolver = null;

            System.Object result = null;
            try
            {
                result = theSerializer.Deserialize(textReader);
            }
            catch (System.Exception ex)
            {
                log.error("Exception while internal reading configuration:  {0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Joins the roaming application-data folder with a fixed subfolder and the given name. The
        /// folder is not created here, so if it is missing the callers hit
        /// DirectoryNotFoundException: reading then returns null and writing returns false.
        /// </summary>
        private string getFqFileName(String configFile)
        {
            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return appDataPath + @"\Siemens\Fusion\Outlook\" + configFile;
        }

        /// <summary>Try to write the given configuration data.</summary>
        /// <param name="fileName">logical file name</param>
        /// <param name="data">The new configuration data to be written.</param>
        /// <returns>Returns true if the given configuration could be written. False otherwise.</returns>
        internal bool writeConfiguration2File(String fileName, System.Object data)
        {
            FileStream theFile = null;
            bool result = false;
            string configPath = null;
            try
            {
                configPath = getFqFileName(fileName);

                FileInfo configFileInfo = new FileInfo(configPath);
                // FileMode.Create on a read-only file throws UnauthorizedAccessException, so the
                // read-only flag is cleared first. A file that does not exist needs no check,
                // because Create makes it.
                if (configFileInfo.Exists)
                {
                    if (configFileInfo.IsReadOnly)
                    {
                        configFileInfo.IsReadOnly = false;
                    }
                }

                // FileMode.Create truncates any existing file before the serializer writes the new
                // content.
                theFile = new FileStream(configPath, FileMode.Create, FileAccess.Write);
                theSerializer.Serialize(theFile, data);
                result = true;
            }
            catch (System.Exception ex)
            {
                log.error("Exception during writing to file: " + configPath, ex);
            }
            finally
            {
                if (theFile != null)
                {
                    theFile.Close();
                }
            }

            return result;
        }

    }//class ConfigurationManagerDelegate
}
