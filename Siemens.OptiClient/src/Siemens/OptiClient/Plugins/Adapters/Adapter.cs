namespace Siemens.OptiClient.Plugins.Adapters
{
  using Siemens.OptiClient.Serialization;

  /// <summary>
  /// A plug-in that adapts the client to another program.
  /// </summary>
  public abstract class Adapter : Plugin
  {
    protected Adapter(Parameter param)
      : base(param)
    {
    }
  }
}
