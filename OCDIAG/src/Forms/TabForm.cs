/*
 * Fills a docked, full-row-select table with one row per entry of the given sorted list, in its
 * key order, and titles the form with the caller's text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Shows name/value pairs as a table, e.g. registry values or environment variables.
    /// </summary>
    public class TabForm : Form
    {
        private ListView listView;

        public TabForm(string title, SortedList<string, string> data)
        {
            listView = new ListView();
            SuspendLayout();
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.GridLines = true;
            listView.Columns.Add("Name", 330);
            listView.Columns.Add("Value", 400);
            // A null list gives an empty table, and a null value is shown as an empty cell.
            if (data != null)
            {
                foreach (KeyValuePair<string, string> entry in data)
                {
                    listView.Items.Add(new ListViewItem(new string[] { entry.Key, entry.Value ?? "" }));
                }
            }
            Controls.Add(listView);
            ClientSize = new Size(760, 500);
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
