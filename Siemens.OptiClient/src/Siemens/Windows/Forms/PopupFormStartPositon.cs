namespace Siemens.Windows.Forms
{
  /// <summary>
  /// Where a popup opens against its owner.
  /// </summary>
  public enum PopupFormStartPositon
  {
    Default,
    Middel,
    Down,
    Top
  }
}
