/*
 * Declares a single-method callback contract that receives the changed list of IP addresses as
 * strings.
 */
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    public interface IIpAddressListChangedEventListener
    {
        void onIpAddressListChanged(string[] ipAddressList);
    }
}
