namespace Siemens.OptiClient.Forms
{
  using System.Windows.Forms;

  /// <summary>
  /// The window a Dialog is shown in, sized to it and titled with its text.
  /// </summary>
  public class DialogForm : Form
  {
    public DialogForm(Dialog dialog)
    {
      Dialog = dialog;
      if (dialog == null)
        return;
      Text = dialog.Text;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterScreen;
      MaximizeBox = false;
      MinimizeBox = false;
      ClientSize = dialog.Size;
      dialog.Dock = DockStyle.Fill;
      Controls.Add(dialog);
    }

    public Dialog Dialog { get; private set; }
  }
}
