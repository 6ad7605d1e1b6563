/*
 * Shows a fixed-size dialog with two masked boxes, one for the current password and one for the
 * new; the server, port and user id appear only in the title. Pressing OK, or Enter since OK is
 * the accept button, runs Change before the OK result closes the form, so NewPassword is set by
 * the time the caller reads the result. When a connection was given, Change first asks the server
 * to change the password from the old to the new one, then updates the stored password. Without a
 * connection, only NewPassword is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Runtime;

namespace Siemens.OptiClient.SharedServices.Options
{
    /// <summary>
    /// Asks the user for the current and a new server password and changes it on the server
    /// (through the connection's parameters); NewPassword holds the new one after OK.
    /// </summary>
    internal class ChangePasswordDialog : Form
    {
        private static readonly string l_sTitle = Lng.GetString("ChangePasswordDialog", "Title.Text", "Change password");
        private static readonly string l_sOld = Lng.GetString("ChangePasswordDialog", "OldPassword.Text", "Current password");
        private static readonly string l_sNew = Lng.GetString("ChangePasswordDialog", "NewPassword.Text", "New password");

        private readonly Params.Connection m_paramConnection;
        private readonly TextBox m_textboxOld = new TextBox();
        private readonly TextBox m_textboxNew = new TextBox();

        internal ChangePasswordDialog(string sServer, int iPort, string sUserId, bool bUseHttps, bool bUseStandardProxy, Params.Credentials paramCredentials, Params.Connection paramConnection)
        {
            m_paramConnection = paramConnection;
            Text = l_sTitle + " - " + sUserId + "@" + sServer + ":" + iPort.ToString();
            ClientSize = new Size(320, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AddRow(l_sOld, m_textboxOld, 12);
            AddRow(l_sNew, m_textboxNew, 42);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 84) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(236, 84) };
            // The handler runs on the click before the button's DialogResult closes the dialog;
            // Cancel has no handler, so it leaves NewPassword null.
            ok.Click += (sender, e) => Change();
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        internal string NewPassword { get; private set; }

        private void AddRow(string sLabel, TextBox textbox, int iTop)
        {
            Controls.Add(new Label { Text = sLabel, Location = new Point(12, iTop + 3), AutoSize = true });
            textbox.UseSystemPasswordChar = true;
            textbox.Location = new Point(140, iTop);
            textbox.Width = 168;
            Controls.Add(textbox);
        }

        private void Change()
        {
            NewPassword = m_textboxNew.Text;
            if (m_paramConnection != null)
            {
                // The server change is called first; the stored password is updated only after
                // that call returns.
                SharedServicesProvider.ChangeUCPassword(m_paramConnection, m_textboxOld.Text, NewPassword);
                SharedServicesProvider.UpdateUCPassword(m_paramConnection, NewPassword);
            }
        }
    }
}
