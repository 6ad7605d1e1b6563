namespace Siemens.OptiClient.Forms
{
  using System.Drawing;
  using System.Windows.Forms;
  using Siemens.OptiClient.Runtime;

  /// <summary>
  /// The client's master window: it lives as long as the client runs, and closing it ends the
  /// client. It is the main window of the views.
  /// </summary>
  public class MasterForm : Windows.Forms.ViewForm
  {
    public MasterForm()
    {
      Text = Runtime.Application.ProductName;
      ClientSize = new Size(320, 480);
      StartPosition = FormStartPosition.CenterScreen;
      Icon = SystemIcons.Application;
      Color scheme = ColorScheme.Default;
      if (!scheme.IsEmpty)
        BackColor = scheme;
    }
  }
}
