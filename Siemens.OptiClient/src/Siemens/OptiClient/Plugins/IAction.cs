namespace Siemens.OptiClient.Plugins
{
  /// <summary>
  /// A command the user starts from a menu or a button.
  /// </summary>
  public interface IAction
  {
    void Run();
  }
}
