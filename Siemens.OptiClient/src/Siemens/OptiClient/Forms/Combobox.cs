namespace Siemens.OptiClient.Forms
{
  /// <summary>
  /// The client's combo box, drawn in its scheme.
  /// </summary>
  public class Combobox : Siemens.OptiClient.Windows.Forms.Combobox
  {
  }
}
