namespace Siemens.OptiClient.Windows.Forms
{
  /// <summary>
  /// A window of views opened beside the main window.
  /// </summary>
  public class ChildForm : ViewForm
  {
  }
}
