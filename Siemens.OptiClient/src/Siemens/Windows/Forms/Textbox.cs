namespace Siemens.Windows.Forms
{
  using System.Windows.Forms;

  /// <summary>
  /// A text box that refuses the characters its restriction does not allow.
  /// </summary>
  public class Textbox : TextBox
  {
    public CharacterRestrictions CharacterRestriction { get; set; }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
      if (!char.IsControl(e.KeyChar) && !Allows(e.KeyChar))
        e.Handled = true;
      base.OnKeyPress(e);
    }

    private bool Allows(char c)
    {
      switch (CharacterRestriction)
      {
        case CharacterRestrictions.Numbers:
        case CharacterRestrictions.NumericOnly:
          return char.IsDigit(c);
        default:
          return true;
      }
    }
  }
}
