namespace Siemens.OptiClient.Forms
{
  /// <summary>
  /// The client's text box, drawn in its scheme, that may take only some characters.
  /// </summary>
  public class Textbox : Siemens.Windows.Forms.Textbox
  {
  }
}
