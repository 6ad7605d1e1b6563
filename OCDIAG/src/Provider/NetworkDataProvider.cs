/*
 * Captures the network configuration by running ipconfig and several netstat commands through
 * DosCommandUtils. It writes their output, after a timestamp line, into the WinFile path and
 * returns that path as a one-element list. The command runner is created once in the constructor
 * and reused for every command.
 */
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    class NetworkDataProvider : AbstractDataProvider
    {
        private DosCommandUtils dosCommandHandler = null;
        public NetworkDataProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para) : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
            dosCommandHandler = new DosCommandUtils();
        }

        public override IList<string> provideInfoToZip()
        {
            string file = winFile.getFile();
            // Overwrites any existing file; a null winFile throws here before any command runs.
            TextWriter tw = new StreamWriter(file);
            tw.WriteLine("network configuration: " + DateTime.Now.ToString() + "\r\n");
            tw.WriteLine(provideInfoAsText());
            tw.Close();
            List<string> infos = new List<string>();
            infos.Add(file);
            return infos;
        }

        public override string provideInfoAsText()
        {
            string ipConfig = "";
            // The outputs are appended one after another with no separator added here, so the
            // sections in the file follow this command order.
            ipConfig = ipConfig + dosCommandHandler.startDosCommand("ipconfig /all");
            ipConfig = ipConfig + dosCommandHandler.startDosCommand("netstat /r");
            ipConfig = ipConfig + dosCommandHandler.startDosCommand("netstat /b");
            ipConfig = ipConfig + dosCommandHandler.startDosCommand("netstat /e");
            ipConfig = ipConfig + dosCommandHandler.startDosCommand("netstat /s");

            return ipConfig;
        }


    }
}
