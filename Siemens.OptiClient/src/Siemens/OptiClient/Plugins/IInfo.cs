namespace Siemens.OptiClient.Plugins
{
  /// <summary>
  /// What a menu shows of an action: its text, tool tip and whether it is visible.
  /// </summary>
  public interface IInfo
  {
    string Text { get; }

    bool Visible { get; }
  }
}
