/*
 * Empty LicenseEventListener implementation to derive from; the interface declares no callbacks.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    public class LicenseEventAdapter : LicenseEventListener
    {
    }
}
