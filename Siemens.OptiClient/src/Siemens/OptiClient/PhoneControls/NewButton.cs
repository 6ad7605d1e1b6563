namespace Siemens.OptiClient.PhoneControls
{
  /// <summary>
  /// A flat button that shows only its text.
  /// </summary>
  public class NewButton : System.Windows.Forms.Button
  {
    public NewButton()
    {
      FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      FlatAppearance.BorderSize = 0;
    }
  }
}
