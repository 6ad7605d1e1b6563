namespace Siemens.Windows.Forms
{
  /// <summary>
  /// A check box.
  /// </summary>
  public class Checkbox : System.Windows.Forms.CheckBox
  {
  }
}
