namespace Siemens.OptiClient.Forms
{
  using System.Windows.Forms;

  /// <summary>
  /// The content of a dialog window: it is shown in a DialogForm of its size and closes it with its
  /// result.
  /// </summary>
  public class Dialog : UserControl
  {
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
  }
}
