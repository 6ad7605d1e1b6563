using System.Drawing;
using System.Windows.Forms;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Shows a text read-only, e.g. the output of a command.
    /// </summary>
    public class ShowTextForm : Form
    {
        private TextBox textBox;

        public ShowTextForm(string title, string text)
        {
            textBox = new TextBox();
            SuspendLayout();
            textBox.Dock = DockStyle.Fill;
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.Font = new Font(FontFamily.GenericMonospace, 9F);
            // A command's output may end lines with \n only; the box breaks lines at \r\n.
            textBox.Text = (text ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n");
            textBox.Select(0, 0);
            Controls.Add(textBox);
            ClientSize = new Size(700, 500);
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
