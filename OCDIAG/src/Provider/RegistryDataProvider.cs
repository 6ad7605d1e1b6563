/*
 * Dumps a registry subtree to a text file. provideInfoAsText first echoes every parameter as "key
 * = value". It then reads the entries under SubKey of the hive named by BaseRegistryKey through
 * RegistryUtils. provideInfoToZip writes a timestamp header and that text to the WinFile path and
 * returns the path. If writing fails, it returns an empty list and the entry contributes nothing
 * to the zip.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    internal class RegistryDataProvider : AbstractDataProvider
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();
        public RegistryDataProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para) : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
        }

        public override IList<string> provideInfoToZip()
        {
            List<string> files = new List<string>();
            try
            {
                string file = winFile.getFile();
                TextWriter tw = new StreamWriter(file);
                tw.WriteLine("registry info : " + DateTime.Now.ToString() + "\r\n");
                tw.WriteLine(provideInfoAsText());
                tw.Close();
                files.Add(file);


            }
            catch (Exception)
            {
                // Any failure, including a null winFile, discards the path so a file that may not
                // be complete is not offered for zipping.
                files = new List<string>();
            }

            return files;
        }

        public override string provideInfoAsText()
        {
            string text = "";

            try
            {
                String baseRegistryKey = null;
                String subKey = null;
                // A null parameters array makes this loop throw; the catch below then turns that
                // into an error line in the text.
                foreach (ProviderPara provPara in parameters)
                {
                    if (provPara != null)
                    {
                        text += provPara.Key + " = " + provPara.Value + "\r\n";
                        // A repeated key overwrites the earlier value, but both are still echoed;
                        // for example, ("SubKey", "Software\Lotus\Notes") adds the line "SubKey =
                        // Software\Lotus\Notes".
                        if (provPara.Key.Equals("BaseRegistryKey"))
                        {
                            baseRegistryKey = provPara.Value;
                        }
                        else if (provPara.Key.Equals("SubKey"))
                        {
                            subKey = provPara.Value;
                        }
                    }
                }
                text += "\r\n\r\n";
                // The registry is read only when both parameters are present and non-empty;
                // otherwise only the echoed parameter lines are returned.
                if (!String.IsNullOrEmpty(baseRegistryKey) && !String.IsNullOrEmpty(subKey))
                {
                    RegistryUtils regUtils = new RegistryUtils(baseRegistryKey);
                    IDictionary<String, String> list = regUtils.getListForSubKey(subKey);
                    foreach (KeyValuePair<String, String> entry in list)
                    {
                        text = text + entry.Key + " = " + entry.Value + "\r\n";
                    }
                }
            }
            catch (Exception e)
            {
                // The error is appended rather than thrown, so the output file still records why
                // registry data is missing.
                text += "unexpected exception during collect registry data " + e.Message;
                log.Error(text, e);
            }

            return text;
        }

    }
}
