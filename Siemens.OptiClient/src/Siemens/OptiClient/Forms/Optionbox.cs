namespace Siemens.OptiClient.Forms
{
  /// <summary>
  /// The client's option (radio) button, drawn in its scheme.
  /// </summary>
  public class Optionbox : System.Windows.Forms.RadioButton
  {
  }
}
