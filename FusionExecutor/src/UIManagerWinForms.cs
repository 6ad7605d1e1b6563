using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    /// <summary>
    /// The IUIManager of the executor: every dialog it shows is a modal WinForms dialog on the
    /// calling thread, kept above other windows like the executor's message boxes.
    /// </summary>
    public class UIManagerWinForms : IUIManager
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private static readonly object instanceLock = new object();
        private static UIManagerWinForms instance = null;

        private UIManagerWinForms()
        {
        }

        public static UIManagerWinForms getInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new UIManagerWinForms();
                }
                return instance;
            }
        }

        /// <summary>
        /// Asks for a number to call. Dial hands the number, trimmed, to callback.executeSelected;
        /// Cancel, Escape or closing the window calls callback.cancelSelection. An empty number
        /// counts as cancel.
        /// </summary>
        public void showMakeCallDialog(IPhoneNumberSelectionCallback callback)
        {
            log.info("UIManagerWinForms.showMakeCallDialog()");

            using (Form form = new Form())
            using (Label label = new Label())
            using (TextBox textBoxNumber = new TextBox())
            using (Button buttonDial = new Button())
            using (Button buttonCancel = new Button())
            {
                form.Text = Resources.MakeCallDialogTitleText;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = true;
                form.ClientSize = new Size(300, 95);

                label.Text = Resources.SelectPhoneNumberText;
                label.Location = new Point(12, 12);
                label.Size = new Size(276, 18);

                textBoxNumber.Location = new Point(12, 33);
                textBoxNumber.Size = new Size(276, 20);

                buttonDial.Text = Resources.DialButtonText;
                buttonDial.DialogResult = DialogResult.OK;
                buttonDial.Location = new Point(132, 62);
                buttonDial.Size = new Size(75, 25);

                buttonCancel.Text = Resources.CancelButtonText;
                buttonCancel.DialogResult = DialogResult.Cancel;
                buttonCancel.Location = new Point(213, 62);
                buttonCancel.Size = new Size(75, 25);

                form.Controls.Add(label);
                form.Controls.Add(textBoxNumber);
                form.Controls.Add(buttonDial);
                form.Controls.Add(buttonCancel);
                form.AcceptButton = buttonDial;
                form.CancelButton = buttonCancel;

                DialogResult result = showModal(form, false);
                string number = textBoxNumber.Text.Trim();
                if (result == DialogResult.OK && number.Length > 0)
                {
                    log.info("UIManagerWinForms.showMakeCallDialog() number entered: " + number);
                    callback.executeSelected(number);
                }
                else
                {
                    log.info("UIManagerWinForms.showMakeCallDialog() cancelled");
                    callback.cancelSelection();
                }
            }
        }

        /// <summary>
        /// Lets the user pick one of the contact's phone numbers with WinFormPhoneNumberSelectionSmall,
        /// which reports the choice to the callback itself. extended shows the list centred on the
        /// screen; otherwise it opens at the mouse cursor like a drop-down.
        /// </summary>
        public void showPhoneNumberSelectionDialog(bool extended, string okButtonText, Contact contact, IPhoneNumberSelectionCallback callback)
        {
            log.info("UIManagerWinForms.showPhoneNumberSelectionDialog(extended=" + extended + ")");

            List<PhoneAddress> phoneAddressList = (contact != null) ? contact.getPhoneAddressList() : null;
            if (phoneAddressList == null)
            {
                phoneAddressList = new List<PhoneAddress>();
            }

            using (WinFormPhoneNumberSelectionSmall form = new WinFormPhoneNumberSelectionSmall(phoneAddressList, okButtonText, callback))
            {
                form.Text = Resources.PhoneNumberSelectionDialogTitleText;
                showModal(form, !extended);
            }
        }

        public void showDialog(Form form)
        {
            showDialog(form, false);
        }

        public void showDialog(Form form, bool moveWindowToCursor)
        {
            log.info("UIManagerWinForms.showDialog(" + form.Name + ", moveWindowToCursor=" + moveWindowToCursor + ")");
            showModal(form, moveWindowToCursor);
        }

        /// <summary>
        /// Closes the dialogs still open and ends a running message loop; Main then returns. The
        /// dialogs are modal, so after the last one closed there is usually nothing left to end
        /// (and no window system is needed, e.g. for -registerurischeme).
        /// </summary>
        public void exit()
        {
            log.info("UIManagerWinForms.exit()");
            List<Form> openForms = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                openForms.Add(form);
            }
            foreach (Form form in openForms)
            {
                form.Close();
            }
            if (Application.MessageLoop)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Shows the form modally on top of other windows, either centred on the screen or with its
        /// top left corner at the mouse cursor, kept inside the working area.
        /// </summary>
        private static DialogResult showModal(Form form, bool moveWindowToCursor)
        {
            form.TopMost = true;
            if (moveWindowToCursor)
            {
                Point cursor = Cursor.Position;
                Rectangle area = Screen.FromPoint(cursor).WorkingArea;
                int x = Math.Max(area.Left, Math.Min(cursor.X, area.Right - form.Width));
                int y = Math.Max(area.Top, Math.Min(cursor.Y, area.Bottom - form.Height));
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(x, y);
            }
            else
            {
                form.StartPosition = FormStartPosition.CenterScreen;
            }
            return form.ShowDialog();
        }
    }
}
