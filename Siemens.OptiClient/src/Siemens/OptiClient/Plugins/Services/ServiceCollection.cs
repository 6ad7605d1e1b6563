/*
 * A list of services that a Service array converts to implicitly, so an array can stand wherever a
 * ServiceCollection is expected.
 */
namespace Siemens.OptiClient.Plugins.Services
{
  using System.Collections.Generic;

  /// <summary>
  /// Services found by their type.
  /// </summary>
  public class ServiceCollection : List<Service>
  {
    public ServiceCollection(IEnumerable<Service> services)
      : base(services)
    {
    }

    /// <summary>
    /// Copies the array's elements into a new list, so later changes to the array do not reach the
    /// collection.
    /// </summary>
    public static implicit operator ServiceCollection(Service[] services)
    {
      return new ServiceCollection(services);
    }
  }
}
