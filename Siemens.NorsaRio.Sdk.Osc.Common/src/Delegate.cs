namespace Siemens.NorsaRio.Sdk.Osc.Common
{
    /// <summary>
    /// Marks a Delegate implementation, i.e. a class that AbstractDelegateFactory creates from the
    /// SDK configuration file.
    /// </summary>
    public interface Delegate
    {
    }
}
