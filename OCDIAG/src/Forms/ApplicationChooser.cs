/*
 * Builds a dialog from nine optional ApplicationChoose entries and a question text. Each entry
 * goes through newCheckBox, which always creates a check box. The box is added to the form and the
 * layout list only when the entry exists and asks to be shown. The shown boxes are stacked top to
 * bottom, and the buttons and window height follow the last one. After the dialog closes, the
 * is...Selected methods report, for each application, whether its box was on the form and ticked.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OCDIAG.Data;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Lets the user tick applications. An application offered as null, or not to be shown, gets
    /// no check box and counts as not selected. OK closes with DialogResult.Yes.
    /// </summary>
    public class ApplicationChooser : Form
    {
        private Label questionLabel;
        /// <summary>
        /// Every check box field is non-null after construction, even for hidden entries, so the
        /// getters need no null checks.
        /// </summary>
        private CheckBox odcCheckBox;
        private CheckBox olkCheckBox;
        private CheckBox notesCheckBox;
        private CheckBox vstoCheckBox;
        private CheckBox mocCheckBox;
        private CheckBox lyncCheckBox;
        private CheckBox executorCheckBox;
        private CheckBox proxyCheckBox;
        private CheckBox extensionsCheckBox;
        private Button okButton;
        private Button cancelButton;

        public ApplicationChooser(ApplicationChoose odc, ApplicationChoose olk, ApplicationChoose notes, ApplicationChoose vsto,
            ApplicationChoose moc, ApplicationChoose lync, ApplicationChoose executor, ApplicationChoose proxy,
            ApplicationChoose extensions, string question)
        {
            SuspendLayout();
            questionLabel = new Label();
            questionLabel.Location = new Point(12, 4);
            questionLabel.Size = new Size(360, 80);
            questionLabel.Text = question;
            Controls.Add(questionLabel);

            // Collects only the boxes actually added, in the order of the calls below, which
            // becomes their top-to-bottom order.
            List<CheckBox> shown = new List<CheckBox>();
            odcCheckBox = newCheckBox(Defaults.ODC_TITLE, odc, shown);
            olkCheckBox = newCheckBox(Defaults.OLK_TITLE, olk, shown);
            notesCheckBox = newCheckBox("Lotus Notes", notes, shown);
            vstoCheckBox = newCheckBox("Outlook Addin (VSTO)", vsto, shown);
            mocCheckBox = newCheckBox("MOC", moc, shown);
            lyncCheckBox = newCheckBox("Lync", lync, shown);
            executorCheckBox = newCheckBox(Defaults.EXECUTOR_TITLE, executor, shown);
            proxyCheckBox = newCheckBox("Proxy", proxy, shown);
            extensionsCheckBox = newCheckBox(Defaults.EXTENSIONS_TITLE, extensions, shown);

            // Boxes start at y 90, below the 80-pixel-high question label, and sit 26 pixels
            // apart. For example, three shown boxes are placed at 90, 116 and 142, and y ends at
            // 168.
            int y = 90;
            foreach (CheckBox checkBox in shown)
            {
                checkBox.Location = new Point(24, y);
                y += 26;
            }

            okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.Yes;
            // The buttons go 10 pixels below the next free row, so with y 168 they sit at 178.
            okButton.Location = new Point(216, y + 10);
            okButton.Size = new Size(75, 25);
            cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(297, y + 10);
            cancelButton.Size = new Size(75, 25);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            // The height leaves 10 pixels above the buttons, 25 for the buttons and 12 below them.
            // With three boxes that is 168 + 47 = 215. With none shown, y stays 90 and the height
            // is 137.
            ClientSize = new Size(384, y + 47);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Choose the applications";
            ResumeLayout(false);
        }

        /// <summary>
        /// The box is created even when it is not shown, so its field is never null. Only a shown
        /// entry's isChecked is read.
        /// </summary>
        private CheckBox newCheckBox(string text, ApplicationChoose choose, List<CheckBox> shown)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Text = text;
            checkBox.Size = new Size(330, 22);
            // choose is tested for null first, so toShow is never called on a missing entry.
            if (choose != null && choose.toShow())
            {
                checkBox.Checked = choose.isChecked();
                Controls.Add(checkBox);
                shown.Add(checkBox);
            }
            return checkBox;
        }

        private bool isSelected(CheckBox checkBox)
        {
            // A box never added to Controls counts as not selected, whatever its Checked value.
            // Only a shown, ticked box returns true.
            return Controls.Contains(checkBox) && checkBox.Checked;
        }

        /// <summary>
        /// These getters look only at the check boxes, not at the DialogResult, so a caller has to
        /// check for Yes before trusting them.
        /// </summary>
        public bool isODCSelected() { return isSelected(odcCheckBox); }
        public bool isOLKSelected() { return isSelected(olkCheckBox); }
        public bool isNotesSelected() { return isSelected(notesCheckBox); }
        public bool isVSTOSelected() { return isSelected(vstoCheckBox); }
        public bool isMOCSelected() { return isSelected(mocCheckBox); }
        public bool isLYNCSelected() { return isSelected(lyncCheckBox); }
        public bool isEXECUTORSelected() { return isSelected(executorCheckBox); }
        public bool isPROXYSelected() { return isSelected(proxyCheckBox); }
        public bool isExtensionsSelected() { return isSelected(extensionsCheckBox); }
    }
}
