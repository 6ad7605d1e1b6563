namespace Siemens.OptiClient.Forms
{
  /// <summary>
  /// The client's a list box, drawn in its scheme.
  /// </summary>
  public class Listbox : System.Windows.Forms.ListBox
  {
  }
}
