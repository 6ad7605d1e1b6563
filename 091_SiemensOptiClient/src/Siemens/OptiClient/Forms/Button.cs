namespace Siemens.OptiClient.Forms
{
  /// <summary>
  /// The client's button, drawn in its scheme with the background its type asks for.
  /// </summary>
  public class Button : System.Windows.Forms.Button
  {
    public ButtonBackgroundTypes BackgroundType { get; set; }
  }
}
