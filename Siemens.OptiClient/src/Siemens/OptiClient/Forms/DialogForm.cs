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
      StartPosition = FormStartPosition.CenterScreen;
      if (dialog == null)
        return;
      Text = dialog.Text;
      FormBorderStyle = dialog.Sizeable ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      ControlBox = dialog.ShowCloseButton;
      HelpButton = dialog.ShowHelpButton;
      ShowInTaskbar = dialog.ShowInTaskbar;
      AcceptButton = dialog.AcceptButton;
      CancelButton = dialog.CancelButton;
      dialog.Dock = DockStyle.Fill;
      Controls.Add(dialog);
      UpdateFormSize();
    }

    public Dialog Dialog { get; private set; }

    public Siemens.Windows.Forms.WindowManager.WindowStyles WindowStyle { get; set; }

    /// <summary>
    /// Fits the window to the dialog's size.
    /// </summary>
    protected void UpdateFormSize()
    {
      if (Dialog != null)
        ClientSize = Dialog.Size;
    }
  }
}
