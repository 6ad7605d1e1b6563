/*
 * Reads and writes one serialized object as an XML file under the current user's roaming
 * application data folder, using the XmlSerializer supplied by ConfigurationManager. Both methods
 * turn every exception into a log entry plus a null or false result, so callers never see I/O or
 * XML errors.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using Siemens.PridaLor.Fusion.Office2010.Outlook;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    class ConfigurationManagerDelegate
    {
        private XmlSerializer theSerializer;
        private LogDispatcher log = LogDispatcher.Instance;

        internal ConfigurationManagerDelegate(XmlSerializer serializer2Use)
        {
            this.theSerializer = serializer2Use;
        }

        /// <summary>
        /// Joins the ApplicationData special folder, a fixed subfolder path and the given file
        /// name.
        /// </summary>
        private string getFqFileName(string configFile)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Siemens\Fusion\Lync\" + configFile;
        }

        /// <summary>
        /// Returns the deserialized object, or null on any failure such as a missing folder, a
        /// missing file or malformed XML. The stream is closed in finally either way.
        /// </summary>
        internal object readConfigurationFromFile(string fileName)
        {
            object theObject = null;
            FileStream myFileStream = null;
            string theFqFileName = null;

            try
            {
                log.info("Get file: " + fileName);
                
                theFqFileName = getFqFileName(fileName);
                
                log.info("To read the file, create a FileStream.");
                myFileStream = new FileStream(theFqFileName, FileMode.Open, FileAccess.Read);
                
                log.info("Call the Deserialize method and cast to the object type.");
                theObject = (theSerializer.Deserialize(myFileStream));
            }
            catch (Exception ex)
            {
                log.error("Exception while reading OFO configuration from file: " + theFqFileName, ex);
            }
            finally
            {
                if (myFileStream != null)
                {
                    myFileStream.Close();
                }
            }
            return theObject;
        }

        /// <summary>
        /// Returns true only after Serialize has completed.
        /// </summary>
        internal bool writeConfiguration2File(string fileName, object data)
        {
            FileStream myFileStream = null;
            bool success = false;
            string theFqFileName = null;

            try
            {
                theFqFileName = getFqFileName(fileName);

                FileInfo fileInfo = new FileInfo(theFqFileName);

                // FileMode.Create throws on a read-only file, so the flag is cleared first.
                if ((fileInfo.Exists) && (fileInfo.IsReadOnly))
                {
                    fileInfo.IsReadOnly = false;
                }

                // Create truncates an existing file, so an error during serialization can leave a
                // partly written file while false is returned. The parent folder is not created
                // here; if it is missing, the call ends in the catch.
                myFileStream = new FileStream(theFqFileName, FileMode.Create, FileAccess.Write);
                theSerializer.Serialize(myFileStream, data);
                success = true;
            }
            catch (Exception ex)
            {
                log.error("Exception during writing to file: " + theFqFileName, ex);
            }
            finally
            {
                if (myFileStream != null)
                {
                    myFileStream.Close();
                }
            }
            return success;
        }
    }
}
