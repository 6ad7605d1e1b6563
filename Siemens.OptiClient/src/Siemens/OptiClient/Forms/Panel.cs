namespace Siemens.OptiClient.Forms
{
  /// <summary>
  /// The client's panel, drawn in its scheme.
  /// </summary>
  public class Panel : System.Windows.Forms.Panel
  {
  }
}
