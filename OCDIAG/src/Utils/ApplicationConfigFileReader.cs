using System;
using System.Xml;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Utils
{
    /// <summary>
    /// Reads settings from an application's .exe.config file.
    /// </summary>
    public class ApplicationConfigFileReader
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        private string configFile = null;

        public void setConfigFile(string file)
        {
            configFile = file;
        }

        /// <summary>
        /// The value attribute of the first element the XPath expression selects, e.g.
        /// "//appSettings//add[@key='DataPath']". Null when the file cannot be read or nothing
        /// matches; "" when the element has no value.
        /// </summary>
        public string getValue(string xpath)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(configFile);
                XmlNode node = document.SelectSingleNode(xpath);
                if (node == null)
                {
                    return null;
                }
                XmlAttribute value = node.Attributes != null ? node.Attributes["value"] : null;
                return value != null ? value.Value : "";
            }
            catch (Exception e)
            {
                log.Error("unable to read " + xpath + " from " + configFile, e);
                return null;
            }
        }
    }
}
