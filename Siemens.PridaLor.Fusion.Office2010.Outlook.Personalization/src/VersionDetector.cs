using System;
using System.IO;
using System.Xml;

using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization {
    /// <summary>
    /// Reads the version that wrote the user's configuration file. The file is read as plain XML,
    /// because a 1.2 file has no namespace and the configuration serializer would reject it.
    /// </summary>
    internal class VersionDetector {
        protected static LogDispatcher log = LogDispatcher.Instance;

        private string configFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Siemens\Fusion\Outlook\" + Definitions.CONFIG_FILE_OFO;

        /// <summary>
        /// Returns the two-part version ("1.3") of the configuration file, or null when there is none.
        /// </summary>
        internal string detect() {
            VersionDescriptor version = readVersion();
            return version == null ? null : version.getMajorVersion() + "." + version.getMinorVersion();
        }

        /// <summary>
        /// True when the file was written before 1.2, the first version the migration table knows.
        /// </summary>
        internal bool isOlderThanOL2010() {
            VersionDescriptor version = readVersion();
            return version != null && (version.getMajorVersion() < 1 || (version.getMajorVersion() == 1 && version.getMinorVersion() < 2));
        }

        private VersionDescriptor readVersion() {
            try {
                if (File.Exists(configFile)) {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(configFile);
                    foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes) {
                        if (node.LocalName == "Version") {
                            return new VersionDescriptor(node.InnerText);
                        }
                    }
                }
            } catch (Exception ex) {
                log.error("Caught an unexpected exception while reading the version of the configuration file. {0}", ex);
            }
            return null;
        }
    }
}
