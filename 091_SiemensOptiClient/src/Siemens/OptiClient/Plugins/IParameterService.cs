namespace Siemens.OptiClient.Plugins
{
  using System;
  using Siemens.OptiClient.Serialization;

  /// <summary>
  /// Gives the parameters of a running plug-in by their type.
  /// </summary>
  public interface IParameterService
  {
    Parameter GetParameter(Type parameterType);
  }
}
