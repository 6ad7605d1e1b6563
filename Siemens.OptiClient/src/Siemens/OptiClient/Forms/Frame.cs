namespace Siemens.OptiClient.Forms
{
  /// <summary>
  /// The client's a frame around a group of controls, drawn in its scheme.
  /// </summary>
  public class Frame : System.Windows.Forms.GroupBox
  {
  }
}
