namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    /// <summary>
    /// Push notifications about the license, independent of any single request. The client sends
    /// no license event the delegate forwards yet, so there is no callback.
    /// </summary>
    public interface LicenseEventListener
    {
    }
}
