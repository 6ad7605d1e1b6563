namespace Siemens.OptiClient.Serialization
{
  /// <summary>
  /// Whose options a page holds.
  /// </summary>
  public enum OptionDialogMode
  {
    UserOption,
    AdminOption
  }
}
