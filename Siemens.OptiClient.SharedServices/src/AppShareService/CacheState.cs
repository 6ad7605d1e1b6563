namespace Siemens.OptiClient.SharedServices.AppShareService
{
    /// <summary>
    /// Whether the app share cache holds changes not yet written.
    /// </summary>
    public enum CacheState
    {
        Clean,
        Dirty
    }
}
