namespace Siemens.OptiClient.PhoneControls
{
  /// <summary>
  /// Which contact list the contact search shows before a search.
  /// </summary>
  public enum SelectionType
  {
    Favorites
  }
}
