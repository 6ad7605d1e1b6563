/*
 * Records the running processes by running "tasklist /v" through DosCommandUtils. It writes the
 * output, after a timestamp line, into the WinFile path and returns that path as a one-element
 * list.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    class TaskDataProvider : AbstractDataProvider
    {
        private DosCommandUtils dosCommandHandler = null;
        public TaskDataProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para) : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
            dosCommandHandler = new DosCommandUtils();
        }


        public override IList<string> provideInfoToZip()
        {
            string file = winFile.getFile();
            // Overwrites any existing file; a null winFile throws here before the command runs.
            TextWriter tw = new StreamWriter(file);
            tw.WriteLine("tasklist : " + DateTime.Now.ToString() + "\r\n");
            tw.WriteLine(provideInfoAsText());
            tw.Close();
            List<string> infos = new List<string>();
            infos.Add(file);
            return infos;
        }

        public override string provideInfoAsText()
        {
            string taskList = "";
            // The /v switch asks tasklist for the verbose listing, which has more columns per
            // process.
            taskList = taskList + dosCommandHandler.startDosCommand("tasklist /v");
            return taskList;
        }

        
    }
}
