/*
 * Builds a fixed-size dialog with one list row per application returned by
 * ApplicationConfiguration, pairing its name with the trace path that SetFilePaths gives for it.
 * The list is filled once, in the constructor, so a trace root changed while the dialog is open
 * shows only in a newly created Overview. Close returns DialogResult.OK, and as AcceptButton it
 * also answers Enter.
 */
using System.Drawing;
using System.Windows.Forms;
using OCDIAG.Data;
using OCDIAG.Utils;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Lists the applications this tool handles here and the trace folder of each below the
    /// current trace root.
    /// </summary>
    public class Overview : Form
    {
        private ListView listView;
        private Button closeButton;

        public Overview()
        {
            listView = new ListView();
            closeButton = new Button();
            SuspendLayout();
            listView.Location = new Point(12, 12);
            listView.Size = new Size(560, 260);
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.Columns.Add("Application", 150);
            listView.Columns.Add("Trace folder", 400);
            SetFilePaths filePaths = new SetFilePaths(false);
            foreach (Defaults.APLICATION application in ApplicationConfiguration.getInstance().get())
            {
                // The second column shows whatever getTracePath returns for the application, with
                // no check that the folder exists.
                listView.Items.Add(new ListViewItem(new string[] { application.ToString(), filePaths.getTracePath(application) }));
            }
            closeButton.Location = new Point(497, 282);
            closeButton.Size = new Size(75, 25);
            closeButton.Text = "Close";
            closeButton.DialogResult = DialogResult.OK;
            Controls.Add(listView);
            Controls.Add(closeButton);
            AcceptButton = closeButton;
            ClientSize = new Size(584, 319);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Overview";
            ResumeLayout(false);
        }
    }
}
