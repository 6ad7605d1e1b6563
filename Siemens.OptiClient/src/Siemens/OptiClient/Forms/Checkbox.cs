namespace Siemens.OptiClient.Forms
{
  /// <summary>
  /// The client's a check box, drawn in its scheme.
  /// </summary>
  public class Checkbox : System.Windows.Forms.CheckBox
  {
  }
}
