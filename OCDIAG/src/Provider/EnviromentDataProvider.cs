/*
 * Writes the environment variables supplied by EnviromentUtils into the file named by the WinFile
 * and returns that single path for zipping. provideInfoToZip writes a timestamp header and then
 * the text built by provideInfoAsText, which puts each pair on its own line.
 */
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    class EnviromentDataProvider : AbstractDataProvider
    {

        public EnviromentDataProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para) : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {

        }

        public override IList<string> provideInfoToZip()
        {
            string file = winFile.getFile();
            // The StreamWriter overwrites an existing file, and a null winFile throws here before
            // anything is written.
            TextWriter tw = new StreamWriter(file);
            tw.WriteLine("Environment : " + DateTime.Now.ToString() + "\r\n");
            tw.WriteLine(provideInfoAsText());
            tw.Close();
            List<string> infos = new List<string>();
            infos.Add(file);

            return infos;
        }
        
        public override string provideInfoAsText()
        {
            string envInfo = "";
            EnviromentUtils eu = new EnviromentUtils();
            SortedList<string, string> list = eu.getEnvironmentList();
            foreach (KeyValuePair<string, string> entry in list)
            {
                // SortedList yields its entries in key order, so the pair (TEMP, C:\Temp) becomes
                // the line "TEMP : C:\Temp".
                envInfo = envInfo + entry.Key + " : " + entry.Value + "\r\n";
            }
            return envInfo;
        }
    }
}
