/*
 * Writes a text file listing the entries of one Windows event log that come from one source.
 * provideInfoToZip opens the shared textWriter, reads the log name and source from the first two
 * parameters and writes a header. provideInfoAsText then appends matching entries to that same
 * writer and returns "", so it only works while provideInfoToZip holds the writer open. An
 * exception in provideInfoToZip leaves the result empty, while one inside provideInfoAsText only
 * cuts the listing short.
 */
using OCDIAG.Data;

using Siemens.Diagnostics.Logging;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace OCDIAG.Provider
{
    class EventLogDataProvider : AbstractDataProvider
    {
        private TextWriter textWriter;
        private string category = null;
        private string source = null;

        public EventLogDataProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {

        }

        public override IList<string> provideInfoToZip()
        {
            IList<string> result = new List<string>();

            try
            {
                string filename = winFile.getFile();
                textWriter = new StreamWriter(filename);
                textWriter.WriteLine("EventLog: " + DateTime.Now.ToString() + "\r\n");

                category = null;
                // Parameters are positional: the log name must be at index 0 under the key
                // "EventCategory" and the source at index 1 under "Source". A different key leaves
                // the field null, and fewer than two parameters throws into the catch below.
                if (parameters[0].Key.Equals("EventCategory"))
                {
                    category = parameters[0].Value;
                }
                source = null;
                if (parameters[1].Key.Equals("Source"))
                {
                    source = parameters[1].Value;
                }

                textWriter.WriteLine("EventCategory: " + category + ", Source: " + source + "\r\n");


                provideInfoAsText();

                textWriter.Close();

                result.Add(filename);
            }
            catch (Exception) { }


            return result;
        }

        public override string provideInfoAsText()
        {
            try
            {
                EventLog eventLog = new EventLog();

                eventLog.Log = category;

                foreach (EventLogEntry entry in eventLog.Entries)
                {
                    // Source matching is exact and case-sensitive; with a null source no entry
                    // matches and only the header lines are written.
                    if (entry.Source.Equals(source))
                    {
                        string msgStr = entry.Message;
                        // Line breaks inside a message are flattened so each entry stays on one
                        // line of the file.
                        msgStr = msgStr.Replace("\r", " ");
                        msgStr = msgStr.Replace("\n", " ");
                        string typeStr = entry.EntryType.ToString();
                        // Pads the type name to exactly 10 characters to form a column: "Error"
                        // gains five spaces, while the 12-character "SuccessAudit" is cut to
                        // "SuccessAud".
                        typeStr += "                          ";
                        typeStr = typeStr.Substring(0, 10);

                        textWriter.WriteLine(entry.TimeGenerated.ToString() + "  " + typeStr + msgStr + "\n");
                    }
                }
            }
            catch (Exception) { }
            return "";
        }
    }
}
