namespace Siemens.OptiClient.Forms
{
  using System.Windows.Forms;

  /// <summary>
  /// The client's message box, titled with the client's name.
  /// </summary>
  public static class MessageBox
  {
    public static DialogResult Show(string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon)
    {
      return System.Windows.Forms.MessageBox.Show(sText, Application.ProductName, eButtons, eIcon);
    }
  }
}
