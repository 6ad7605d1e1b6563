namespace Siemens.OptiClient.Forms
{
  using System.Windows.Forms;

  /// <summary>
  /// The content of a dialog window: it is shown in a DialogForm of its size, with its buttons as
  /// the window's accept and cancel buttons, and closes it with its result.
  /// </summary>
  public class Dialog : UserControl
  {
    public IButtonControl AcceptButton { get; set; }

    public IButtonControl CancelButton { get; set; }

    public bool ShowInTaskbar { get; set; }

    /// <summary>
    /// Whether the user may resize the window.
    /// </summary>
    public bool Sizeable { get; set; }

    public bool ShowCloseButton { get; set; } = true;

    public bool ShowHelpButton { get; set; }

    /// <summary>
    /// Shows the dialog in a window of its own and waits until it is closed.
    /// </summary>
    public DialogResult ShowDialog()
    {
      using (DialogForm form = new DialogForm(this))
      {
        return form.ShowDialog();
      }
    }

    /// <summary>
    /// Closes the dialog's window with the result.
    /// </summary>
    public void Close(DialogResult result)
    {
      Form form = FindForm();
      if (form == null)
        return;
      form.DialogResult = result;
      form.Close();
    }

    /// <summary>
    /// Closes the dialog's window with the result from any thread.
    /// </summary>
    public void CloseDialog(DialogResult result)
    {
      if (InvokeRequired)
        BeginInvoke(new MethodInvoker(() => Close(result)));
      else
        Close(result);
    }
  }
}
