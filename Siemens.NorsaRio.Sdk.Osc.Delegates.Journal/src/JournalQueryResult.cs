/*
 * Holds the result of a journal query: a status code, a last-modified value and the record array,
 * all set in the constructor and returned unchanged by the getters.
 */
using System.Text;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public class JournalQueryResult
    {
        #region Private Fields

        private JournalRecord[] recordsField;
        private long lastModifiedField;
        private int statusField;

        #endregion Private Fields

        #region Public Constructors

        public JournalQueryResult(int status, long lastModified, JournalRecord[] records)
        {
            statusField = status;
            lastModifiedField = lastModified;
            recordsField = records;
        }

        #endregion Public Constructors

        #region Public Methods

        public int getStatus()
        {
            return statusField;
        }

        public long getLastModified()
        {
            return lastModifiedField;
        }

        /// <summary>
        /// Returns the array passed to the constructor itself, so element changes made by a caller
        /// show up here.
        /// </summary>
        public JournalRecord[] getJournalRecords()
        {
            return recordsField;
        }

        /// <summary>
        /// Builds XML-like text; status 0, last-modified 5 and one record give a leading newline,
        /// &lt;Status&gt;0&lt;/Status&gt;, &lt;LastModified&gt;5&lt;/LastModified&gt;, then that
        /// record's line inside &lt;JournalRecords&gt;.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\n<Status>" + statusField.ToString() + "</Status>\n");
            sb.Append("<LastModified>" + lastModifiedField.ToString() + "</LastModified>\n");

            sb.Append("<JournalRecords>\n");
            // Needs a non-null records array, since foreach over a null array throws.
            foreach (JournalRecord record in recordsField)
                sb.Append(record.ToString());
            sb.Append("</JournalRecords>\n");

            return sb.ToString();
        }

        #endregion Public Methods
    }
}
