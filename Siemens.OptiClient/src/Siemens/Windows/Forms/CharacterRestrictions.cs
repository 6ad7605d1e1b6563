namespace Siemens.Windows.Forms
{
  /// <summary>
  /// The characters a text box takes.
  /// </summary>
  public enum CharacterRestrictions
  {
    None,
    Numbers,
    NumericOnly
  }
}
