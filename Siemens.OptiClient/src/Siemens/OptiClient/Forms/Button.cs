namespace Siemens.OptiClient.Forms
{
  /// <summary>
  /// The client's button, drawn in its scheme with the background its type asks for.
  /// </summary>
  public class Button : System.Windows.Forms.Button
  {
    public ButtonBackgroundTypes BackgroundType { get; set; }

    /// <summary>
    /// How far the mouse moves with the button down before it counts as dragging.
    /// </summary>
    public System.Drawing.Size DragSize { get; set; }

    public System.Drawing.Color DropDownArrowColor { get; set; }
  }
}
