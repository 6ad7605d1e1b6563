namespace Siemens.OptiClient.Serialization
{
  using System;

  /// <summary>
  /// Names a plug-in's parameter class: the host creates it, reads its kept values and passes it
  /// to the plug-in's constructor.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class ParameterAttribute : Attribute
  {
    public ParameterAttribute(Type parameterType)
    {
      ParameterType = parameterType;
    }

    public Type ParameterType { get; private set; }
  }
}
