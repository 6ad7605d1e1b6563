using System;
using System.Collections;
using System.Collections.Generic;
using OCDIAG.Forms;

namespace OCDIAG.Utils
{
    /// <summary>
    /// Reads the environment variables of this process.
    /// </summary>
    public class EnviromentUtils
    {
        private IStatusLineHandler statusLine = null;

        public EnviromentUtils()
        {
        }

        /// <summary>
        /// The status line, if given, shows what is being read.
        /// </summary>
        public EnviromentUtils(IStatusLineHandler statusLine)
        {
            this.statusLine = statusLine;
        }

        /// <summary>
        /// The environment variables, name to value, sorted by name.
        /// </summary>
        public SortedList<string, string> getEnvironmentList()
        {
            if (statusLine != null)
            {
                statusLine.setStatusLabel("read the environment variables");
            }
            SortedList<string, string> list = new SortedList<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (DictionaryEntry entry in Environment.GetEnvironmentVariables())
            {
                string name = Convert.ToString(entry.Key);
                if (!list.ContainsKey(name))
                {
                    list.Add(name, Convert.ToString(entry.Value));
                }
            }
            return list;
        }
    }
}
