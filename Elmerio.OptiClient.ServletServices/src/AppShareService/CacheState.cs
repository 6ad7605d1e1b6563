/*
 * Two states of the cached executable; Dirty is zero, the default value.
 */
namespace Elmerio.OptiClient.ServletServices.AppShareService
{
  public enum CacheState
  {
    Dirty = 0,
    Clean = 1,
  }
}
