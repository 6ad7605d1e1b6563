/*
 * Builds a Windows Forms dialog from a title, participants, options and web conference provider
 * names, lets the user edit them, and reports the outcome to a ConferenceSettingsCallback. The
 * constructor fills the grid through fillParticipants; on OK, buttonOk_Click commits the grid
 * edit, rebuilds the participants through collectParticipants and calls onConferenceOk before
 * closing. okPressed is the state shared between buttonOk_Click and OnClosed, and it must be set
 * before Close, because OnClosed runs on every close and reports a cancel whenever it is false.
 * The grid event handlers together let the user type a phone number that is not in a row's list.
 */
using PridaLor.Logger;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.NorsaRio.Sdk.Osc.UI.ConferenceSettings
{
    /// <summary>
    /// Dialog to set up a conference: title, participants with the number to call each of them on,
    /// the conference options and, when providers are offered, a web conference provider. The
    /// result goes to the ConferenceSettingsCallback: onConferenceOk when OK is pressed, otherwise
    /// onConferenceCancel once the dialog closes.
    /// </summary>
    public class FormConferenceSettings : Form
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private const string NoWebConferenceText = "(none)";

        /// <summary>
        /// Set only by the OK button. OnClosed reads it to decide whether to report a cancel.
        /// </summary>
        private bool okPressed = false;

        private ConferenceSettingsParticipant[] participants;
        private String[] webConfProviderNames;
        private ConferenceOptions options;
        private ConferenceSettingsCallback callback;
        /// <summary>
        /// Read only by gridParticipants_DefaultValuesNeeded, so it affects rows the user adds in
        /// the dialog; the given participants keep their own dialIn value.
        /// </summary>
        private bool isCreatorDialIn;

        private Label labelTitle;
        private TextBox textBoxTitle;
        private Label labelParticipants;
        private DataGridView gridParticipants;
        private DataGridViewTextBoxColumn columnName;
        private DataGridViewComboBoxColumn columnNumber;
        private DataGridViewTextBoxColumn columnEmail;
        private DataGridViewCheckBoxColumn columnDialIn;
        private CheckBox checkBoxOpen;
        private CheckBox checkBoxRecordName;
        private CheckBox checkBoxPreventEmail;
        private Label labelWebConference;
        private ComboBox comboBoxWebConference;
        private Button buttonBack;
        private Button buttonOk;
        private Button buttonCancel;

        public FormConferenceSettings(String locale, String title, ConferenceSettingsParticipant[] participants, String[] webConfProviderNames, ConferenceOptions options, ConferenceSettingsCallback callback)
            : this(locale, title, participants, webConfProviderNames, options, callback, true, false, false)
        {
        }

        /// <param name="enableCancel">false disables the Cancel button; closing the window still reports a cancel.</param>
        /// <param name="isCreatorDialIn">the dial-in setting a participant added in the dialog starts with.</param>
        /// <param name="enableBack">true shows a Back button, which leaves the dialog like Cancel.</param>
        public FormConferenceSettings(String locale, String title, ConferenceSettingsParticipant[] participants, String[] webConfProviderNames, ConferenceOptions options, ConferenceSettingsCallback callback, bool enableCancel, bool isCreatorDialIn, bool enableBack)
        {
            log.info("FormConferenceSettings()");
            // Null participants or provider names become empty arrays, so fillParticipants and the
            // provider combo box code below need no null checks.
            this.participants = participants ?? new ConferenceSettingsParticipant[0];
            this.webConfProviderNames = webConfProviderNames ?? new String[0];
            // The replacement is built with true, false, false in the argument order
            // buttonOk_Click uses for open, record name and prevent e-mail.
            this.options = options ?? new ConferenceOptions(true, false, false);
            // The callback may be null; buttonOk_Click and OnClosed then report nothing.
            this.callback = callback;
            this.isCreatorDialIn = isCreatorDialIn;

            // An unknown culture name makes the CultureInfo constructor throw, so no form is
            // built; a null locale keeps the thread's current UI culture.
            if (locale != null)
            {
                // Like the Tell-Me-When dialog, this sets the UI culture of the calling thread.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(locale);
            }

            // Must run before any control is touched below, since the control fields stay null
            // until it has run.
            InitializeComponent();

            textBoxTitle.Text = title;
            fillParticipants();

            checkBoxOpen.Checked = this.options.isOpen();
            checkBoxRecordName.Checked = this.options.mustRecordName();
            checkBoxPreventEmail.Checked = this.options.preventEmail();

            // Item 0 is always the "(none)" entry, so provider i of the array sits at index i + 1.
            // Example: providers {"A", "B"} give the items (none), A, B, and buttonOk_Click reads
            // index 0 as no provider.
            comboBoxWebConference.Items.Add(NoWebConferenceText);
            comboBoxWebConference.Items.AddRange(this.webConfProviderNames);
            comboBoxWebConference.SelectedIndex = 0;
            // Without providers there is nothing to choose.
            comboBoxWebConference.Enabled = this.webConfProviderNames.Length > 0;
            labelWebConference.Enabled = comboBoxWebConference.Enabled;

            buttonCancel.Enabled = enableCancel;
            buttonBack.Visible = enableBack;
        }

        /// <summary>
        /// One row per participant. The number column offers the participant's numbers with the
        /// preselected one chosen.
        /// </summary>
        private void fillParticipants()
        {
            // Example: numbers {"100", "", "100", "200"} with selected "300" give the list 100,
            // 200, 300 with 300 chosen. With no selected number the cell stays empty, and
            // collectParticipants drops that row unless the user picks a number.
            foreach (ConferenceSettingsParticipant participant in participants)
            {
                int row = gridParticipants.Rows.Add();
                DataGridViewRow gridRow = gridParticipants.Rows[row];
                gridRow.Cells[columnName.Index].Value = participant.name;
                DataGridViewComboBoxCell numberCell = (DataGridViewComboBoxCell)gridRow.Cells[columnNumber.Index];
                if (participant.phoneNumbers != null)
                {
                    foreach (String number in participant.phoneNumbers)
                    {
                        if (!String.IsNullOrEmpty(number) && !numberCell.Items.Contains(number))
                        {
                            numberCell.Items.Add(number);
                        }
                    }
                }
                if (!String.IsNullOrEmpty(participant.selectedPhoneNumber))
                {
                    // A combo box cell's value has to be one of its items, so a selected number
                    // missing from phoneNumbers is added first.
                    if (!numberCell.Items.Contains(participant.selectedPhoneNumber))
                    {
                        numberCell.Items.Add(participant.selectedPhoneNumber);
                    }
                    numberCell.Value = participant.selectedPhoneNumber;
                }
                gridRow.Cells[columnEmail.Index].Value = participant.email;
                gridRow.Cells[columnDialIn.Index].Value = participant.dialIn;
                // The Tag keeps the caller's own object; collectParticipants writes the edited
                // values back into it, so the given participants are changed in place.
                gridRow.Tag = participant;
            }
        }

        /// <summary>
        /// The participants as shown in the dialog: the given ones with the chosen number and
        /// dial-in setting, in row order. Rows left without a number are dropped.
        /// </summary>
        private ConferenceSettingsParticipant[] collectParticipants()
        {
            List<ConferenceSettingsParticipant> result = new List<ConferenceSettingsParticipant>();
            foreach (DataGridViewRow row in gridParticipants.Rows)
            {
                // Skips the empty placeholder row the grid shows for adding, since
                // AllowUserToAddRows is true.
                if (row.IsNewRow)
                {
                    continue;
                }
                String name = row.Cells[columnName.Index].Value as String;
                String number = row.Cells[columnNumber.Index].Value as String;
                String email = row.Cells[columnEmail.Index].Value as String;
                // The check-box cell of an added row may hold null instead of a bool; the is-test
                // reads that as false instead of failing on the cast.
                bool dialIn = row.Cells[columnDialIn.Index].Value is bool && (bool)row.Cells[columnDialIn.Index].Value;
                if (String.IsNullOrEmpty(number))
                {
                    continue;
                }

                // Rows the user added have no Tag. They become new participants with the default
                // role and the typed number as their only number.
                ConferenceSettingsParticipant participant = row.Tag as ConferenceSettingsParticipant;
                if (participant == null)
                {
                    participant = new ConferenceSettingsParticipant(name, new String[] { number }, email ?? "", dialIn, ConferenceSettingsParticipant.ParticipantRole.PARTICIPANT_ROLE_DEFAULT);
                }
                participant.name = name;
                participant.selectedPhoneNumber = number;
                participant.email = email ?? "";
                participant.dialIn = dialIn;
                result.Add(participant);
            }
            return result.ToArray();
        }

        private void gridParticipants_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // The grid raises this when the user starts a row in the placeholder, so that row
            // begins with the creator's dial-in setting.
            e.Row.Cells[columnDialIn.Index].Value = isCreatorDialIn;
        }

        /// <summary>
        /// A number typed into the combo box cell of a new row is taken into its list, so the cell
        /// accepts it as its value.
        /// </summary>
        private void gridParticipants_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != columnNumber.Index)
            {
                return;
            }
            String text = e.FormattedValue as String;
            // Setting Value as well makes the committed cell value equal to the typed text, now
            // that the text is one of the cell's items.
            DataGridViewComboBoxCell cell = gridParticipants.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCell;
            if (cell != null && !String.IsNullOrEmpty(text) && !cell.Items.Contains(text))
            {
                cell.Items.Add(text);
                cell.Value = text;
            }
        }

        private void gridParticipants_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox comboBox = e.Control as ComboBox;
            if (comboBox != null)
            {
                // The number column's editing control is a ComboBox; switching it to DropDown lets
                // the user type free text instead of only picking from the list, and
                // CellValidating then accepts that text.
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }
        }

        private void gridParticipants_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // A value not (yet) in a number list is not an error worth a message box.
            e.ThrowException = false;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            log.info("buttonOk_Click()");
            // Commits a cell still being edited, so a number typed but not yet left reaches the
            // cells collectParticipants reads.
            gridParticipants.EndEdit();
            // Set before Close so that OnClosed does not report a cancel as well.
            okPressed = true;
            // Hides the dialog before the callback runs, so it is no longer shown while the caller
            // handles the result.
            this.Visible = false;

            if (callback != null)
            {
                String webConfProviderName = null;
                if (comboBoxWebConference.SelectedIndex > 0)
                {
                    webConfProviderName = (String)comboBoxWebConference.SelectedItem;
                }
                ConferenceOptions chosenOptions = new ConferenceOptions(checkBoxOpen.Checked, checkBoxRecordName.Checked, checkBoxPreventEmail.Checked);
                callback.onConferenceOk(textBoxTitle.Text, collectParticipants(), chosenOptions, webConfProviderName);
            }
            // Close runs OnClosed, which finds okPressed true and reports no cancel.
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Also handles the Back button, so Back and Cancel both end in OnClosed reporting
            // onConferenceCancel.
            this.Visible = false;
            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // The base call raises the Closed event to its subscribers before the callback hears
            // of the cancel.
            base.OnClosed(e);
            // Any close that did not come through OK reports a cancel: Cancel, Back, Escape or the
            // title-bar close button.
            if ((callback != null) && !okPressed)
            {
                callback.onConferenceCancel();
            }
        }

        /// <summary>
        /// Creates and places all controls, wires the four grid handlers and the button clicks, and
        /// sets OK as AcceptButton (Enter) and Cancel as CancelButton (Escape). Back and Cancel
        /// share buttonCancel_Click. BeginInit and EndInit wrap the grid setup so its column and
        /// event settings are applied together.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new Label();
            this.textBoxTitle = new TextBox();
            this.labelParticipants = new Label();
            this.gridParticipants = new DataGridView();
            this.columnName = new DataGridViewTextBoxColumn();
            this.columnNumber = new DataGridViewComboBoxColumn();
            this.columnEmail = new DataGridViewTextBoxColumn();
            this.columnDialIn = new DataGridViewCheckBoxColumn();
            this.checkBoxOpen = new CheckBox();
            this.checkBoxRecordName = new CheckBox();
            this.checkBoxPreventEmail = new CheckBox();
            this.labelWebConference = new Label();
            this.comboBoxWebConference = new ComboBox();
            this.buttonBack = new Button();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridParticipants)).BeginInit();
            this.SuspendLayout();

            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new Point(12, 15);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Text = "Title:";

            this.textBoxTitle.Location = new Point(110, 12);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new Size(452, 20);

            this.labelParticipants.AutoSize = true;
            this.labelParticipants.Location = new Point(12, 44);
            this.labelParticipants.Name = "labelParticipants";
            this.labelParticipants.Text = "Participants:";

            this.columnName.HeaderText = "Name";
            this.columnName.Name = "columnName";
            this.columnName.Width = 150;
            this.columnNumber.HeaderText = "Phone number";
            this.columnNumber.Name = "columnNumber";
            this.columnNumber.Width = 150;
            this.columnEmail.HeaderText = "E-mail";
            this.columnEmail.Name = "columnEmail";
            this.columnEmail.Width = 150;
            this.columnDialIn.HeaderText = "Dial-in";
            this.columnDialIn.Name = "columnDialIn";
            this.columnDialIn.Width = 50;

            this.gridParticipants.AllowUserToAddRows = true;
            this.gridParticipants.AllowUserToDeleteRows = true;
            this.gridParticipants.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridParticipants.Columns.AddRange(new DataGridViewColumn[] { this.columnName, this.columnNumber, this.columnEmail, this.columnDialIn });
            this.gridParticipants.Location = new Point(12, 62);
            this.gridParticipants.Name = "gridParticipants";
            this.gridParticipants.RowHeadersWidth = 25;
            this.gridParticipants.Size = new Size(550, 160);
            this.gridParticipants.DefaultValuesNeeded += new DataGridViewRowEventHandler(this.gridParticipants_DefaultValuesNeeded);
            this.gridParticipants.CellValidating += new DataGridViewCellValidatingEventHandler(this.gridParticipants_CellValidating);
            this.gridParticipants.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.gridParticipants_EditingControlShowing);
            this.gridParticipants.DataError += new DataGridViewDataErrorEventHandler(this.gridParticipants_DataError);

            this.checkBoxOpen.AutoSize = true;
            this.checkBoxOpen.Location = new Point(12, 232);
            this.checkBoxOpen.Name = "checkBoxOpen";
            this.checkBoxOpen.Text = "Open conference (anyone may join)";

            this.checkBoxRecordName.AutoSize = true;
            this.checkBoxRecordName.Location = new Point(12, 255);
            this.checkBoxRecordName.Name = "checkBoxRecordName";
            this.checkBoxRecordName.Text = "Record the names of joining participants";

            this.checkBoxPreventEmail.AutoSize = true;
            this.checkBoxPreventEmail.Location = new Point(12, 278);
            this.checkBoxPreventEmail.Name = "checkBoxPreventEmail";
            this.checkBoxPreventEmail.Text = "Send no e-mail notification";

            this.labelWebConference.AutoSize = true;
            this.labelWebConference.Location = new Point(12, 309);
            this.labelWebConference.Name = "labelWebConference";
            this.labelWebConference.Text = "Web conference:";

            this.comboBoxWebConference.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxWebConference.Location = new Point(110, 306);
            this.comboBoxWebConference.Name = "comboBoxWebConference";
            this.comboBoxWebConference.Size = new Size(250, 21);

            this.buttonBack.Location = new Point(244, 342);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(100, 25);
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new EventHandler(this.buttonCancel_Click);

            this.buttonOk.Location = new Point(353, 342);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(100, 25);
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);

            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(462, 342);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(100, 25);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(574, 379);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.labelParticipants);
            this.Controls.Add(this.gridParticipants);
            this.Controls.Add(this.checkBoxOpen);
            this.Controls.Add(this.checkBoxRecordName);
            this.Controls.Add(this.checkBoxPreventEmail);
            this.Controls.Add(this.labelWebConference);
            this.Controls.Add(this.comboBoxWebConference);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConferenceSettings";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Conference settings";
            ((System.ComponentModel.ISupportInitialize)(this.gridParticipants)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
