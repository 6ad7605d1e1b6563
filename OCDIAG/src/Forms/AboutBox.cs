/*
 * Builds the about dialog entirely in code. It reads the running assembly's product, company and
 * description attributes and its version, and shows them in three labels and a read-only text box,
 * with an OK button to close. SuspendLayout and ResumeLayout bracket the control setup so that
 * layout runs once, at the end.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Product name, version and description of this program, from its assembly attributes.
    /// </summary>
    public class AboutBox : Form
    {
        private Label productLabel;
        private Label versionLabel;
        private Label companyLabel;
        private TextBox descriptionTextBox;
        private Button okButton;

        public AboutBox()
        {
            // GetExecutingAssembly returns the assembly that holds this class, so the texts follow
            // that assembly's attributes.
            Assembly assembly = Assembly.GetExecutingAssembly();
            productLabel = new Label();
            versionLabel = new Label();
            companyLabel = new Label();
            descriptionTextBox = new TextBox();
            okButton = new Button();

            SuspendLayout();
            productLabel.Location = new Point(12, 12);
            productLabel.Size = new Size(380, 20);
            productLabel.Text = attribute<AssemblyProductAttribute>(assembly, a => a.Product);
            versionLabel.Location = new Point(12, 36);
            versionLabel.Size = new Size(380, 20);
            // The version comes from the assembly name, not from a file or informational version
            // attribute.
            versionLabel.Text = "Version " + assembly.GetName().Version;
            companyLabel.Location = new Point(12, 60);
            companyLabel.Size = new Size(380, 20);
            companyLabel.Text = attribute<AssemblyCompanyAttribute>(assembly, a => a.Company);
            descriptionTextBox.Location = new Point(12, 88);
            descriptionTextBox.Size = new Size(380, 80);
            descriptionTextBox.Multiline = true;
            descriptionTextBox.ReadOnly = true;
            descriptionTextBox.Text = attribute<AssemblyDescriptionAttribute>(assembly, a => a.Description);
            okButton.Location = new Point(317, 180);
            okButton.Size = new Size(75, 25);
            okButton.Text = "OK";
            // Giving the button DialogResult OK lets it close a modal showing without any Click
            // handler. AcceptButton below maps Enter to it.
            okButton.DialogResult = DialogResult.OK;

            Controls.Add(productLabel);
            Controls.Add(versionLabel);
            Controls.Add(companyLabel);
            Controls.Add(descriptionTextBox);
            Controls.Add(okButton);
            AcceptButton = okButton;
            ClientSize = new Size(404, 217);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Built from the product label's text, so a missing product attribute leaves the title
            // as "About " with nothing after it.
            Text = "About " + productLabel.Text;
            ResumeLayout(false);
        }

        /// <summary>
        /// Looks up the single attribute of type T on the assembly and takes one string from it.
        /// With no such attribute it returns an empty string, so no label gets null text.
        /// Attribute.GetCustomAttribute throws when more than one such attribute is present.
        /// </summary>
        private static string attribute<T>(Assembly assembly, Func<T, string> value) where T : Attribute
        {
            T a = (T)Attribute.GetCustomAttribute(assembly, typeof(T));
            return a != null ? value(a) : "";
        }
    }
}
