namespace Siemens.Windows.Forms
{
  using System.Windows.Forms;

  /// <summary>
  /// A window of the client's own, kept out of the task bar.
  /// </summary>
  public class ExtendedForm : Form
  {
    public ExtendedForm()
    {
      ShowInTaskbar = false;
    }
  }
}
