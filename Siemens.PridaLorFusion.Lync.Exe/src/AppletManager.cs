/*
 * Works out the URL for the applet tab content. When the class is first used, a static initializer
 * reads an XML file whose path comes from Registry.getAppletConfigPath and keeps its tabdata/tab
 * node. getAppletUrl takes the text of that node's contenturl child. If that text is missing or
 * blank, it builds a file URL from the add-in install path and the fixed HTML file name. A read
 * failure is only logged and leaves the node null, which leads to that fallback.
 */
using PridaLor.Logger;
using Siemens.PridaLorFusion.Lync.UIControl;
using System;
using System.IO;
using System.Xml;
using System.Text;

namespace Siemens.PridaLorFusion.Lync.Exe {
	#region --- class AppletManager ---
	internal class AppletManager {
		private const string APPLET_EXE = "PridaLorFusionForMocEssentialTab.html";

		#region --- Private variables ---
		private static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Set once, during type initialization, after log (textual order), since the reader logs;
        /// a null result is kept and the file is never read again.
        /// </summary>
        static XmlNode appletConfiguration = readConfigurationFromFile();
        #endregion

        #region Read configuration
        public static string getAppletUrl() {
            log.debug("Enter");

            string url = null;

            try {
                // A null node or a missing contenturl child throws here; the catch leaves url
                // null, so the install-path fallback runs.
                url = appletConfiguration["contenturl"].FirstChild.Value;
            }
            catch (Exception ex) {
                log.error("No applet tab configuration data could be found. Using default values. {0}", ex);
            }
            if (String.IsNullOrWhiteSpace(url)) {
                string path = Registry.getAddInInstallPath();

                if (String.IsNullOrEmpty(path)) {
                    throw new LyncControlException(Properties.Resources.ErrAppletUrl);
                }

                path = path.Replace(@"\\", @"/").Replace(@"\", @"/");

                url = new StringBuilder("file:///").Append(path).Append(APPLET_EXE).ToString();
            }
            log.debug("Exit: url=" + url);
            return url;
        }

        static XmlNode readConfigurationFromFile() {
            log.debug("Enter");

            XmlNode configNode         = null;
            string fqFileName          = Registry.getAppletConfigPath();
            FileStream fStream         = null;

            log.debug("Reading applet configuration from file");
            try {
                // Accepts a file URI or an absolute local path; a relative path throws
                // UriFormatException, which the catch below logs.
                Uri configUri  = new Uri(fqFileName);
                string absPath = configUri.LocalPath;
                if (File.Exists(absPath)) {
                    fStream     = new FileStream(absPath, FileMode.Open, FileAccess.Read);
                    XmlDocument configDocument = new XmlDocument();
                    // With no resolver, external references in the file are not fetched while
                    // loading.
                    configDocument.XmlResolver = null;
                    configDocument.Load(fStream);
                    configNode = configDocument["tabdata"]["tab"];
                    log.debug("Config Node '"+ configNode.Name +"', Content: " + configNode.InnerXml);
                }
                else {
                    log.info("No applet tab configuration file could be found. Using default values.");
                }
            }
            catch (Exception ex) {
                log.error("Exception while reading plugin configuration from file: " + fqFileName, ex);
            }
            finally {
                if (fStream != null) {
                    fStream.Close();
                }
            }
            log.debug("Exit");
            return configNode;
        }
        #endregion
    }
	#endregion
}
