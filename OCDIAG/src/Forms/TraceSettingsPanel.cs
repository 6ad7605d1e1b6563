using System;
using System.Drawing;
using System.Windows.Forms;
using OCDIAG.Forms.Override;

namespace OCDIAG.Forms
{
    /// <summary>
    /// The panel the per-application trace controls share: a titled frame with the trace switch,
    /// the trace level and the trace file or folder. A subclass reads and writes its own store.
    /// </summary>
    public class TraceSettingsPanel : UserControl
    {
        protected GroupBox groupBox;
        protected CheckBox traceCheckBox;
        protected Label levelLabel;
        protected LevelComboBox levelComboBox;
        protected Label pathLabel;
        protected TextBox pathTextBox;
        /// <summary>
        /// Set while the controls show stored values, so that showing them writes nothing back.
        /// </summary>
        private bool showing = false;

        public TraceSettingsPanel()
        {
            groupBox = new GroupBox();
            traceCheckBox = new CheckBox();
            levelLabel = new Label();
            levelComboBox = new LevelComboBox();
            pathLabel = new Label();
            pathTextBox = new TextBox();

            SuspendLayout();
            groupBox.Dock = DockStyle.Fill;
            groupBox.Text = "Trace settings";

            traceCheckBox.Location = new Point(12, 22);
            traceCheckBox.Size = new Size(300, 22);
            traceCheckBox.Text = "Trace on";

            levelLabel.Location = new Point(12, 54);
            levelLabel.Size = new Size(80, 20);
            levelLabel.Text = "Trace level:";
            levelComboBox.Location = new Point(100, 51);
            levelComboBox.Size = new Size(120, 21);

            pathLabel.Location = new Point(12, 84);
            pathLabel.Size = new Size(80, 20);
            pathLabel.Text = "Trace file:";
            pathTextBox.Location = new Point(100, 81);
            pathTextBox.Size = new Size(440, 20);
            pathTextBox.ReadOnly = true;

            groupBox.Controls.Add(traceCheckBox);
            groupBox.Controls.Add(levelLabel);
            groupBox.Controls.Add(levelComboBox);
            groupBox.Controls.Add(pathLabel);
            groupBox.Controls.Add(pathTextBox);
            Controls.Add(groupBox);
            ResumeLayout(false);

            traceCheckBox.CheckedChanged += traceCheckBox_CheckedChanged;
            levelComboBox.SelectedIndexChanged += levelComboBox_SelectedIndexChanged;
        }

        /// <summary>
        /// Caption of the frame.
        /// </summary>
        public string Title
        {
            get { return groupBox.Text; }
            set { groupBox.Text = value ?? ""; }
        }

        /// <summary>
        /// Shows stored values without writing them back.
        /// </summary>
        protected void showValues(bool traceOn, string level, string path)
        {
            showing = true;
            try
            {
                traceCheckBox.Checked = traceOn;
                levelComboBox.showLevel(level);
                pathTextBox.Text = path ?? "";
            }
            finally
            {
                showing = false;
            }
        }

        /// <summary>
        /// The user switched the trace in this panel.
        /// </summary>
        protected virtual void traceSwitched(bool on)
        {
        }

        /// <summary>
        /// The user picked a level in this panel.
        /// </summary>
        protected virtual void levelChosen(string level)
        {
        }

        private void traceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!showing)
            {
                traceSwitched(traceCheckBox.Checked);
            }
        }

        private void levelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!showing && levelComboBox.SelectedItem != null)
            {
                levelChosen((string)levelComboBox.SelectedItem);
            }
        }
    }
}
