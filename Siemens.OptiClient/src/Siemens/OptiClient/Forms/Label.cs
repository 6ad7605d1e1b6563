namespace Siemens.OptiClient.Forms
{
  /// <summary>
  /// The client's a label, drawn in its scheme.
  /// </summary>
  public class Label : System.Windows.Forms.Label
  {
  }
}
