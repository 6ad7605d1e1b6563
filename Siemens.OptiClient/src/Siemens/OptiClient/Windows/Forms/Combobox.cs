namespace Siemens.OptiClient.Windows.Forms
{
  /// <summary>
  /// A combo box of the client's windows.
  /// </summary>
  public class Combobox : System.Windows.Forms.ComboBox
  {
  }
}
