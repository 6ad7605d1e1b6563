/*
 * Lifecycle states of a service, from Undefined through Running, or Error.
 */
namespace Siemens.Platform.Services
{
  public enum ServiceState
  {
    Undefined,
    Initialized,
    Started,
    Running,
    Error
  }
}
